/*
 * Drives one work slot. Unlocking hides its lock, and WorkState looks up this slot's record in the
 * role's Work_List by num for GZItem's ShowState.
 */
using UnityEngine;

/// <summary>
/// 一份工作
/// </summary>
public class WorkMission : GZItem
{
    public GameObject LockObj;//未开放

    public void OpenWork()
    {
        LockObj.SetActive(false);
    }

    public void WorkState()
    {
        // Find gives null when no record has this worknum. The flag passed is true only while no
        // work is running or waiting to be claimed.
        ShowState(GameMain.m_RoleData.BinaryData.Work_List.Find(w => w.worknum == num), !WorkPanel.Instance.WorkMissionsScript.bHasWork);
    }

    //没有进行中的工作, 按钮恢复
    public void BtnNormal()
    {
        StartBtn.interactable = true;
    }

    //回到空闲
    public void NormalState()
    {
        WorkingObj.SetActive(false);
        GetObj.SetActive(false);
    }
}
