/// <summary>
/// TalkingData统计上报
/// </summary>
public class TalkingDataCtr : MonoSingletion<TalkingDataCtr>
{
    void OnEvent(string strEvent, ushort id)
    {
        LogManager.Log("TalkingData " + strEvent + " " + id);
    }

    public void SetYHUnLock(ushort id)
    {
        OnEvent("YHUnLock", id);
    }

    public void SetXZUnlock(ushort id)
    {
        OnEvent("XZUnlock", id);
    }

    public void SetZPUnlock(ushort id)
    {
        OnEvent("ZPUnlock", id);
    }

    public void SetZCUnlock(ushort id)
    {
        OnEvent("ZCUnlock", id);
    }

    public void DayBegin(byte byGirlOrder, string strDay)
    {
        OnEvent("DayBegin" + strDay, byGirlOrder);
    }
}
