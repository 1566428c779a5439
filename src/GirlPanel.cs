/*
 * Girl selection screen that exposes itself through Instance and hides its waiting mask with
 * CloseMask.
 */
using UnityEngine;

/// <summary>
/// 选妹纸界面, 在Girls/GirlsCanvas上
/// </summary>
public class GirlPanel : MonoBehaviour
{
    public static GirlPanel Instance;
    public GirlSetGirls GirlSetGirlsScript;
    public GameObject MaskObj;//等女孩信息时的遮罩

    void Awake()
    {
        Instance = this;
    }

    public void CloseMask()
    {
        MaskObj.SetActive(false);
    }
}
