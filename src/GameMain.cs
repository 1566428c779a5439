using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏主控, 保存登录后的玩家数据
/// </summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;
    public static string m_uid;
    public static string m_encrypt;
    public static ProtoLogin.RoleData m_RoleData = new ProtoLogin.RoleData();
    public static List<ProtoLogin.GirlInfo> m_GirlInfo = new List<ProtoLogin.GirlInfo>();
    public static ProtoLogin.GirlBinaryData m_GirlBinaryData = new ProtoLogin.GirlBinaryData();

    void Awake()
    {
        Instance = this;
    }
}
