/// <summary>
/// 时间计算
/// </summary>
public class ComputeTime
{
    //本地Unix时间戳(秒)
    public static long GetTimeStamp()
    {
        return Help.GetNowTime();
    }
}
