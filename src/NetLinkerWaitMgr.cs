/*
 * Keeps one end time per key and shows its GameObject while any key remains. Open calls set the
 * end time, and EndWaitUI or the per-frame expiry check removes keys and hides the object once
 * none are left.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 网络等待界面: 按key打开关闭, 有key打开时显示; 限时的到时自动关闭
/// </summary>
public class NetLinkerWaitMgr : MonoSingletion<NetLinkerWaitMgr>
{
    private Dictionary<string, float> m_dicEndTime = new Dictionary<string, float>();

    public static NetLinkerWaitMgr instance
    {
        get { return Instance; }
    }

    protected override void OnAwake()
    {
        // The object starts hidden and shows only after an open call.
        gameObject.SetActive(false);
    }

    // key为空时用默认的"acquiescent"
    public void OpenWaitUI(float fTime, string key)
    {
        // With Time.time at 10 and fTime at 5 the key ends at 15, and reopening the same key
        // overwrites its end time rather than stacking.
        m_dicEndTime[key ?? "acquiescent"] = Time.time + fTime;
        gameObject.SetActive(true);
    }

    public void OpenWaitUIUnlimited(string key)
    {
        m_dicEndTime[key] = float.MaxValue;
        gameObject.SetActive(true);
    }

    public void EndWaitUI(string key)
    {
        m_dicEndTime.Remove(key);
        gameObject.SetActive(m_dicEndTime.Count > 0);
    }

    void Update()
    {
        // The loop iterates a copy of the keys because EndWaitUI removes entries from the
        // dictionary during the loop.
        foreach (string key in new List<string>(m_dicEndTime.Keys))
        {
            if (Time.time >= m_dicEndTime[key])
            {
                EndWaitUI(key);
            }
        }
    }
}
