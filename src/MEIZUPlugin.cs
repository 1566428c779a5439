/*
 * Links the game to an Android activity for login, payment and exit. CheckLoginSign keeps the uid
 * from the login reply in a field, asks the game server to confirm the session, and passes that
 * uid to ChannelMgr on success. Pay stores product data in m_PluginPayVo. PayGetSigin sends that
 * data with the stored uid to the server, which returns an order id, signature and creation time;
 * these are packed with the product fields and passed to Java's pay. Login must finish before Pay,
 * or the uid field is still empty.
 */
using LitJson;
using System;
using UnityEngine;

public class MEIZUPlugin : MonoSingletion<MEIZUPlugin>
{
    private AndroidJavaObject _JaveObject;
    private PluginPayVo m_PluginPayVo = null;

    /// <summary>
    /// Set by CheckLoginSign and read by both the login callback and PayGetSigin; it starts as an
    /// empty string.
    /// </summary>
    private string uid = string.Empty;

    protected override void OnAwake()
    {
        base.OnAwake();

        Transform pParent = GameObject.Find("ChannelMgr").transform;
        gameObject.name = "MEIZUPlugin";
        transform.SetParent(pParent, false);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _JaveObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void Init()
    {
        Debug.Log("------------InitMEIZUPlugin");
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
        MonoSingletion<ChannelMgr>.Instance.Signout("");
    }


    private void CheckLoginSign(string args)
    {
        // Needs at least two '|' fields: the uid, then the session.
        string[] retArr = args.Split('|');
        WWWForm wf = new WWWForm();
        uid = retArr[0];
        wf.AddField("uid", uid);
        wf.AddField("session", retArr[1]);

        string url = CurrentBundleVersion.webGameServerIp + "meizu/login/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (s) =>
        {
            //签名校验未通过
            if (int.Parse(s["code"].ToString()) != 0)
            {
                LoginFaile(null);
                return;
            }
            // Reads the field, not a local copy, so it reflects the uid held at the time the reply
            // arrives.
            LoginSuccess(uid);
        });
    }

    /// <summary>
    /// 上传角色信息
    /// </summary>
    public void UpLoadRoleInfo(string rolename, string uid)
    {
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
        // The price is passed on unchanged, with no scaling to hundredths.
        m_PluginPayVo = new PluginPayVo(Product_Id, Product_Name, Product_Price, Product_Desc);
        PayGetSigin();
    }

    void PayGetSigin()
    {
        string user_info = GameMain.m_uid + "_" + m_PluginPayVo.Product_Id + "_" + m_PluginPayVo.Product_Name;
        WWWForm wf = new WWWForm();
        wf.AddField("uid", uid);
        wf.AddField("product_id", m_PluginPayVo.Product_Id);
        wf.AddField("product_subject", m_PluginPayVo.Product_Name);
        wf.AddField("product_body", m_PluginPayVo.Product_Desc);
        wf.AddField("product_per_price", m_PluginPayVo.Product_Price);
        wf.AddField("total_price", m_PluginPayVo.Product_Price);
        wf.AddField("user_info", user_info);

        string url = CurrentBundleVersion.webGameServerIp + "meizu/pay/sign" + "";
        NetLinkerManager.Http_Post_JsonData(url, wf, false, (data) =>
        {
            // Runs after the reply, so it uses whatever m_PluginPayVo holds then; a second Pay
            // call in between replaces it.
            string sign = Convert.ToString(data["data"]["sign"]);
            string cp_order_id = Convert.ToString(data["data"]["cp_order_id"]);
            string create_time = Convert.ToString(data["data"]["create_time"]);
            // Eight '|' fields in order: order id, sign, user_info, price, product id, name,
            // description, create time. A '|' inside any value would shift every field after it.
            string retArr = cp_order_id + "|" + sign + "|" + user_info + "|" + m_PluginPayVo.Product_Price + "|" + m_PluginPayVo.Product_Id + "|" + m_PluginPayVo.Product_Name + "|" + m_PluginPayVo.Product_Desc + "|" + create_time;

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
}
