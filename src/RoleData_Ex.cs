/// <summary>
/// 角色的附加数据
/// </summary>
public class RoleData_Ex
{
    // 服务器时间戳减本地时间戳
    public static int ServerTimeStamp;
}
