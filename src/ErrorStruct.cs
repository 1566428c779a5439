/// <summary>
/// 下载失败时回调的错误信息
/// </summary>
public class ErrorStruct
{
    public string m_resName;
}
