using UnityEngine;

/// <summary>
/// 回忆主页的妹纸
/// </summary>
public class MemoryMeiZi : MonoBehaviour
{
    public GameObject LockObj;

    //解锁
    public void StartUnLock()
    {
        LockObj.SetActive(false);
    }
}
