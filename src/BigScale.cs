using UnityEngine;

/// <summary>
/// 按钮按下放大的效果
/// </summary>
public class BigScale : MonoBehaviour
{
}
