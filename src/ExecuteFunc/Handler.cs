/*
 * Connects server-to-client messages to static handler methods and implements the bag handlers
 * among them. RegisterCmdMain hands each handler to the client network together with a command
 * group id and a message id within that group. Each BagHandler method deserializes its protobuf
 * packet from the raw buffer, updates the entry at packet.index in
 * GameMain.m_RoleData.BinaryData.Bag_List, and then updates BagMain's item views to match.
 * Bag_List positions and the BagItem children of BagMain's grid are both addressed by
 * packet.index, so the handlers renumber the views whenever an entry is removed.
 */
using UnityEngine;
using System.Collections;
using ProtocolBuffer;
using TinyTeam.UI;

public class Handler
{
    /// <summary>
    /// Must run after ManagerScript.Instance and its m_ClientNetwork exist, since every line
    /// dereferences them. Registrations are grouped by Network_Cmd value (Login, Main, Wei, Friend,
    /// Date, Work, Study, Task, Bag, Shop, Signin, Mail), and each message enum value is cast to
    /// int alongside its group.
    /// </summary>
    public static void RegisterCmdMain()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.LoginResponse, (int)Network_Cmd.Login, (int)Network_Login.STC_Login_Response);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerInfo, (int)Network_Cmd.Login, (int)Network_Login.STC_PlayerInfo);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlInfo, (int)Network_Cmd.Login, (int)Network_Login.STC_GirlInfo);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlData, (int)Network_Cmd.Login, (int)Network_Login.STC_GirlData);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerSetName, (int)Network_Cmd.Login, (int)Network_Login.STC_PlayerSetName);     
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_BackGirlInfo, (int)Network_Cmd.Login, (int)Network_Login.STC_BackGirlInfo);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ChangeDay, (int)Network_Cmd.Main, (int)Network_Main.STC_ChangeDay);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ServerTime, (int)Network_Cmd.Main, (int)Network_Main.STC_ServerTime);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGold, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateGold);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGem, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateGem);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateFeel, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateFeel);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateAttrValue, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateAttrValue);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateBag, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateBag);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SaveNewbie, (int)Network_Cmd.Main, (int)Network_Main.STC_SaveNewbie);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SetHead, (int)Network_Cmd.Main, (int)Network_Main.STC_SetHead);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_DownLoadPath, (int)Network_Cmd.Main, (int)Network_Main.STC_DownLoadPath);
        
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_GiftCount, (int)Network_Cmd.Main, (int)Network_Main.STC_GiftCount);
        
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SendBullet, (int)Network_Cmd.Main, (int)Network_Main.STC_SendBullet);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_BulletScreen, (int)Network_Cmd.Main, (int)Network_Main.STC_BulletScreen);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateMoney, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateMoney);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGift, (int)Network_Cmd.Main, (int)Network_Main.STC_UpdateGift);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_WeiLiao, (int)Network_Cmd.Wei, (int)Network_Wei.STC_WeiLiao);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_RightNow, (int)Network_Cmd.Wei, (int)Network_Wei.STC_RightNow);
        
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_Friend, (int)Network_Cmd.Friend, (int)Network_Friend.STC_Friend);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FriendGood, (int)Network_Cmd.Friend, (int)Network_Friend.STC_FriendGood);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FrRightNow, (int)Network_Cmd.Friend, (int)Network_Friend.STC_FrRightNow);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_InviteGirl, (int)Network_Cmd.Date, (int)Network_Date.STC_InviteGirl);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_GoStreet, (int)Network_Cmd.Date, (int)Network_Date.STC_GoStreet);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Collect, (int)Network_Cmd.Date, (int)Network_Date.STC_Collect);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Calendar, (int)Network_Cmd.Date, (int)Network_Date.STC_Calendar);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_OpenWork, (int)Network_Cmd.Work, (int)Network_Work.STC_OpenWork);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_StartWork, (int)Network_Cmd.Work, (int)Network_Work.STC_StartWork);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_FilishWork, (int)Network_Cmd.Work, (int)Network_Work.STC_FilishWork);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_PayWork, (int)Network_Cmd.Work, (int)Network_Work.STC_PayWork);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_StartStudy, (int)Network_Cmd.Study, (int)Network_Study.STC_StartStudy);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_FilishStudy, (int)Network_Cmd.Study, (int)Network_Study.STC_FilishStudy);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_GetStudy, (int)Network_Cmd.Study, (int)Network_Study.STC_GetStudy);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_StartTask, (int)Network_Cmd.Task, (int)Network_Task.STC_StartTask);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_FilishTask, (int)Network_Cmd.Task, (int)Network_Task.STC_FilishTask);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_GetTask, (int)Network_Cmd.Task, (int)Network_Task.STC_GetTask);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Use, (int)Network_Cmd.Bag, (int)Network_Bag.STC_Use);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Sell, (int)Network_Cmd.Bag, (int)Network_Bag.STC_Sell);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_PutOn, (int)Network_Cmd.Bag, (int)Network_Bag.STC_PutOn);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_GetOff, (int)Network_Cmd.Bag, (int)Network_Bag.STC_GetOff);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_NotifyFudai, (int)Network_Cmd.Bag, (int)Network_Bag.STC_NotifyFudai);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_ShopBuy, (int)Network_Cmd.Shop, (int)Network_Shop.STC_ShopBuy);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_VipGift, (int)Network_Cmd.Shop, (int)Network_Shop.STC_VipGift);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyState, (int)Network_Cmd.Shop, (int)Network_Shop.STC_BuyState);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyGril, (int)Network_Cmd.Shop, (int)Network_Shop.STC_BuyGirl);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.SignInHandler.STC_SignIn, (int)Network_Cmd.Signin, (int)Network_Signin.STC_SignIn);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMail, (int)Network_Cmd.Mail, (int)Network_Mail.STC_GetMail);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_MailRead, (int)Network_Cmd.Mail, (int)Network_Mail.STC_MailRead);      
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMailItem,(int)Network_Cmd.Mail, (int)Network_Mail.STC_GetMailItem);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_NewMail,(int)Network_Cmd.Mail, (int)Network_Mail.STC_NewMail); 
    }
}

namespace ExecuteFunc
{
    /// <summary>
    /// Bag message handlers; all except STC_NotifyFudai expect packet.index to be an existing
    /// position in Bag_List, since they index the list with it directly.
    /// </summary>
    class BagHandler
    {
        /// <summary>
        /// Consumes one unit of the item at packet.index; SelectItem's displayed count is taken
        /// from the list entry after the decrement, not from the packet.
        /// </summary>
        public static void STC_Use( byte[] buffer)
        {
            // Cleared before deserializing, so the flag is already false even if a later step
            // throws; STC_Sell, STC_PutOn and STC_GetOff do the same.
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Use packet = new ProtoBag.STC_Use();
            Serializer.Deserialize(packet, buffer,0);

            // For example, a count of 3 becomes 2 and the entry stays; a count of 1 becomes 0 and
            // the branch below removes it.
            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count--;

            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count);

            if (GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count == 0)
            {
                // RemoveAt shifts later entries down by one: removing index 2 from five entries
                // moves entries 3 and 4 to positions 2 and 3.
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(packet.index);

                // Renumbers the grid's BagItem children 0, 1, 2, ... in child order right away, so
                // each view's index lines up with the shifted list positions; this relies on child
                // order matching Bag_List order.
                BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
                for (byte i = 0; i < BagItems.Length; i++)
                {
                    BagItems[i].index = i;
                }
            }
        }

        /// <summary>
        /// Same flow as STC_Use, but the renumbering is deferred by a frame, and the purchase sound
        /// plays whether or not the entry was removed.
        /// </summary>
        public static void STC_Sell( byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Sell packet = new ProtoBag.STC_Sell();
            Serializer.Deserialize(packet, buffer,0);

            // One unit is sold per message: a count of 1 drops to 0 and the entry is removed
            // below.
            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count--;
            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count);

            if (GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count == 0)
            {
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(packet.index);
                // The coroutine is started on GameMain.Instance because this class is static; the
                // renumbering runs on a later frame, not within this call.
                GameMain.Instance.StartCoroutine(ReSet_BagItems());
                
            }
            
            MainAudioSources.Instance.PlayEffectSound2(eButtons.buy);
        }
        static IEnumerator ReSet_BagItems() 
        {
            // Waits one frame before reading the grid, so the children are collected as they stand
            // on the next frame.
            yield return null;

            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
            for (byte i = 0; i < BagItems.Length; i++)
            {
                BagItems[i].index = i;
            }
        }
        /// <summary>
        /// Marks the entry as equipped (equip = 1), shows the equip marker and value background on
        /// the selected item, then refreshes the equip info panel.
        /// </summary>
        public static void STC_PutOn( byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_PutOn packet = new ProtoBag.STC_PutOn();
            Serializer.Deserialize(packet, buffer,0);

            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].equip = 1;

            BagMain.Instance.SelectItem.Equip.SetActive(true);
            BagMain.Instance.SelectItem.ValueBack.SetActive(true);

            BagMain.Instance.ShowEquipInfo();
        }
        /// <summary>
        /// Unlike STC_PutOn, finds the view by packet.index among the grid's BagItem children
        /// rather than using SelectItem, so child order must match Bag_List order.
        /// </summary>
        public static void STC_GetOff( byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_GetOff packet = new ProtoBag.STC_GetOff();
            Serializer.Deserialize(packet, buffer, 0);

            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].equip = 0;

            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();           
            BagItems[packet.index].Equip.SetActive(false);
            BagItems[packet.index].ValueBack.SetActive(false);

            BagMain.Instance.ShowEquipInfo();
        }
        /// <summary>
        /// Does not touch the bag or bSendMsg; it only shows the reward page for packet.itemid.
        /// </summary>
        public  static void STC_NotifyFudai( byte[] buffer)
        {
            ProtoBag.STC_NotifyFudai packet = new ProtoBag.STC_NotifyFudai();
             Serializer.Deserialize(packet, buffer, 0);

            // While a VIP level-up is in progress, the page is deferred by storing a delegate in
            // VipUpCanvas.mCallFun; the delegate captures packet, and the assignment replaces any
            // callback already stored there.
            if (VipUpCanvas.isLevelUp){
                VipUpCanvas.mCallFun=delegate(){
                    TTUIPage.ShowPage<UIActivityGetFelicityPage>(packet.itemid);
               };
            }else{
                TTUIPage.ShowPage<UIActivityGetFelicityPage>(packet.itemid);
            }
            
        }
    }
}
