/*
 * Keeps the logged-in player's data in static fields that outlive any single GameMain object. It
 * also switches between the main screen and girl selection. Instance is set in Awake, so code that
 * uses GameMain.Instance needs a GameMain in the scene.
 */
using System.Collections;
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
    public static byte loginType;//登录返回的类型
    public static RoleData m_RoleData = new RoleData();
    public static List<ProtoLogin.GirlInfo> m_GirlInfo = new List<ProtoLogin.GirlInfo>();
    public static GirlBinaryData m_GirlBinaryData = new GirlBinaryData();
    public static ushort Girl_Feeling;//当前妹纸的好感度
    public GameObject UIObj;
    public bool GameOver;//到了最后一天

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

    //预加载当天要用的约会界面
    public void Prestrain()
    {
        Resources.LoadAsync("DateTime/DateTimeCanvas");
    }

    //进入主界面
    public IEnumerator CreateUI()
    {
        // Waits one frame before fetching the main Canvas panel and showing the UI.
        yield return null;
        UIResourceLoadMgr.GetUIPanel("Canvas", null);
        ShowUI();
    }

    //回到选妹纸界面
    public void ToGirlsChoice()
    {
        HideUI();
        Commons.Instance.CreateGirlPanel();
        // Relies on the panel created above having already set GirlPanel.Instance.
        GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
    }

    //在别处登录, 关掉游戏
    public void DestroyGameMain()
    {
        Destroy(gameObject);
    }

    //更新当前妹纸的好感度
    public static void UpDataCurGilrFeeling(int value)
    {
        // value is cast to ushort, so 70000 becomes 4464. byGirlOrder must be a valid index into
        // m_GirlInfo.
        m_GirlInfo[Commons.Instance.byGirlOrder].Girl_Feeling = (ushort)value;
    }
}
