/*
 * Shows the current girl's affection from GameMain.Girl_Feeling, refreshed on each enable or by
 * calling UpDataUI.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面上当前妹纸的信息
/// </summary>
public class GirlInfo : MonoBehaviour
{
    public Text FeelingText;

    //主界面显示时刷新
    void OnEnable()
    {
        UpDataUI();
    }

    public void UpDataUI()
    {
        FeelingText.text = GameMain.Girl_Feeling.ToString();
    }
}
