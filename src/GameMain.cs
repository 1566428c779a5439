using System.Collections.Generic;
using ProtoLogin;
using UnityEngine;

/// <summary>
/// 游戏主控, 保存登录后的玩家数据; 主界面在Main/GameMainCamera上
/// </summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;
    public static string m_uid;
    public static string m_encrypt;
    public static RoleData m_RoleData;
    public static List<GirlInfo> m_GirlInfo = new List<GirlInfo>();
    public static GirlBinaryData m_GirlBinaryData;
    public GameObject UIObj;

    void Awake()
    {
        Instance = this;
    }

    public void ShowUI()
    {
        UIObj.SetActive(true);
    }

    public void HideUI()
    {
        UIObj.SetActive(false);
    }
}
