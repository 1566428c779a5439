using UnityEngine;

/// <summary>
/// 游戏主控, 保存登录后的玩家数据
/// </summary>
public class GameMain : MonoBehaviour
{
    public static string m_uid;
    public static string m_encrypt;
    public static ProtoLogin.RoleData m_RoleData;
}
