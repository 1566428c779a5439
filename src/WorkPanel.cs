/*
 * Exposes the work screen through the static Instance, which WorkMission reads for bHasWork, and
 * writes the role's Work_Count into WorkCountText.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 打工界面
/// </summary>
public class WorkPanel : MonoBehaviour
{
    public static WorkPanel Instance;
    public WorkMissions WorkMissionsScript;
    public Text WorkCountText;
    public bool bIsWorkBtn;//打工请求已发送

    void Awake()
    {
        Instance = this;
    }

    //打工次数
    public void SetWorkCount()
    {
        WorkCountText.text = GameMain.m_RoleData.BinaryData.Work_Count.ToString();
    }
}
