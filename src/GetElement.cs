/*
 * Hands out components by index from arrays filled on the object, so screens can look up their
 * parts without fields of their own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面元素表: 按序号取界面上的组件
/// </summary>
public class GetElement : MonoBehaviour
{
    public Text[] m_Texts;
    public Button[] m_Buttons;
    public GameObject[] m_GameObjects;
    public RectTransform[] m_RectTransforms;
    public RawImage[] m_RawImages;
    public GetElement[] m_GetElements;

    /// <summary>
    /// Indices come from ERoleInfoOBJ; for example, OBJ_NAME (2) reads m_Texts[2]. An index outside
    /// the array throws IndexOutOfRangeException.
    /// </summary>
    public Text getText(int index)
    {
        return m_Texts[index];
    }

    public Button getButton(int index)
    {
        return m_Buttons[index];
    }

    public GameObject getGameObject(int index)
    {
        return m_GameObjects[index];
    }

    public RectTransform getRectTransform(int index)
    {
        return m_RectTransforms[index];
    }

    public RawImage getRawImage(int index)
    {
        return m_RawImages[index];
    }

    public GetElement getGetElement(int index)
    {
        return m_GetElements[index];
    }
}
