/*
 * Main-screen button whose red tip marker ShowTip turns on.
 */
using UnityEngine;

/// <summary>
/// 主界面上带提示红点的按钮
/// </summary>
public class MainBtn : MonoBehaviour
{
    public GameObject TipObj;

    public void ShowTip()
    {
        TipObj.SetActive(true);
    }
}
