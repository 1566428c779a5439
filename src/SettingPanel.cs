/*
 * Gives global access to the settings panel's head scripts and the sent-request flag through the
 * instance that Awake sets.
 */
using UnityEngine;

/// <summary>
/// 设置界面
/// </summary>
public class SettingPanel : MonoBehaviour
{
    public static SettingPanel Instance;
    public SettingSelectHead SettingSelectHeadScript;
    public SettingHeads SettingHeadsScript;
    public bool bIsSendHead;//换头像请求已发送

    void Awake()
    {
        Instance = this;
    }
}
