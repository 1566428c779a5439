/*
 * Stores which girl, place, and route or event a date uses, then lets its caller continue.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 约会界面, 在DateTime/DateTimeCanvas上
/// </summary>
public class DateTimeMain : MonoBehaviour
{
    public ushort ushGirlId;
    public byte byPlaceId;
    public byte byPath;//街头约会为路线, 日历事件为事件id
    public bool bIsEvent;//日历事件

    public IEnumerator StartDateTime(ushort girlId, byte placeId, byte path, bool isEvent)
    {
        ushGirlId = girlId;
        byPlaceId = placeId;
        byPath = path;
        bIsEvent = isEvent;
        // Waits one frame after storing, so a coroutine caller resumes on the next frame.
        yield return null;
    }
}
