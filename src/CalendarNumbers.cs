using UnityEngine;

/// <summary>
/// 日历上的数字
/// </summary>
public class CalendarNumbers : MonoBehaviour
{
}
