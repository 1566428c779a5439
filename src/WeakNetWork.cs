/*
 * Runs ManagerScript's Heartbeat every 5 seconds after a 5-second delay until it is cancelled. It
 * also loads the login panel and passes callFun to that panel's LoginMain component.
 */
using UnityEngine;

/// <summary>
/// 弱网处理: 心跳的开关, 回到登录界面
/// </summary>
public class WeakNetWork
{
    public static WeakNetWork instance = new WeakNetWork();

    public void StartHeartBeat()
    {
        // The check keeps a second start from stacking another repeat.
        if (!ManagerScript.Instance.IsInvoking("Heartbeat"))
        {
            ManagerScript.Instance.InvokeRepeating("Heartbeat", 5, 5f);
        }
    }

    public void EndHeartBeat()
    {
        ManagerScript.Instance.CancelInvoke("Heartbeat");
    }

    //回到登录界面, 启动完成后回调
    public void LoadLogin(DELE_VOID callFun)
    {
        UIResourceLoadMgr.LoadUIPanel("LoginCamera", (o, args) =>
        {
            o.name = "LoginCamera";
            (o as GameObject).GetComponent<LoginMain>().mLoadCallFun = callFun;
        });
    }
}
