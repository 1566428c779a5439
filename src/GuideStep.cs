/// <summary>
/// 新手引导的步骤, 与Commons.byGuideStep比较
/// </summary>
public enum GuideStep
{
    FanWei = 30,//发微信
    WorkLookEnd = 33,//看完打工
    /// <summary>
    /// Unnumbered entries follow the previous one: this is 34, StudyLookEnd is 37.
    /// </summary>
    GetWorkEnd,//领取打工
    SetOneEnd = 36,//开始研究
    StudyLookEnd,//看完研究
    GetStudyEnd,//领取研究
    SetMissionEnd = 40,//开始任务
    MissionLookEnd,//看完任务
    GetMissionEnd,//领取任务
}
