using Utility;

/// <summary>
/// 服务器资源包的状态
/// </summary>
public class ServerRes : Singleton<ServerRes>
{
    //0 下载解压完成 2 下载失败
    public int AlowType;
}
