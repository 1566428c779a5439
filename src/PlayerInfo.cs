/*
 * Shows the player's name from GameMain.m_RoleData and refreshes it each time the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面上玩家的信息
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    public Text NameText;

    //主界面显示时刷新
    void OnEnable()
    {
        UpDataUI();
    }

    public void UpDataUI()
    {
        NameText.text = GameMain.m_RoleData.Name;
    }
}
