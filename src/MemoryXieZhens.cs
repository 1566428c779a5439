using UnityEngine;

/// <summary>
/// 写真列表, NowXieZhenScript为打开的写真
/// </summary>
public class MemoryXieZhens : MonoBehaviour
{
    public MemoryXieZhen NowXieZhenScript;
}
