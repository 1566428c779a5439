/*
 * One photo set, whose StartPlayUnLock only hides its lock cover.
 */
using UnityEngine;

/// <summary>
/// 一套写真
/// </summary>
public class MemoryXieZhen : MonoBehaviour
{
    public GameObject LockObj;

    public void StartPlayUnLock()
    {
        LockObj.SetActive(false);
    }
}
