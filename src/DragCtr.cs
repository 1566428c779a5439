/*
 * Places this UI object in sibling order byLayer at start, and on pointer down or up sets
 * DragObjs.Instance.b_isPressed, also saving the pointer's x position when pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCtr : MonoBehaviour,IPointerUpHandler,IPointerDownHandler {
    public byte byLayer;
    public CanvasGroup _CanvasGroupScript;
	// Use this for initialization
	void Start () {
        this.transform.SetSiblingIndex(byLayer);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnPointerUp(PointerEventData eventData)
    {
        DragObjs.Instance.b_isPressed = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DragObjs.Instance.b_isPressed = true;
        DragObjs.Instance.fLastPosX = Input.mousePosition.x;
    }
}
