/*
 * Drives the resource bar, which shows gem, gold, name, VIP level and head icon, plus a phone
 * button. Awake registers the instance and wires the shop and phone buttons. OnEnable subscribes
 * to role-info and phone events, loads street data on first use and asks the server for phone
 * events; OnDisable unsubscribes. Phone events from StreetDataMgr arrive in OnPhoneNewEvent, which
 * may open the incoming-call page and then refreshes the phone button and its new-message tip.
 * OpenUI reuses the live instance or loads the panel under the given parent.
 */
using UnityEngine;
using UnityEngine.UI;
using Utility;
using TinyTeam.UI;
using LitJson;
using DG.Tweening;

// 角色资源状态条   UI
public class UIRoleInfo : MonoBehaviour
{
    private GetElement mGetElement = null;          // 属性组件

    private JsonData servPhoneEventJd;
    void Awake()
    {
        s_Instance = this;
        mGetElement = GetComponent<GetElement>();

        //钻石
        mGetElement.getButton((int)ERoleInfoOBJ.OBJ_GEMBTN).onClick.AddListener(() =>
            {
                //商店界面 推荐
                ShopMain.OpenShop(null, (byte)CurrencyType.Gem);
            });

        //金币
        mGetElement.getButton((int)ERoleInfoOBJ.OBJ_COINBTN).onClick.AddListener(() =>
        {
            //商店界面 推荐
            ShopMain.OpenShop(null, (byte)CurrencyType.Gold);
        });


        EventTriggerListener.GetListener(mGetElement.getGameObject((int)ERoleInfoOBJ.OBJ_PHONE)).onPointerClick += delegate(GameObject o)
        {
            TTUIPage.ShowPage<UIPhoneMainPage>();
        };
    }

    private void OnPhoneNewEvent(object[] obj)
    {
        // The first argument is the data object that StreetDataMgr.PhoneTriggerEvents dispatches;
        // its "events" array decides whether the incoming page opens, and the page only opens
        // while this object is active.
        if (obj.Length > 0)
        {
            servPhoneEventJd = obj[0] as JsonData;
            JsonData mJsonData = servPhoneEventJd["events"];

            //来信
            if (mJsonData.Count > 0)
            {
                if (gameObject.activeSelf == true)
                    TTUIPage.ShowPage<UIPhoneIncomingTelegramPage>(servPhoneEventJd);
            }
        }

        // Runs even when obj is empty, so the tip reflects the message state that StreetDataMgr
        // updated before dispatching.
        RefreshPhoneBtnState();
    }

    //开启手机引导图
    public static void OpenPhoneGuide()
    {
        // Sets the streetMainGuide key to 0; every key here carries GameMain.m_uid, so each
        // account keeps its own progress.
        string byzhuXiaoStateKey = "streetMainGuide" + GameMain.m_uid;
        PlayerPrefs.SetInt(byzhuXiaoStateKey, 0);

        bool isPhoenOpen = PlayerPrefs.HasKey("phoneFunctionGuide" + GameMain.m_uid);
        bool isPhoneGuideProg = MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new");

        // The notice shows only when the phone is neither unlocked in PlayerPrefs nor in its
        // guide; once the notice hides, the callback refreshes the live instance so the button can
        // appear.
        if (isPhoenOpen == false && isPhoneGuideProg == false)
        {
            TTUIPage.ShowPage<UIGuideFunctionOpenNotice>(GuideTypeEnum.phoneOpen);
            TTUIPage.GetPage<UIGuideFunctionOpenNotice>().mHindCall = delegate(object o)
            {
                if (Instance != null && Instance.gameObject != null)
                {
                    Instance.RefreshPhoneBtnState();
                }
            };
        }
    }

    //刷新手机按钮状态
    private void RefreshPhoneBtnState()
    {
        if (gameObject == null)
            return;

        bool isPhoenOpen = PlayerPrefs.HasKey("phoneFunctionGuide" + GameMain.m_uid);
        bool isPhoneGuideProg = MonoSingletion<GuideManager>.Instance.IsGuide("mobile_new");

        // The phone button becomes visible once the unlock key exists or the "mobile_new" guide is
        // running.
        if (isPhoenOpen == true || isPhoneGuideProg == true)
        {
            mGetElement.getGameObject((int)ERoleInfoOBJ.OBJ_PHONE).SetActive(true);
        }
        else
        {
            mGetElement.getGameObject((int)ERoleInfoOBJ.OBJ_PHONE).SetActive(false);
        }

        // The tip shows if any NPC has a new message or missed_call is exactly 1.
        if (Singleton<StreetDataMgr>.Instance.IsPhoneNewMessage() == true || Singleton<StreetDataMgr>.Instance.IsMissedCall() == true)
        {
            mGetElement.getGameObject((int)ERoleInfoOBJ.OBJ_NEWTIPS).SetActive(true);
        }
        else
        {
            mGetElement.getGameObject((int)ERoleInfoOBJ.OBJ_NEWTIPS).SetActive(false);
        }
    }

    void NewEventClose(object[] obj)
    {
        servPhoneEventJd = null;

        // Puts the first RectTransform back to zero rotation and kills its DOTweenAnimation
        // tweens.
        RectTransform mRawImageObj = mGetElement.getRectTransform(0);
        mRawImageObj.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

        mRawImageObj.GetComponent<DOTweenAnimation>().DOKill();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.AddEventListener(EventID.RoleInfoChange, Refresh);
        Singleton<EventManager>.Instance.AddEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);

        RefreshPhoneBtnState();

        // An empty clothes table is taken to mean street data was never loaded. The chain fetches
        // "street", fills clothes and NPC data, loads the JSON config, and only then requests
        // phone events, so their handlers run with that data in place. A failed request does
        // nothing.
        if (Singleton<StreetDataMgr>.Instance.MClothesDir.Count <= 0)
        {
            NetLinkerManager.Http_Get_Bytes_Sign("street", (jd) =>
            {

                JsonData mJsonData = jd;
                JsonData tempJson = mJsonData["data"];

                Singleton<StreetDataMgr>.Instance.UpDataStreetData(tempJson);

                Singleton<StreetDataMgr>.Instance.InitData(() =>
                {

                    Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();

                });

            }, (es) =>
            {
            });
        }
        else
        {
            Singleton<StreetDataMgr>.Instance.PhoneTriggerEvents();
        }

        Refresh(null);
    }

    /// <summary>
    /// 加载到指定Panel下面
    /// </summary>
    /// <param name="mPart"></param>
    public static void OpenUI(Transform mPart)
    {
        // With no live instance, the panel is loaded asynchronously and parented when it arrives,
        // and its Awake then sets the instance. An existing instance is moved under mPart, placed
        // last so it draws on top, and has its head icon reloaded.
        if (s_Instance == null)
        {
            UIResourceLoadMgr.LoadUIPanel("UIRoleInfo", (o, args) =>
            {
                GameObject go = o as GameObject;
                go.transform.SetParent(mPart, false);

            });
        }
        else
        {
            s_Instance.transform.SetParent(mPart, false);
            s_Instance.transform.SetAsLastSibling();

            //加载头像
            string strHeadIcon = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
            UIResourceLoadMgr.LoadAsset_Texture(strHeadIcon, null, s_Instance.mGetElement.getRawImage(0));
        }
    }

    public void Refresh(object[] obj)
    {
        if (gameObject == null)
            return;


        // The VIP level is the highest index whose threshold in ListLvM the Money reaches,
        // scanning downward. With thresholds 0, 100, 500 and Money 300, the loop skips 500 and
        // stops at index 1; if nothing matches, the level stays 0.
        Commons.by_S_VIPLv = 0;
        for (int index = Commons.ListLvM.Count - 1; index >= 0; index--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[index])
            {
                Commons.by_S_VIPLv = (byte)index;
                break;
            }
        }

        mGetElement.getText((int)ERoleInfoOBJ.OBJ_GEMVALUE).text = GameMain.m_RoleData.Gem.ToString();
        mGetElement.getText((int)ERoleInfoOBJ.OBJ_COINVALUE).text = GameMain.m_RoleData.Gold.ToString();
        mGetElement.getText((int)ERoleInfoOBJ.OBJ_NAME).text = GameMain.m_RoleData.Name;
        mGetElement.getText((int)ERoleInfoOBJ.OBJ_LV).text = "Lv." + Commons.by_S_VIPLv.ToString();

        //加载头像
        string strHeadIcon = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        UIResourceLoadMgr.LoadAsset_Texture(strHeadIcon, null, mGetElement.getRawImage(0));
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.RoleInfoChange, Refresh);
        Singleton<EventManager>.Instance.RemoveEventListener(EventID.PhoneNewEvent, OnPhoneNewEvent);
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    private static UIRoleInfo s_Instance = null;
    public static UIRoleInfo Instance
    {
        get { return s_Instance; }
    }
}
