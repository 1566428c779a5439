/*
 * Tints every Image on this object and its children either gray or white, and white also replaces
 * any earlier color.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 置灰: 物体及子物体上的图片变灰或还原
/// </summary>
public class SetGray : MonoBehaviour
{
    public void SetGrayBy(bool bIsGray)
    {
        foreach (Image img in GetComponentsInChildren<Image>())
        {
            img.color = bIsGray ? Color.gray : Color.white;
        }
    }
}
