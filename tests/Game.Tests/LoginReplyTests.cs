/*
 * Drives the login replies through a real connection to a local SocketServer. The first test
 * starts a guest login from LoginPanel: the server answers, the girl panel opens, a duplicate name
 * is refused and then a name is accepted. A player info request then only marks a delayed login.
 * The second test sends login types 0, 2 and 3, a reconnect (type 6) in the main scene, a girl
 * info reply with newbie step 19, and command 2, 12 to go back to the girl choice.
 */
using System.Collections.Generic;
using System.Linq;
using ExecuteFunc;
using GameServer;
using ProtoLogin;
using UnityEngine;
using Utility;
using Xunit;

public class LoginReplyTests
{
    [Fact]
    public void GuestLoginReachesTheGirlsTheNameAndTheRole()
    {
        using WebServer web = new WebServer();
        using SocketServer socket = new SocketServer();
        web.Start();
        // The login panel comes from LoginTests.Open, aimed at both local servers.
        LoginPanel panel = LoginTests.Open(web, socket.port);
        GameMain.m_GirlBinaryData = new GirlBinaryData();
        // The flag is cleared first so that the later wait can see the girl data set it.
        Commons.isDelayToLogin = false;
        bool connected = false;
        // The handler is kept in a variable so the same instance can be removed after the wait.
        OptionalVariableParams onConnected = a => connected = true;
        EventManager.Instance.AddEventListener(EventID.SocketConnectSuccess, onConnected);

        // type 1, then the girl info: a fresh step with a day played goes to 210, no name yet
        panel.OnClickVisitor();
        Assert.True(PlayerLoop.RunUntil(() => Commons.Instance.SetNameObj != null));
        GirlPanel girls = GirlPanel.Instance;
        Assert.Equal((10001, 20002, 1), (PlayerPrefs.GetInt("uid"), PlayerPrefs.GetInt("ticket"), PlayerPrefs.GetInt("loginMode")));
        Assert.Null(GameObject.Find("LoginCamera"));
        Assert.True(girls.gameObject.activeSelf && !girls.MaskObj.activeSelf);
        Assert.Equal((210, 2, 20), (Commons.Instance.byGuideStep, GameMain.m_GirlInfo.Count, GameMain.m_GirlInfo[0].Girl_Feeling));

        SetName setName = Commons.Instance.SetNameObj.GetComponent<SetName>();
        // An empty name in the reply is the refusal and shows the duplicate-name text.
        socket.Push(new STC_PlayerSetName { name = "" }, 2, 10);
        Assert.True(PlayerLoop.RunUntil(() => setName.TintText.gameObject.activeSelf));
        Assert.Equal("*名字重复*", setName.TintText.text);
        // Setting the server role name makes later replies carry the name.
        socket.role.Name = "小明";
        socket.Push(new STC_PlayerSetName { name = "小明" }, 2, 10);
        Assert.True(PlayerLoop.RunUntil(() => !Commons.Instance.SetNameObj));
        // Only the first girl cell is unlocked.
        Assert.Equal(new[] { false, true, true }, girls.GirlSetGirlsScript.List_Girls.Select(g => g.LockObj.activeSelf));

        // the girl pick (not in the first commit) asks for the player info; girl data outside a
        // reconnect only marks a delayed login
        ManagerScript.Instance.m_ClientNetwork.Send(new CTS_PlayerInfo { girlid = 1001 }, 2, 6);
        Assert.True(PlayerLoop.RunUntil(() => connected && Commons.isDelayToLogin));
        EventManager.Instance.RemoveEventListener(EventID.SocketConnectSuccess, onConnected);
        // Name, gold 100 and uid 10001 come from the role reply, and the name is also saved in
        // PlayerPrefs.
        Assert.Equal(("小明", 100u, "10001", "小明"), (GameMain.m_RoleData.Name, GameMain.m_RoleData.Gold, GameMain.m_uid, PlayerPrefs.GetString("playerName")));
        // GirlId stays 0 and GameMain stays inactive, so outside a reconnect the girl data does
        // not open the main scene.
        Assert.Equal((0, false), (GameMain.m_GirlBinaryData.GirlId, GameMain.Instance.gameObject.activeSelf));
        Assert.Equal(new object[] { "2", "1" }, AndroidJavaObject.calls.Where(c => c.methodName == "SubmitLogin").Select(c => c.args[0]));
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void LoginTypesReconnectAndGirlInfoRules()
    {
        PlayerLoop.Reset();
        using SocketServer socket = new SocketServer();
        bool up = false;
        // As in DispatchTests, the callback on 10000 shows that the connection is up.
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10000, d => up = true);
        ManagerScript.Instance.m_ClientNetwork.Connect("127.0.0.1", socket.port);
        Assert.True(PlayerLoop.RunUntil(() => up));

        // 0 and 2 show their messages, 3 only logs; all three report a failed channel login
        List<object> channel = new List<object>();
        OptionalVariableParams onChannel = a => channel.Add(a[0]);
        EventManager.Instance.AddEventListener(EventID.ChannelLogin, onChannel);
        socket.Push(new STC_Login { type = 0 }, 2, 2);
        Assert.True(PlayerLoop.RunUntil(() => SystemMessage.Instance.strMessage == "密码错误"));
        socket.Push(new STC_Login { type = 2 }, 2, 2);
        Assert.True(PlayerLoop.RunUntil(() => SystemMessage.Instance.strMessage == "服务器繁忙"));
        socket.Push(new STC_Login { type = 3 }, 2, 2);
        Assert.True(PlayerLoop.RunUntil(() => channel.Count == 3));
        EventManager.Instance.RemoveEventListener(EventID.ChannelLogin, onChannel);
        // Each type reports false to ChannelLogin.
        Assert.Equal(new object[] { false, false, false }, channel);
        Assert.Equal("服务器繁忙", SystemMessage.Instance.strMessage);
        // Type 3 leaves the type 2 message in place and only writes this log line.
        Assert.Contains("[Log] 版本过低", Debug.logs);

        // reconnect (6) in the main: girl info only refreshes, girl data with the flag opens the main
        UIResourceLoadMgr.LoadUIPanelBeforehand("Main/GameMainCamera", "GameMainCamera", null);
        UIResourceLoadMgr.LoadUIPanelBeforehand("Main/Canvas", "Canvas", null);
        TimeCount time = TimeCount.Instance;
        // One entry is added to List_WXTime, and the reconnect must clear it.
        time.AddNewWXdata();
        MainBtnsCtr.Instance.bChangeDayOut = true;
        GameMain.m_GirlBinaryData = new GirlBinaryData { GirlId = 1002 };
        Commons.Instance.byGuideStep = 7;
        // Both reconnect flags are set and must be cleared.
        Commons.bIsGReCon = Commons.bIsPRecon = true;
        socket.role.Name = "小红";
        socket.Push(new STC_Login { type = 6 }, 2, 2);
        Assert.True(PlayerLoop.RunUntil(() => GameMain.Instance.UIObj.activeSelf));
        // The player info request names the girl from m_GirlBinaryData.
        Assert.Equal(1002, socket.Received<CTS_PlayerInfo>(2, 6).girlid);
        Assert.False(MainBtnsCtr.Instance.bChangeDayOut || Commons.bIsGReCon || Commons.bIsPRecon || GirlPanel.Instance);
        Assert.Empty(time.List_WXTime);
        // During a reconnect the girl info refreshes the list but leaves guide step 7 alone.
        Assert.Equal((7, 2, 1002), (Commons.Instance.byGuideStep, GameMain.m_GirlInfo.Count, GameMain.m_GirlBinaryData.GirlId));
        Assert.Equal(("5", "小红"), (Object.FindObjectOfType<GirlInfo>().FeelingText.text, Object.FindObjectOfType<PlayerInfo>().NameText.text));
        Assert.Equal("10001", Singleton<AdMgr>.Instance.m_uid);

        // step 19, girl on day 2: 23, saved; named, no girl panel: it opens with the girls
        Commons.Instance.byGirlOrder = 1;
        socket.Push(new STC_GirlInfo { GirlInfo_List = { new ProtoLogin.GirlInfo(), new ProtoLogin.GirlInfo { Day = 2, Lock = 1 } }, Newbie = 19, UserNameBool = 1 }, 2, 5);
        Assert.True(PlayerLoop.RunUntil(() => socket.Received<ProtoMain.CTS_SaveNewbie>(3, 16) != null));
        Assert.Equal((23, 23), (Commons.Instance.byGuideStep, socket.Received<ProtoMain.CTS_SaveNewbie>(3, 16).value));
        GirlPanel girls = GirlPanel.Instance;
        // The second girl, sent with Lock 1, is the one shown unlocked.
        Assert.Equal(new[] { true, false, true }, girls.GirlSetGirlsScript.List_Girls.Select(g => g.LockObj.activeSelf));

        // back to the girl choice (the reply has no body)
        girls.gameObject.SetActive(false);
        // An empty STC_Heartbeat is pushed as the body for 2, 12, since that reply carries no
        // fields.
        socket.Push(new STC_Heartbeat(), 2, 12);
        Assert.True(PlayerLoop.RunUntil(() => girls.gameObject.activeSelf));
        Assert.False(GameMain.Instance.UIObj.activeSelf);
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }
}
