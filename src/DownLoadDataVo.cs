/// <summary>
/// 一个资源的下载请求
/// </summary>
public class DownLoadDataVo
{
    public string resName;
    public bool isShowDownLoad;
    public DELE_Download_VOID_STRING mSuccessCallFun;
    public DELE_Download_VOID_STRING mFaileCallFun;
    /// <summary>
    /// The downloader running this request; its Close stops the copy between chunks.
    /// </summary>
    public HttpDownloadFile m_HttpDownloadFile;
}
