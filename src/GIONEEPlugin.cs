/*
 * Connects another Android channel's login and payment to the game. CheckLoginSign receives three
 * pipe-separated fields and keeps the first as playerId and the third as userId. It has the server
 * verify the second as a token and dispatches playerId on code 0. Pay stores the product, and
 * PayGetSigin posts user, amount, subject and ext info to the server. The returned orderInfo
 * object is turned back into JSON text and passed to the activity's pay method.
 */
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;

public class GIONEEPlugin : MonoSingletion<GIONEEPlugin>
{

    AndroidJavaObject _JaveObject;
    PluginPayVo m_PluginPayVo;

    string playerId;
    string userId;
    //初始化
    protected override void OnAwake()
    {
        base.OnAwake();
        var client = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "GIONEEPlugin";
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
        // Needs three fields; with fewer, str[2] throws.
        string[] str = args.Split(new char[] {'|'});
        // Kept before the request: playerId is dispatched on success, and userId is later sent as
        // user_id when paying.
        playerId = str[0];
        userId = str[2];
        WWWForm form = new WWWForm();
        form.AddField("amigoToken", str[1]);
        string url = CurrentBundleVersion.webGameServerIp + "gionee/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            LoginSuccess(playerId);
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
        // The price is kept as given, not converted to cents; the server expects an integer
        // amount.
        m_PluginPayVo = new PluginPayVo(Product_Id,
                                         Product_Name,
                                         Product_Price, Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        var ext_info = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        WWWForm form = new WWWForm();
        //调用SDK计费支付的用户ID （不是游戏的角色ID)
        form.AddField("user_id", userId);
        form.AddField("total_fee", m_PluginPayVo.Product_Price);//支付金额必须为整数
        form.AddField("subject", m_PluginPayVo.Product_Name);
        form.AddField("ext_info", ext_info);
        
        string url = CurrentBundleVersion.webGameServerIp + "gionee/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            // orderInfo is serialized with LitJson, so the activity gets JSON text of that object
            // rather than a pipe string.
            string orderInfo = LitJson.JsonMapper.ToJson(s["data"]["orderInfo"]);
            Debug.Log("----u--------orderInfo:" + orderInfo);
            _JaveObject.Call("pay", orderInfo);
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
