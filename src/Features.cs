/*
 * Reads the help entries from a JSON file under the manager's asset path, keeps each entry's
 * title, body text and jump type in List_Content, and spawns one FeaturesBtn per entry under
 * BtnFatherTrans. An entry's position in the JSON array is both its index in List_Content and its
 * button's id, and HelpCanvas uses that id to look the text up. Once the buttons exist it waits
 * one second, moves the button parent into place and plays the help canvas's JumpOut animation.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;

public class Features : MonoBehaviour {

    public Transform BtnFatherTrans;
    /// <summary>
    /// Filled in JSON order by CreateFeatureBtns; HelpCanvas.SetContent and HelpGotoBtn index it by
    /// button id.
    /// </summary>
    public List<HelpCont> List_Content = new List<HelpCont>();

    public struct HelpCont
    {
        public string str_title;
        public string str_content;
        public byte byJumpType; //0-返回横版再跳转 1-返回竖版再跳转
    }

	void Start () {
        StartCoroutine(CreateFeatureBtns());
	}
	
	
	void Update () {
	
	}

    public IEnumerator CreateFeatureBtns()
    {
        string path = string.Format("{0}Help/help.json", ManagerScript.Instance.AssetsPath);
        WWW helpJ = new WWW(path);
        yield return helpJ;
        // Expects a JSON array whose elements carry title, cont, jump and btn fields;
        // JsonHelp.Count is the number of entries.
        JsonData JsonHelp = JsonMapper.ToObject(helpJ.text);
        helpJ.Dispose();
        for (int i = 0;i < JsonHelp.Count;i++)
        {
            HelpCont temp;
            temp.str_title = JsonHelp[i]["title"].ToString();
            temp.str_content = JsonHelp[i]["cont"].ToString();
            // jump must hold a JSON integer, and the cast narrows it to a byte, so 257 would
            // become 1.
            temp.byJumpType = (byte)((int)JsonHelp[i]["jump"]);
            // The entry is added before its button is created because button 0 immediately calls
            // HelpCanvas.SetContent(0), which reads List_Content[0].
            List_Content.Add(temp);
            // The loop index is cast to byte, so ids repeat after 255 entries (index 256 becomes
            // id 0).
            CreateBtn((byte)i,JsonHelp[i]["btn"].ToString(),BtnFatherTrans);
        }
        yield return new WaitForSeconds(1.0f);
        BtnFatherTrans.localPosition = new Vector3(0.0f,-57.0f,0.0f);
        HelpCanvas.Instance.JumpOut();
    }

    private void CreateBtn(byte id,string btnName,Transform parent)
    {
        // Loads the button prefab from Resources on every call; after reparenting, the instance is
        // reset to unit scale at the parent's origin.
        GameObject obj = Instantiate(Resources.Load("Help/FeaturesBtn")) as GameObject;
        obj.transform.SetParent(parent);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.GetComponent<FeaturesBtn>().SetBtnName(id,btnName);
    }
}
