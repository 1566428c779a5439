/*
 * Shows or hides this head's selection marker, with each call setting the marker's active state
 * directly.
 */
using UnityEngine;

/// <summary>
/// 头像列表里的一个头像
/// </summary>
public class SettingHead : MonoBehaviour
{
    public GameObject SelectObj;

    public void Select()
    {
        SelectObj.SetActive(true);
    }

    public void DisSelect()
    {
        SelectObj.SetActive(false);
    }
}
