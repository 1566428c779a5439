using UnityEngine;
using System.Collections;
using proto.catalog;
using proto.request;
using proto.response;
using ProtocolBuffer;
using TinyTeam.UI;

public class Handler
{
    /// <summary>
    /// Each handler is keyed by a module and message-id pair from the protobuf enums. Messages for
    /// a pair never registered here are not routed by this method.
    /// </summary>
    public static void RegisterCmdMain()
    {
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.LoginResponse, (int)MessageType.LOGIN_MODULE, (int)LoginSTC.LOGIN_RESPONSE);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerInfo, (int)MessageType.LOGIN_MODULE, (int)LoginSTC.PLAYER_INFO);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlInfo, (int)MessageType.LOGIN_MODULE, (int)LoginSTC.GIRL_INFO);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_GirlData, (int)MessageType.LOGIN_MODULE, (int)LoginSTC.GIRL_DATA);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_PlayerSetName, (int)MessageType.LOGIN_MODULE, (int)LoginSTC.SET_NAME);     
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.LoginHandler.STC_BackGirlInfo, (int)MessageType.LOGIN_MODULE, (int)LoginSTC.BACK_GIRL);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ChangeDay, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.CHANGE_DAY);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_ServerTime, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.SERVER_TIME);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGold, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_GOLD);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGem, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_GEM);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateFeel, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_FEEL);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateAttrValue, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_ATTRVALUE);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateBag, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_BAG);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SaveNewbie, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.SAVE_NEWBIE);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SetHead, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.SET_HEAD);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_DownLoadPath, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.DOWNLOAD_PAHT);
        
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_GiftCount, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.GIFT_COUNT);
        
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_SendBullet, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.SEND_BULLET);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_BulletScreen, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.BULLET_SCREEN);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateMoney, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_MONEY);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MainHandler.STC_UpdateGift, (int)MessageType.MAIN_MODULE, (int)MainModuleSTC.UPDATE_GIT);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_WeiLiao, (int)MessageType.WEILIAO_MODULE, (int)WeiLiaoSTC.GET_WEIDATA);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WeiHandler.STC_RightNow, (int)MessageType.WEILIAO_MODULE, (int)WeiLiaoSTC.STC_RIGHTNOW);
        
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_Friend, (int)MessageType.FRIEND_MODULE, (int)FriendSTC.GET_FRIEND);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FriendGood, (int)MessageType.FRIEND_MODULE, (int)FriendSTC.STC_FRIENDGOOD);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.FriendHanlder.STC_FrRightNow, (int)MessageType.FRIEND_MODULE, (int)FriendSTC.STC_FRIEND_RIGHTNOW);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_InviteGirl, (int)MessageType.DATE_MODULE, (int)DateSTC.STC_INVITE_GIRL);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_GoStreet, (int)MessageType.DATE_MODULE, (int)DateSTC.STC_GO_STREET);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Collect, (int)MessageType.DATE_MODULE, (int)DateSTC.STC_COLLECT);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.DateHandler.STC_Calendar, (int)MessageType.DATE_MODULE, (int)DateSTC.STC_CALENDAR);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_OpenWork, (int)MessageType.WORK_MODULE, (int)WorkSTC.STC_OPEN_WORK);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_StartWork, (int)MessageType.WORK_MODULE, (int)WorkSTC.STC_START_WORK);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_FilishWork, (int)MessageType.WORK_MODULE, (int)WorkSTC.STC_FILISH_WORK);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.WorkHandler.STC_PayWork, (int)MessageType.WORK_MODULE, (int)WorkSTC.STC_PAY_WORK);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_StartStudy, (int)MessageType.STUDY_MODULDE, (int)StudySTC.STC_STARTSTUDY);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_FilishStudy, (int)MessageType.STUDY_MODULDE, (int)StudySTC.STC_FILISHSTUDY);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.StudyHanlder.STC_GetStudy, (int)MessageType.STUDY_MODULDE, (int)StudySTC.STC_GETSTUDY);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_StartTask, (int)MessageType.TASK_MODULE, (int)TaskSTC.STC_STARTTASK);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_FilishTask, (int)MessageType.TASK_MODULE, (int)TaskSTC.STC_FILISHTASK);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.TaskHandler.STC_GetTask, (int)MessageType.TASK_MODULE, (int)TaskSTC.STC_GETTASK);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Use, (int)MessageType.BAG_MODULE, (int)BagModuleSTC.STC_USE);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_Sell, (int)MessageType.BAG_MODULE, (int)BagModuleSTC.STC_SELL);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_PutOn, (int)MessageType.BAG_MODULE, (int)BagModuleSTC.STC_PUT);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_GetOff, (int)MessageType.BAG_MODULE, (int)BagModuleSTC.STC_GET);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.BagHandler.STC_NotifyFudai, (int)MessageType.BAG_MODULE, (int)BagModuleSTC.NOTIFY_FUDAI);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_ShopBuy, (int)MessageType.SHOP_MODULE, (int)ShopModuleSTC.STC_BUY);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_VipGift, (int)MessageType.SHOP_MODULE, (int)ShopModuleSTC.STC_VIPGIFT);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyState, (int)MessageType.SHOP_MODULE, (int)ShopModuleSTC.STC_BUY_STATE);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.ShopHandler.STC_BuyGril, (int)MessageType.SHOP_MODULE, (int)ShopModuleSTC.STC_BUY_GIRL);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.SignInHandler.STC_SignIn, (int)MessageType.SIGN_MODULE, (int)SignSTC.STC_SIGN);

        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMail, (int)MessageType.MAIL_MODULE, (int)MailSTC.STC_GETMAIL);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_MailRead, (int)MessageType.MAIL_MODULE, (int)MailSTC.STC_READED);      
		ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_GetMailItem,(int)MessageType.MAIL_MODULE, (int)MailSTC.STC_GETMAILITEM);
        ManagerScript.Instance.m_ClientNetwork.RegisterCmd(ExecuteFunc.MailHanlder.STC_NewMail,(int)MessageType.MAIL_MODULE, (int)MailSTC.STC_NEWMAIL); 
    }
}

namespace ExecuteFunc
{
    class BagHandler
    {
        public static void STC_Use( byte[] buffer)
        {
            // Clears the pending-request flag as soon as the reply arrives, before the packet is
            // applied.
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Use packet = new ProtoBag.STC_Use();
            Serializer.Deserialize(packet, buffer,0);

            // The server reply carries only the slot index, so the client removes one unit itself,
            // one per reply. packet.index is a position in Bag_List, not an item id.
            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count--;

            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count);

            // Removing a slot shifts every later entry down by one. For example, with three slots,
            // removing slot 1 moves the old slot 2 to position 1. The grid items are then
            // renumbered 0..n-1 so their index matches Bag_List again.
            if (GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count == 0)
            {
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(packet.index);

                BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
                // The byte counter limits renumbering to grids of up to 255 items.
                for (byte i = 0; i < BagItems.Length; i++)
                {
                    BagItems[i].index = i;
                }
            }
        }

        public static void STC_Sell( byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_Sell packet = new ProtoBag.STC_Sell();
            Serializer.Deserialize(packet, buffer,0);

            // Same as STC_Use: one unit is removed per sell reply, and the selected item's label
            // shows the new count.
            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count--;
            BagMain.Instance.SelectItem.SetCount(GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count);

            if (GameMain.m_RoleData.BinaryData.Bag_List[packet.index].count == 0)
            {
                GameMain.m_RoleData.BinaryData.Bag_List.RemoveAt(packet.index);
                // Renumbering is deferred to a coroutine run on GameMain, so it happens a frame
                // later rather than inside this handler.
                GameMain.Instance.StartCoroutine(ReSet_BagItems());
                
            }
            
            // The sound plays on every sell reply, whether or not the slot was emptied.
            MainAudioSources.Instance.PlayEffectSound2(eButtons.buy);
        }
        /// <summary>
        /// Waits one frame before reading the grid's children, then gives each BagItem its position
        /// as its index.
        /// </summary>
        static IEnumerator ReSet_BagItems() 
        {
            yield return null;

            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();
            for (byte i = 0; i < BagItems.Length; i++)
            {
                BagItems[i].index = i;
            }
        }
        public static void STC_PutOn( byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_PutOn packet = new ProtoBag.STC_PutOn();
            Serializer.Deserialize(packet, buffer,0);

            // Equip state is stored as 1 for equipped and 0 for not equipped, on the Bag_List
            // entry at the reply's index.
            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].equip = 1;

            // Marks the currently selected grid item, not the item at packet.index, so the
            // selection is assumed to be the item that was equipped.
            BagMain.Instance.SelectItem.Equip.SetActive(true);
            BagMain.Instance.SelectItem.ValueBack.SetActive(true);

            BagMain.Instance.ShowEquipInfo();
        }
        public static void STC_GetOff( byte[] buffer)
        {
            BagMain.Instance.bSendMsg = false;
            ProtoBag.STC_GetOff packet = new ProtoBag.STC_GetOff();
            Serializer.Deserialize(packet, buffer, 0);

            GameMain.m_RoleData.BinaryData.Bag_List[packet.index].equip = 0;

            // Looks up the grid item by packet.index, which relies on the grid's child order
            // matching Bag_List order.
            BagItem[] BagItems = BagMain.Instance.Grid.GetComponentsInChildren<BagItem>();           
            BagItems[packet.index].Equip.SetActive(false);
            BagItems[packet.index].ValueBack.SetActive(false);

            // Refreshes the equip summary after the flags change, in both put-on and get-off.
            BagMain.Instance.ShowEquipInfo();
        }
        public  static void STC_NotifyFudai( byte[] buffer)
        {
            ProtoBag.STC_NotifyFudai packet = new ProtoBag.STC_NotifyFudai();
             Serializer.Deserialize(packet, buffer, 0);

            // While a level-up popup is showing, the reward page is stored as that popup's
            // callback instead of opening on top. Each new notice replaces any earlier stored
            // callback, so only the latest item id is shown after the popup.
            if (VipUpCanvas.isLevelUp){
                VipUpCanvas.mCallFun=delegate(){
                    // The lambda captures packet, so the item id stays available when the popup
                    // later runs the callback.
                    TTUIPage.ShowPage<UIActivityGetFelicityPage>(packet.itemid);
               };
            }else{
                TTUIPage.ShowPage<UIActivityGetFelicityPage>(packet.itemid);
            }
            
        }
    }
}
