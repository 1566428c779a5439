/*
 * Exercises the DateHandler replies for dates: invitation and street outing, collection entries,
 * memory panel unlocks and the calendar event. Each test first calls World, which resets the
 * player loop, gives two girls role data and girl info, sets GirlId 1001 and opens the main camera
 * and button canvas. Packed replies then go straight into the static handlers with no socket, and
 * the assertions read the state they leave. Collect wraps one STC_Collect reply so that one call
 * stands for one server push. Every test ends by requiring that no "[Error]" line was logged.
 */
using System.Collections.Generic;
using System.Linq;
using ExecuteFunc;
using ProtocolBuffer;
using ProtoDate;
using ProtoLogin;
using UnityEngine;
using Xunit;
using static ProtocolTests;

public class DateTests
{
    /// <summary>
    /// Clones the prefab loaded from Resources at path and returns component T from the clone. It
    /// is internal static so that DispatchTests can reach it through using static. If the asset is
    /// not a GameObject, the as cast gives null and GetComponent throws.
    /// </summary>
    internal static T Open<T>(string path) where T : Component
    {
        return (Object.Instantiate(Resources.Load(path)) as GameObject).GetComponent<T>();
    }

    /// <summary>
    /// Packs the reply with ProtocolTests.Pack and hands the bytes to the handler in the same way
    /// the network would.
    /// </summary>
    static void Collect(ushort girlid, byte type, ushort id, byte value)
    {
        DateHandler.STC_Collect(Pack(new STC_Collect { girlid = girlid, type = type, id = id, value = value }));
    }

    // 两个女孩, 主界面和主界面按钮已打开
    static void World()
    {
        // The loop is reset before any object is created. The two Collect_Data and two GirlInfo
        // entries make indices 0 and 1 valid for every test.
        PlayerLoop.Reset();
        GameMain.m_RoleData = new RoleData { Collect_List = { new Collect_Data(), new Collect_Data() } };
        GameMain.m_GirlInfo = new List<ProtoLogin.GirlInfo> { new(), new() };
        // GirlId 1001 is the id the date canvas is later expected to carry as ushGirlId.
        GameMain.m_GirlBinaryData = new GirlBinaryData { GirlId = 1001 };
        // UIObj is switched on here so that tests can check which replies hide it again.
        Open<GameMain>("Main/GameMainCamera").UIObj.SetActive(true);
        Open<MainBtnsCtr>("Main/Canvas");
    }

    static DateTimeMain DateCanvas()
    {
        // Finds the canvas by child name under the GameMain instance. Call it only after a reply
        // that is expected to create the canvas, because GetComponent on a missing child throws.
        return GameMain.Instance.transform.Find("DateTimeCanvas").GetComponent<DateTimeMain>();
    }

    [Fact]
    public void InviteThenGoStreetStartsTheDate()
    {
        World();
        PhonePlaceMainPanel place = Open<PhonePlaceMainPanel>("Phone/PhonePlaceMainPanel");
        MovieChat chat = Open<MovieChat>("Main/MovieChat");
        // Talk step 5 and the locked scroll buttons are set first, so that the reset to step 0 and
        // the unlock done by the reply can be seen.
        place.strAction = "看电影";
        place.byTalkStep = 5;
        ScrollBtns.Instance.bIsLock = true;
        // Result 1 is expected to fill the movie chat with the player's line for this place
        // action, in date mode, with the head image hidden.
        DateHandler.STC_InviteGirl(Pack(new STC_InviteGirl { result = 1 }));
        Assert.Same(chat, ManagerScript.Instance.m_MovieChat);
        Assert.Equal(("我", "我们一起去看电影？"), (chat.NameText.text, chat.ChatText.text));
        Assert.True(chat.bIsDateMode && chat.gameObject.activeSelf && !chat.HeadImage.gameObject.activeSelf);
        Assert.True(place.bYHAdd && !ScrollBtns.Instance.bIsLock);
        Assert.Equal((0, 1), (place.byTalkStep, place.byIsSuccess));
        // A result 0 reply only clears bYHAdd, which the accepted reply had set.
        DateHandler.STC_InviteGirl(Pack(new STC_InviteGirl { result = 0 }));
        Assert.False(place.bYHAdd);
        // Advancing the chat moves the place talk step from 0 to 1.
        chat.OnClickNext();
        Assert.Equal(1, place.byTalkStep);

        // The VIP time list {2, 3}, VIP level 1 and a yh_count of 2 are the inputs under which the
        // first GoStreet must give a count of 3.
        Commons.Instance.VipTime.AddRange(new[] { 2, 3 });
        Commons.by_S_VIPLv = 1;
        GameMain.m_RoleData.BinaryData.yh_count = 2;
        place.bIsSendMes = true;
        DateHandler.STC_GoStreet(Pack(new STC_GoStreet { placeid = 4, path = 2 }));
        Assert.Equal(3, GameMain.m_RoleData.BinaryData.yh_count);
        DateTimeMain date = DateCanvas();
        // Place 4 and path 2 come from the reply and the girl id comes from m_GirlBinaryData.
        // bIsEvent false marks an ordinary outing, unlike the calendar reply.
        Assert.Equal((1001, 4, 2, false), (date.ushGirlId, date.byPlaceId, date.byPath, date.bIsEvent));
        Assert.False(place.gameObject.activeSelf || place.bIsSendMes || GameMain.Instance.UIObj.activeSelf);
        // The first reply cleared bIsSendMes, so this repeated reply must leave yh_count at 3.
        DateHandler.STC_GoStreet(Pack(new STC_GoStreet { placeid = 4, path = 2 }));
        Assert.Equal(3, GameMain.m_RoleData.BinaryData.yh_count);
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void CollectAddsEachNewEntryOnce()
    {
        World();
        // Girl order 1 makes the entries for girl 1002 land in Collect_List[1] and m_GirlInfo[1].
        Commons.Instance.byGirlOrder = 1;
        Collect_Data data = GameMain.m_RoleData.Collect_List[1];
        // Each row gives a collect type, its PlayerPrefs key prefix and the list its entries are
        // expected to reach.
        var kinds = new (byte type, string pref, List<Collect_Item> list)[] { (2, "MYH", data.yy), (3, "MXZ", data.xz), (4, "MZP", data.zp), (6, "MZL", data.zl) };
        foreach (var kind in kinds)
        {
            // The same entry is sent twice, and Single then proves the duplicate was not added.
            Collect(1002, kind.type, 7, 0);
            Collect(1002, kind.type, 7, 0);
            Assert.Equal((7, 1), (kind.list.Single().id, kind.list[0].type));
            Assert.Equal(1, PlayerPrefs.GetInt(kind.pref + "17"));
            Commons.UnLockDetal unlock = Commons.Instance.List_UnLock.Last();
            Assert.Equal((kind.type, 7), (unlock.byWitch, unlock.ushid));
        }
        // Four unlock records, one for each kind and not one for each call.
        Assert.Equal(4, Commons.Instance.List_UnLock.Count);
        // Four kinds were added but Collect is 3, so not every kind counts toward it.
        Assert.Equal(3, GameMain.m_GirlInfo[1].Collect);
        Assert.True(Commons.Instance.bYHNew && Commons.Instance.bXZNew && Commons.Instance.bZPNew);
        Assert.True(MainBtnsCtr.Instance.MemoryBtnScript.TipObj.activeSelf && MainBtnsCtr.Instance.DataBtnScript.TipObj.activeSelf);
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void OpenMemoryPanelUnlocksMemoriesAndTreasures()
    {
        World();
        MemoryPanel panel = Open<MemoryPanel>("Memory/MemoryPanel");
        // Ids 1 to 3 are already owned with type 0. A type 1 reply for one of them changes the
        // existing entry instead of adding another.
        List<Collect_Item> hy = GameMain.m_RoleData.Collect_List[0].hy;
        for (ushort i = 1; i <= 3; i++)
        {
            hy.Add(new Collect_Item { id = i });
        }
        MemoryMainZS girl = panel.MemoryMainScript.arr_MMZS[0];
        MemoryItem cell = panel.MemorHuiYisScript.List_MemoryMems[0].arr_mhy[2];
        panel.bUnLockSend = true;
        // The reply sets hy[0].type to 1, hides the cell and girl locks, and clears bUnLockSend.
        // The unlock count becomes 1 and its text becomes "1".
        Collect(1001, 1, 1, 1);
        Assert.Equal(1, hy[0].type);
        Assert.False(cell.LockObj.activeSelf || panel.bUnLockSend || girl.LockObj.activeSelf);
        Assert.Equal((1, 1, "1"), (girl.shUnlockCount, girl.dic_HY[1], girl.UnlockText.text));

        panel.bIsLock = true;
        // Type 100 for id 1 raises the count of the existing memory to 1 and hides the cell's
        // money mark.
        Collect(1001, 100, 1, 0);
        Assert.Equal(1, hy[0].count);
        Assert.False(cell.MoneyObj.activeSelf || panel.bIsLock);

        // Id 4 is new, so it is appended with type 0 and becomes the only unlock record. The
        // earlier replies for owned ids recorded none.
        Collect(1001, 1, 4, 0);
        Assert.Equal((4, 0), (hy[3].id, hy[3].type));
        Assert.Equal((1, 4), (Commons.Instance.List_UnLock.Single().byWitch, Commons.Instance.List_UnLock[0].ushid));
        Assert.Equal(0, girl.dic_HY[4]);

        // Type 5 goes to the zc list. After these two calls the assertions expect two entries, a
        // Collect of 2 and zc cell [1] unlocked.
        Collect(1001, 5, 2, 1);
        Collect(1001, 5, 2, 1);
        Assert.Equal(2, GameMain.m_RoleData.Collect_List[0].zc.Count);
        Assert.Equal(2, GameMain.m_GirlInfo[0].Collect);
        Assert.False(panel.MemoryZhenCangsScript.List_MemoryZCS[0].arr_ZC[1].LockObj.activeSelf);
        Assert.Equal(1, girl.dic_ZC[2]);
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    [Fact]
    public void CalendarEventIsConsumedByTheFirstTreasure()
    {
        World();
        // isSend is set first so that its clearing by the calendar reply can be seen.
        SpEventButton.Instance.isSend = true;
        DateHandler.STC_Calendar(Pack(new STC_Calendar { placeid = 3, id = 9 }));
        DateTimeMain date = DateCanvas();
        // Unlike GoStreet, the calendar reply puts its id 9 into byPath and sets bIsEvent.
        Assert.Equal((1001, 3, 9, true), (date.ushGirlId, date.byPlaceId, date.byPath, date.bIsEvent));
        Assert.False(SpEventButton.Instance.isSend || SpEventButton.Instance.ShowObj.activeSelf || GameMain.Instance.UIObj.activeSelf);
        Assert.True(MainBtnsCtr.Instance.bIsSpEvent);
        Assert.Equal(1, GameMain.m_GirlInfo[0].Activity);

        // Only the first treasure after the event is taken: ushAutoZC keeps id 2, not 3, and the
        // event flag ends. Both ids are still stored and counted.
        Collect(1001, 5, 2, 1);
        Collect(1001, 5, 3, 1);
        Assert.Equal(2, Commons.Instance.ushAutoZC);
        Assert.False(MainBtnsCtr.Instance.bIsSpEvent);
        Assert.Equal(2, GameMain.m_GirlInfo[0].Collect);
        Assert.Equal(new[] { 2, 3 }, GameMain.m_RoleData.Collect_List[0].zc.Select(z => (int)z.id));
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }
}
