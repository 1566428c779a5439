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
    }
}
