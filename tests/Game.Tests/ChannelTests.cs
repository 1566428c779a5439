using System;
using System.Linq;
using GameServer;
using ProtoLogin;
using UnityEngine;
using Xunit;

public class ChannelTests
{
    // plugin, SDK login answer, login sign path, a posted field, the user logged in; pay sign path (null: none), a posted field
    static readonly (Type, string, string, string, string, string, string)[] s_Plugins =
    {
        (typeof(DANGLEPlugin), "d1|tk", "dangle/login/sign", "umid=d1", "d1", "dangle/pay/sign", "money=6"),
        (typeof(ALIGAMEPlugin), "s1", "ali/login/sign", "sid=s1", "u_s1", "ali/pay/sign", "accountId=u_s1"),
        (typeof(BILIBILIPlugin), "b1|tk", "bilibili/login/sign", "access_token=tk", "b1", "bilibili/pay/sign", "sign_str=60600T"),
        (typeof(COOLPADPlugin), "c1", "cool/login/sign", "mAuthCode=c1", "u_c1", "cool/pay/sign", null),
        (typeof(GIONEEPlugin), "g1|tk|gu", "gionee/login/sign", "amigoToken=tk", "g1", "gionee/pay/sign", "user_id=gu"),
        (typeof(HUAWEIPlugin), "ts|h1|5|ss", "huawei/login/sign", "playerSSign=ss", "h1", "huawei/pay/sign", "sign_str=6|60钻石|购买60钻石|7_6"),
        (typeof(LENOVOPlugin), "l1", "lenovo/login/sign", "ticket=l1", "u_l1", null, null),
        (typeof(MEIZUPlugin), "m1|se", "meizu/login/sign", "session=se", "m1", "meizu/pay/sign", "uid=m1"),
        (typeof(OPPOPlugin), "o1|tk", "oppo/login/sign", "ssoid=o1", "o1", null, null),
        (typeof(QIHOOPlugin), "q1", "360/login/sign", "mAccessToken=q1", "u_q1", "360/pay/sign", "user_id=u_q1"),
        (typeof(VIVOPlugin), "v1|tk", "vivo/login/sign", "authtoken=tk", "v1", "vivo/pay/sign", "orderAmount=600"),
        (typeof(XIAOMIPlugin), "x1|se", "xiaomi/login/sign", "session=se", "x1", "xiaomi/pay/sign", null),
    };

    /// <summary>
    /// Copies the calls under the list's lock so that later queries read a snapshot.
    /// </summary>
    static AndroidJavaCall[] Calls()
    {
        lock (AndroidJavaObject.calls)
        {
            return AndroidJavaObject.calls.ToArray();
        }
    }

    // the last request to path; field "k=v": its k starts with v
    static WebServer.Request Posted(WebServer web, string path, string field)
    {
        // A field such as "umid=d1" splits at its first '=' only, and form["umid"] must start with
        // "d1". If no request was made to path, req is null and reading form fails the test.
        WebServer.Request req;
        lock (web.requests)
        {
            req = web.requests.FindLast(r => r.path == path);
        }
        if (field != null)
        {
            string[] kv = field.Split('=', 2);
            Assert.StartsWith(kv[1], req.form[kv[0]]);
        }
        return req;
    }

    [Fact]
    public void EachPluginLogsInAndPaysThroughItsSignPath()
    {
        using WebServer web = new WebServer();
        using SocketServer socket = new SocketServer { loginType = 2 };
        web.Start();
        LoginTests.Open(web, socket.port);
        GameMain.m_uid = "7";
        GameMain.m_RoleData = new RoleData { Name = "小明", Uid = 7 };
        // getPaySignContent answers with its first argument; every other Java call gets null from
        // this function.
        AndroidJavaObject.answer = c => c.methodName == "getPaySignContent" ? c.args[0] : null;
        foreach ((Type type, string login, string loginPath, string loginField, string user, string payPath, string payField) in s_Plugins)
        {
            // The row's type is closed into MonoSingletion<> so that its static Instance can be
            // read; the GameObject named after the type must sit under ChannelMgr.
            Component plugin = (Component)typeof(MonoSingletion<>).MakeGenericType(type).GetProperty("Instance").GetValue(null);
            GameObject sdk = GameObject.Find(type.Name);
            Assert.Same(ChannelMgr.Instance.transform, sdk.transform.parent);
            LoginCtr.isLogin = false;
            // n is the login count before this row: a success must add exactly one login, and a
            // refused sign must add none.
            int n = LoginTests.Logins(socket);
            // DANGLEPlugin takes the login answer through LoginCheck; the rest take it through
            // CheckLoginSign.
            string method = plugin is DANGLEPlugin ? "LoginCheck" : "CheckLoginSign";
            // Only rows whose user lacks the u_ prefix, such as DANGLE's "d1", first try a refused
            // sign.
            if (!user.StartsWith("u_"))
            {
                // the user is the SDK's own: a sign the server refuses logs no one in
                web.answers[loginPath] = "{\"code\":1}";
                sdk.SendMessage(method, login);
                Assert.True(PlayerLoop.RunUntil(() => SystemMessage.Instance.strMessage == "登录失败,请检查重试！"), type.Name);
                web.answers.Remove(loginPath);
                Assert.Equal((n, false), (LoginTests.Logins(socket), LoginCtr.isLogin));
            }
            sdk.SendMessage(method, login);
            Assert.True(PlayerLoop.RunUntil(() => LoginTests.Logins(socket) == n + 1), type.Name);
            Posted(web, loginPath, loginField);
            // The login must carry the row's user as channel_uid (for ALIGAME, "u_s1" from the
            // answer "s1") and be in channel mode.
            Assert.Equal((user, LoginMode.channel), (socket.Received<CTS_Login>(2, 1).channel_uid, LoginCtr.m_LoginMode));

            sdk.SendMessage("LoginFaile", "");
            Assert.Equal(("登录失败,请检查重试！", false), (SystemMessage.Instance.strMessage, SystemMessage.Instance.mGetElement.getButton(1).gameObject.activeSelf));
            if (plugin is DANGLEPlugin)
            {
                ChannelMgr.Instance.Pay("6", Product_Name: "60钻石", Product_Price: "6");
            }
            else
            {
                type.GetMethod("Pay").Invoke(plugin, new object[] { "6", "60钻石", "6", "" });
            }
            AndroidJavaCall pay = null;
            // The wait ends only when the newest pay or PayMent call is also the last call
            // recorded.
            Assert.True(PlayerLoop.RunUntil(() => (pay = Calls().LastOrDefault(c => c.methodName == "pay" || c.methodName == "PayMent")) != null && Calls().Last() == pay));
            // Without a pay sign path, the literal "7_6_60钻石" is expected; otherwise the first 16
            // characters of WebServer.Sign over the posted form are expected.
            string signed = payPath == null ? "7_6_60钻石" : WebServer.Sign(Posted(web, payPath, payField).form).Substring(0, 16);
            Assert.Contains(signed, string.Join("|", pay.args));
            // nothing is paid until the SDK says so
            PlayerLoop.RunFrames(5);
            Assert.NotEqual("购买成功,到账可能有延迟,如有问题请联系客服!", SystemMessage.Instance.strMessage);
            NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("PayWaitEffectClock");
            sdk.SendMessage("PaySuccess", "");
            Assert.Equal(("购买成功,到账可能有延迟,如有问题请联系客服!", false), (SystemMessage.Instance.strMessage, NetLinkerWaitMgr.instance.gameObject.activeSelf));
            // Clearing the calls stops the next row's pay lookup from finding this row's call.
            lock (AndroidJavaObject.calls)
            {
                AndroidJavaObject.calls.Clear();
            }
        }
        ALIGAMEPlugin.Instance.UpLoadRoleInfo("小明", "7");
        Assert.True(PlayerLoop.RunUntil(() => web.requests.Any(r => r.path == "ali/game_info" && r.form["accountId"] == "u_s1")));
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void ChannelMgrWaitsForInitReportsVipLevelAndSignsOutToLogin()
    {
        // Reset clears Debug.logs, so the closing no-error check sees only this test's messages.
        PlayerLoop.Reset();
        LoginMain.m_InitSuccess = false;
        ChannelMgr.Instance.DispatchLogin("x");
        Assert.Null(ChannelMgr.Instance.UserID);
        JavaCtr java = new GameObject("JavaCtr").AddComponent<JavaCtr>();
        java.Login();
        PlayerLoop.RunFrame();
        // Charge must make exactly one Call-kind Java call, recharge, with these four arguments in
        // order.
        java.Charge("60钻石", 6, 1, "act");
        AndroidJavaCall call = Calls().Single(c => c.kind == "Call");
        Assert.Equal(("recharge", "60钻石|6|1|act", java), (call.methodName, string.Join("|", call.args), JavaCtr.Instance));

        using WebServer web = new WebServer();
        using SocketServer socket = new SocketServer();
        web.Start();
        LoginTests.Open(web, socket.port);
        // The empty-name upload must submit nothing, because Single below allows only one
        // SubmitLogin; the trailing 2 is what Money 600 gives.
        GameMain.m_RoleData = new RoleData { Name = "" };
        ChannelMgr.Instance.UpLoadRoleInfo();
        GameMain.m_RoleData = new RoleData { Name = "小明", Uid = 7 };
        GameMain.m_RoleData.BinaryData.Money = 600;
        ChannelMgr.Instance.UpLoadRoleInfo();
        Assert.Equal("1|7|小明|2", string.Join("|", Calls().Single(c => c.methodName == "SubmitLogin").args));

        // signed out: back to the login view; 360 then logs in as the user its token names
        foreach (Component sdk in new Component[] { ALIGAMEPlugin.Instance, QIHOOPlugin.Instance })
        {
            // Each pass removes the login view and signs out with token "q2". The view must return
            // after init, and a new login must follow only for QIHOOPlugin.
            UIResourceLoadMgr.DestroyUIPanel("LoginCamera", null);
            PlayerLoop.RunFrames(2);
            LoginCtr.isLogin = false;
            sdk.SendMessage("Signout", "q2");
            Assert.True(PlayerLoop.RunUntil(() => LoginMain.m_InitSuccess && GameObject.Find("LoginCamera") != null));
            Assert.Equal(sdk is QIHOOPlugin, PlayerLoop.RunUntil(() => LoginTests.Logins(socket) > 0, 100));
        }
        // 360 logs in as "u_q2", the user its Signout token names.
        Assert.Equal("u_q2", socket.Received<CTS_Login>(2, 1).channel_uid);
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }
}
