/*
 * Shares press and drag position state through a static Instance that is set in Awake.
 */
using UnityEngine;

/// <summary>
/// 拖动卡片的按下状态
/// </summary>
public class DragObjs : MonoBehaviour
{
    public static DragObjs Instance;
    public bool b_isPressed;
    public float fLastPosX;

    void Awake()
    {
        Instance = this;
    }
}
