using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 珍藏列表, 每行三个
/// </summary>
public class MemoryZhenCangs : MonoBehaviour
{
    public List<MemoryZCS> List_MemoryZCS;
}
