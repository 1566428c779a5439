/*
 * Builds the message box from the SystemMessage prefab on first awake, and the box stays hidden
 * until SetMessage fills it and shows it. SetMessage stores the two callbacks that the buttons
 * run. The sure-button label is taken from strSureName, so Set_SureButtonName must be called
 * before SetMessage for a new label to appear.
 */
using UnityEngine;

/// <summary>
/// 系统提示框, 第一次使用时创建
/// </summary>
public class SystemMessage : MonoSingletion<SystemMessage>
{
    public string strTitle;
    public string strMessage;
    public string strSureName;
    public DELE_VOID m_sureCallFun;
    public DELE_VOID m_cancelCallFun;
    public GetElement mGetElement;//标题, 内容, 确定与取消的文字; 确定与取消按钮

    protected override void OnAwake()
    {
        mGetElement = (Instantiate(Resources.Load("SystemMessage"), transform) as GameObject).GetComponent<GetElement>();
        // The listeners read the callback fields at click time, so a later SetMessage replaces the
        // callbacks without adding listeners again.
        mGetElement.getButton(0).onClick.AddListener(() => OnClickButton(m_sureCallFun));
        mGetElement.getButton(1).onClick.AddListener(() => OnClickButton(m_cancelCallFun));
        gameObject.SetActive(false);
    }

    //先隐藏提示框, 再执行回调(回调可再次打开提示框)
    private void OnClickButton(DELE_VOID callFun)
    {
        gameObject.SetActive(false);
        if (callFun != null)
        {
            callFun();
        }
    }

    public void Set_SureButtonName(string name)
    {
        strSureName = name;
    }

    public void SetMessage(string title, string message, string cancelName = "", DELE_VOID sureCallFun = null, DELE_VOID cancelCallFun = null, bool isShowCancel = true)
    {
        strTitle = title;
        strMessage = message;
        m_sureCallFun = sureCallFun;
        m_cancelCallFun = cancelCallFun;
        mGetElement.getText(0).text = title;
        mGetElement.getText(1).text = message;
        mGetElement.getText(2).text = strSureName;
        mGetElement.getText(3).text = cancelName;
        // When isShowCancel is false, only the sure button remains, and the cancel callback cannot
        // fire.
        mGetElement.getButton(1).gameObject.SetActive(isShowCancel);
        gameObject.SetActive(true);
    }
}
