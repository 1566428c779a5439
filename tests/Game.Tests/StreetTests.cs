/*
 * Exercises the street data manager and the role info bars against a local web server and the
 * loaded street tables. The Street helper resets the loop and the manager singleton and seeds uid
 * "7" with gold 120, gem 30 and money 600, which the text checks then read back. The first test
 * follows the role bar through opening, its street and trigger_events fetches, a role info
 * refresh, hide and show, the phone guide and the phone click. The second checks table lookups
 * before and after InitData, the parsing of phone message state and the day gate on the currency
 * buttons.
 */
using System.Collections.Generic;
using System.Linq;
using GameServer;
using LitJson;
using ProtoLogin;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Xunit;

public class StreetTests
{
    /// <summary>
    /// Shared setup; clearing the singleton matters because the second test expects lookups to fail
    /// before InitData runs.
    /// </summary>
    static StreetDataMgr Street()
    {
        PlayerLoop.Reset();
        Singleton<StreetDataMgr>.Instance.Clear();
        Singleton<StreetDataMgr>.Instance.MPhoneDataVo = new PhoneDataVo();
        // The uid is part of the phoneFunctionGuide pref key set in the phone guide steps.
        GameMain.m_uid = "7";
        GameMain.m_RoleData = new RoleData { Name = "阿明", Gold = 120, Gem = 30 };
        GameMain.m_RoleData.BinaryData.Money = 600;
        return Singleton<StreetDataMgr>.Instance;
    }

    [Fact]
    public void RoleBarLoadsStreetDataAndPhoneEvents()
    {
        StreetDataMgr street = Street();
        using (WebServer web = new WebServer())
        {
            web.Start();
            CurrentBundleVersion.webGameServerIp = web.url;
            Commons.Instance.SetLvM();
            UIRoleInfo.OpenUI(new GameObject("Canvas").transform);
            UIRoleInfo bar = UIRoleInfo.Instance;
            GetElement el = bar.GetComponent<GetElement>();
            // Reads a bar text by its ERoleInfoOBJ slot.
            string T(ERoleInfoOBJ o) => el.getText((int)o).text;
            GameObject phone = el.getGameObject((int)ERoleInfoOBJ.OBJ_PHONE);
            // Values come straight from the seeded role data, shown as soon as the bar opens.
            Assert.Equal(("30", "120", "阿明", "Lv.2"), (T(ERoleInfoOBJ.OBJ_GEMVALUE), T(ERoleInfoOBJ.OBJ_COINVALUE), T(ERoleInfoOBJ.OBJ_NAME), T(ERoleInfoOBJ.OBJ_LV)));
            // The new-tips mark turns on only after the bar's requests return, so the loop runs
            // until then.
            Assert.True(PlayerLoop.RunUntil(() => el.getGameObject((int)ERoleInfoOBJ.OBJ_NEWTIPS).activeSelf));
            // Once the street data has arrived, the table lookups resolve, e.g. role 1001 maps to
            // clothes 2001.
            Assert.Equal((2001, 1), (street.GetClothesIdByRoleID("1001"), street.GetStreetGirlInfoByID(1).girlid));
            Assert.Equal(("小雨", "1002"), (street.GetRoleDressAttrByRoleID(1002).Name, street.GetStoryEventByEventID("2").StoryDialog_RoleID));
            Assert.True(street.GetPhoneNpcRoleVoByNpcId(1).isNewMessage);
            // The incoming call page opens with the trigger_events data; its first event's npc_id
            // 1 is also the npc flagged with a new message.
            UIPhoneIncomingTelegramPage page = TTUIPage.GetPage<UIPhoneIncomingTelegramPage>();
            Assert.True(page.gameObject.activeSelf);
            Assert.Equal(1, (int)((JsonData)page.data)["events"][0]["npc_id"]);
            // So far there are exactly two requests: street first, then trigger_events.
            Assert.Equal(new[] { "street", "mobile/trigger_events" }, web.requests.Select(r => r.path));
            // The phone entry stays hidden until the phone guide has been done.
            Assert.False(phone.activeSelf);

            GameMain.m_RoleData.Gold = 99;
            // A RoleInfoChange event refreshes the coin text from role data without another fetch.
            Singleton<EventManager>.Instance.DispatchEvent(EventID.RoleInfoChange);
            Assert.Equal("99", T(ERoleInfoOBJ.OBJ_COINVALUE));

            // 隐藏时不开来信; 再显示时只问trigger_events
            page.Hide();
            // With the bar inactive, a PhoneNewEvent carrying the same data does not bring the
            // page back.
            bar.gameObject.SetActive(false);
            Singleton<EventManager>.Instance.DispatchEvent(EventID.PhoneNewEvent, JsonMapper.ToObject(web.answers["mobile/trigger_events"])["data"]);
            Assert.False(page.gameObject.activeSelf);
            bar.gameObject.SetActive(true);
            Assert.True(PlayerLoop.RunUntil(() => page.gameObject.activeSelf));
            // Skip(2) drops the two earlier requests; the only one left is trigger_events, so
            // street is not fetched again.
            Assert.Equal("mobile/trigger_events", web.requests.Skip(2).Single().path);

            // The first guide notice is closed before the pref is set, so the phone stays hidden.
            UIRoleInfo.OpenPhoneGuide();
            UIGuideFunctionOpenNotice notice = TTUIPage.GetPage<UIGuideFunctionOpenNotice>();
            Assert.Equal(GuideTypeEnum.phoneOpen, notice.data);
            notice.Hide();
            Assert.False(phone.activeSelf);
            UIRoleInfo.OpenPhoneGuide();
            // With the uid-keyed pref at 1, closing the notice shows the phone, and a later
            // OpenPhoneGuide no longer shows the notice.
            PlayerPrefs.SetInt("phoneFunctionGuide7", 1);
            notice.Hide();
            Assert.True(phone.activeSelf);
            UIRoleInfo.OpenPhoneGuide();
            Assert.False(notice.gameObject.activeSelf);
            // Clicking the phone through its event listener opens the phone main page.
            EventTriggerListener.GetListener(phone).OnPointerClick(null);
            Assert.True(TTUIPage.GetPage<UIPhoneMainPage>().gameObject.activeSelf);
            Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
        }
    }

    [Fact]
    public void StreetTablesPhoneStateAndShopGate()
    {
        StreetDataMgr street = Street();
        // Before InitData, lookups return null or -1 and log the not-loaded message asserted next.
        Assert.Null(street.GetRoleDressAttrByRoleID(1001));
        Assert.Contains(Debug.logs, l => l.Contains("街区配置数据未加载成功"));
        Assert.Equal(-1, street.GetClothesIdByRoleID(1001));
        int calls = 0;
        // The first InitData finishes asynchronously, so the loop runs until its callback fires.
        street.InitData(() => calls++);
        Assert.True(PlayerLoop.RunUntil(() => calls == 1));
        // An unknown id returns null and logs which id was missing.
        Assert.Null(street.GetRoleDressAttrByRoleID("9"));
        Assert.Contains(Debug.logs, l => l.Contains("RoleDressAttr中未找到Id:9"));
        // A second InitData calls back at once: calls reaches 2 without running the loop.
        street.InitData(() => calls++);
        Assert.Equal(2, calls);

        // Each update replaces the per-npc messages: after the second list npc 1 has none and npc
        // 2 has one.
        street.UpDataPhoneNpcRoleVoDirMessages(new List<PhoneChatVo> { new PhoneChatVo { npc_id = 1 }, new PhoneChatVo { npc_id = 2 } });
        street.UpDataPhoneNpcRoleVoDirMessages(new List<PhoneChatVo> { new PhoneChatVo { npc_id = 2 } });
        Assert.Equal((0, 1), (street.GetPhoneChatVoListByNpcId(1).Count, street.GetPhoneChatVoListByNpcId(2).Count));
        // Message state 2 with missed_call 2 gives neither a new message nor a missed call.
        street.UpDataPhoneNpcRoleVoDirMessageState(JsonMapper.ToObject("{\"messages\":[{\"npc_id\":2,\"state\":2}],\"missed_call\":2}"));
        Assert.False(street.IsPhoneNewMessage() || street.IsMissedCall());
        // missed_call given as the string "1" counts as a missed call.
        street.UpDataPhoneNpcRoleVoDirMessageState(JsonMapper.ToObject("{\"messages\":[],\"missed_call\":\"1\"}"));
        Assert.True(street.IsMissedCall());

        // Built inactive so the element arrays are wired before UIRoleInfoMain runs on activation.
        GameObject go = new GameObject("RoleInfoMain");
        go.SetActive(false);
        GetElement el = go.AddComponent<GetElement>();
        el.m_Buttons = new[] { go.AddComponent<Button>(), go.AddComponent<Button>() };
        el.m_Texts = new[] { go.AddComponent<Text>(), go.AddComponent<Text>(), go.AddComponent<Text>(), go.AddComponent<Text>() };
        el.m_RawImages = new[] { go.AddComponent<RawImage>() };
        go.AddComponent<UIRoleInfoMain>();
        // The level list is emptied, yet the level text still reads Lv.2.
        Commons.ListLvM.Clear();
        go.SetActive(true);
        Assert.Equal(("30", "120", "Lv.2"), (el.getText((int)ERoleInfoOBJ.OBJ_GEMVALUE).text, el.getText((int)ERoleInfoOBJ.OBJ_COINVALUE).text, el.getText((int)ERoleInfoOBJ.OBJ_LV).text));
        // Before the shop is unlocked the gem button only shows the day-gate message and opens no
        // shop.
        el.getButton((int)ERoleInfoOBJ.OBJ_GEMBTN).onClick.Invoke();
        Assert.Equal("商店功能第五天开启！", SystemMessage.Instance.strMessage);
        Assert.Null(Object.FindObjectOfType<ShopMain>());
        // Guide step 210 opens the gate; the coin button then opens the shop on the gold tab.
        Commons.Instance.byGuideStep = 210;
        el.getButton((int)ERoleInfoOBJ.OBJ_COINBTN).onClick.Invoke();
        Assert.Equal((byte)CurrencyType.Gold, Object.FindObjectOfType<ShopMain>().byShopType);
    }
}
