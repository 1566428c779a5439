/*
 * Date-place screen that holds the invitation dialogue step, chosen activity and request flags,
 * and publishes itself as Instance in Awake. StartAlpha only deactivates the object.
 */
using UnityEngine;

/// <summary>
/// 手机约会地点界面
/// </summary>
public class PhonePlaceMainPanel : MonoBehaviour
{
    public static PhonePlaceMainPanel Instance;
    public PhonePlacePanel2 PPP2;
    /// <summary>
    /// PhonePlacePanel2.NextChat advances this through Instance.
    /// </summary>
    public byte byTalkStep;//邀约对话进行到第几句
    public byte byIsSuccess;
    public string strAction;//选中地点的活动
    public bool bYHAdd;//邀约成功
    public bool bIsSendMes;//已发送出门请求

    void Awake()
    {
        Instance = this;
    }

    //淡出, 开始约会
    public void StartAlpha()
    {
        gameObject.SetActive(false);
    }
}
