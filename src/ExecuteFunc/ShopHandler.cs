/*
 * Handlers for shop replies: each decodes its packet, then updates role data, VIP panel state or
 * the item display queue in Commons. Replies for consumable and non-consumable purchases both end
 * by queuing the bought item with AddBuyShowList.
 */
using ProtocolBuffer;
using Utility;

namespace ExecuteFunc
{
    class ShopHandler
    {
        #region 商店消耗品购买
        public static void STC_ShopBuy(byte[] buffer)
        {
            ProtoShop.STC_ShopBuy p = new ProtoShop.STC_ShopBuy();
            Serializer.Deserialize(p, buffer);

            Commons.Instance.AddBuyShowList(p.itemid, p.count);
        }
        #endregion

        #region 购买vip特殊礼包
        /// <summary>
        /// vip 6 sets vip6_gift, and any other vip value sets vip7_gift. In both cases the panel's
        /// wait flag is cleared. The gift button is greyed only when the panel shows level vip - 1;
        /// for example, vip 6 matches byLevel 5.
        /// </summary>
        public static void STC_VipGift(byte[] buffer)
        {
            ProtoShop.STC_VipGift p = new ProtoShop.STC_VipGift();
            Serializer.Deserialize(p, buffer);

            if (p.vip == 6)
            {
                GameMain.m_RoleData.BinaryData.vip6_gift = 1;
                if (VipPanel.Instance != null)
                {
                    VipPanel.Instance.bIsWaitGift = false;
                    if (VipPanel.Instance.byLevel == p.vip - 1)
                    {
                        VipPanel.Instance.SetGiftBtnGrey(VipPanel.Instance.byLevel);
                    }
                }
            }
            else
            {
                GameMain.m_RoleData.BinaryData.vip7_gift = 1;
                if (VipPanel.Instance != null)
                {
                    VipPanel.Instance.bIsWaitGift = false;
                    if (VipPanel.Instance.byLevel == p.vip - 1)
                    {
                        VipPanel.Instance.SetGiftBtnGrey(VipPanel.Instance.byLevel);
                    }
                }
            }
        }
        #endregion

        #region 商城非消耗品购买
        public static void STC_BuyState(byte[] buffer)
        {
            ProtoShop.STC_BuyState p = new ProtoShop.STC_BuyState();
            Serializer.Deserialize(p, buffer);
            // Each of six known item ids clears one Shop_List slot, 0 through 5, in the order
            // listed. An unknown id clears no slot but still gets the charge report, the
            // ShopBuyFinish event and the display entry.
            if (p.itemid == "com.caldalio.belle.1006")
            {
                GameMain.m_RoleData.Shop_List[0] = 0;
            }
            else if (p.itemid == "com.caldalio.belle.1007")
            {
                GameMain.m_RoleData.Shop_List[1] = 0;
            }
            else if (p.itemid == "com.caldalio.belle.1008")
            {
                GameMain.m_RoleData.Shop_List[2] = 0;
            }
            else if (p.itemid == "com.caldalio.belle.1009")
            {
                GameMain.m_RoleData.Shop_List[3] = 0;
            }
            else if (p.itemid == "com.caldalio.belle.1011")
            {
                GameMain.m_RoleData.Shop_List[4] = 0;
            }
            else if (p.itemid == "com.caldalio.belle.1014")
            {
                GameMain.m_RoleData.Shop_List[5] = 0;
            }
            TalkingDataCtr.Instance.RequestCharge(p.orderid);
            Singleton<EventManager>.Instance.DispatchEvent(EventID.ShopBuyFinish);
            Commons.Instance.AddBuyShowList(p.itemid);
        }
        #endregion

        #region STC_BuyGril 购买妹纸成功返回
        public static void STC_BuyGril(byte[] buffer)
        {
            ProtoShop.STC_BuyGirl p = new ProtoShop.STC_BuyGirl();
            Serializer.Deserialize(p, buffer);
            // Only girl id 2 is handled. It unlocks slot index 1 through the memory panel when
            // Commons.byWitchUnlock is 1, or through the girl panel otherwise, and in both cases
            // sets m_GirlInfo[1].Lock to 1.
            if (p.girlid == 2)
            {
                //解锁渔民姐姐
                if (Commons.byWitchUnlock == 1)
                {
                    MemoryPanel.Instance.MemoryMainScript.arr_MMZS[1].StartUnLock();
                }
                else
                {
                    GirlPanel.Instance.GirlSetGirlsScript.List_Girls[1].UnLockGirl();
                }
                GameMain.m_GirlInfo[1].Lock = 1;
            }
        }
        #endregion
    }
}
