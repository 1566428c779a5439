/*
 * Publishes itself as a static instance on Awake, so other code can call it to show the
 * account-binding object.
 */
using UnityEngine;

/// <summary>
/// 设置按钮
/// </summary>
public class SettingBtn : MonoBehaviour
{
    public static SettingBtn Instance;
    public GameObject BinDingObj;

    void Awake()
    {
        Instance = this;
    }

    //打开账号绑定
    public void OpenBinDing()
    {
        BinDingObj.SetActive(true);
    }
}
