/*
 * Forwards analytics events to the current Android activity, which is fetched once through
 * UnityPlayer on awake. Each public method calls the Java method of the same name with its
 * arguments, in the same order.
 */
using UnityEngine;

/// <summary>
/// TalkingData统计, 交给Android activity上报; 第一次使用时创建
/// </summary>
public class TalkingDataCtr : MonoSingletion<TalkingDataCtr>
{
    private AndroidJavaObject m_Activity;

    protected override void OnAwake()
    {
        m_Activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    //充值请求
    public void RequestCharge(string orderid)
    {
        // The order id is passed across unchanged as a Java string.
        m_Activity.Call("RequestCharge", orderid);
    }

    public void SetYHUnLock(ushort id)
    {
        m_Activity.Call("SetYHUnLock", id);
    }

    public void SetXZUnlock(ushort id)
    {
        m_Activity.Call("SetXZUnlock", id);
    }

    public void SetZPUnlock(ushort id)
    {
        m_Activity.Call("SetZPUnlock", id);
    }

    public void SetZCUnlock(ushort id)
    {
        m_Activity.Call("SetZCUnlock", id);
    }

    //登录的账户
    public void SetCount()
    {
        // Sends whatever GameMain.m_uid holds at call time.
        m_Activity.Call("SetCount", GameMain.m_uid);
    }

    public void DayBegin(byte byGirlOrder, string strDay)
    {
        m_Activity.Call("DayBegin", byGirlOrder, strDay);
    }
}
