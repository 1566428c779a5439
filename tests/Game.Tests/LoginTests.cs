/*
 * Drives the login start-up scene and checks what each login path leaves behind. Boot gives every
 * run an empty temp data folder, points the bundle settings at the WebServer's url and the given
 * port, clears the static login flag and port, and instantiates the LoginCamera prefab. Open also
 * clears both newest versions, then runs frames until init succeeds and VIP data is present, and
 * returns the panel. Logins counts the SocketServer's received entries with module 2 and id 1, the
 * pair that Received<CTS_Login>(2, 1) reads back. The tests click through the panel and check
 * prefs, files, sent messages and which objects are active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using GCloud.Dolphin;
using LitJson;
using ProtoLogin;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Much of what is checked here is static state (LoginCtr.isLogin, LoginCtr.serverport,
/// DolphinFactory versions), so each test resets or restores it rather than relying on order.
/// </summary>
public class LoginTests
{
    // the start-up view on a fresh world and data folder, settings pointed at the stand-ins
    static LoginMain Boot(WebServer web, int port = 0)
    {
        // Reset runs before anything is created, so the frames that RunUntil pumps later belong to
        // this boot.
        PlayerLoop.Reset();
        // A fresh GUID-named folder per boot keeps the data folder empty, so the first-run copy
        // checked in the start-up test happens on every boot.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));
        CurrentBundleVersion.webGameServerIp = web.url;
        CurrentBundleVersion.serverport = port;
        // Both fields are static; without this a port typed in an earlier test, or a login still
        // marked as running, would carry over into this boot.
        LoginCtr.isLogin = false;
        LoginCtr.serverport = 0;
        // Instantiate names the copy "LoginCamera(Clone)", so it is renamed to let
        // GameObject.Find("LoginCamera") find it after a reload.
        GameObject go = Object.Instantiate(Resources.Load("LoginCamera")) as GameObject;
        go.name = "LoginCamera";
        return go.GetComponent<LoginMain>();
    }

    internal static LoginPanel Open(WebServer web, int port = 0)
    {
        // With both versions null no update dialog appears and start-up runs straight to init.
        // Tests that need a version set it and call Boot instead, because Open would clear it
        // here.
        DolphinFactory.newestProgramVersion = DolphinFactory.newestSourceVersion = null;
        LoginMain main = Boot(web, port);
        // Waits for both init and a non-empty VipTime; the guest test depends on VipTime being
        // filled here so that it can clear it and watch it refill.
        Assert.True(PlayerLoop.RunUntil(() => LoginMain.m_InitSuccess && Commons.Instance.VipTime.Count > 0));
        return main.mLoginPanel;
    }

    internal static int Logins(SocketServer socket)
    {
        // Counting happens inside a lock on the list itself, so the read does not overlap with
        // other code that locks the same list.
        lock (socket.received)
        {
            return socket.received.Count(r => r.module == 2 && r.id == 1);
        }
    }

    [Fact]
    public void StartUpReachesTheLoginPanel()
    {
        using WebServer web = new WebServer();
        web.Start();
        LoginPanel panel = Open(web);
        LoginMain main = Object.FindObjectOfType<LoginMain>();
        // The tip on screen must be one of the strings in the JSON array held by the tips text
        // resource.
        Assert.Contains(main.Tips.text, JsonMapper.ToObject<string[]>((Resources.Load("tips") as TextAsset).text));
        Assert.Equal("Success", PlayerPrefs.GetString("FirstCopyResources"));
        // The voice MD5 map and the database must both have been copied into the fresh SyncFolder,
        // and the database must report a connection.
        Assert.True(File.Exists(Application.persistentDataPath + "/SyncFolder/ResMD5MapJson/NoEncryptionVoiceMD5Map.json"));
        Assert.True(File.Exists(Application.persistentDataPath + "/SyncFolder/heartshore_cn.db") && SqLiteConnector.Instance.bConnect);
        // preloaded hidden, in order
        List<GameObject> panels = new List<GameObject>();
        // GameObject.Find only returns active objects, so a null here checks that none of the
        // three is showing before GetUIPanel hands each one back.
        foreach (string name in new[] { "GirlsCanvas(Clone)", "Canvas", "GameMainCamera" })
        {
            Assert.Null(GameObject.Find(name));
            UIResourceLoadMgr.GetUIPanel(name, (o, args) => panels.Add(o as GameObject));
        }
        // Each instance ID must be larger than the one before it, which matches the order of the
        // names in the array.
        Assert.True(panels[0].GetInstanceID() < panels[1].GetInstanceID() && panels[1].GetInstanceID() < panels[2].GetInstanceID());
        Assert.Same(GameMain.Instance, panels[2].GetComponent<GameMain>());
        // The start element (element 1) is shown, the loading object is hidden, and the version
        // text reads ver:1.0.0.
        Assert.Equal((true, false, "ver:1.0.0"), (panel.mGetElement.getGameObject(1).activeSelf, main.LoaingObj.gameObject.activeSelf, panel.mGetElement.getText(1).text));
        Assert.True(PlayerLoop.RunUntil(() => Object.FindObjectOfType<NoticeCanvas>() != null && web.requests.Any(r => r.path == "server/time")));
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));

        // a newer program: the dialog waits for the player, Continue installs
        DolphinFactory.newestProgramVersion = "1.0.1.0";
        // Boot rather than Open, because Open would null the program version just set.
        Boot(web);
        Assert.True(PlayerLoop.RunUntil(() => SystemMessage.Instance.strTitle == "版本更新"));
        // Five more frames with init still false show that start-up is held by the dialog and does
        // not go on without the player.
        PlayerLoop.RunFrames(5);
        Assert.False(LoginMain.m_InitSuccess);
        GetElement box = SystemMessage.Instance.mGetElement;
        Assert.Equal(("版本更新", "立即更新", true), (box.getText(0).text, box.getText(2).text, box.getButton(1).gameObject.activeSelf));
        // Clicking button 0 must close the box, let init finish, call installAPK on the Java side,
        // and store 1 under the Update pref.
        box.getButton(0).OnPointerClick(null);
        Assert.False(box.gameObject.activeInHierarchy);
        Assert.True(PlayerLoop.RunUntil(() => LoginMain.m_InitSuccess));
        Assert.Contains(AndroidJavaObject.calls, c => c.methodName == "installAPK");
        Assert.Equal(1, PlayerPrefs.GetInt("Update"));

        // newer sources go on without asking
        DolphinFactory.newestProgramVersion = null;
        // Only a newer source version is set, so no dialog is expected; init completes and the
        // version is stored under HotUpdate.
        DolphinFactory.newestSourceVersion = "1.0.0.5";
        Boot(web);
        Assert.True(PlayerLoop.RunUntil(() => LoginMain.m_InitSuccess));
        Assert.Equal("1.0.0.5", PlayerPrefs.GetString("HotUpdate"));
        // Cleared at the end because these fields are static and later tests expect no update.
        DolphinFactory.newestSourceVersion = null;
    }

    [Fact]
    public void GuestLoginSendsTheGuidOnceIn3Seconds()
    {
        using WebServer web = new WebServer();
        using SocketServer socket = new SocketServer();
        socket.loginType = 2;// busy: the login panel stays for another try
        web.Start();
        LoginPanel panel = Open(web, socket.port);
        // no VIP data: nothing sent, asked again
        Commons.Instance.VipTime.Clear();
        // VipTime was just emptied, so this click only sets bIsGetVip and starts a refetch. The
        // wait ends at eight entries, and isLogin is still false afterwards.
        panel.OnClickVisitor();
        Assert.True(Commons.Instance.bIsGetVip);
        Assert.True(PlayerLoop.RunUntil(() => Commons.Instance.VipTime.Count == 8));
        Assert.False(LoginCtr.isLogin);

        panel.OnClickVisitor();
        Assert.True(PlayerLoop.RunUntil(() => Logins(socket) == 1));
        CTS_Login login = socket.Received<CTS_Login>(2, 1);
        // The guest login goes out on channel internal with channel_uid equal to Util.GetGUID,
        // which must be 32 characters long.
        Assert.Equal(("internal", Util.GetGUID, 32), (login.channel, login.channel_uid, login.channel_uid.Length));
        // A sent login also schedules Heartbeat on the ManagerScript instance.
        Assert.True(ManagerScript.Instance.IsInvoking("Heartbeat"));

        // A click right after the first login sends nothing; RunUntil returning false means the
        // count never reached 2 within the bound passed as its second argument.
        panel.OnClickVisitor();
        Assert.False(PlayerLoop.RunUntil(() => Logins(socket) == 2, 60));
        // After one more second of game time the same click is accepted and a second login
        // arrives.
        PlayerLoop.RunSeconds(1f);
        panel.OnClickVisitor();
        Assert.True(PlayerLoop.RunUntil(() => Logins(socket) == 2));
    }

    [Fact]
    public void AccountLoginChecksFieldsAndAgreement()
    {
        using WebServer web = new WebServer();
        using SocketServer socket = new SocketServer();
        web.Start();
        // One frame is run after opening so that the account view exists before FindObjectOfType
        // looks for its LoginCtr.
        Open(web, socket.port).OnClickAccountLogin();
        PlayerLoop.RunFrame();
        LoginCtr ctr = Object.FindObjectOfType<LoginCtr>();
        GetElement el = ctr.mGetElement;
        InputField account = el.getGameObject(0).GetComponent<InputField>(), password = el.getGameObject(1).GetComponent<InputField>();
        // In a Unity InputField a validator returning '\0' drops the typed character, so the
        // password field rejects '#' and keeps 'a'.
        Assert.Equal(('\0', 'a'), (password.onValidateInput("", 0, '#'), password.onValidateInput("", 0, 'a')));
        // Fills the account with the given text and a fixed valid password, then presses the login
        // button (button 0).
        void Click(string a)
        {
            account.text = a;
            password.text = "abc123";
            el.getButton(0).onClick.Invoke();
        }
        // An empty account shows the warning, which hides itself after about two seconds of game
        // time.
        Click("");
        WarnTipsPanel warn = ctr.GetComponentInChildren<WarnTipsPanel>();
        Assert.Equal("手机号或密码错误,请重新输入", warn.mText.text);
        PlayerLoop.RunSeconds(2.1f);
        Assert.False(warn.gameObject.activeSelf);
        // A five-digit account is refused in the same way and brings the warning back.
        Click("12345");
        Assert.True(warn.gameObject.activeSelf);
        // An eleven-digit account passes the field checks, but the agreement toggle is still off,
        // so only a message appears and isLogin stays false.
        Click("13800138000");
        Assert.Equal(("请先确认用户协议", false), (SystemMessage.Instance.strMessage, LoginCtr.isLogin));

        // Button 2 opens the agreement, and its button 0 both ticks the toggle and closes the
        // agreement.
        el.getButton(2).onClick.Invoke();
        GameObject pact = GameObject.Find("UIUserPact(Clone)");
        pact.GetComponent<GetElement>().getButton(0).onClick.Invoke();
        Assert.Equal((true, false), (el.getRectTransform(0).GetComponent<Toggle>().isOn, pact.activeSelf));
        // With the toggle on, the same input now sends a login on channel official carrying the
        // typed account and password.
        Click("13800138000");
        Assert.True(PlayerLoop.RunUntil(() => Logins(socket) == 1));
        CTS_Login login = socket.Received<CTS_Login>(2, 1);
        Assert.Equal(("official", "13800138000", "abc123"), (login.channel, login.channel_uid, login.password));

        // After an account login the account is stored with mode 2. After a visitor login, on
        // prefs first wiped by DeleteAll, no account key is written and the mode is 1.
        LoginCtr.SaveAccountAndPassWord();
        // the password is not kept on the device
        Assert.Equal(("13800138000", false, 2), (PlayerPrefs.GetString("loginAccount"), PlayerPrefs.HasKey("loginPassWord"), PlayerPrefs.GetInt("loginMode")));
        PlayerPrefs.DeleteAll();
        LoginCtr.SetAccountPassword(LoginMode.visitor);
        LoginCtr.SaveAccountAndPassWord();
        Assert.Equal((false, 1), (PlayerPrefs.HasKey("loginAccount"), PlayerPrefs.GetInt("loginMode")));
    }

    [Fact]
    public void LoginViewsOpenAndCloseBackToThePanel()
    {
        using WebServer web = new WebServer();
        web.Start();
        LoginPanel panel = Open(web);
        GetElement el = panel.mGetElement;
        // Element 0 holds the choice of login type and element 1 the start button; the tests
        // follow both through each view change.
        GameObject choose = el.getGameObject(0), start = el.getGameObject(1);
        // The account view replaces the choice and sets the shared title to the account login
        // text.
        panel.OnClickAccountLogin();
        PlayerLoop.RunFrame();
        GameObject group = GameObject.Find("LoginGroup(Clone)");
        GetElement gel = group.GetComponent<GetElement>();
        LoginCtr ctr = group.GetComponentInChildren<LoginCtr>();
        Assert.Equal(("账号登录", false), (gel.getText(0).text, choose.activeSelf));
        // forgotten password from the account view; closing goes back to it
        ctr.mGetElement.getButton(1).onClick.Invoke();
        // The forgotten-password view reuses the group's RegisterCtr, with its own title and
        // button text, and hides the account view.
        RegisterCtr reg = group.GetComponentInChildren<RegisterCtr>();
        Assert.Equal(("找回您的密码", "重置密码", false), (gel.getText(0).text, reg.mGetElement.getText(0).text, ctr.gameObject.activeSelf));
        // Group button 0 steps back one level: first from the reset view back to the account view,
        // then from the account view closing the whole group.
        gel.getButton(0).onClick.Invoke();
        Assert.Equal(("账号登录", true, false), (gel.getText(0).text, ctr.gameObject.activeSelf, reg.gameObject.activeSelf));
        gel.getButton(0).onClick.Invoke();
        Assert.Equal((false, true), (group.activeSelf, choose.activeSelf));
        // Passing true opens the same group as registration; closing it returns straight to the
        // choice, since there is no account view in between.
        panel.OnClickRegister(true);
        Assert.Equal(("注册账号", "注册", true), (gel.getText(0).text, reg.mGetElement.getText(0).text, group.activeSelf));
        gel.getButton(0).onClick.Invoke();
        Assert.Equal((false, true), (group.activeSelf, choose.activeSelf));

        // The agreement can also be accepted from the panel, which ticks the panel's own toggle.
        el.getButton(0).onClick.Invoke();
        GameObject pact = GameObject.Find("UIUserPact(Clone)");
        pact.GetComponent<GetElement>().getButton(0).onClick.Invoke();
        Assert.Equal((true, false), (el.getRectTransform(0).GetComponent<Toggle>().isOn, pact.activeSelf));

        // With a player name and mode 2 stored, MainInTo shows the current account. ChangeAccount
        // wipes the mode and name, shows the choice again and hides start.
        PlayerPrefs.SetString("playerName", "小明");
        PlayerPrefs.SetInt("loginMode", 2);
        panel.MainInTo();
        Assert.Equal("当前账户:小明", el.getText(0).text);
        panel.ChangeAccount();
        Assert.Equal((0, "", true, false), (PlayerPrefs.GetInt("loginMode"), PlayerPrefs.GetString("playerName"), choose.activeSelf, start.activeSelf));
        // A ChannelLogin event dispatched with true hides both the choice and the start button.
        EventManager.Instance.DispatchEvent(EventID.ChannelLogin, true);
        Assert.False(choose.activeSelf || start.activeSelf);

        // the port field points the login at a closed port: message, isLogin reset, buttons back
        el.getRectTransform(1).GetComponent<InputField>().text = WebServer.FreePort().ToString();
        // isLogin turns true at once, and on failure it is set back to false with the start button
        // shown again.
        panel.OnClickVisitor();
        Assert.True(LoginCtr.isLogin);
        Assert.True(PlayerLoop.RunUntil(() => SystemMessage.Instance.strMessage == "登录失败！"));
        Assert.Equal((false, true), (LoginCtr.isLogin, start.activeSelf));
        // The port from the field stays in the static; it is reset so that later logins do not use
        // it.
        LoginCtr.serverport = 0;

        // as at login the start-up view goes; back to it, then the callback
        UIResourceLoadMgr.DestroyUIPanel("LoginCamera", null);
        // LoadLogin must bring back a LoginCamera found by name and then run the callback.
        bool back = false;
        WeakNetWork.instance.LoadLogin(() => back = true);
        Assert.True(PlayerLoop.RunUntil(() => back && GameObject.Find("LoginCamera") != null));
        // After the reload exactly one NoticeCanvas exists, so reloading does not leave a second
        // copy behind.
        Assert.Single(Object.FindObjectsOfType<NoticeCanvas>());
    }
}
