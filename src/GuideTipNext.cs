/*
 * Lets a click on the tip frame advance the guide only on specific guide steps. Dic_Can serves as
 * a set of those step numbers and is filled in Start; on any other step the click is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

//提示框的next辅助
public class GuideTipNext : MonoBehaviour, IPointerClickHandler {

    Dictionary<byte,byte> Dic_Can = new Dictionary<byte, byte>();

	void Start () {
        // Keys and values are the same here, and only the keys are checked.
        byte bNum = 5;
        Dic_Can.Add(bNum,bNum);
        bNum = 6;
        Dic_Can.Add(bNum,bNum);
        bNum = 23;
        Dic_Can.Add(bNum,bNum);
	}
	
	
	void Update () {
	
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!Dic_Can.ContainsKey(Commons.Instance.byGuideStep))
        {
            return;
        }
        Commons.Instance.GuideCanvasScript.NextStep();
    }
}
