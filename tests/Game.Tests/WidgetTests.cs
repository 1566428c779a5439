/*
 * Checks standalone widgets by adding each component to a new GameObject or instantiating a
 * resource prefab, wiring the fields it needs by hand and stepping the test player loop by frames
 * or seconds. It covers the SQLite connector's copy and query path, the help canvas, the calendar
 * guide, the guide tip steps, the load bar timeout and loading progress, the splash, dialog
 * callbacks, item quality display, press and drag widgets, and the iOS purchase guard and device
 * values. The tests share global singletons such as Commons.Instance, EventManager and
 * SystemMessage, so each begins with PlayerLoop.Reset.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

public class WidgetTests
{
    /// <summary>
    /// Adds T to a new GameObject named after the type and returns the component for wiring.
    /// </summary>
    static T Make<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    [Fact]
    public void BundledDatabaseIsCopiedOnceOpenedAndQueried()
    {
        PlayerLoop.Reset();
        // A random temp folder as the persistent path, so each run starts with no copied database.
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Application.persistentDataPath = dir;
        SqLiteConnector db = SqLiteConnector.Instance;
        db.Connector("heartshore_cn.db");
        // Without the SyncFolder subfolder the copy fails; the connector logs
        // DirectoryNotFoundException instead of throwing.
        Assert.Contains(Debug.logs, l => l.Contains("DirectoryNotFoundException"));
        Directory.CreateDirectory(dir + "/SyncFolder");
        db.Connector("heartshore_cn.db");
        Assert.True(db.bConnect);
        db.ExecuteQuery("CREATE TABLE tips(id INTEGER, txt TEXT)");
        db.ExecuteQuery("INSERT INTO tips VALUES(1, 'a'), (2, 'b')");
        // Starting a new query closes the previous reader, and closing the connection closes the
        // last one.
        SqliteDataReader reader = db.ExecuteQuery("SELECT txt FROM tips ORDER BY id");
        Assert.True(reader.Read());
        Assert.Equal("a", reader[0]);
        SqliteDataReader count = db.ExecuteQuery("SELECT count(*) FROM tips");
        Assert.True(reader.IsClosed);
        db.Connector_Close();
        Assert.True(count.IsClosed);
        // Reconnecting opens the same copied file, so both rows inserted earlier are still there;
        // SQLite returns count(*) as a long.
        db.Connector("heartshore_cn.db");
        reader = db.ExecuteQuery("SELECT count(*) FROM tips");
        Assert.True(reader.Read());
        Assert.Equal(2L, reader[0]);
    }

    [Fact]
    public void HelpCanvasShowsEntriesSelectsFadesAndGoesBack()
    {
        PlayerLoop.Reset();
        MainBtnsCtr btns = DateTests.Open<MainBtnsCtr>("Main/Canvas");
        PhonePanel phone = PhonePanel.Instance;
        // The main buttons are hidden here; returning from help should show them again.
        btns.gameObject.SetActive(false);
        GameObject canvas = Object.Instantiate(Resources.Load("Help/HelpCanvas")) as GameObject;
        HelpCanvas help = canvas.GetComponent<HelpCanvas>();
        // The entries are built over frames; three are expected.
        Assert.True(PlayerLoop.RunUntil(() => help.FeaturesScript.BtnFatherTrans.childCount == 3));
        FeaturesBtn[] fbs = canvas.GetComponentsInChildren<FeaturesBtn>();
        // The first entry starts selected, with its title shown.
        Assert.Same(fbs[0], help._nowSelectFB);
        Assert.Equal("约会", help.TitleTxt.text);
        Assert.True(fbs[0].selectImgObj.activeSelf);
        // Selecting the second entry moves the mark and resets the first entry's name to the
        // unselected colour.
        fbs[1].OnPointerClick(null);
        Assert.Same(fbs[1], help._nowSelectFB);
        Assert.Equal("打工", help.TitleTxt.text);
        Assert.False(fbs[0].selectImgObj.activeSelf);
        Assert.Equal(new Color(0.349f, 0.0901f, 0.7764f), fbs[0].btnNameTxt.color);

        phone.bIsCreateHelp = true;
        // After 1.1 seconds the show has played JumpOut, set the button container to y -57 and
        // alpha 1, and cleared the phone's help flag.
        help.StartShow();
        PlayerLoop.RunSeconds(1.1f);
        Assert.Equal("JumpOut", help._animation.lastPlayed);
        Assert.Equal(-57f, help.FeaturesScript.BtnFatherTrans.localPosition.y);
        Assert.Equal(1f, help._canvasGroup.alpha);
        Assert.False(phone.bIsCreateHelp);

        fbs[0].OnPointerClick(null);
        // Going to the first entry sets byChangePanel to 1 and plays JumpIn.
        canvas.GetComponentInChildren<HelpGotoBtn>().OnPointerClick(null);
        Assert.Equal(1, Commons.Instance.byChangePanel);
        Assert.Equal("JumpIn", help._animation.lastPlayed);
        // After one frame the main buttons are back and the help canvas is destroyed.
        canvas.GetComponent<HelpReturnEvent>().Click();
        PlayerLoop.RunFrame();
        Assert.True(btns.gameObject.activeSelf);
        Assert.False(canvas);
    }

    [Fact]
    public void CalendarGuideOnlyOnFirstOpenOfFirstGirl()
    {
        PlayerLoop.Reset();
        GameMain main = (Object.Instantiate(Resources.Load("Main/GameMainCamera")) as GameObject).GetComponent<GameMain>();
        // byGirlOrder 1 is not the first girl, so opening the calendar creates no guide canvas.
        Commons.Instance.byGirlOrder = 1;
        Make<CalendarPanel>();
        PlayerLoop.RunFrame();
        Assert.Null(Commons.Instance.GuideCanvasScript);
        // At order 0 the calendar tip is shown on the guide canvas.
        Commons.Instance.byGirlOrder = 0;
        CalendarPanel cal = Make<CalendarPanel>();
        cal._animation = cal.gameObject.AddComponent<Animation>();
        PlayerLoop.RunFrame();
        Assert.True(Commons.Instance.GuideCanvasScript.CalendarTipObj.activeSelf);
        // The return button plays JumpIn on the open calendar.
        Make<CalendarReturn>().Click();
        Assert.Equal("JumpIn", cal._animation.lastPlayed);
        // Opening another calendar doesn't add a second guide canvas.
        Make<CalendarPanel>();
        PlayerLoop.RunFrame();
        Assert.Single(Object.FindObjectsOfType<GuideCanvas>());
        // Closing the calendar brings back the main UI after a frame and destroys the panel.
        cal.Click();
        PlayerLoop.RunFrame();
        Assert.True(main.UIObj.activeSelf);
        Assert.False(cal);
    }

    [Fact]
    public void GuideTipMovesOnOnlyAtSteps5_6_23()
    {
        PlayerLoop.Reset();
        Commons.Instance.CreateGuide();
        GuideTipNext tip = Make<GuideTipNext>();
        PlayerLoop.RunFrame();
        List<int> moved = new List<int>();
        // Each step from 0 to 29 is set and the tip clicked; a step counts as moved when the click
        // changed it.
        for (byte step = 0; step < 30; step++)
        {
            Commons.Instance.byGuideStep = step;
            tip.OnPointerClick(null);
            if (Commons.Instance.byGuideStep != step)
            {
                moved.Add(step);
            }
        }
        Assert.Equal(new[] { 5, 6, 23 }, moved);
    }

    [Fact]
    public void LoadBarTimesOutOnceAndLoadingFollowsTheEvent()
    {
        PlayerLoop.Reset();
        LoadBar bar = Make<LoadBar>();
        // The bar starts inactive with a twelve-frame sprite array.
        bar.gameObject.SetActive(false);
        bar._loadImg = Make<Image>();
        bar.arr_load = new Sprite[12];
        int timeOuts = 0;
        // The timeout fires once between 89 and 91 seconds and hides the bar.
        bar.StartLoading(() => timeOuts++);
        PlayerLoop.RunSeconds(89f);
        Assert.Equal(0, timeOuts);
        PlayerLoop.RunSeconds(2f);
        Assert.Equal(1, timeOuts);
        Assert.False(bar.gameObject.activeSelf);
        // Without a callback, another 91 seconds leaves the count at 1.
        bar.StartLoading();
        PlayerLoop.RunSeconds(91f);
        Assert.Equal(1, timeOuts);

        Loading load = Make<Loading>();
        load.load_yellow = Make<Image>();
        load.load_text = Make<Text>();
        load.loadingstar = new GameObject().transform;
        // A finished async load sent with the Loading event fills the bar, puts the star at x 394
        // and shows 100 in the text after one frame.
        EventManager.Instance.DispatchEvent(EventID.Loading, Resources.LoadAsync("Main/version"));
        PlayerLoop.RunFrame();
        Assert.Equal(1f, load.load_yellow.fillAmount);
        Assert.Equal(394f, load.loadingstar.localPosition.x, 3);
        Assert.StartsWith("正在加载资源100", load.load_text.text);
    }

    [Fact]
    public void SplashFadesFourSecondsThenStartsTheMovie()
    {
        PlayerLoop.Reset();
        SplashScreenManager splash = Make<SplashScreenManager>();
        splash.m_StudioSplashImag = Make<RawImage>();
        // The splash image starts fully transparent.
        splash.m_StudioSplashImag.color = new Color(1f, 1f, 1f, 0f);
        splash.PlayScript = Make<PlayIntroMovie>();
        splash.PlayScript.gameObject.SetActive(false);
        // After 2 seconds the splash has faded fully in.
        PlayerLoop.RunSeconds(2f);
        Assert.Equal(1f, splash.m_StudioSplashImag.color.a);
        // At 3.8 seconds the splash still exists and the movie object is inactive.
        PlayerLoop.RunSeconds(1.8f);
        Assert.True(splash);
        Assert.False(splash.PlayScript.gameObject.activeSelf);
        // By 4.2 seconds the movie object is active and the splash component is destroyed, while
        // its image stays with alpha back at 0.
        PlayerLoop.RunSeconds(0.4f);
        Assert.True(splash.PlayScript.gameObject.activeSelf);
        Assert.False(splash);
        Assert.Equal(0f, splash.m_StudioSplashImag.color.a);
    }

    [Fact]
    public void DialogsHideThenRunTheirCallback()
    {
        PlayerLoop.Reset();
        NetSystem dlg = Make<NetSystem>();
        dlg.netSystemObj = new GameObject();
        dlg.netSystemObj.SetActive(false);
        Button sure = Make<Button>();
        dlg.sureBtnObj = sure.gameObject;
        dlg.cancelBtnObj = Make<Button>().gameObject;
        dlg.m_DesText = Make<Text>();
        dlg.m_SureText = Make<Text>();
        dlg.m_CancelText = Make<Text>();
        // One frame so the dialog has hooked up its buttons.
        PlayerLoop.RunFrame();
        int runs = 0;
        // a callback that opens the dialog again leaves it shown, with the new callback
        dlg.OpenSystem("网络断开", "重连", "", () => dlg.OpenSystem("重连失败", "重试", "", () => runs++), null, false);
        // An empty cancel label hides the cancel button.
        Assert.Equal("重连", dlg.m_SureText.text);
        Assert.False(dlg.cancelBtnObj.activeSelf);
        sure.onClick.Invoke();
        Assert.Equal(("重连失败", true), (dlg.m_DesText.text, dlg.netSystemObj.activeSelf));
        sure.onClick.Invoke();
        Assert.Equal((1, false), (runs, dlg.netSystemObj.activeSelf));
        // Disabling and re-enabling the component drops the pending callback, so the next click
        // leaves runs at 1.
        dlg.OpenSystem("网络断开", "重连", "取消", () => runs++);
        dlg.enabled = false;
        dlg.enabled = true;
        sure.onClick.Invoke();
        Assert.Equal(1, runs);

        ConfirmOrCancelTips tips = Make<ConfirmOrCancelTips>();
        tips.desText = Make<Text>();
        bool? answer = null;
        tips.SetData(b => answer = b, b => answer = b, "确定购买？");
        // Cancel passes false to the cancel callback, keeps the text and hides the tips object.
        tips.OnClickCancel();
        Assert.False(answer);
        Assert.Equal("确定购买？", tips.desText.text);
        Assert.False(tips.gameObject.activeSelf);
    }

    [Fact]
    public void ItemShowsQualityNameAndColour()
    {
        PlayerLoop.Reset();
        ItemSetProvideData item = Make<ItemSetProvideData>();
        item.mIcon = Make<RawImage>();
        item.mTypeName = Make<Text>();
        item.mName = Make<Text>();
        item.misTatter = new GameObject();
        // This prop shows its quality name and colour and turns on the tatter object.
        item.SetProvideData(new PropVo { Icon = "yifu_12", Type = "1", Level = "2", Name = "礼服" });
        Assert.Equal("史诗", item.mTypeName.text);
        Assert.Equal(new Color(0.61f, 0.36f, 0.97f), item.mName.color);
        Assert.Equal("yifu_12", item.mIcon.texture.name);
        Assert.True(item.misTatter.activeSelf);
        // This prop shows the plain quality in grey and hides the tatter object.
        item.SetProvideData(new PropVo { Icon = "yifu_1", Type = "0", Level = "9", Name = "T恤" });
        Assert.Equal("普通", item.mTypeName.text);
        Assert.Equal(new Color(0.39f, 0.39f, 0.39f), item.mTypeName.color);
        Assert.False(item.misTatter.activeSelf);
    }

    [Fact]
    public void PressWidgetsAnimateRecordAndOpenBinding()
    {
        PlayerLoop.Reset();
        Animator animator = Make<Animator>();
        AnimationAndSoundEffectTrigger trigger = animator.gameObject.AddComponent<AnimationAndSoundEffectTrigger>();
        // With type touch, pressing plays Pressed, releasing plays Normal and clicking plays the
        // touch clip once.
        trigger._eButtons = eButtons.touch;
        trigger.OnPointerDown(null);
        Assert.Equal("Pressed", animator.lastPlayed);
        trigger.OnPointerUp(null);
        Assert.Equal("Normal", animator.lastPlayed);
        trigger.OnPointerClick(null);
        Assert.Equal("touch", MainAudioSources.Instance.GetComponent<AudioSource>().lastOneShot.name);
        // A trigger with no Animator and no setup is pressed as well; reaching the next line shows
        // it doesn't throw.
        Make<AnimationAndSoundEffectTrigger>().OnPointerDown(null);

        DragObjs drag = Make<DragObjs>();
        DragCtr ctr = Make<DragCtr>();
        // Pressing records the mouse x of 120 on DragObjs and sets its pressed flag; releasing
        // clears the flag.
        Input.mousePosition = new Vector3(120f, 5f, 0f);
        ctr.OnPointerDown(null);
        Assert.True(drag.b_isPressed);
        Assert.Equal(120f, drag.fLastPosX);
        ctr.OnPointerUp(null);
        Assert.False(drag.b_isPressed);

        SettingBtn setting = Make<SettingBtn>();
        setting.BinDingObj = new GameObject();
        setting.BinDingObj.SetActive(false);
        BinDingBtn bind = Make<BinDingBtn>();
        // The binding button opens the setting panel's binding object after a frame and destroys
        // itself.
        bind.OnClickBinDing();
        PlayerLoop.RunFrame();
        Assert.True(setting.BinDingObj.activeSelf);
        Assert.False(bind);
    }

    [Fact]
    public void IosPurchaseOneAtATimeAndDeviceValues()
    {
        PlayerLoop.Reset();
        IOSMainCtr ios = Make<IOSMainCtr>();
        // One frame sets the static Instance.
        PlayerLoop.RunFrame();
        Assert.Same(ios, IOSMainCtr.Instance);
        // The purchase guard is private, so it is read through reflection.
        FieldInfo canBuy = typeof(IOSMainCtr).GetField("bCanPurcharse", BindingFlags.NonPublic | BindingFlags.Instance);
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("ShopWaitEffectClock");
        // After two Purchase calls the guard is false.
        ios.Purchase("gem_6");
        ios.Purchase("gem_30");
        Assert.False((bool)canBuy.GetValue(ios));
        // A purchase error lifts the guard, shows the failure message with a confirm label and
        // hides the wait UI opened above.
        ios.PurchaseError("用户取消");
        Assert.True((bool)canBuy.GetValue(ios));
        Assert.Equal("购买失败：用户取消", SystemMessage.Instance.strMessage);
        Assert.Equal("确定", SystemMessage.Instance.strSureName);
        Assert.False(NetLinkerWaitMgr.instance.gameObject.activeSelf);

        Assert.Equal(3, IOSPluginBridge.getSignalStrength());
        SystemInfo.batteryLevel = 0.5f;
        // A battery level of 0.5 reads as 50 and 0.573 as 57.
        Assert.Equal(50, IOSPluginBridge.GetbatteryLevelC());
        SystemInfo.batteryLevel = 0.573f;
        Assert.Equal(57, IOSPluginBridge.GetbatteryLevelC());
        // Set back to 1 because SystemInfo is static and shared with later tests.
        SystemInfo.batteryLevel = 1f;
    }
}
