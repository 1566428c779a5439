/*
 * Static handlers, each turning one server message buffer into updates of shared game state and
 * the UI. Each handler that decodes a packet first deserializes it into a fresh object with
 * Serializer.Deserialize. It then writes into static stores such as GameMain.m_RoleData,
 * GameMain.m_GirlBinaryData and GameMain.m_GirlInfo, and finally refreshes whichever panel
 * singletons are open. Several handlers use Commons.Instance.byGirlOrder as the index of the
 * current girl, so that index must already be set when these messages arrive.
 */
using System;
using ProtocolBuffer;

namespace ExecuteFunc
{
    class MainHandler
    {
        #region 切换小窝
        /// <summary>
        /// Moves the current girl to a new day and resets her per-day state. Day is increased
        /// first, so the analytics call and the GameOver check both see the new value. For example,
        /// if Day goes from 6 to 7 and Commons.ByNowGirlDay is 7, GameOver is set. Feeling is then
        /// zeroed in both the static copy and the binary data, progress restarts at 1, and the
        /// server's path and pass time are stored.
        /// </summary>
        public static void STC_ChangeDay(byte[] buffer)
        {
            ProtoMain.STC_ChangeDay p = new ProtoMain.STC_ChangeDay();
            Serializer.Deserialize(p, buffer);
            //增加日
            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day += 1;

            // While the guide step is below 210, which the sign-in handler treats as the guide
            // being finished, the back mask is shown, except on steps 21, 22 and 23.
            if (Commons.Instance.byGuideStep < 210)
            {
                if (Commons.Instance.byGuideStep != 21 && Commons.Instance.byGuideStep != 22 && Commons.Instance.byGuideStep != 23)
                {
                    Commons.Instance.GuideCanvasScript.BackMaskImg.gameObject.SetActive(true);
                }
            }
            TalkingDataCtr.Instance.DayBegin(Commons.Instance.byGirlOrder, GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day.ToString());
            if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == Commons.ByNowGirlDay)
            {
                GameMain.Instance.GameOver = true;
            }

            GameMain.Instance.Prestrain();

            GameMain.Girl_Feeling = 0;
            GameMain.m_GirlBinaryData.Girl_Feeling = 0;
            GameMain.m_GirlBinaryData.Girl_Progress = 1;
            GameMain.m_GirlBinaryData.Girl_Path = (ProtoLogin.PathType)p.path;

            GameMain.UpDataCurGilrFeeling(0);
            GameMain.m_GirlBinaryData.PassTime.Add(p.passtime);

            ProtoLogin.PY_Data py = new ProtoLogin.PY_Data();
            py.choose = 0;
            // The new entry's day is one past the last entry's day, so a last day of 4 gives 5.
            // Girl_pylist must hold at least one entry here: with an empty list, Count - 1 is -1
            // and the indexer throws.
            py.day = (ushort)(GameMain.m_GirlBinaryData.Girl_pylist[GameMain.m_GirlBinaryData.Girl_pylist.Count - 1].day + 1);
            py.good = 0;
            py.path = p.path;

            GameMain.m_GirlBinaryData.Girl_pylist.Add(py);

            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Activity = 0;

            SpEventButton.Instance.CatchDay();
            if (Commons.Instance != null)
            {
                Commons.Instance.LoadTheJson();
            }
        }
        #endregion

        #region 服务器下发的当前时间戳
        public static void STC_ServerTime(byte[] buffer)
        {
            ProtoMain.STC_ServerTime p = new ProtoMain.STC_ServerTime();
            Serializer.Deserialize(p, buffer);

            // Stores the gap between the server clock and the local clock rather than the server
            // time itself. With a server stamp of 1000100 and a local stamp of 1000000 the stored
            // offset is 100. The local stamp is cast to int before the subtraction.
            RoleData_Ex.ServerTimeStamp = p.ServerTimeStamp - (int)ComputeTime.GetTimeStamp();
        }
        #endregion

        #region 更新我的钱币
        public static void STC_UpdateGold(byte[] buffer)
        {
            ProtoMain.STC_UpdateGold p = new ProtoMain.STC_UpdateGold();
            Serializer.Deserialize(p, buffer);

            // The value is cast to uint and assigned before Gold_Event_Fun runs, so that hook sees
            // the new amount; the general RoleInfoChange broadcast follows it.
            GameMain.m_RoleData.Gold = (uint)p.Gold;
            GameMain.m_RoleData.Gold_Event_Fun();

            Utility.Singleton<Utility.EventManager>.Instance.DispatchEvent(EventID.RoleInfoChange);
        }
        #endregion

        #region 更新我的钻石
        public static void STC_UpdateGem(byte[] buffer)
        {
            ProtoMain.STC_UpdateGem p = new ProtoMain.STC_UpdateGem();
            Serializer.Deserialize(p, buffer);

            GameMain.m_RoleData.Gem = (uint)p.Gem;
            GameMain.m_RoleData.Gem_Event_Fun();

            Utility.Singleton<Utility.EventManager>.Instance.DispatchEvent(EventID.RoleInfoChange);
        }
        #endregion

        #region 跟新妹纸的好感度
        public static void STC_UpdateFeel(byte[] buffer)
        {
            ProtoMain.STC_UpdateFeel p = new ProtoMain.STC_UpdateFeel();
            Serializer.Deserialize(p, buffer);

            // The floating score is skipped while the street dialog page is showing, but the
            // stored feeling below is updated either way.
            if (!TinyTeam.UI.TTUIPage.CheckIsShowing<UIStreetDialogPage>())
            {
                Commons.Instance.CreateScore(p.Feel);
            }

            // The girl's slot is the id modulo 1000, counted from 1: Girlid 1003 gives needNum 3
            // and writes m_GirlInfo[2]. An id ending in 000 would give index -1.
            int needNum = p.Girlid % 1000;

            GameMain.m_GirlInfo[needNum - 1].Girl_Feeling = p.Feel;
            // The static Girl_Feeling mirrors only the girl whose binary data is loaded, so it
            // changes only when the ids match.
            if (GameMain.m_GirlBinaryData.GirlId == p.Girlid)
            {
                GameMain.Girl_Feeling = p.Feel;
            }
            // FindObjectOfType searches the scene for a GirlInfo component; when none is found,
            // the refresh is skipped.
            GirlInfo gi = UnityEngine.Object.FindObjectOfType<GirlInfo>();
            if (gi != null)
            {
                gi.UpDataUI();
            }
        }
        #endregion

        #region 更新属性
        public static void STC_UpdateAttrValue(byte[] buffer)
        {
            ProtoMain.STC_UpdateAttrValue p = new ProtoMain.STC_UpdateAttrValue();
            Serializer.Deserialize(p, buffer);

            // Only four attribute types are handled; any other type value leaves every stored
            // attribute unchanged.
            if (p.type == (int)eItemAttr.wh)
            {
                GameMain.m_RoleData.BinaryData.wh_value = p.value;
            }
            else if (p.type == (int)eItemAttr.ys)
            {
                GameMain.m_RoleData.BinaryData.ys_value = p.value;
            }
            else if (p.type == (int)eItemAttr.tn)
            {
                GameMain.m_RoleData.BinaryData.tn_value = p.value;
            }
            else if (p.type == (int)eItemAttr.rz)
            {
                GameMain.m_RoleData.BinaryData.rz_value = p.value;
            }
        }
        #endregion

        #region 更新背包
        public static void STC_UpdateBag(byte[] buffer)
        {
            ProtoMain.STC_UpdateBag p = new ProtoMain.STC_UpdateBag();
            Serializer.Deserialize(p, buffer);

            // Clear empties the old list object before the reference is replaced by the server's
            // list, so any code still holding the old reference sees it empty.
            GameMain.m_RoleData.BinaryData.Bag_List.Clear();
            GameMain.m_RoleData.BinaryData.Bag_List = p.Bag_List;

            // When no MainBtnsCtr exists the tip cannot be shown now, so only the static flag is
            // raised.
            if (MainBtnsCtr.Instance != null)
            {
                MainBtnsCtr.Instance.BagBtnScript.ShowTip();
            }
            else
            {
                BagButton.bBagTip = true;
            }
        }
        #endregion

        #region 保存新手信息
        public static void STC_SaveNewbie(byte[] buffer)
        {
            ProtoMain.STC_SaveNewbie p = new ProtoMain.STC_SaveNewbie();
            Serializer.Deserialize(p, buffer);

            // The guide moves on only when the echoed value is 66; any other value does nothing.
            if (p.value == 66)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
        }
        #endregion

        #region 更换头像
        public static void STC_SetHead(byte[] buffer)
        {
            ProtoMain.STC_SetHead p = new ProtoMain.STC_SetHead();
            Serializer.Deserialize(p, buffer);

            // type 0 targets the player's own head. Any other type is a girl slot counted from 1,
            // so type 2 writes m_GirlInfo[1].
            if (p.type == 0)
            {
                GameMain.m_RoleData.BinaryData.Head = p.id;
                Utility.Singleton<Utility.EventManager>.Instance.DispatchEvent(EventID.RoleInfoChange);

                //更新头像
                if (SettingPanel.Instance != null)
                {
                    SettingPanel.Instance.SettingSelectHeadScript.SetHead();
                    // The previous head is deselected before the new one is selected, and
                    // bIsSendHead is cleared once the reply has been applied.
                    if (SettingPanel.Instance.SettingHeadsScript.LastSH != null)
                    {
                        SettingPanel.Instance.SettingHeadsScript.LastSH.DisSelect();
                    }
                    SettingPanel.Instance.SettingHeadsScript.NowSH.Select();
                    SettingPanel.Instance.bIsSendHead = false;
                }
            }
            else
            {
                GameMain.m_GirlInfo[p.type - 1].Head = p.id;

                if (MemoryPanel.Instance != null)
                {
                    if (MemoryPanel.Instance.MemoryZiPaisScript.SelectMemroyZiPaiScript != null)
                    {
                        if (MemoryPanel.Instance.MemoryZiPaisScript.LastMemoryZiPaiScript != null)
                        {
                            MemoryPanel.Instance.MemoryZiPaisScript.LastMemoryZiPaiScript.DisSelect();
                        }
                        MemoryPanel.Instance.MemoryZiPaisScript.SelectMemroyZiPaiScript.Select();
                    } 
                    MemoryPanel.Instance.MemoryZiPaisScript.bIsUpdateHead = false;
                }
                // bGirlHeadChange is raised only when the changed slot is the current girl.
                if (p.type - 1 == Commons.Instance.byGirlOrder)
                {
                    //当前妹纸的头像改变
                    Commons.Instance.bGirlHeadChange = true;
                }
            }
        }
        #endregion

        #region 收到下载资源路径

        public static void STC_DownLoadPath(byte[] buffer)
        {
            ProtoMain.STC_DownLoadPath p = new ProtoMain.STC_DownLoadPath();
            Serializer.Deserialize(p, buffer);

            // type 1 downloads a video and type 2 a picture, both with the last argument true.
            // type 3 downloads a video with false. Any other type starts no download.
            if (p.type != 3)
            {
                if (p.type == 1)
                {
                    MonoSingletion<DownLoadManager>.Instance.DownLoad(p.name, p.path, DownLoadTypeEm.Video, true);
                }
                if (p.type == 2)
                {
                    MonoSingletion<DownLoadManager>.Instance.DownLoad(p.name, p.path, DownLoadTypeEm.Picture, true);
                }
            }
            else
            {
                MonoSingletion<DownLoadManager>.Instance.DownLoad(p.name, p.path, DownLoadTypeEm.Video, false);
            }
        }
        #endregion

        #region 更新总赠送次数
        public static void STC_GiftCount(byte[] buffer)
        {
            ProtoMain.STC_GiftCount p = new ProtoMain.STC_GiftCount();
            Serializer.Deserialize(p, buffer);

            GameMain.m_RoleData.BinaryData.gift_count = p.gift_count;
        }
        #endregion

        #region 发送弹幕返回
        public static void STC_SendBullet(byte[] buffer)
        {
            //指当前玩家是否可以继续发言
            WordCanvas.Instance.NewCreateSendMes();
            // No packet is decoded for this reply; the handler only rebuilds the send box and sets
            // bWaitRecan.
            WordCanvas.Instance.bWaitRecan = true;
        }
        #endregion

        #region 收到弹幕时调用
        public static void STC_BulletScreen(byte[] buffer)
        {
            ProtoMain.STC_BulletScreen p = new ProtoMain.STC_BulletScreen();
            Serializer.Deserialize(p, buffer);
            //创建弹幕
            WordCanvas.Instance.LoadMessage(p.bullet_list, (short)p.video_time_before);
        }
        #endregion

        #region 更新金币数
        public static void STC_UpdateMoney(byte[] buffer)
        {
            ProtoMain.STC_UpdateMoney p = new ProtoMain.STC_UpdateMoney();
            Serializer.Deserialize(p, buffer);

            //更新金币数
            GameMain.m_RoleData.BinaryData.Money = p.money;
            //创建升级文本
            Commons.Instance.CreateVipUp();
        }
        #endregion

        #region 更新赠品，文字恢复
        public static void STC_UpdateGift(byte[] buffer)
        {
            ProtoMain.STC_UpdateGift p = new ProtoMain.STC_UpdateGift();
            Serializer.Deserialize(p, buffer);

            // ClosePanel and the reward display both go through MainBtnsCtr.Instance, so this
            // reply needs the main buttons loaded. The items shown are the ids and counts already
            // held by the gift panel, not values from the packet.
            MainBtnsCtr.Instance.UpGiftBtnScript.ClosePanel();

            //更新文字显示，状态
            UnityEngine.PlayerPrefs.SetInt("Update", 0);

            //获得赠送奖励
            Commons.Instance.ArrayShowList(MainBtnsCtr.Instance.UPGiftPanelScript.ARR_ItemsId, MainBtnsCtr.Instance.UPGiftPanelScript.ARR_Counts);
        }
        #endregion

    }
}
