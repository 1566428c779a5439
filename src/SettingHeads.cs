using UnityEngine;

/// <summary>
/// 设置界面的头像列表: 上次选中的和现在选中的
/// </summary>
public class SettingHeads : MonoBehaviour
{
    public SettingHead LastSH;
    public SettingHead NowSH;
}
