/// <summary>
/// 手机数据: missed_call为1时有未接来电
/// </summary>
public class PhoneDataVo
{
    public int missed_call;
}
