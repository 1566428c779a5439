using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 打工列表
/// </summary>
public class WorkMissions : MonoBehaviour
{
    public List<WorkMission> List_WMS;
    public bool bHasWork;//有工作进行中或未领取
}
