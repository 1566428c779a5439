/*
 * Holds shared client state and small helpers that spawn UI prefabs from Resources. Static fields
 * keep the VIP level, reconnection flags and the last open day for the whole session. Instance
 * fields, reached through the MonoSingletion Instance, hold lists such as daily date counts per
 * VIP level, pending unlocks and items waiting to be shown. GetVipTime fills VipTime over HTTP
 * without blocking, and the start command polls VipTime.Count to learn that it finished. The item
 * display methods append to List_GetItem and then spawn a GetItemEffect.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公共数据与方法, 第一次使用时创建
/// </summary>
public class Commons : MonoSingletion<Commons>
{
    //待显示的解锁: byWitch 1回忆 2约会 3写真 4照片 6资料, ushid 解锁的id
    public class UnLockDetal
    {
        public byte byWitch;
        public ushort ushid;
    }

    //获得的物品
    public class GetItem
    {
        public uint id;
        public uint count;
    }

    public static byte by_S_VIPLv;
    public static List<int> ListLvM = new List<int>();//VIP各级所需的充值
    public static byte byWitchUnlock;//购买妹纸后从哪解锁: 1-回忆界面 其他-选妹纸界面
    public static byte ByNowGirlDay = 30;//当前开放的天数, 到这天游戏结束
    public static bool bIsGReCon;//重连中: 女孩信息只刷新数据
    public static bool bIsPRecon;//重连中: 等女孩数据进主界面
    public static bool isDelayToLogin;//不在重连中收到的女孩数据, 延后进入
    public static uint uiDelayGirlId;
    public List<int> VipTime = new List<int>();//各vip等级每天可约会次数
    public bool bIsGetVip;//vip数据请求中
    public byte byChangePanel;//帮助界面返回后: 0-横版 1-竖版
    public byte byGirlOrder;
    public byte byGuideStep;
    public GuideCanvas GuideCanvasScript;
    public List<UnLockDetal> List_UnLock = new List<UnLockDetal>();
    public bool bYHNew;
    public bool bXZNew;
    public bool bZPNew;
    public ushort ushAutoZC;//特殊事件里得到的珍藏, 自动播放
    public bool bGirlHeadChange;//当前妹纸的头像改变
    public List<GetItem> List_GetItem = new List<GetItem>();
    public GameObject SetNameObj;//起名界面

    //请求各vip等级每天可约会次数
    public void GetVipTime()
    {
        bIsGetVip = true;
        // bIsGetVip is cleared on both success and error, so it marks only a request that is still
        // outstanding.
        NetLinkerManager.Http_Get_JsonData(CurrentBundleVersion.webGameServerIp + "vip/time", false, (jd) =>
        {
            // Cleared first, so a repeated request replaces the old values instead of appending to
            // them.
            VipTime.Clear();
            for (int i = 0; i < jd["data"].Count; i++)
            {
                VipTime.Add((int)jd["data"][i]);
            }
            bIsGetVip = false;
        }, (error) =>
        {
            bIsGetVip = false;
        });
    }

    //公告
    public void CreateNotice()
    {
        Instantiate(Resources.Load("NoticeCanvas"));
    }

    //创建新手引导
    public void CreateGuide()
    {
        GameObject obj = Instantiate(Resources.Load("Guide/GuideCanvas")) as GameObject;
        GuideCanvasScript = obj.GetComponent<GuideCanvas>();
    }

    public void AutoPlayZC(ushort id)
    {
        ushAutoZC = id;
    }

    //VIP等级表
    public void SetLvM()
    {
        // Cleared first, so calling this twice still leaves eight entries; for example, ListLvM[3]
        // is 1000.
        ListLvM.Clear();
        ListLvM.AddRange(new int[] { 0, 100, 500, 1000, 2000, 5000, 10000, 20000 });
    }

    //商店购买的物品加入显示
    public void AddBuyShowList(uint itemid, uint count)
    {
        GetItem gi = new GetItem();
        gi.id = itemid;
        gi.count = count;
        List_GetItem.Add(gi);
        CreateGetItemEffect();
    }

    //商城商品, 物品id为商品id的最后一段
    public void AddBuyShowList(string itemid)
    {
        // For example, "pack.12" gives item 12. With no dot, LastIndexOf returns -1, so the whole
        // string is parsed. A tail that is not a number makes uint.Parse throw.
        AddBuyShowList(uint.Parse(itemid.Substring(itemid.LastIndexOf('.') + 1)), 1);
    }

    //读取Json配置
    public void LoadTheJson()
    {
        StreetDataMgr.Instance.InitData();
    }

    //好感度飘字
    public void CreateScore(ushort feel)
    {
        GameObject obj = Instantiate(Resources.Load("Main/Score")) as GameObject;
        obj.GetComponent<Text>().text = feel.ToString();
    }

    //VIP升级
    public void CreateVipUp()
    {
        Instantiate(Resources.Load("Vip/VipUpCanvas"));
    }

    //多个物品加入显示
    public void ArrayShowList(uint[] ids, uint[] counts)
    {
        // counts must be at least as long as ids. One effect is spawned for the whole batch, not
        // for each item.
        for (int i = 0; i < ids.Length; i++)
        {
            GetItem gi = new GetItem();
            gi.id = ids[i];
            gi.count = counts[i];
            List_GetItem.Add(gi);
        }
        CreateGetItemEffect();
    }

    //购买: 交给渠道支付, 到账由服务器通知
    public static void Pay(string productId, string name, string price, string desc)
    {
        // Only starts the channel payment; nothing is added here, because delivery arrives from
        // the server.
        ChannelMgr.Instance.Pay(productId, Product_Name: name, Product_Price: price, Product_Desc: desc);
    }

    //创建获得物品特效
    public void CreateGetItemEffect()
    {
        Instantiate(Resources.Load("Main/GetItemEffect"));
    }

    //选妹纸界面, 遮罩挡着等女孩信息
    public void CreateGirlPanel()
    {
        // Preloads the canvas under the name Unity gives to instantiated clones, then fetches it
        // by that same name.
        UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas", "GirlsCanvas(Clone)", null);
        UIResourceLoadMgr.GetUIPanel("GirlsCanvas(Clone)", null);
    }

    //起名界面
    public void CreateSetNamePanel()
    {
        SetNameObj = Instantiate(Resources.Load("Girls/SetNameCanvas")) as GameObject;
    }

    public void DestroySetName()
    {
        Destroy(SetNameObj);
    }
}
