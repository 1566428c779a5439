/*
 * Task screen whose Awake stores it as the static Instance so other code can reach its list.
 */
using UnityEngine;

/// <summary>
/// 任务界面
/// </summary>
public class MissionPanel : MonoBehaviour
{
    public static MissionPanel Instance;
    public Missions MissionsScript;

    void Awake()
    {
        Instance = this;
    }
}
