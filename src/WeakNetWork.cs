/// <summary>
/// 弱网处理: 心跳的开关
/// </summary>
public class WeakNetWork
{
    public static WeakNetWork instance = new WeakNetWork();

    public void StartHeartBeat()
    {
        if (!ManagerScript.Instance.IsInvoking("Heartbeat"))
        {
            ManagerScript.Instance.InvokeRepeating("Heartbeat", 5, 5f);
        }
    }

    public void EndHeartBeat()
    {
        ManagerScript.Instance.CancelInvoke("Heartbeat");
    }
}
