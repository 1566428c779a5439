/*
 * One task row. ReduceNum lowers today's remaining count and shows it, WorkState passes the girl's
 * TaskData to ShowOne, and GetReward hides GetObj.
 */
using UnityEngine.UI;

/// <summary>
/// 一项任务
/// </summary>
public class MissionItem : GZItem
{
    public int iNum;//今日剩余次数
    public Text NumText;

    public void ReduceNum()
    {
        iNum--;
        NumText.text = iNum.ToString();
    }

    public void WorkState()
    {
        ShowOne(GameMain.m_GirlBinaryData.TaskData);
    }

    //领取奖励, 回到空闲
    public void GetReward()
    {
        GetObj.SetActive(false);
    }
}
