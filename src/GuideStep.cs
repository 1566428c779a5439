/// <summary>
/// 新手引导的步骤, 与Commons.byGuideStep比较
/// </summary>
public enum GuideStep
{
    FanWei = 30,//发微信
}
