using UnityEngine;

/// <summary>
/// 回忆列表的一行
/// </summary>
public class MemoryMems : MonoBehaviour
{
    public MemoryItem[] arr_mhy;
}
