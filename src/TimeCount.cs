/*
 * Records one Time.time stamp for each sent message still awaiting a reply, plus a flag for the
 * second timer. Immediate replies and reconnects clear this state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 微信与朋友圈回复的计时
/// </summary>
public class TimeCount : MonoBehaviour
{
    public static TimeCount Instance;
    public List<float> List_WXTime = new List<float>();//等待回复的微信的发送时间
    public bool bIsComputePY;//朋友圈回复计时中

    void Awake()
    {
        Instance = this;
    }

    //发了一条微信, 开始等回复
    public void AddNewWXdata()
    {
        // Time.time counts seconds since startup, so these stamps can only be compared within the
        // same run.
        List_WXTime.Add(Time.time);
    }

    //立即回复
    public void RecvImmediately()
    {
        List_WXTime.Clear();
    }

    public void StartComputePY()
    {
        bIsComputePY = true;
    }

    public void RecvPYImmediately()
    {
        bIsComputePY = false;
    }

    //重连后, 等待中的回复以服务器数据为准
    public void ReConnectChcek()
    {
        List_WXTime.Clear();
        bIsComputePY = false;
    }
}
