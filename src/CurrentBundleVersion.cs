/// <summary>
/// 当前包的版本与服务器地址
/// </summary>
public static class CurrentBundleVersion
{
    public static string version = "1.0.0.0";
    public static string bundle = "1.0.0";
    public static string ChannelId = "0";
    public static string serverip = "127.0.0.1";
    public static int serverport = 8000;
    /// <summary>
    /// Ends with a slash, because callers append paths such as vip/time directly.
    /// </summary>
    public static string webGameServerIp = "http://127.0.0.1:8080/";
    public static string download = "http://127.0.0.1:8080";
}
