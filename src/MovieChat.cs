/*
 * Dialogue box. Awake registers it as ManagerScript.Instance.m_MovieChat, SetMovieChat fills the
 * name, line and head picture, SetShow toggles the box and the head separately, and a click on
 * next raises Next_Event for whoever subscribed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话框, 由ManagerScript.Instance.m_MovieChat使用
/// </summary>
public class MovieChat : MonoBehaviour
{
    public Text NameText;
    public Text ChatText;
    public RawImage HeadImage;
    public bool bIsDateMode;
    /// <summary>
    /// The event starts with an empty delegate, so raising it in OnClickNext works with no
    /// subscribers.
    /// </summary>
    public event DELE_VOID Next_Event = delegate { };

    void Awake()
    {
        ManagerScript.Instance.m_MovieChat = this;
    }

    public void SetMovieChat(string strName, string strChat, Texture head)
    {
        NameText.text = strName;
        ChatText.text = strChat;
        HeadImage.texture = head;
    }

    public void DateMode()
    {
        bIsDateMode = true;
    }

    public void SetShow(bool bShow, bool bShowHead)
    {
        gameObject.SetActive(bShow);
        HeadImage.gameObject.SetActive(bShowHead);
    }

    //点击下一句
    public void OnClickNext()
    {
        Next_Event();
    }
}
