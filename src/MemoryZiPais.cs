/*
 * Selfie head list that tracks the selected and previous selfie and a pending head-change flag.
 */
using UnityEngine;

/// <summary>
/// 回忆界面的妹纸自拍头像列表
/// </summary>
public class MemoryZiPais : MonoBehaviour
{
    public MemoryZiPai SelectMemroyZiPaiScript;
    public MemoryZiPai LastMemoryZiPaiScript;
    public bool bIsUpdateHead;//换头像请求已发送
}
