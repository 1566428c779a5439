/*
 * Loads the head texture named by the role's Head value into HeadImage; for example, Head 3 loads
 * touxiang_man_3.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置界面里当前的头像
/// </summary>
public class SettingSelectHead : MonoBehaviour
{
    public RawImage HeadImage;

    public void SetHead()
    {
        UIResourceLoadMgr.LoadAsset_Texture(string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head), null, HeadImage);
    }
}
