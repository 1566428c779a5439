/// <summary>
/// 一项研究
/// </summary>
public class StudyMission : GZItem
{
    /// <summary>
    /// Passes the role's StudyData to ShowOne to refresh this item's display.
    /// </summary>
    public void WorkState()
    {
        ShowOne(GameMain.m_RoleData.BinaryData.StudyData);
    }

    //领取奖励, 回到空闲
    public void GetReward(byte num, ushort value, byte type1, ushort value1, byte type2, ushort value2)
    {
        // Only hides the claim object; the reward values passed in are not used here.
        GetObj.SetActive(false);
    }
}
