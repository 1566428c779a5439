/*
 * Connects one Android channel's login and payment to the game through the current Unity activity,
 * and takes results back through private handlers that each accept one string. Login calls the
 * activity. CheckLoginSign then posts the returned sid to the game server, keeps accountId from
 * the reply and passes it to ChannelMgr.DispatchLogin. Pay stores the product in m_PluginPayVo and
 * asks the server for a signature. It then hands a pipe-joined order string to the activity, and
 * PaySuccess or PayFail closes the pay wait indicator. Role upload and payment reuse accountId, so
 * both need a finished login.
 */
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;

public class ALIGAMEPlugin : MonoSingletion<ALIGAMEPlugin>
{
    /// <summary>
    /// The current Android activity, fetched in OnAwake; each native call in this class goes
    /// through it, so it must be set before Login, ExitGame, CreatRole or a payment runs.
    /// </summary>
    AndroidJavaObject _JaveObject;
    PluginPayVo m_PluginPayVo;
    string accountId;
    //初始化
    protected override void OnAwake()
    {
        base.OnAwake();
        // Needs a GameObject already named "ChannelMgr", which ChannelMgr.OnAwake names; if none
        // exists, Find returns null and reading transform throws.
        var client = GameObject.Find("ChannelMgr").transform;
        // Unity's UnitySendMessage finds its target by GameObject name and calls a method taking
        // one string, which is the shape of the private handlers here, so this name must stay
        // fixed.
        gameObject.name = "ALIGAMEPlugin";
        transform.SetParent(client, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    //SDK初始化
    public void Init()
    {
        Debug.Log("------------InitALIGAMEPlugin");
    }
    //退出游戏
    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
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
        // args is pipe-separated; only the first field is read, as the sid.
        string[] str = args.Split(new char[] {'|'});

        WWWForm form = new WWWForm();
        form.AddField("sid", str[0]);
        string url = CurrentBundleVersion.webGameServerIp + "ali/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            var data = s["data"];
            accountId = data["accountId"].ToString();

            LoginSuccess(accountId);
        });
    }
    //角色信息上传
    public void UpLoadRoleInfo(string rolename, string uid)
    {
        WWWForm form = new WWWForm();
        form.AddField("rolename", rolename);
        form.AddField("uid", uid);
        form.AddField("accountId", accountId);

        string url = CurrentBundleVersion.webGameServerIp + "ali/game_info" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, null);
    }
    
    //创建角色
    public void CreatRole(string roleName, string uid)
    {
        // The native side gets "uid|roleName", e.g. uid 1001 and name Ann give "1001|Ann".
        string str = uid + "|" + roleName;
        _JaveObject.Call("creatRole", str);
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
        // A null or empty message falls back to a generic retry text.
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
        m_PluginPayVo = new PluginPayVo(Product_Id,
                                         Product_Name,
                                         Product_Price, Product_Desc);
        // Pay returns at once; the order reaches the activity only after the signature reply
        // arrives.
        PayGetSigin();
    }

    void PayGetSigin()
    {
        string notify_url = CurrentBundleVersion.webGameServerIp + "ali/pay/callback" + "";
        // Server time down to the second, as fourteen digits, so two orders placed within one
        // second get the same id.
        string cpOrderId = (ServerTime.GetDateTimeNow()).ToString("yyyyMMddHHmmss");//游戏方自行生成的订单号
        
        WWWForm form = new WWWForm();
        form.AddField("notifyUrl", notify_url);
        //扩展信息【此参数必须是能够标识唯一用户的信息，不能为空。这个字段在支付成功后通知应用服务器。透传不作任何处理】
        var callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        form.AddField("callbackInfo", callbackInfo);
        form.AddField("amount", m_PluginPayVo.Product_Price);
        form.AddField("cpOrderId", cpOrderId);
        form.AddField("accountId", accountId);
        string url = CurrentBundleVersion.webGameServerIp + "ali/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            string sign = s["data"]["sign"].ToString();

            // Field order sent to native: price|cpOrderId|accountId|callbackInfo|notify_url|sign;
            // the cpOrderId and callbackInfo that were posted for signing are reused here, so the
            // signed values match.
            string pay_str = m_PluginPayVo.Product_Price
                            + "|" + cpOrderId + "|" + accountId + "|" + callbackInfo + "|" + notify_url + "|" + sign;
            _JaveObject.Call("pay", pay_str);
        });
    }

    void PaySuccess(string args)
    {
        // Both outcomes close the "PayWaitEffectClock" wait UI; only success shows a message.
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", string.Empty, null, null, false);
    }

    void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }
}
