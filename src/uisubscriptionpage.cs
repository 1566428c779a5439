/*
 * A page that shows the player's subscription state and a voucher claim button. A static
 * SubscribeVo is filled by GetServData from an HTTP reply and read by IsSubscribe, by Refresh and
 * by both button handlers. GetServData must therefore have completed before the page is refreshed
 * or clicked. Refresh registers for SubscribeFinish, fetches the voucher state and then sets the
 * texts, gray state and interactivity. When SubscribeFinish fires, the page unregisters, fetches
 * the data again and refreshes itself.
 */
using DG.Tweening;
using GCloud;
using UnityEngine;
using UnityEngine.UI;
using TinyTeam.UI;
using UnityEngine.Events;
using Utility;
/// <summary>
/// Filled by JsonMapper, which matches these field names to the keys of the server's data object.
/// Refresh treats days &gt; 0 as subscribed and voucher == 1 as a claimable voucher.
/// </summary>
public class SubscribeVo
{
    public int days;
    public int voucher;
    public int had_try;
}
/// <summary>
/// 甜点订阅
/// </summary>
public class UISubscriptionPage : TTUIPage {

    private GetElement mGetElement;

    private GetElement mClothGem;
    private GetElement mVoucherGem;

    /// <summary>
    /// Static, so the value is shared across page instances and can be read through IsSubscribe
    /// without opening the page.
    /// </summary>
    public static SubscribeVo mSubscribeVo;

    public UISubscriptionPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) {
        uiPath = "UISubscriptionPage";
    }

    /// <summary>
    /// Returns false while no data has been fetched (null) and when days is 0 or less. For example,
    /// days 3 gives true and days 0 gives false.
    /// </summary>
    public static bool IsSubscribe()
    {
        if (mSubscribeVo == null)
        {
            return false;
        }

        if (mSubscribeVo.days > 0)
        {             
            return true;
        }

        return false;
    }

    /// <summary>
    /// 获取订阅情况
    /// </summary>
    /// <param name="mCallFun"></param>
    public static void GetServData(DELE_VOID mCallFun = null)
    {
        // The data node is serialized back to text and mapped into a new SubscribeVo, which
        // replaces the cached one. mCallFun runs only after that replacement, inside the success
        // callback.
        string str = CurrentBundleVersion.webGameServerIp;
        str = str + "user/subscribe";

        NetLinkerManager.Http_Get_JsonData(str, true, delegate (LitJson.JsonData jd)
        {
            LitJson.JsonData json = jd["data"];
            mSubscribeVo = LitJson.JsonMapper.ToObject<SubscribeVo>(LitJson.JsonMapper.ToJson(json));
            if (mCallFun != null)
            {
                mCallFun();
            }
        }, null, 5);

    }

    public override void Awake(GameObject go)
    {
        mGetElement = gameObject.GetComponent<GetElement>();

        mClothGem = mGetElement.getGetElement(0);
        mVoucherGem = mGetElement.getGetElement(1);

        EventTriggerListener.GetListener(mGetElement.getGameObject(0)).onPointerClick += delegate(GameObject o)
        {
            Hide();
        };

        UIResourceLoadMgr.LoadAsset_Texture("huode_biaoti", null, mGetElement.getRawImage(0));

        // Payment is not started here; it starts only if the player presses the confirm button on
        // the UISystemNotice page that this opens.
        mGetElement.getButton(0).onClick.AddListener(() => {

            #region 确认订阅

            UISystemNoticeVo mUISystemNoticeVo = new UISystemNoticeVo();

            if (mSubscribeVo.had_try == 0)
            {
                mUISystemNoticeVo.title = "订阅";
                mUISystemNoticeVo.des = "以18元/月的价格订阅，确定要试用吗？";              
            }
            else
            {
                mUISystemNoticeVo.title = "订阅";
                mUISystemNoticeVo.des = "以18元/月的价格订阅，确定要试用吗？";
            }

            mUISystemNoticeVo.btnText = "确定并付款";

            mUISystemNoticeVo.mCallFun = delegate()
            {
                Commons.Pay("com.caldalio.belle.subscribe.1002", "甜点订阅", "18", "购买甜点订阅");
            };

            TTUIPage.ShowPage<UISystemNotice>(mUISystemNoticeVo);

            #endregion
            
        });

        mVoucherGem.getButton(0).onClick.AddListener(() => {

            #region 领取甜点交换券

            // After a reply, the button is grayed and disabled and the cached voucher is set to 0,
            // so the local state matches until Refresh fetches it again.
            NetLinkerManager.Http_Get_Bytes_Sign("subscribe/voucher", delegate(LitJson.JsonData jd)
            {
                mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
                mVoucherGem.getText(1).text = "已领取";
                mVoucherGem.getButton(0).interactable = false;

                mSubscribeVo.voucher = 0;
            }, null,5,true);

            #endregion

        });

    }

    public override void Refresh() {

        // This is paired with the removals in Hide and in OnSubscribeFinish.
        Singleton<EventManager>.Instance.AddEventListener(EventID.SubscribeFinish, OnSubscribeFinish);
        #region 获取当前是否有甜点交换券
        NetLinkerManager.Http_Get_Bytes_Sign("subscribe/voucher/state", delegate (LitJson.JsonData jdState)
        {
            // Overwrites the cached voucher with the server's value before the branches below read
            // it.
            mSubscribeVo.voucher = int.Parse(jdState["data"].ToString());

            #region 订阅状态

            int days = mSubscribeVo.days;
            int voucher = mSubscribeVo.voucher;
            int had_try = mSubscribeVo.had_try;
            // The subscribe button is disabled while days > 0 and enabled otherwise.
            if (days > 0)
            {
                mGetElement.getText(1).text = "订阅：18元/月";
                mGetElement.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
                mGetElement.getButton(0).interactable = false;
                mGetElement.getText(0).text = "已订阅";
            }else {

                if (had_try > 0)
                {
                    mGetElement.getText(0).text = "订阅";
                }else {
                    mGetElement.getText(0).text = "订阅";
                }

                mGetElement.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(false);
                mGetElement.getButton(0).interactable = true;
                mGetElement.getText(1).text = "18元/月";
            }
            #endregion

            #region 甜点交换券

            // Shows the day count, for example days 5 gives "剩余5天". The voucher button is enabled
            // only when days > 0 and voucher == 1; in every other case it is grayed and disabled.
            mVoucherGem.getText(0).text = "剩余<color=#3CAEDBFF>"+ days + "</color>天\n甜点交换券";
            if (days > 0)
            {
                if (voucher == 1)
                {
                    mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(false);
                    mVoucherGem.getText(1).text = "领取";
                    mVoucherGem.getButton(0).interactable = true;
                    mVoucherGem.getText(1).transform.GetComponent<Outline>().enabled = true;
                }
                else {
                    mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
                    mVoucherGem.getText(1).text = "已领取";
                    mVoucherGem.getButton(0).interactable = false;
                    mVoucherGem.getText(1).transform.GetComponent<Outline>().enabled = false;
                }
            } else {
                mVoucherGem.getRectTransform(1).GetComponent<SetGray>().SetGrayBy(true);
                mVoucherGem.getText(1).text = "未订阅";
                mVoucherGem.getButton(0).interactable = false;
                mVoucherGem.getText(1).transform.GetComponent<Outline>().enabled = false;
            }

            #endregion

        }, null,5,true);
        #endregion
    }

    /// <summary>
    /// The listener is removed first, and GetServData(Refresh) runs Refresh once the new data
    /// arrives, which registers the listener again.
    /// </summary>
    void OnSubscribeFinish(params object[] obj)
    {
        if(this.gameObject == null)
        {
            return;
        }
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.SubscribeFinish, OnSubscribeFinish);
        GetServData(Refresh);
    }

    /// <summary>
    /// Removing the listener here stops a subscription event that fires after the page is hidden
    /// from refreshing it.
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.SubscribeFinish, OnSubscribeFinish);
    }
}
