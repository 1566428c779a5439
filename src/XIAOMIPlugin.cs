/*
 * Links the game to an Android activity for login and payment. A uid|session login reply is
 * checked with the game server, and the uid becomes the player id for ChannelMgr. Pay floors the
 * price to whole units and stores it in m_PluginPayVo. PayGetSigin then fetches an order id from
 * the server with a plain GET, opens the wait UI and hands Java three pipe-joined values.
 */
using LitJson;
using System;
using UnityEngine;

public class XIAOMIPlugin : MonoSingletion<XIAOMIPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo = null;

    protected override void OnAwake()
    {
        base.OnAwake();

        Transform pParent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "XIAOMIPlugin";
        transform.SetParent(pParent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitXIAOMISdk");
    }


    public void Login()
    {
        _JaveObject.Call("login");
    }

    public void CheckPay()
    {

    }

    private void CheckLoginSign(string args)
    {
        // Needs at least two '|' fields: the uid, then the session.
        string[] retArr = args.Split('|');
        WWWForm wf = new WWWForm();
        wf.AddField("uid", retArr[0]);
        wf.AddField("session", retArr[1]);

        string url = CurrentBundleVersion.webGameServerIp + "xiaomi/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            LoginSuccess(retArr[0]);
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
        // No scaling: the price stays in whole units and is floored, so "6.5" becomes "6".
        float money = (float.Parse(Product_Price));
        double val = Math.Floor(money);

        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, val.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        string url = CurrentBundleVersion.webGameServerIp + "xiaomi/pay/sign" + "";
        // A GET with no product data; the server is told nothing about the product here and only
        // supplies cpOrderId.
        NetLinkerManager.Http_Get_JsonData(url, false, (s) =>
        {
            JsonData data = s["data"];
            string order_id = Convert.ToString(data["cpOrderId"]);
            // Built from m_PluginPayVo at reply time, so a newer Pay call in between changes it.
            string cpUserInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
            // Three '|' fields: order id, uid_productId_productName, and the floored whole-unit
            // price.
            string retArr = order_id + "|" + cpUserInfo + "|" + m_PluginPayVo.Product_Price;
            NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
            _JaveObject.Call("pay", retArr);
        });
    }

    private void PaySuccess(string args)
    {
        // Closes the wait UI that PayGetSigin opened under the same key.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", "", null, null, false);
    }
    private void PayFail(string errorStr)
    {
        // Failure only closes the wait UI; no message is shown.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
}
