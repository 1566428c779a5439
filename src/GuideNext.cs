/*
 * Every click on this object advances the guide one step, through the GuideCanvas assigned in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GuideNext : MonoBehaviour, IPointerClickHandler {

    public GuideCanvas GuideCanvasScript;

    void Start() {

    }


    void Update() {

    }

    public void OnPointerClick(PointerEventData eventData) {

        GuideCanvasScript.NextStep();
    }
}
