/*
 * Connects the game to an Android activity for login, sign-out, role reporting and payment. Login
 * and sign-out both send an access token to the same server endpoint and store the returned
 * data.id in user_id. Login passes that id to ChannelMgr.DispatchLogin, and sign-out passes it to
 * ChannelMgr.Signout. PayGetSigin needs that user_id and the current role name: it asks the server
 * for an order, then forwards twelve pipe-joined values to Java's pay. Login must finish before
 * Pay so that user_id is set.
 */
using LitJson;
using System;
using UnityEngine;

public class QIHOOPlugin : MonoSingletion<QIHOOPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo = null;

    /// <summary>
    /// Null until a login or sign-out reply arrives; PayGetSigin sends it to both the server and
    /// Java.
    /// </summary>
    private string user_id;


    protected override void OnAwake()
    {
        base.OnAwake();

        Transform pParent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "QIHOOPlugin";
        transform.SetParent(pParent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitCOOLPADPlugin");
    }

    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
    }

    public void Login()
    {
        _JaveObject.Call("login");
    }

    private void Signout(string args)
    {
        // Role info is pushed through ChannelMgr before the token is rechecked, so the push
        // happens whatever the request later returns.
        MonoSingletion<ChannelMgr>.Instance.ExitGameUpLoadRoleInfo();

        string[] retArr = args.Split('|');
        WWWForm wf = new WWWForm();
        wf.AddField("mAccessToken", retArr[0]);

        string url = CurrentBundleVersion.webGameServerIp + "360/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            JsonData mData = s["data"];
            user_id = Convert.ToString(mData["id"]);
            // Sign-out is reported with the id the server returns, not with the token that was
            // received.
            MonoSingletion<ChannelMgr>.Instance.Signout(user_id);
        });
    }

    private void CheckLoginSign(string args)
    {
        string[] retArr = args.Split('|');
        WWWForm wf = new WWWForm();
        wf.AddField("mAccessToken", retArr[0]);

        string url = CurrentBundleVersion.webGameServerIp + "360/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            JsonData mData = s["data"];
            // No code field is checked; success is whatever data.id converts to.
            user_id = Convert.ToString(mData["id"]);
            LoginSuccess(user_id);
        });
    }

    public void UpLoadRoleInfo(string mUpLoadRoleInfoTemp, string rolename, string uid, string level, string gemNum)
    {
        // The field order differs from the parameter order: uid, rolename, gemNum,
        // mUpLoadRoleInfoTemp, level.
        string retArr = uid + "|" + rolename + "|" + gemNum + "|" + mUpLoadRoleInfoTemp + "|" + level;
        _JaveObject.Call("sendRoleInfo", retArr);
    }

    private void ExitGameUpLoadRoleInfo(string args)
    {
        MonoSingletion<ChannelMgr>.Instance.ExitGameUpLoadRoleInfo();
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

        // Scales to floored hundredths, e.g. "30" becomes 3000, which is stored as the string
        // "3000" and sent as amount.
        float money = (float.Parse(Product_Price) * 100);
        double val = Math.Floor(money);

        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, val.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        string callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        string app_uid = GameMain.m_uid;
        string app_uname = GameMain.m_RoleData.Name;
        string notify_url = CurrentBundleVersion.webGameServerIp + "360/pay/callback";
        string appName = Application.productName;

        WWWForm wf = new WWWForm();
        wf.AddField("product_id", m_PluginPayVo.Product_Id);
        wf.AddField("product_name", m_PluginPayVo.Product_Name);
        wf.AddField("amount", m_PluginPayVo.Product_Price);
        wf.AddField("app_uid", app_uid);
        wf.AddField("app_uname", app_uname);
        wf.AddField("app_ext1", callbackInfo);
        wf.AddField("user_id", user_id);

        string url = CurrentBundleVersion.webGameServerIp + "360/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (jd) =>
        {
            // Reads m_PluginPayVo when the reply arrives, so a newer Pay call in between changes
            // the values sent.
            string order_token = Convert.ToString(jd["data"]["order_token"]);
            string token_id = Convert.ToString(jd["data"]["token_id"]);
            string order_id = Convert.ToString(jd["data"]["order_id"]);
            // Twelve '|' fields: token_id, order_token, price in hundredths, name, product id,
            // notify URL, app name, role name, app uid, callback info, user_id and order_id.
            string playArgs = token_id + "|" + order_token + "|" + m_PluginPayVo.Product_Price + "|" + m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Id + "|" + notify_url + "|" + appName + "|" + app_uname + "|" + app_uid + "|" + callbackInfo + "|" + user_id + "|" + order_id;
            Debug.Log("----u--------order_id:" + order_id);
            _JaveObject.Call("pay", playArgs);
        });
    }

    private void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", "", null, null, false);
    }
    private void PayFail(string errorStr)
    {
        // Only closes the wait UI; no message is shown on failure.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
}
