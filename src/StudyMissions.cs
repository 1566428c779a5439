/*
 * Once no study is running, sets the start button of every listed study back to interactable.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 研究列表
/// </summary>
public class StudyMissions : MonoBehaviour
{
    public List<StudyMission> List_SM;

    //没有进行中的研究, 按钮恢复
    public void NormalBtn()
    {
        foreach (StudyMission sm in List_SM)
        {
            sm.StartBtn.interactable = true;
        }
    }
}
