/*
 * Shows each message by cloning the MesObj template under the template's own parent, setting the
 * copy's Text and activating it. The player's sent text and every received string go through
 * CreateMes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 视频弹幕界面
/// </summary>
public class WordCanvas : MonoBehaviour
{
    public static WordCanvas Instance;
    public InputField SendInput;
    public GameObject MesObj;//弹幕模板
    public bool bWaitRecan;//可以再次发言

    void Awake()
    {
        Instance = this;
    }

    //发送成功, 显示自己的弹幕
    public void NewCreateSendMes()
    {
        CreateMes(SendInput.text);
        SendInput.text = string.Empty;
    }

    //收到的弹幕
    public void LoadMessage(List<string> list, short time)
    {
        for (int i = 0; i < list.Count; i++)
        {
            CreateMes(list[i]);
        }
    }

    void CreateMes(string str)
    {
        // Copies share the template's parent, so they fall into the same layout.
        GameObject obj = Instantiate(MesObj, MesObj.transform.parent);
        obj.GetComponent<Text>().text = str;
        obj.SetActive(true);
    }
}
