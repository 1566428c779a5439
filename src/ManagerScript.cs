/*
 * Long-lived singleton that owns the game-server connection. ClientNetwork also uses it to host
 * its receive coroutine.
 */
using UnityEngine;
using ProtoLogin;

/// <summary>
/// 常驻管理器: socket连接与心跳
/// </summary>
public class ManagerScript : MonoSingletion<ManagerScript>
{
    public ClientNetwork m_ClientNetwork = new ClientNetwork();
    public MovieChat m_MovieChat;

    //随包数据(JsonConfigData/, Help/)的目录
    public string AssetsPath
    {
        // Has a trailing slash, so relative paths can be appended directly.
        get { return Application.streamingAssetsPath + "/"; }
    }

    //热更新资源包的地区目录
    public string area;
    public WWW www_donw;

    //创建时注册服务器消息
    protected override void OnAwake()
    {
        Handler.RegisterCmdMain();
    }

    //InvokeRepeating("Heartbeat")调用
    void Heartbeat()
    {
        // Each beat sends a new CTS_Heartbeat with no fields set, under the Login module.
        m_ClientNetwork.Send(new CTS_Heartbeat(), (int)Network_Cmd.Login, (int)Network_Login.CTS_Heartbeat);
    }
}
