/*
 * Holds one girl's collection on the memory main page as five id-to-byte maps, with an unlock
 * count and a lock cover. UpdateLock and StartUnLock both only hide LockObj.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 回忆主页上一个女孩的收藏: id -> 值
/// </summary>
public class MemoryMainZS : MonoBehaviour
{
    public Dictionary<ushort, byte> dic_HY = new Dictionary<ushort, byte>();
    public Dictionary<ushort, byte> dic_YH = new Dictionary<ushort, byte>();
    public Dictionary<ushort, byte> dic_XZ = new Dictionary<ushort, byte>();
    public Dictionary<ushort, byte> dic_ZP = new Dictionary<ushort, byte>();
    public Dictionary<ushort, byte> dic_ZC = new Dictionary<ushort, byte>();
    public short shUnlockCount;//已解锁数
    public Text UnlockText;
    public GameObject LockObj;

    public void UpdateLock()
    {
        LockObj.SetActive(false);
    }

    //购买后解锁
    public void StartUnLock()
    {
        LockObj.SetActive(false);
    }

    //刷新解锁数
    public void SetUnlockAgain()
    {
        // Call this after changing shUnlockCount, because the text does not follow the field on
        // its own.
        UnlockText.text = shUnlockCount.ToString();
    }
}
