/*
 * Checks the subscription page against a local web server: fetching state, the page and voucher
 * display, claiming the voucher, refetching after a purchase result, the buy confirmation with its
 * payment call, and that a hidden page ignores late results. One test runs these steps in order
 * and swaps canned answers between them, so request counts pile up across steps. Click goes
 * through the pointer handler, Count reads the shared request log under its lock, and Fetch waits
 * for a data load callback.
 */
using System.Linq;
using GameServer;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utility;
using Xunit;

public class SubscriptionTests
{
    /// <summary>
    /// Clicks the way a pointer does, through OnPointerClick rather than onClick.Invoke.
    /// </summary>
    static void Click(Button b)
    {
        b.OnPointerClick(new PointerEventData(null));
    }

    static int Count(WebServer web, string path)
    {
        // Takes the list's lock while counting, so a request recorded at the same time doesn't
        // disturb the enumeration.
        lock (web.requests)
        {
            return web.requests.Count(r => r.path == path);
        }
    }

    /// <summary>
    /// Internal so other test classes can use it; starts the load and pumps the loop until the
    /// callback reports done.
    /// </summary>
    internal static void Fetch()
    {
        bool done = false;
        UISubscriptionPage.GetServData(() => done = true);
        Assert.True(PlayerLoop.RunUntil(() => done));
    }

    [Fact]
    public void SubscriptionStatePageVoucherAndUnpaidBuy()
    {
        PlayerLoop.Reset();
        using WebServer web = new WebServer();
        web.Start();
        CurrentBundleVersion.webGameServerIp = web.url;
        GameMain.m_uid = "1001";
        // With no data loaded the page reports not subscribed.
        UISubscriptionPage.mSubscribeVo = null;
        Assert.False(UISubscriptionPage.IsSubscribe());
        Fetch();
        // The server's default answer gives 0 days, which still reads as not subscribed.
        Assert.Equal((0, false), (UISubscriptionPage.mSubscribeVo.days, UISubscriptionPage.IsSubscribe()));
        web.answers["user/subscribe"] = "{\"code\":0,\"data\":{\"days\":5,\"voucher\":0,\"had_try\":1}}";
        web.answers["subscribe/voucher/state"] = "{\"code\":0,\"data\":\"1\"}";
        Fetch();
        // Five days with had_try 1 counts as subscribed.
        Assert.Equal((1, true), (UISubscriptionPage.mSubscribeVo.had_try, UISubscriptionPage.IsSubscribe()));

        // subscribed with a voucher: grey buy button, the voucher claimable, then claimed
        TTUIPage.ShowPage<UISubscriptionPage>();
        GetElement el = TTUIPage.GetPage<UISubscriptionPage>().gameObject.GetComponent<GetElement>(), voucher = el.getGetElement(1);
        // The texts fill in only after the page's own fetch returns.
        Assert.True(PlayerLoop.RunUntil(() => el.getText(0).text != ""));
        Assert.Equal(("已订阅", "订阅：18元/月", false, Color.gray), (el.getText(0).text, el.getText(1).text, el.getButton(0).interactable, el.getButton(0).GetComponent<Image>().color));
        Assert.Equal(("剩余<color=#3CAEDBFF>5</color>天\n甜点交换券", "领取", true, true), (voucher.getText(0).text, voucher.getText(1).text, voucher.getButton(0).interactable, voucher.getText(1).GetComponent<Outline>().enabled));
        // Claiming sends a request with uid 1001; once it returns the voucher drops to 0 and its
        // button is disabled.
        Click(voucher.getButton(0));
        Assert.True(PlayerLoop.RunUntil(() => voucher.getText(1).text == "已领取"));
        Assert.Equal((0, false, "1001"), (UISubscriptionPage.mSubscribeVo.voucher, voucher.getButton(0).interactable, web.requests.Last().query["uid"]));

        // a purchase result refetches once; at 0 days the voucher is not offered even at state 1
        web.answers["user/subscribe"] = "{\"code\":0,\"data\":{\"days\":0,\"voucher\":1,\"had_try\":1}}";
        EventManager.Instance.DispatchEvent(EventID.SubscribeFinish);
        Assert.True(PlayerLoop.RunUntil(() => el.getText(0).text == "订阅"));
        // Three more frames give room for any extra refetch; in all there are three subscribe
        // fetches and two voucher-state fetches.
        PlayerLoop.RunFrames(3);
        Assert.Equal((3, 2), (Count(web, "user/subscribe"), Count(web, "subscribe/voucher/state")));
        // At 0 days the buy button is white and active again.
        Assert.Equal(("18元/月", true, Color.white), (el.getText(1).text, el.getButton(0).interactable, el.getButton(0).GetComponent<Image>().color));
        Assert.Equal(("未订阅", false), (voucher.getText(1).text, voucher.getButton(0).interactable));

        // buy → notice → confirm: the DANGLE pay is called once and nothing is paid
        web.answers["dangle/pay/sign"] = "{\"code\":0,\"data\":{\"sign\":\"s9\"}}";
        Click(el.getButton(0));
        GetElement notice = TTUIPage.GetPage<UISystemNotice>().gameObject.GetComponent<GetElement>();
        // The buy button opens the system notice with the subscription price and confirm label.
        Assert.Equal(("订阅", "以18元/月的价格订阅，确定要试用吗？", "确定并付款"), (notice.getText(0).text, notice.getText(1).text, notice.getText(2).text));
        // Keeps the notice's data so the same notice can be shown again below.
        object vo = TTUIPage.GetPage<UISystemNotice>().data;
        Click(notice.getButton(0));
        Assert.False(notice.gameObject.activeSelf);
        // shown again with the same notice: the confirm does not pay twice
        TTUIPage.ShowPage<UISystemNotice>(vo);
        Click(notice.getButton(0));
        Assert.True(PlayerLoop.RunUntil(() => AndroidJavaObject.calls.Any(c => c.methodName == "PayMent")));
        PlayerLoop.RunFrames(5);
        // Single() shows the payment ran once; its first four arguments are price 18f, product id,
        // name and the sign s9 from the sign answer.
        AndroidJavaCall pay = AndroidJavaObject.calls.Single(c => c.methodName == "PayMent");
        Assert.Equal(new object[] { 18f, "com.caldalio.belle.subscribe.1002", "甜点订阅", "s9" }, pay.args.Take(4));
        // One sign request, with money sent as "18".
        Assert.Equal((1, "18"), (Count(web, "dangle/pay/sign"), web.requests.Last(r => r.path == "dangle/pay/sign").form["money"]));
        // No payment result came, so the state is still not subscribed.
        Assert.False(UISubscriptionPage.IsSubscribe());

        // a confirm that opens another notice leaves that one shown, with its own callback
        int runs = 0;
        // The first callback shows the notice again with a new title and a counting callback.
        TTUIPage.ShowPage<UISystemNotice>(new UISystemNoticeVo { mCallFun = () => TTUIPage.ShowPage<UISystemNotice>(new UISystemNoticeVo { title = "再次", mCallFun = () => runs++ }) });
        Click(notice.getButton(0));
        Assert.Equal(("再次", true), (notice.getText(0).text, notice.gameObject.activeSelf));
        Click(notice.getButton(0));
        Assert.Equal((1, false), (runs, notice.gameObject.activeSelf));

        // closed: a late result does not refetch
        TTUIPage.GetPage<UISubscriptionPage>().Hide();
        EventManager.Instance.DispatchEvent(EventID.SubscribeFinish);
        PlayerLoop.RunFrames(3);
        // The count stays at three, so the hidden page made no new fetch.
        Assert.Equal(3, Count(web, "user/subscribe"));
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }
}
