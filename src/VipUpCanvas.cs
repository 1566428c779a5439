/*
 * While a level-up popup exists isLevelUp stays true; destroying it clears the flag and runs the
 * stored mCallFun once.
 */
using UnityEngine;

/// <summary>
/// VIP升级弹窗, 关闭后执行mCallFun
/// </summary>
public class VipUpCanvas : MonoBehaviour
{
    public static bool isLevelUp;
    public static DELE_VOID mCallFun;

    void Awake()
    {
        isLevelUp = true;
    }

    void OnDestroy()
    {
        isLevelUp = false;
        if (mCallFun != null)
        {
            mCallFun();
            mCallFun = null;
        }
    }
}
