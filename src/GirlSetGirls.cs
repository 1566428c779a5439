using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选妹纸界面的妹纸列表
/// </summary>
public class GirlSetGirls : MonoBehaviour
{
    public List<GirlItem> List_Girls = new List<GirlItem>();
}
