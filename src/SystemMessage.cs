/// <summary>
/// 系统提示框, 第一次使用时创建
/// </summary>
public class SystemMessage : MonoSingletion<SystemMessage>
{
    public string strTitle;
    public string strMessage;
    public string strSureName;

    public void Set_SureButtonName(string name)
    {
        strSureName = name;
    }

    public void SetMessage(string title, string message, string cancelName)
    {
        strTitle = title;
        strMessage = message;
    }
}
