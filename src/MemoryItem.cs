/*
 * One memory slot whose lock and re-unlock price markers are hidden as each step completes.
 */
using UnityEngine;

/// <summary>
/// 回忆/珍藏的一格
/// </summary>
public class MemoryItem : MonoBehaviour
{
    public GameObject LockObj;
    public GameObject MoneyObj;//再次解锁的价格

    public void StartUnLock()
    {
        LockObj.SetActive(false);
    }

    //再次解锁已付费
    public void ReduceMoney()
    {
        MoneyObj.SetActive(false);
    }
}
