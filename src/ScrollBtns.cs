/*
 * Exposes a lock flag through a static instance, and ResetIsLock clears that flag again.
 */
using UnityEngine;

/// <summary>
/// 地点按钮列表, 点击后锁住直到服务器返回
/// </summary>
public class ScrollBtns : MonoBehaviour
{
    public static ScrollBtns Instance;
    public bool bIsLock;

    void Awake()
    {
        Instance = this;
    }

    public void ResetIsLock()
    {
        bIsLock = false;
    }
}
