/// <summary>
/// 广告管理. 广告SDK不在这里: 只记下玩家的uid
/// </summary>
public class AdMgr
{
    public string m_uid;

    public void Init(string uid)
    {
        m_uid = uid;
    }
}
