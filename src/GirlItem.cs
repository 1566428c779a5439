/*
 * One selectable girl whose lock marker can be hidden.
 */
using UnityEngine;

/// <summary>
/// 选妹纸界面的一个妹纸
/// </summary>
public class GirlItem : MonoBehaviour
{
    public GameObject LockObj;

    //解锁妹纸
    public void UnLockGirl()
    {
        LockObj.SetActive(false);
    }
}
