/*
 * Drives the shop, sign-in, mail and chat/friend reply handlers directly with packed protocol
 * messages, then checks the game state and UI they change. Each test resets the player loop, seeds
 * the global role data and opens the panels a handler looks up before calling it. Handler calls
 * run in a set order because later asserts read state that earlier calls left behind, such as the
 * growing List_GetItem reward list or the gem count. Pack and Open come from the statically
 * imported DateTests and ProtocolTests helpers. Every test ends by checking the captured log for
 * error lines.
 */
using System.Collections.Generic;
using System.Linq;
using ExecuteFunc;
using GameServer;
using ProtocolBuffer;
using ProtoLogin;
using UnityEngine;
using Utility;
using Xunit;
using static DateTests;
using static ProtocolTests;

public class ShopMailChatTests
{
    /// <summary>
    /// Fails when any captured log line starts with the error prefix, so a handler that logs an
    /// error but still updates state is still caught.
    /// </summary>
    static void NoErrors()
    {
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void ShopRepliesShowItemsGiftsStoreItemsAndGirls()
    {
        PlayerLoop.Reset();
        // All six shop slots start at 1, so the check after the two buy-state replies shows which
        // slot each purchase clears.
        GameMain.m_RoleData = new RoleData { Shop_List = new List<byte> { 1, 1, 1, 1, 1, 1 } };
        // A buy reply is expected to put its item id and count first in the reward list and spawn
        // the get-item effect object.
        ShopHandler.STC_ShopBuy(Pack(new ProtoShop.STC_ShopBuy { itemid = 7, count = 3 }));
        Assert.Equal((7u, 3u), (Commons.Instance.List_GetItem[0].id, Commons.Instance.List_GetItem[0].count));
        Assert.NotNull(GameObject.Find("GetItemEffect(Clone)"));

        // (vip, panel level) -> still waiting, button still active; the wait clears on any level
        VipPanel vip = Open<VipPanel>("Vip/VipPanel");
        // Each row first sets the panel level and marks it as waiting with an active button, so
        // the expected pair shows only what the reply itself changed.
        foreach ((byte v, byte level, bool wait, bool active) in new (byte, byte, bool, bool)[] { (6, 5, false, false), (6, 6, false, true), (7, 6, false, false), (7, 5, false, true) })
        {
            (vip.byLevel, vip.bIsWaitGift, vip.GiftBtn.interactable) = (level, true, true);
            ShopHandler.STC_VipGift(Pack(new ProtoShop.STC_VipGift { vip = v }));
            Assert.Equal((wait, active), (vip.bIsWaitGift, vip.GiftBtn.interactable));
        }
        // After the four replies, both the VIP 6 and VIP 7 gift flags are 1, whatever the panel
        // level was in each row.
        Assert.Equal((1, 1), (GameMain.m_RoleData.BinaryData.vip6_gift, GameMain.m_RoleData.BinaryData.vip7_gift));

        int finished = 0;
        // Counts ShopBuyFinish dispatches; the listener is removed right after the two replies so
        // it doesn't stay on the shared EventManager singleton.
        OptionalVariableParams onFinish = args => finished++;
        Singleton<EventManager>.Instance.AddEventListener(EventID.ShopBuyFinish, onFinish);
        // Each buy-state reply is expected to call RequestCharge with its order id, raise
        // ShopBuyFinish and add the numeric tail of the product id to the reward list.
        ShopHandler.STC_BuyState(Pack(new ProtoShop.STC_BuyState { itemid = "com.caldalio.belle.1009", orderid = "o1" }));
        ShopHandler.STC_BuyState(Pack(new ProtoShop.STC_BuyState { itemid = "com.caldalio.belle.1010", orderid = "o2" }));
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.ShopBuyFinish, onFinish);
        // Only the fourth slot has dropped to 0 after both purchases.
        Assert.Equal(new byte[] { 1, 1, 1, 0, 1, 1 }, GameMain.m_RoleData.Shop_List);
        Assert.Equal(2, finished);
        // Only RequestCharge calls are compared; args[0] is the order id, in reply order.
        Assert.Equal(new object[] { "o1", "o2" }, AndroidJavaObject.calls.Where(c => c.methodName == "RequestCharge").Select(c => c.args[0]));
        // The reward list has grown across the test: 7 from the buy reply, then 1009 and 1010 from
        // the two buy-state replies.
        Assert.Equal(new uint[] { 7, 1009, 1010 }, Commons.Instance.List_GetItem.Select(g => g.id));

        // Three default girls; the girlid 2 reply acts on index 1 in the memory list, the girls
        // list and m_GirlInfo.
        GameMain.m_GirlInfo = new List<ProtoLogin.GirlInfo> { new(), new(), new() };
        MemoryPanel memory = Open<MemoryPanel>("Memory/MemoryPanel");
        GirlPanel girls = Open<GirlPanel>("Girls/GirlsCanvas");
        // With byWitchUnlock at 1 the reply hides the memory lock and sets Lock to 1, but the
        // girls-list lock icon stays shown.
        Commons.byWitchUnlock = 1;
        ShopHandler.STC_BuyGril(Pack(new ProtoShop.STC_BuyGirl { girlid = 2 }));
        Assert.False(memory.MemoryMainScript.arr_MMZS[1].LockObj.activeSelf);
        Assert.True(girls.GirlSetGirlsScript.List_Girls[1].LockObj.activeSelf);
        Assert.Equal(1, GameMain.m_GirlInfo[1].Lock);
        // With byWitchUnlock back at 0, repeating girlid 2 hides that icon too.
        Commons.byWitchUnlock = 0;
        ShopHandler.STC_BuyGril(Pack(new ProtoShop.STC_BuyGirl { girlid = 2 }));
        ShopHandler.STC_BuyGril(Pack(new ProtoShop.STC_BuyGirl { girlid = 3 }));
        // Only index 1 is unlocked; the girlid 3 reply leaves entry 2 locked and its Lock at 0.
        Assert.Equal(new[] { true, false, true }, girls.GirlSetGirlsScript.List_Girls.Select(g => g.LockObj.activeSelf));
        Assert.Equal(new[] { 0, 1, 0 }, GameMain.m_GirlInfo.Select(g => (int)g.Lock));
        NoErrors();
    }

    [Fact]
    public void SignInMarksTodayCountsAndFlagsTheGuide()
    {
        PlayerLoop.Reset();
        // Fresh role data, so the reward list and sign counters below start from known values.
        GameMain.m_RoleData = new RoleData();
        MainBtnsCtr btns = Open<MainBtnsCtr>("Main/Canvas");
        // the sign canvas not opened yet: the reward, count and pref still come
        SignCanvas.Instance = null;
        (GameMain.m_RoleData.BinaryData.SigninCount, Commons.Instance.byGuideStep) = (3, 210);
        SignInHandler.STC_SignIn(Pack(new ProtoSignIn.STC_SignIn { id = 5, count = 2 }));
        // Count 3 plus one gives 4 in both the role data and the SignCount pref, and one reward is
        // queued.
        Assert.Equal((4u, 4, 1), (GameMain.m_RoleData.BinaryData.SigninCount, PlayerPrefs.GetInt("SignCount"), Commons.Instance.List_GetItem.Count));
        SignCanvas sign = Open<SignCanvas>("Sign/SignCanvas");
        // (count before, guide step) -> guide flagged
        foreach ((uint count, byte step, bool guide) in new (uint, byte, bool)[] { (3, 210, true), (4, 210, false), (17, 209, false), (17, 210, true) })
        {
            (GameMain.m_RoleData.BinaryData.SigninCount, Commons.Instance.byGuideStep, sign.bCreateGuild) = (count, step, false);
            // Each row resets count, guide step and the guide flag, so only the row's own values
            // matter: the guide is flagged at counts 3 and 17 with step 210, not at count 4 or
            // step 209.
            SignInHandler.STC_SignIn(Pack(new ProtoSignIn.STC_SignIn { id = 5, count = 2 }));
            Assert.Equal(guide, sign.bCreateGuild);
            // The signed mark is indexed by the count before the reply, e.g. count 17 marks slot
            // 17 and the count becomes 18.
            Assert.True(sign.SignsScript.arr_signs[count].SignedObj.activeSelf);
            Assert.Equal(count + 1, GameMain.m_RoleData.BinaryData.SigninCount);
            Assert.Equal((int)count + 1, PlayerPrefs.GetInt("SignCount"));
        }
        // Slot 5 matches the reply's id but stays unmarked, so the id does not choose the slot.
        Assert.False(sign.SignsScript.arr_signs[5].SignedObj.activeSelf);
        // SigninActivity reads 1 after the five replies.
        Assert.Equal(1, GameMain.m_RoleData.BinaryData.SigninActivity);
        // Five replies give five rewards; entry 3 carries the reply's id 5 and count 2.
        Assert.Equal((5, 5u, 2u), (Commons.Instance.List_GetItem.Count, Commons.Instance.List_GetItem[3].id, Commons.Instance.List_GetItem[3].count));
        // The sign button's tip on the main buttons ends hidden.
        Assert.False(btns.SignBtnScript.TipObj.activeSelf);
        NoErrors();
    }

    [Fact]
    public void MailReadMarksTheReverseEntryAndNewMailRefetches()
    {
        PlayerLoop.Reset();
        MainBtnsCtr btns = Open<MainBtnsCtr>("Main/Canvas");
        // Five unread mails on the button script, which the mail panel shows.
        for (int i = 0; i < 5; i++)
        {
            btns.MailBtnScript.List_Mails.Add(new ProtoMail.Mail_Data());
        }
        Mails mails = Open<MailPanel>("Mail/MailPanel").MailsScript;
        // One frame so the mail panel has built its entries before the read reply.
        PlayerLoop.RunFrame();
        // Index 1 sets read on List_Mails[1]; the panel lists mails in reverse, so its new mark
        // clears at 5 - 1 - 1 = 3.
        MailHanlder.STC_MailRead(Pack(new ProtoMail.STC_MailRead { index = 1 }));
        Assert.Equal(new[] { 0, 1, 0, 0, 0 }, btns.MailBtnScript.List_Mails.Select(m => (int)m.read));
        Assert.Equal(new[] { true, true, true, false, true }, mails.List_Mail.Select(m => m.NewObj.activeSelf));

        using (WebServer web = new WebServer())
        {
            web.Start();
            CurrentBundleVersion.webGameServerIp = web.url;
            // The canned fetch answer holds one read and one unread mail.
            web.answers["user/mails"] = "{\"code\":0,\"data\":[{\"read\":1},{\"read\":0}]}";
            List<ProtoMail.Mail_Data> old = btns.MailBtnScript.List_Mails;
            MailHanlder.STC_NewMail(Pack(new ProtoMail.STC_NewMail()));
            // The button's list is replaced rather than edited, so a changed reference shows the
            // refetch has finished.
            Assert.True(PlayerLoop.RunUntil(() => btns.MailBtnScript.List_Mails != old));
            // The new-mail reply causes exactly one request, to user/mails.
            Assert.Equal("user/mails", web.requests.Single().path);
        }
        // Reversed again: the unread second mail comes first and shows as new, the read one does
        // not.
        Assert.Equal(new[] { true, false }, mails.List_Mail.Select(m => m.NewObj.activeSelf));
        Assert.True(btns.MailBtnScript.TipObj.activeSelf);
        // items claimed: that mail goes, the panel is rebuilt
        MailHanlder.STC_GetMailItem(Pack(new ProtoMail.STC_GetMailItem { index = 0 }));
        // Index 0 removes the read mail at data index 0, leaving only the unread one.
        Assert.Equal(new[] { true }, mails.List_Mail.Select(m => m.NewObj.activeSelf));
        NoErrors();
    }

    [Fact]
    public void ChatAndFriendRepliesWaitChargeAndStoreTheChoice()
    {
        PlayerLoop.Reset();
        // Five gems; each rush reply below is expected to spend one.
        GameMain.m_RoleData = new RoleData { Gem = 5 };
        TimeCount time = Open<TimeCount>("Main/GameMainCamera");
        MicroChatTwoPanel chat = Open<MicroChatTwoPanel>("MicroChat/MicroChatTwoPanel");
        Commons.Instance.CreateGuide();
        // The guide step is set to FanWei so the first chat reply can advance it.
        Commons.Instance.byGuideStep = (byte)GuideStep.FanWei;
        // The first chat reply shows the wait and sending marks, adds one chat timer and moves the
        // guide step on by one.
        WeiHandler.STC_WeiLiao(Pack(new ProtoWei.STC_WeiLiao()));
        Assert.True(chat.MesFrameScript.WaitObj.activeSelf && chat.MesFrameScript.SendingObj.activeSelf);
        Assert.Single(time.List_WXTime);
        Assert.Equal((int)GuideStep.FanWei + 1, Commons.Instance.byGuideStep);
        // A second reply at FanWei + 1 leaves the step there, so only the FanWei step advances.
        WeiHandler.STC_WeiLiao(Pack(new ProtoWei.STC_WeiLiao()));
        Assert.Equal((int)GuideStep.FanWei + 1, Commons.Instance.byGuideStep);
        WeiHandler.STC_RightNow(Pack(new ProtoWei.STC_WeiLiao()));
        // The rush reply takes the gems from 5 to 4, empties the chat timer list and keeps the
        // night object hidden.
        Assert.Equal((4u, 0, false), (GameMain.m_RoleData.Gem, time.List_WXTime.Count, chat.bootNightObj.activeSelf));

        // Three PY entries; only entry 1 should change.
        GameMain.m_GirlBinaryData = new GirlBinaryData { Girl_pylist = new List<PY_Data> { new PY_Data(), new PY_Data(), new PY_Data() } };
        FriendCircle friend = Open<FriendCircle>("FriendCircle/FriendCircle");
        // Day 2 with selected order 1 is what turns into the "2 1" choose/good pair on entry 1
        // below.
        friend.PYMesFrameScript.NowFrendMessageScript.Day = 2;
        friend.BySelectOrderId = 1;
        friend.bHasClickSend = true;
        // The friend reply starts PY timing on the time counter.
        FriendHanlder.STC_Friend(Pack(new ProtoWei.STC_WeiLiao()));
        Assert.True(time.bIsComputePY);
        FriendHanlder.STC_FriendGood(Pack(new ProtoWei.STC_WeiLiao()));
        Assert.Equal(new[] { "0 0", "2 1", "0 0" }, GameMain.m_GirlBinaryData.Girl_pylist.Select(p => p.choose + " " + p.good));
        Assert.True(friend.PYMesFrameScript.NowFrendMessageScript.FriendLveWordScript.GoodObj.activeSelf);
        // The good reply also clears the send-clicked flag.
        Assert.False(friend.bHasClickSend);
        FriendHanlder.STC_FrRightNow(Pack(new ProtoWei.STC_WeiLiao()));
        // The friend rush takes gems from 4 to 3 and stops the PY timing.
        Assert.Equal((3u, false), (GameMain.m_RoleData.Gem, time.bIsComputePY));
        NoErrors();
    }
}
