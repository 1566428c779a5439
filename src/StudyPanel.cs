/*
 * Exposes the study panel's scripts through a static instance; StudyCountAdd raises the role's
 * study count and shows the new value, so 4 becomes 5.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 研究界面
/// </summary>
public class StudyPanel : MonoBehaviour
{
    public static StudyPanel Instance;
    public StudyMissions StudyMissionsScript;
    public StudyBilityPoints StudyBilityPointsScript;
    public Text StudyCountText;
    public bool bClickStudyBtn;//研究请求已发送

    void Awake()
    {
        Instance = this;
    }

    //研究次数增加
    public void StudyCountAdd()
    {
        GameMain.m_RoleData.StudyCount++;
        StudyCountText.text = GameMain.m_RoleData.StudyCount.ToString();
    }
}
