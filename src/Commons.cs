using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公共数据与方法, 第一次使用时创建
/// </summary>
public class Commons : MonoSingletion<Commons>
{
    //获得的物品
    public class GetItem
    {
        public uint id;
        public uint count;
    }

    public static byte byWitchUnlock;//购买妹纸后从哪解锁: 1-回忆界面 其他-选妹纸界面
    public byte byGuideStep;
    public GuideCanvas GuideCanvasScript;
    public List<GetItem> List_GetItem = new List<GetItem>();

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
        AddBuyShowList(uint.Parse(itemid.Substring(itemid.LastIndexOf('.') + 1)), 1);
    }

    //创建获得物品特效
    public void CreateGetItemEffect()
    {
        Instantiate(Resources.Load("Main/GetItemEffect"));
    }
}
