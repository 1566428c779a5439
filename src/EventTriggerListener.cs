/*
 * Attaches a click callback to any GameObject and passes that object back when it is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击监听, 挂在被点的物体上
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onPointerClick;

    public static EventTriggerListener GetListener(GameObject go)
    {
        // Reuses an existing listener, so repeated calls on the same object never add a second
        // component.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while no callback is set.
        if (onPointerClick != null)
        {
            onPointerClick(gameObject);
        }
    }
}
