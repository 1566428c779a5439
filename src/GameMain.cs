using UnityEngine;

/// <summary>
/// 游戏主控(Main/GameMainCamera上), 保存登录后的玩家数据
/// </summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;
    public static string m_uid;
    public static string m_encrypt;
    public GameObject UIObj;

    void Awake()
    {
        Instance = this;
    }

    public void ShowUI()
    {
        UIObj.SetActive(true);
    }
}
