/*
 * Bridges the game to an Android activity for login, role reporting, payment, order lookup and
 * exit. Login replies arrive as pipe-separated strings: the second field is checked with the game
 * server, and the first becomes the player id. Pay stores the product in m_PluginPayVo with the
 * price in hundredths. PayGetSigin then gets an access key and order number from the server, opens
 * the wait UI, and passes five pipe-joined values to Java's pay.
 */
using System;
using LitJson;
using UnityEngine;

public class VIVOPlugin : MonoSingletion<VIVOPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo = null;

    protected override void OnAwake()
    {
        base.OnAwake();

        Transform pParent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "VIVOPlugin";
        transform.SetParent(pParent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitVIVOSdk");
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
        // Needs two '|' fields: the id first and the auth token second. Only the token goes to the
        // server.
        string[] retArr = args.Split('|');

        WWWForm wf = new WWWForm();
        wf.AddField("authtoken", retArr[1]);

        string url = CurrentBundleVersion.webGameServerIp + "vivo/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            // The id comes from the client string, not from the server reply.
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


    /// <summary>
    /// 上传角色信息
    /// </summary>
    public void UpLoadRoleInfo(string roleName, string uid)
    {
        // The uid comes first, then the role name, the reverse of the parameter order.
        string retArr = uid + "|" + roleName;
        _JaveObject.Call("sendRoleInfo", retArr);
    }
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // Whole units become floored hundredths: "6.5" gives 650 and then the string "650".
        float money = (float.Parse(Product_Price) * 100);
        double val = Math.Floor(money);

        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, val.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        WWWForm wf = new WWWForm();
        wf.AddField("orderTitle", m_PluginPayVo.Product_Name);
        wf.AddField("orderDesc", m_PluginPayVo.Product_Desc);
        wf.AddField("orderAmount", m_PluginPayVo.Product_Price);
        // extInfo is uid_productId_productName, so a '_' in the name makes the parts ambiguous.
        wf.AddField("extInfo", GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name);

        string url = CurrentBundleVersion.webGameServerIp + "vivo/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (data) =>
        {
            // Reads m_PluginPayVo at reply time; a later Pay call before this runs replaces the
            // values.
            JsonData mDta = data["data"];
            string retArr = m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Desc + "|" + m_PluginPayVo.Product_Price + "|" + Convert.ToString(mDta["accessKey"]) + "|" + Convert.ToString(mDta["orderNumber"]);
            // The wait UI opens only once the server reply is in hand, right before control passes
            // to Java.
            NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
            _JaveObject.Call("pay", retArr);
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
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }


    void QueryGetSigin(string cont)
    {
        WWWForm wf = new WWWForm();
        // The whole cont is sent as the string to sign and then reused as the prefix of the order
        // detail argument, cont|sign.
        wf.AddField("sign_str", cont);
        string url = CurrentBundleVersion.webGameServerIp + "huawei/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (data) =>
        {
            string sign = Convert.ToString(data["data"]["sign"]);
            string orderId = cont + "|" + sign;
            _JaveObject.Call("getOrderDetail", orderId);
        });

    }

    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
    }

}
