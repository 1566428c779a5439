/*
 * Chat message frame whose StartWaitTime and MesSending only show the waiting and sending markers
 * and never hide them.
 */
using UnityEngine;

/// <summary>
/// 微信消息框
/// </summary>
public class MesFrame : MonoBehaviour
{
    public GameObject WaitObj;//等待回复
    public GameObject SendingObj;//发送中

    public void StartWaitTime()
    {
        WaitObj.SetActive(true);
    }

    public void MesSending()
    {
        SendingObj.SetActive(true);
    }
}
