/*
 * Bridges the channel that ChannelMgr uses to its Android activity. Login, exit, role reports,
 * order ids and payment go out as activity calls. Results come back through LoginCheck and the
 * private one-string handlers. LoginCheck has the game server verify umid and token and dispatches
 * umid on code 0. Pay builds a form in GetSign, caching the order fields, posts it for a
 * signature, then calls PayMent with the signed values.
 */
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;

public class DANGLEPlugin : MonoSingletion<DANGLEPlugin>
{

    protected override void OnAwake()
    {
        base.OnAwake();
        var client = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "DANGLEPlugin";
        transform.SetParent(client, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // activity is declared below; field order in the class does not matter in C#.
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    AndroidJavaObject activity;
    /// <summary>
    /// Order fields cached by GetSign and read in Pay's response callback; a second Pay before the
    /// first reply replaces them.
    /// </summary>
    string str_TransNo;
    string str_ext;
    string str_money;
    string str_roleId;
    string str_productId;
    string str_prdouctName;
    string str_umid;

    #region 物理返回键
    //退出游戏
    public void ExitGame()
    {
        activity.Call("exitGame");
    }
    #endregion

    #region 登录 Login
    /// <summary>
    /// Set by LoginCheck and read again inside its response callback.
    /// </summary>
    string umid = string.Empty;

    public void Login(string zoneId = "1", string zoneName = "001", string roleId = "1", string roleName = "001")
    {
        if (activity != null)
            activity.Call("Login", zoneId, zoneName, roleId, roleName);
    }

    public void LoginCheck(string mes)
    {
        // Expects "umid|token"; with fewer than two fields, vals[1] throws.
        string[] vals = mes.Split('|');
        umid = vals[0];
        string token = vals[1];
        Debug.Log("-----umid:" + umid);
   
        WWWForm form = new WWWForm();
        form.AddField("token", token);
        form.AddField("umid", umid);
        
        string url = CurrentBundleVersion.webGameServerIp + "dangle/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            LoginSuccess(umid);
        });
    }
    void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);

        ChannelMgr.Instance.DispatchLogin(pid);
    }

    void LoginFaile(string errStr)
    {
        if (string.IsNullOrEmpty(errStr))
        {
            errStr = "登录失败,请检查重试！";
        }
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", errStr, string.Empty, null, null, false);
    }
    #endregion

    #region 登出
    void Signout(string args)
    {
        ChannelMgr.Instance.Signout();
        
    }
    #endregion


    #region 充值
    public void PayMent(float money, string proudctId, string proudctName, string cpSign, string ext, string transno)
    {
        if (activity != null)
            activity.Call("PayMent", money, proudctId, proudctName, cpSign, ext, transno);
    }

    public string GetTransNo()
    {
        // CallStatic calls a static getRandString on the activity's class; the result becomes the
        // order number.
        if (activity != null)
            return activity.CallStatic<string>("getRandString");

        return string.Empty;
    }

    public string GetUID()
    {
        if (activity != null)
            return activity.Call<string>("GetTheUid");

        return string.Empty;

    }
    #endregion

    #region 上传角色信息

    /// <summary>
    /// 上传角色信息
    /// </summary>
    /// <param name="eventType">事件类型（1：角色选择，2：角色创建，3：角色升级）</param>
    /// <param name="roleId">角色id</param>
    /// <param name="roleName">角色名称</param>
    /// <param name="level">游戏角色等级</param>
    public void UpLoadRoleInfo( string eventType, string roleId, string roleName, string level)
    {
        Debug.Log("------eventType:" + eventType);
        if (activity != null)
            activity.Call("SubmitLogin", eventType, roleId, roleName, level);
    }

    #endregion

    #region 支付
    public WWWForm GetSign(string money, string roleId, string proudctId, string proudctName, string uid)
    {
        str_TransNo = GetTransNo();
        str_money = money;
        // The form's roleId field carries uid, and ext becomes uid_productId_productName, e.g.
        // "1001_3_Gold".
        str_roleId = uid;
        str_productId = proudctId;
        str_prdouctName = proudctName;
        str_ext = uid + "_" + str_productId + "_" + str_prdouctName;

        WWWForm form = new WWWForm();
        form.AddField("cpOrder", str_TransNo);
        form.AddField("ext", str_ext);
        form.AddField("money", str_money);
        form.AddField("roleId", str_roleId);
        // This umid comes from the activity's GetTheUid, not from the umid field set at login.
        form.AddField("umid", GetUID());
        return form;
    }

    public void Pay(string money, string roleId, string proudctId, string proudctName, string uid)
    {
        WWWForm form = GetSign(money, roleId, proudctId, proudctName, uid);

        string url = CurrentBundleVersion.webGameServerIp + "dangle/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, form, false, s =>
        {
            // The money string is parsed as a double and narrowed to float for the native call,
            // e.g. "6" becomes 6f.
            this.PayMent((float)Convert.ToDouble(money), str_productId, str_prdouctName, s["data"]["sign"].ToString(), str_ext, str_TransNo);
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


    #endregion
}
