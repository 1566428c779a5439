using System;

/// <summary>
/// 服务器时间
/// </summary>
public class ServerTime
{
    public static DateTime GetDateTimeNow()
    {
        return DateTime.Now.AddSeconds(RoleData_Ex.ServerTimeStamp);
    }
}
