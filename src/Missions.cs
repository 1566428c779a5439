/*
 * Task list that holds the task rows as MissionItem components.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务列表
/// </summary>
public class Missions : MonoBehaviour
{
    public List<MissionItem> List_MI;
}
