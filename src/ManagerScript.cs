using ProtoLogin;
using UnityEngine;

/// <summary>
/// 常驻管理器: socket连接与心跳
/// </summary>
public class ManagerScript : MonoSingletion<ManagerScript>
{
    public ClientNetwork m_ClientNetwork = new ClientNetwork();

    //随包数据(JsonConfigData/, Help/)的目录
    public string AssetsPath
    {
        get { return Application.streamingAssetsPath + "/"; }
    }

    //InvokeRepeating("Heartbeat")调用
    void Heartbeat()
    {
        m_ClientNetwork.Send(new CTS_Heartbeat(), (int)Network_Cmd.Login, (int)Network_Login.CTS_Heartbeat);
    }
}
