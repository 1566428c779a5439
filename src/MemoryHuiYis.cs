using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 回忆列表, 每行三个
/// </summary>
public class MemoryHuiYis : MonoBehaviour
{
    public List<MemoryMems> List_MemoryMems;
}
