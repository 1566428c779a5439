using UnityEngine;

/// <summary>
/// 珍藏列表的一行
/// </summary>
public class MemoryZCS : MonoBehaviour
{
    public MemoryItem[] arr_ZC;
}
