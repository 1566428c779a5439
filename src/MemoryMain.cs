using UnityEngine;

/// <summary>
/// 回忆主页, 每个妹纸一项
/// </summary>
public class MemoryMain : MonoBehaviour
{
    public MemoryMeiZi[] arr_MMZS;
}
