/*
 * Ties the game to an Android activity for login, exit, role reporting and payment. Login replies
 * come back as an ssoid|token string that is checked with the game server, and the ssoid becomes
 * the player id sent to ChannelMgr. Pay makes no server call: it scales the price to hundredths
 * and hands Java one pipe-joined string that includes the server's pay callback URL.
 */
using System;
using LitJson;
using UnityEngine;

public class OPPOPlugin : MonoSingletion<OPPOPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo = null;

    public void ExitGame()
    {
        _JaveObject.Call("exitGame");
    }

    public void Login()
    {
        _JaveObject.Call("login");
    }

    public void Pay(string Product_Id = "1", string Product_Name = "10元宝", string Product_Price = "1", string Product_Desc = "")
    {
        // Converts whole units to floored hundredths, e.g. "6.5" to 650; the double is then
        // written into the string as "650".
        float money = (float.Parse(Product_Price) * 100);
        double val = Math.Floor(money);

        string callbackInfo = GameMain.m_uid + "_" + Product_Id + "_" + Product_Name;
        string notify_url = CurrentBundleVersion.webGameServerIp + "oppo/pay/callback";
        // Java gets five '|' fields: uid_productId_productName, price in hundredths, name,
        // description and the notify URL.
        string retArr = callbackInfo + "|" + val + "|" + Product_Name + "|" + Product_Desc + "|" + notify_url;
        _JaveObject.Call("pay", retArr);

    }

    /// <summary>
    /// 上传角色信息
    /// </summary>
    public void UpLoadRoleInfo(string roleName, string uid)
    {
        // The uid comes first, then the role name, although the parameters are in the opposite
        // order.
        string retArr = uid + "|" + roleName;
        _JaveObject.Call("sendRoleInfo", retArr);
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // Must run once an active ChannelMgr object exists in the scene; otherwise Find returns
        // null and this line throws.
        Transform pParent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "OPPOPlugin";
        transform.SetParent(pParent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    private void CheckLoginSign(string args)
    {
        // Field 0 is the ssoid, which is also used as the player id; field 1 is the token.
        string[] args_s = args.Split('|');
        WWWForm wf = new WWWForm();
        wf.AddField("ssoid", args_s[0]);
        wf.AddField("token", args_s[1]);

        string url = CurrentBundleVersion.webGameServerIp + "oppo/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            LoginSuccess(args_s[0]);
        });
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

    private void LoginSuccess(string pid)
    {
        Debug.Log("----pid:" + pid);
        MonoSingletion<ChannelMgr>.Instance.DispatchLogin(pid);
    }

    private void PayFail(string errorStr)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
    }

    private void PaySuccess(string args)
    {
        NetLinkerWaitMgr.instance.EndWaitUI("PayWaitEffectClock");
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买成功,到账可能有延迟,如有问题请联系客服!", "", null, null, false);
    }
    private void Signout(string args)
    {

    }
}
