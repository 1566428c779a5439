/*
 * Bridges the game to an Android activity for login and payment: OnAwake caches the current
 * activity, and the public calls (Login, CheckPay, Pay) invoke its Java methods by name. Results
 * come back through handlers that take one string, split its pipe-delimited arguments, verify them
 * with the game server over HTTP, and then forward to ChannelMgr or show a message box. Paying is
 * a round trip: Java builds the content to sign, the server signs it, and the signature goes back
 * to Java's pay.
 */
using LitJson;
using System;
using UnityEngine;

public class HUAWEIPlugin : MonoSingletion<HUAWEIPlugin>
{
    private AndroidJavaObject _JaveObject;

    protected override void OnAwake()
    {
        base.OnAwake();

        // GameObject.Find only sees active objects and returns null otherwise, so an active
        // ChannelMgr object must already exist or the .transform access throws.
        Transform pParent = GameObject.Find("ChannelMgr").transform;
        // A fixed name gives native code a stable target: Unity's native-to-managed messaging
        // finds a GameObject by name and calls a method that takes one string, which is the shape
        // of the handlers below.
        gameObject.name = "HUAWEIPlugin";
        transform.SetParent(pParent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitHUAWEISdk");
    }

    public void Login()
    {
        _JaveObject.Call("login");
    }

    public void CheckPay()
    {
        _JaveObject.Call("checkPay");
    }


    private void CheckLoginSign(string args)
    {
        // Expects at least four '|' fields in the order ts, playerId, playerLevel, playerSSign;
        // with fewer, this throws IndexOutOfRangeException before any request is sent.
        string[] retArr = args.Split('|');
        WWWForm wf = new WWWForm();
        wf.AddField("ts", retArr[0]);
        wf.AddField("playerId", retArr[1]);
        wf.AddField("playerLevel", retArr[2]);
        wf.AddField("playerSSign", retArr[3]);

        string url = CurrentBundleVersion.webGameServerIp + "huawei/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            LoginSuccess(retArr[1]);
        });
    }

    private void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        MonoSingletion<ChannelMgr>.Instance.DispatchLogin(pid);

    }
    private void LoginFaile(string errStr)
    {
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, "", null, null, false);
    }


    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // The wait UI stays open until PaySuccess or PayFail closes it under the same key.
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
        Product_Desc = "购买" + Product_Name;
        string retArr = Product_Price + "|" + Product_Name + "|" + Product_Desc + "|" + GameMain.m_uid + "_" + Product_Id;
        string ret = _JaveObject.Call<string>("getPaySignContent", retArr);
        PayGetSigin(ret);
    }
    private void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", "", null, null, false);
    }
    private void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
    void PayGetSigin(string cont)
    {
        WWWForm wf = new WWWForm();
        wf.AddField("sign_str", cont);
        string url = CurrentBundleVersion.webGameServerIp + "huawei/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (data) =>
        {
            string sign = Convert.ToString(data["data"]["sign"]);
            _JaveObject.Call("pay", sign);
        });
    }

    void QueryGetSigin(string cont)
    {
        WWWForm wf = new WWWForm();
        wf.AddField("sign_str", cont);
        string url = CurrentBundleVersion.webGameServerIp + "huawei/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (data) =>
        {
            string sign = Convert.ToString(data["data"]["sign"]);
            string orderId = cont + "|" + sign;
            _JaveObject.Call("getOrderDetail", orderId);
        });

    }

}
