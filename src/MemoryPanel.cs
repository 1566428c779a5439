/*
 * Memory screen holding its sub-lists, the unlock flags and the girl shown. Awake stores the
 * component in the static Instance, so the last one to wake replaces any earlier one.
 */
using UnityEngine;

/// <summary>
/// 回忆(收藏)界面
/// </summary>
public class MemoryPanel : MonoBehaviour
{
    public static MemoryPanel Instance;
    public MemoryMain MemoryMainScript;
    public MemoryHuiYis MemorHuiYisScript;
    public MemoryXieZhens MemoryXieZhensScript;
    public MemoryZhenCangs MemoryZhenCangsScript;
    public MemoryZiPais MemoryZiPaisScript;
    public bool bUnLockSend;//解锁请求已发送
    public bool bIsLock;//等待解锁时锁住操作
    public byte byNowGirlOrder;//当前显示的女孩

    void Awake()
    {
        Instance = this;
    }
}
