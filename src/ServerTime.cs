/*
 * Keeps a server-minus-local offset in seconds and adds it to the local clock. Until
 * RequestServerTime's reply arrives, the offset is zero, so GetDateTimeNow returns plain local
 * time.
 */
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

    //向服务器请求时间, 记下与本地时间的差
    public static void RequestServerTime(DELE_VOID callFun)
    {
        NetLinkerManager.Http_Get_JsonData(CurrentBundleVersion.webGameServerIp + "server/time", false, (jd) =>
        {
            // For example, a server value of 1000 and a local value of 990 store 10, and later
            // reads add ten seconds.
            RoleData_Ex.ServerTimeStamp = (int)jd["data"] - Help.GetNowTime();
            if (callFun != null)
            {
                callFun();
            }
        });
    }
}
