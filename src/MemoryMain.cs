using UnityEngine;

/// <summary>
/// 回忆主页, 每个女孩一张
/// </summary>
public class MemoryMain : MonoBehaviour
{
    public MemoryMainZS[] arr_MMZS;
}
