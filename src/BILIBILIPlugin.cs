/*
 * Connects another Android channel's login and payment to the game through the current activity.
 * CheckLoginSign receives uid and access_token and has the game server verify them. On code 0 it
 * passes uid to ChannelMgr.DispatchLogin; otherwise it shows a failure dialog. Pay converts the
 * price to whole cents before storing it in m_PluginPayVo, so PayGetSigin reads Product_Price as
 * cents. PayGetSigin asks the server to sign a summary string, then passes the order to the
 * activity's pay method.
 */
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;

public class BILIBILIPlugin : MonoSingletion<BILIBILIPlugin>
{

    AndroidJavaObject _JaveObject;
    PluginPayVo m_PluginPayVo;
    //初始化
    protected override void OnAwake()
    {
        base.OnAwake();
        var client = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "BILIBILIPlugin";
        transform.SetParent(client, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    //SDK初始化
    public void Init()
    {
        Debug.Log("------------InitBILIBILIPlugin");
        // The activity's init takes a single bool, passed as false here.
        _JaveObject.Call("init", false);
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
        // Expects "uid|access_token"; with fewer than two fields, argss[1] throws.
        string[] argss = args.Split(new char[] {'|'});

        WWWForm form = new WWWForm();
        form.AddField("uid", argss[0]);
        form.AddField("access_token", argss[1]);
        string url = CurrentBundleVersion.webGameServerIp + "bilibili/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            // The uid from the native message, not anything from the reply, becomes the login id.
            LoginSuccess(argss[0]);
        });
    }
    //角色信息上传
    public void UpLoadRoleInfo(string roleName,string uid)
    {
        string str =  uid  + "|" +roleName ;
        _JaveObject.Call("sendRoleInfo", str);
    }
    //角色创建
    public void CreatRole(string roleName, string uid)
    {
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
        // Yuan to cents, floored: "6" gives 600f, Math.Floor keeps 600, stored as "600"; a value
        // like "6.005" drops to 600.
        float fee = float.Parse(Product_Price) * 100;
        double fee_2 = Math.Floor(fee);

        m_PluginPayVo = new PluginPayVo(Product_Id,
                                         Product_Name,
                                         fee_2.ToString(), Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        int fee = int.Parse(m_PluginPayVo.Product_Price);
        string notify_url = string.Empty;
        // Ticks counts 100-nanosecond intervals of local time, so the order number is "T" followed
        // by that count.
        string out_trade_number = "T" + System.DateTime.Now.Ticks;
        // Ten coins per yuan: a fee of 600 cents gives 600 / 100 * 10 = 60.
        int coin = (int)(fee / 100d * 10d);//游戏币数量
        // Pieces are joined with no separator, e.g. coin 60 and fee 600 give "60600", then
        // notify_url and the order number; the server signs this text.
        string body = coin.ToString() + fee.ToString() + notify_url + out_trade_number;

        WWWForm form = new WWWForm();
        form.AddField("sign_str", body);
        
        string url = CurrentBundleVersion.webGameServerIp + "bilibili/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            string sign = s["data"]["sign"].ToString();

            var callbackInfo = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
            // Native order string: fee in cents|order
            // number|name|desc|callbackInfo|notify_url|sign.
            string pay_str = fee.ToString()
                            + "|" + out_trade_number + "|" + m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Desc + "|" + callbackInfo + "|" + notify_url+ "|" + sign;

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
