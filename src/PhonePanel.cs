using UnityEngine;

/// <summary>
/// 手机界面
/// </summary>
public class PhonePanel : MonoBehaviour
{
    public static PhonePanel Instance;
    public bool bIsCreateHelp;//帮助界面正在打开

    void Awake()
    {
        Instance = this;
    }
}
