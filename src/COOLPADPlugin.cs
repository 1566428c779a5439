/*
 * Wires a third Android channel into the game's login and payment. CheckLoginSign posts the auth
 * code from the activity to the game server. It keeps access_token and openid from the reply and
 * dispatches openid as the login id. Pay converts the price to cents in m_PluginPayVo. PayGetSigin
 * then gets a signature with a GET request and sends access_token, openid and product details to
 * the activity, so it depends on a finished login.
 */
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;

public class COOLPADPlugin : MonoSingletion<COOLPADPlugin>
{
    AndroidJavaObject _JaveObject;
    PluginPayVo m_PluginPayVo;

    /// <summary>
    /// Both are set only by the login-sign reply and are read again when building the pay string.
    /// </summary>
    string access_token;
    string openid;
    //初始化
    protected override void OnAwake()
    {
        base.OnAwake();
        var client = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "COOLPADPlugin";
        transform.SetParent(client, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    //SDK初始化
    public void Init()
    {
        Debug.Log("------------InitCOOLPADPlugin");
    }
    //退出游戏
    public void ExitGame()
    {
    }

    //登录
    public void Login()
    {
        _JaveObject.Call("login");
    }
    //退出登录
    void Signout(string args)
    {
        //退出打开登陆界面
        ChannelMgr.Instance.Signout();
        
    }
    //验证登录完毕回调
    void CheckLoginSign(string args)
    {
        // Only the first pipe-separated field is used, as the auth code.
        string[] str = args.Split(new char[] {'|'});

        WWWForm form = new WWWForm();
        form.AddField("mAuthCode", str[0]);
        string url = CurrentBundleVersion.webGameServerIp + "cool/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            var data = s["data"];
            // The reply must hold data.access_token and data.openid; openid becomes the id passed
            // to ChannelMgr.
            access_token = data["access_token"].ToString();
            openid = data["openid"].ToString();

            LoginSuccess(openid);
        });
    }
    //角色信息上传
    public void UpLoadRoleInfo(string rolename, string uid)
    {
    }
    //登录成功
    void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);

        ChannelMgr.Instance.DispatchLogin(pid);
    }
    //登录失败
    void LoginFaile(string errStr)
    {
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty, null, null, false);
    }

    //支付
    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // Same floored yuan-to-cents step as BILIBILIPlugin: "1" becomes 100f, then "100".
        float fee = float.Parse(Product_Price) * 100;
        double fee_2 = Math.Floor(fee);

        m_PluginPayVo = new PluginPayVo(Product_Id,
                                         Product_Name,
                                         fee_2.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        //扩展信息【此参数必须是能够标识唯一用户的信息，不能为空。这个字段在支付成功后通知应用服务器。透传不作任何处理】
        var callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        
        string url = CurrentBundleVersion.webGameServerIp + "cool/pay/sign" + "";
        // A GET with no form, so no order data goes to the server; sign comes only from its reply.
        NetLinkerManager.Http_Get_JsonData(url, false, s =>
        {
            string sign = s["data"]["sign"].ToString();

            string Year = "1" ;
            // Native order string: access_token|openid|name|callbackInfo|"1"|sign.
            string pay_str = access_token+"|"+openid  + "|" + m_PluginPayVo.Product_Name+"|"
                            + callbackInfo + "|" + Year + "|"+ sign;
            _JaveObject.Call("pay", pay_str);
        });
    }

    //支付后成功回调
    void PaySuccess(string args)
    {
        // Both outcomes close the "PayWaitEffectClock" wait UI; only success shows a message.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty, null, null, false);
    }

    //支付后回调失败
    void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
}
