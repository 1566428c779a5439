/*
 * A help-panel return button with Press and Normal animations on pointer down and up. A click only
 * plays the panel's JumpIn animation and, unlike HelpGotoBtn, leaves Commons.byChangePanel
 * unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HelpReturnBtn : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IPointerClickHandler {

    public Animation _animation;

	void Start () {
	
	}
	
	
	void Update () {
	
	}

    #region 接口
    public void OnPointerUp(PointerEventData eventData)
    {
        _animation.Play("Normal");
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _animation.Play("Press");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        HelpCanvas.Instance.JumpIn();
    }

    public void Click()
    {

    }
    #endregion
}
