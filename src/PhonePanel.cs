/*
 * Phone screen whose Awake stores it as the static Instance.
 */
using UnityEngine;

/// <summary>
/// 手机界面
/// </summary>
public class PhonePanel : MonoBehaviour
{
    public static PhonePanel Instance;
    public bool bIsCreateHelp;//帮助界面正在打开

    //当前vip等级每天可约会次数
    public byte GetVipTime
    {
        // Looks up VipTime at the player's VIP level and casts the result to byte.
        get { return (byte)Commons.Instance.VipTime[Commons.by_S_VIPLv]; }
    }

    void Awake()
    {
        Instance = this;
    }
}
