using UnityEngine;

/// <summary>
/// 选妹纸界面, 在Girls/GirlsCanvas上
/// </summary>
public class GirlPanel : MonoBehaviour
{
    public static GirlPanel Instance;
    public GirlSetGirls GirlSetGirlsScript;

    void Awake()
    {
        Instance = this;
    }
}
