/*
 * Feeds packed server replies straight into MainHandler's static handlers and checks the static
 * game state and open panels they change. Role and girl data are set up before the main camera
 * prefab opens. The main canvas opens only after the first bag reply, so the bag handler runs both
 * with and without the main buttons. Every reply is built with ProtocolTests.Pack, so the handlers
 * read bytes in the format the Serializer writes. The last part serves packed file lists from a
 * WebServer folder and checks which download types are fetched and which show progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExecuteFunc;
using GameServer;
using ProtocolBuffer.HotUpdate;
using ProtoLogin;
using ProtoMain;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;
using static DateTests;
using static ProtocolTests;

public class MainTests
{
    [Fact]
    public void MainRepliesUpdateRoleGirlsPanelsAndDownloads()
    {
        PlayerLoop.Reset();
        GameMain.m_RoleData = new RoleData();
        GameMain.m_GirlInfo = new List<ProtoLogin.GirlInfo> { new(), new(), new() };
        GameMain.m_GirlBinaryData = new GirlBinaryData { GirlId = 1002, Girl_Feeling = 9, Girl_Progress = 3, Girl_pylist = { new PY_Data { day = 4 } } };
        GameMain.Girl_Feeling = 9;
        // The asserts below expect slot 1 to hold girl 1002 and slot 2 to hold 1003, so a girl id
        // maps to index id - 1001 (1003 gives 2). GirlId 1002 makes slot 1 the current girl, and
        // the static Girl_Feeling is set to match her value of 9.
        Open<GameMain>("Main/GameMainCamera");

        // 主界面按钮还没建好: 只记下背包提示
        BagButton.bBagTip = false;
        // The bag list is replaced from the reply: one item of count 2.
        MainHandler.STC_UpdateBag(Pack(new STC_UpdateBag { Bag_List = { new Bag_Item { count = 2 } } }));
        Assert.True(BagButton.bBagTip);
        Assert.Equal(2, GameMain.m_RoleData.BinaryData.Bag_List.Single().count);

        Open<MainBtnsCtr>("Main/Canvas");
        // ShowObj is hidden first, so the assert after the day change shows that the change turned
        // it on.
        SpEventButton.Instance.ShowObj.SetActive(false);
        Commons.Instance.CreateGuide();
        Commons.Instance.byGirlOrder = 1;
        Commons.Instance.byGuideStep = 22;
        GameMain.m_GirlInfo[1] = new ProtoLogin.GirlInfo { Day = (byte)(Commons.ByNowGirlDay - 2), Activity = 1, Girl_Feeling = 9 };
        // The expected results: slot 1's day moves from ByNowGirlDay-2 to ByNowGirlDay-1, every
        // feeling value drops to 0, progress falls from 3 to 1, and activity goes to 0. Path
        // becomes 2, PassTime holds 50, and a new pylist entry follows the last one with day 4 + 1
        // = 5 and path 2.
        MainHandler.STC_ChangeDay(Pack(new STC_ChangeDay { passtime = 50, path = 2 }));
        GirlBinaryData girl = GameMain.m_GirlBinaryData;
        Assert.Equal(Commons.ByNowGirlDay - 1, GameMain.m_GirlInfo[1].Day);
        Assert.Equal((0, 0, 0, 1, 0), (GameMain.Girl_Feeling, girl.Girl_Feeling, GameMain.m_GirlInfo[1].Girl_Feeling, girl.Girl_Progress, GameMain.m_GirlInfo[1].Activity));
        Assert.Equal((2, 50), ((int)girl.Girl_Path, girl.PassTime.Single()));
        Assert.Equal((5, 0, 0, 2), (girl.Girl_pylist[1].day, girl.Girl_pylist[1].choose, girl.Girl_pylist[1].good, girl.Girl_pylist[1].path));
        Assert.False(GameMain.Instance.GameOver || Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.activeSelf);
        Assert.True(SpEventButton.Instance.ShowObj.activeSelf);
        // With the guide step set to 5, the next day change adds day 6 as entry 2, then ends the
        // game and shows the guide mask.
        Commons.Instance.byGuideStep = 5;
        MainHandler.STC_ChangeDay(Pack(new STC_ChangeDay { passtime = 60, path = 1 }));
        Assert.Equal((6, 2), (girl.Girl_pylist[2].day, girl.Girl_pylist.Count - 1));
        Assert.True(GameMain.Instance.GameOver && Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.activeSelf);

        // The stored value is an offset from local time: now + 100 gives 100, or 99 if GetNowTime
        // moves on between the two reads.
        MainHandler.STC_ServerTime(Pack(new STC_ServerTime { ServerTimeStamp = Help.GetNowTime() + 100 }));
        Assert.InRange(RoleData_Ex.ServerTimeStamp, 99, 100);

        // The lambdas capture these counters. Gold and gem each raise RoleInfoChange once (2 in
        // total) and also call their own callback once.
        int changes = 0, golds = 0, gems = 0;
        OptionalVariableParams count = a => changes++;
        EventManager.Instance.AddEventListener(EventID.RoleInfoChange, count);
        GameMain.m_RoleData.Gold_Event_Fun = () => golds++;
        GameMain.m_RoleData.Gem_Event_Fun = () => gems++;
        MainHandler.STC_UpdateGold(Pack(new STC_UpdateGold { Gold = 30 }));
        MainHandler.STC_UpdateGem(Pack(new STC_UpdateGem { Gem = 7 }));
        Assert.Equal((30u, 7u, 2, 1, 1), (GameMain.m_RoleData.Gold, GameMain.m_RoleData.Gem, changes, golds, gems));

        // 1003 在第3格; 只有当前妹纸才改实时好感度
        MainHandler.STC_UpdateFeel(Pack(new STC_UpdateFeel { Girlid = 1003, Feel = 40 }));
        // A feeling update for a girl who is not current only changes her slot; for 1002, the
        // current girl, the static Girl_Feeling follows as well.
        Assert.Equal((40, 0), (GameMain.m_GirlInfo[2].Girl_Feeling, GameMain.Girl_Feeling));
        MainHandler.STC_UpdateFeel(Pack(new STC_UpdateFeel { Girlid = 1002, Feel = 12 }));
        Assert.Equal((12, 12), (GameMain.m_GirlInfo[1].Girl_Feeling, GameMain.Girl_Feeling));

        RoleBinaryData bin = GameMain.m_RoleData.BinaryData;
        // Types 1 to 5 carry values 11 to 15, and the asserted fields take the values of types 1
        // to 4 in order.
        for (byte t = 1; t <= 5; t++)
        {
            MainHandler.STC_UpdateAttrValue(Pack(new STC_UpdateAttrValue { type = t, value = (ushort)(10 + t) }));
        }
        Assert.Equal((11, 12, 13, 14), (bin.wh_value, bin.ys_value, bin.tn_value, bin.rz_value));

        // 主界面按钮在时显示背包提示
        MainHandler.STC_UpdateBag(Pack(new STC_UpdateBag()));
        // Now that MainBtnsCtr exists, an empty bag reply turns on the bag button's tip object
        // directly.
        Assert.True(MainBtnsCtr.Instance.BagBtnScript.TipObj.activeSelf);

        // Value 65 leaves the guide step at 5 and value 66 gives 6.
        MainHandler.STC_SaveNewbie(Pack(new STC_SaveNewbie { value = 65 }));
        Assert.Equal(5, Commons.Instance.byGuideStep);
        MainHandler.STC_SaveNewbie(Pack(new STC_SaveNewbie { value = 66 }));
        Assert.Equal(6, Commons.Instance.byGuideStep);

        // with neither head panel opened yet the heads still change
        (SettingPanel.Instance, MemoryPanel.Instance) = (null, null);
        // Type 0 sets the role's head and type 1 sets slot 0's head, with both panel singletons
        // null.
        MainHandler.STC_SetHead(Pack(new STC_SetHead { type = 0, id = 2 }));
        MainHandler.STC_SetHead(Pack(new STC_SetHead { type = 1, id = 4 }));
        Assert.Equal((2, 4), (bin.Head, GameMain.m_GirlInfo[0].Head));
        // With the setting panel open and waiting for a head reply, the new head updates the shown
        // texture, clears the waiting flag and moves the selection from the old entry to the new
        // one. By this point the RoleInfoChange listener has counted 4.
        SettingPanel setting = Open<SettingPanel>("Setting/SettingPanel");
        setting.bIsSendHead = true;
        MainHandler.STC_SetHead(Pack(new STC_SetHead { type = 0, id = 3 }));
        Assert.Equal((3, 4), (bin.Head, changes));
        Assert.Equal("touxiang_man_3", setting.SettingSelectHeadScript.HeadImage.texture.name);
        Assert.False(setting.bIsSendHead || setting.SettingHeadsScript.LastSH.SelectObj.activeSelf);
        Assert.True(setting.SettingHeadsScript.NowSH.SelectObj.activeSelf);
        // Type 3 sets slot 2's head and, while the memory panel waits, clears both waiting flags
        // and moves its selection. Type 2 only raises bGirlHeadChange.
        MemoryZiPais zipais = Open<MemoryPanel>("Memory/MemoryPanel").MemoryZiPaisScript;
        zipais.bIsUpdateHead = true;
        MainHandler.STC_SetHead(Pack(new STC_SetHead { type = 3, id = 5 }));
        Assert.Equal(5, GameMain.m_GirlInfo[2].Head);
        Assert.False(Commons.Instance.bGirlHeadChange || zipais.bIsUpdateHead || zipais.LastMemoryZiPaiScript.SelectObj.activeSelf);
        Assert.True(zipais.SelectMemroyZiPaiScript.SelectObj.activeSelf);
        MainHandler.STC_SetHead(Pack(new STC_SetHead { type = 2, id = 6 }));
        Assert.True(Commons.Instance.bGirlHeadChange);
        // The listener captures a local counter, so it is removed before the test ends.
        EventManager.Instance.RemoveEventListener(EventID.RoleInfoChange, count);

        // A money update must also bring up the VIP canvas.
        MainHandler.STC_GiftCount(Pack(new STC_GiftCount { gift_count = 4 }));
        MainHandler.STC_UpdateMoney(Pack(new STC_UpdateMoney { money = 500 }));
        Assert.Equal((4, 500u), (bin.gift_count, bin.Money));
        Assert.NotNull(GameObject.Find("VipUpCanvas(Clone)"));
        UPGiftPanel gift = MainBtnsCtr.Instance.UPGiftPanelScript;
        (gift.ARR_ItemsId, gift.ARR_Counts) = (new uint[] { 7, 8 }, new uint[] { 1, 2 });
        // The gift reply hides the panel, resets Update to 0 and pairs the arrays by index, so the
        // second item is id 8 with count 2.
        PlayerPrefs.SetInt("Update", 1);
        MainHandler.STC_UpdateGift(Pack(new STC_UpdateGift()));
        Assert.False(gift.gameObject.activeSelf);
        Assert.Equal((0, "8x2"), (PlayerPrefs.GetInt("Update"), Commons.Instance.List_GetItem[1].id + "x" + Commons.Instance.List_GetItem[1].count));
        WordCanvas word = Open<WordCanvas>("Word/WordCanvas");
        word.SendInput.text = "hi";
        // A null send reply clears the input and sets the wait flag. The bullet list is added
        // after the text already shown, giving hi, a, b.
        MainHandler.STC_SendBullet(null);
        MainHandler.STC_BulletScreen(Pack(new STC_BulletScreen { bullet_list = { "a", "b" } }));
        Assert.True(word.bWaitRecan && word.SendInput.text == "");
        Assert.Equal(new[] { "hi", "a", "b" }, word.GetComponentsInChildren<Text>().Select(t => t.text));

        // 下载路径: 1视频 2图片(显示进度) 3视频(不显示) 4不下载
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));
        using WebServer web = new WebServer { root = Application.persistentDataPath + "/web" };
        web.Start();
        // The trailing slash is trimmed so the request paths come out as chinamovie/v1.o and the
        // like.
        CurrentBundleVersion.download = web.url.TrimEnd('/');
        MainThread.Install();
        FileBufferList list = new FileBufferList();
        list.AllFile.Add(new FileBuffer { path = "Memory/a.txt", buffer = new byte[] { 65 } });
        byte[] pack = Pack(list);
        foreach (string file in new[] { "chinamovie/v1", "chinaphoto/p2", "chinamovie/v3" })
        {
            // Each served file holds a packed FileBufferList with one entry and sits at its path
            // with .o appended; types 1 and 3 are read from chinamovie and type 2 from chinaphoto.
            Directory.CreateDirectory(Path.GetDirectoryName(web.root + "/" + file));
            File.WriteAllBytes(web.root + "/" + file + ".o", pack);
        }
        DownLoadManager mgr = DownLoadManager.Instance;
        // Type 1 opens the download page and shows progress, type 2 shows progress, type 3 does
        // not, and type 4 never registers a download.
        MainHandler.STC_DownLoadPath(Pack(new STC_DownLoadPath { type = 1, name = "n1", path = "v1" }));
        Assert.True(mgr.GetDownLoadDataVo("n1").isShowDownLoad && TTUIPage.CheckIsShowing<UIDownLoadPage>());
        MainHandler.STC_DownLoadPath(Pack(new STC_DownLoadPath { type = 2, name = "n2", path = "p2" }));
        MainHandler.STC_DownLoadPath(Pack(new STC_DownLoadPath { type = 3, name = "n3", path = "v3" }));
        MainHandler.STC_DownLoadPath(Pack(new STC_DownLoadPath { type = 4, name = "n4", path = "v4" }));
        Assert.True(mgr.GetDownLoadDataVo("n2").isShowDownLoad && !mgr.GetDownLoadDataVo("n3").isShowDownLoad);
        Assert.Null(mgr.GetDownLoadDataVo("n4"));
        // Downloads leave the dictionary as they finish. Only the three registered paths are
        // requested, compared after sorting because they may finish in any order.
        Assert.True(PlayerLoop.RunUntil(() => mgr.DownLoadDataVoDir.Count == 0));
        Assert.Equal(new[] { "chinamovie/v1.o", "chinamovie/v3.o", "chinaphoto/p2.o" }, web.requests.Select(r => r.path).OrderBy(p => p));
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }
}
