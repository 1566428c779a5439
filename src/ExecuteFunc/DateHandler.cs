/*
 * Handles server replies for dating, calendar events and collection unlocks. Each static method
 * deserializes its byte buffer into the matching message, then updates shared singletons and the
 * role and girl data cached on GameMain. STC_InviteGirl moves the phone panel into the date chat.
 * STC_GoStreet and STC_Calendar both build a DateTimeCanvas and start its StartDateTime coroutine,
 * and STC_Collect records a newly unlocked or changed collection item. STC_Calendar sets
 * MainBtnsCtr.bIsSpEvent, and the type 5 branch of STC_Collect reads that flag to autoplay the
 * item and then clears it. Collect_List is indexed by girlid minus 1001, so girlid 1001 maps to
 * slot 0.
 */
using System;
using UnityEngine;
using ProtoDate;

    namespace ExecuteFunc
    {
    public class DateHandler
    {
        public static void STC_InviteGirl(byte[] buffer)
        {
            // The result field does not affect the talk step or the chat shown; byIsSuccess is set
            // to 1 for every reply, and the player's line is built from the strAction text held on
            // PhonePlaceMainPanel.
            STC_InviteGirl stcInviteGirl=new STC_InviteGirl();
            ProtocolBuffer.Serializer.Deserialize(stcInviteGirl,buffer,0);
            ScrollBtns.Instance.ResetIsLock();
            PhonePlaceMainPanel.Instance.byTalkStep = 0;   
            PhonePlaceMainPanel.Instance.byIsSuccess = 1;      
            ManagerScript.Instance.m_MovieChat.SetMovieChat("我", "我们一起去" + PhonePlaceMainPanel.Instance.strAction + "？", null); 
            ManagerScript.Instance.m_MovieChat.DateMode();
            
            // Removing the handler before adding it keeps NextChat subscribed once, so repeated
            // invite replies cannot make one chat advance call NextChat several times.
            ManagerScript.Instance.m_MovieChat.Next_Event -= PhonePlaceMainPanel.Instance.PPP2.NextChat;
            ManagerScript.Instance.m_MovieChat.Next_Event += PhonePlaceMainPanel.Instance.PPP2.NextChat;
            ManagerScript.Instance.m_MovieChat.SetShow(true, false);
            
            // bYHAdd is cleared first and set only when result is 1, so any other result,
            // including 0, leaves it false.
            PhonePlaceMainPanel.Instance.bYHAdd = false;
            if (stcInviteGirl.result == 1)
            {
                PhonePlaceMainPanel.Instance.bYHAdd = true;
            }
        }

        public static void STC_GoStreet(byte[] buffer)
        {
            STC_GoStreet stcGoStreet=new STC_GoStreet();
            ProtocolBuffer.Serializer.Deserialize(stcGoStreet,buffer,0);
            PhonePlaceMainPanel.Instance.StartAlpha();
            GameMain.Instance.HideUI();

            // yh_count grows by one per street date but is capped at GetVipTime: with GetVipTime
            // 3, a count of 3 gives dateTimes 4, which exceeds the cap, so the count stays 3; a
            // count of 1 becomes 2.
            int dateTimes = GameMain.m_RoleData.BinaryData.yh_count + 1;
            if (dateTimes > PhonePanel.Instance.GetVipTime)
            {
                GameMain.m_RoleData.BinaryData.yh_count = PhonePanel.Instance.GetVipTime;
            }
            else
            {
                GameMain.m_RoleData.BinaryData.yh_count++;
            }
            // The canvas is loaded from Resources, renamed to drop the "(Clone)" suffix Unity adds
            // on instantiation, and parented under GameMain before its DateTimeMain is started.
            GameObject dateTimeCanvas = UnityEngine.Object.Instantiate(Resources.Load("DateTime/DateTimeCanvas")) as GameObject;
            dateTimeCanvas.name = "DateTimeCanvas";
            dateTimeCanvas.transform.SetParent(GameMain.Instance.gameObject.transform);
            DateTimeMain dateTimeMain = dateTimeCanvas.GetComponent<DateTimeMain>();
            // The coroutine runs on ManagerScript rather than on the new canvas; the final false
            // is the street-date case, while STC_Calendar passes true with the calendar id in
            // place of the path.
            ManagerScript.Instance.StartCoroutine(dateTimeMain.StartDateTime(GameMain.m_GirlBinaryData.GirlId, stcGoStreet.placeid, stcGoStreet.path,false));
            PhonePlaceMainPanel.Instance.bIsSendMes = false;
        }

        public static void STC_Collect(byte[] buffer)
        {
            STC_Collect stcCollect=new STC_Collect();
            ProtocolBuffer.Serializer.Deserialize(stcCollect,buffer,0);
			// One UnLockDetal is created per reply and filled by whichever case records an unlock;
			// each case adds it to List_UnLock at most once, and cases 5 and 100 never add it.
			Commons.UnLockDetal _ud;
			_ud = new Commons.UnLockDetal();
            // type selects the list touched: 1 hy, 2 yy, 3 xz, 4 zp, 5 zc, 6 zl, and 100 a count
            // increase on an existing hy entry; any other type only reaches the SetUnlockAgain
            // call after the switch.
            switch (stcCollect.type)
            {
                case 1:
                    // For type 1, value 1 switches an entry already in hy to type 1; any other
                    // value appends a new entry whose type is that value.
                    if (stcCollect.value == 1)
                    {
                        if (MemoryPanel.Instance != null)
                        {
                            if (MemoryPanel.Instance.gameObject.activeSelf)
                            {
                                // hy cells are laid out three per row in reverse list order: with
                                // 7 hy entries and id 2, 7 minus 2 is 5, giving row 5/3 = 1 and
                                // column 5%3 = 2.
                                MemoryPanel.Instance.MemorHuiYisScript.List_MemoryMems[
                                        (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy.Count - stcCollect.id) / 3].arr_mhy[
                                        (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy.Count - stcCollect.id) % 3].
                                        StartUnLock();
                                        MemoryPanel.Instance.bUnLockSend = false;
                                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].UpdateLock();
                            }
                            // shUnlockCount is raised on the entry for girlid, while UpdateLock
                            // and the dictionaries below use byNowGirlOrder, the girl shown in the
                            // panel; the two indexes can differ.
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[stcCollect.girlid - 1001].shUnlockCount += 1;
                        }
                        // id is 1-based here, so id 2 sets the type of hy[1].
                        GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy[stcCollect.id-1].type = 1;
                    }
                    else
                    {
                        ProtoLogin.Collect_Item collectItemHy=new ProtoLogin.Collect_Item();
                        collectItemHy.id = stcCollect.id;
                        collectItemHy.type = stcCollect.value;
                        // Appending changes hy.Count, which shifts the reversed row and column
                        // math used by the value 1 branch and by case 100.
                        GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy.Add(collectItemHy);
						_ud.byWitch = 1;
						_ud.ushid = stcCollect.id;
						Commons.Instance.List_UnLock.Add(_ud);
                        if (MainBtnsCtr.Instance != null)
                        {
                            MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();
                        }
                    }
                    // dic_HY is written on both branches, so the displayed girl's map holds the
                    // latest value for the id.
                    if (MemoryPanel.Instance != null)
                    {
                        if (MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.ContainsKey(stcCollect.id))
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY[stcCollect.id] = stcCollect.value;
                        }
                        else
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_HY.Add(stcCollect.id,stcCollect.value);
                        }
                    }
                    break;
                case 2:
                    // An id already in yy makes the method return at once, skipping the counters,
                    // the tip, the PlayerPrefs flag and the SetUnlockAgain after the switch; cases
                    // 3, 4 and 6 do the same check on their own lists.
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].yy.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].yy[i].id == stcCollect.id)
                        {
                            return;
                        }

                    }
                    ProtoLogin.Collect_Item collectItemYy=new ProtoLogin.Collect_Item();
                    collectItemYy.id = stcCollect.id;
                    collectItemYy.type = 1;
                    GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].yy.Add(collectItemYy);
                    // The Collect counter is found through Commons.byGirlOrder, a separate index
                    // from the girlid minus 1001 used for Collect_List.
                    GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect++;
					_ud.byWitch = 2;
					_ud.ushid = stcCollect.id;
					Commons.Instance.List_UnLock.Add(_ud);
                    // The key is a plain concatenation: byGirlOrder 0 and id 12 give "MYH012";
                    // cases 3, 4 and 6 build theirs the same way with MXZ, MZP and MZL.
                    PlayerPrefs.SetInt("MYH"+Commons.Instance.byGirlOrder+stcCollect.id,1);
                    Commons.Instance.bYHNew = true;
                    MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();
                    if (MemoryPanel.Instance != null)
                    {
                        if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_YH.ContainsKey(stcCollect.id))
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_YH.Add(stcCollect.id, stcCollect.value);
                        }
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[stcCollect.girlid - 1001].shUnlockCount += 1;
                    }
                    TalkingDataCtr.Instance.SetYHUnLock(stcCollect.id);
                    break;
                case 3:
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].xz.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].xz[i].id == stcCollect.id)
                        {
                            return;
                        }
                    }
                    ProtoLogin.Collect_Item collectItemXz=new ProtoLogin.Collect_Item();
                    collectItemXz.id = stcCollect.id;
                    collectItemXz.type = 1;
                    GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].xz.Add(collectItemXz);
                    GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect++;
					_ud.byWitch = 3;
					_ud.ushid = stcCollect.id;
					Commons.Instance.List_UnLock.Add(_ud);
                    PlayerPrefs.SetInt("MXZ"+Commons.Instance.byGirlOrder+stcCollect.id,1);
                    Commons.Instance.bXZNew = true;
                    MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();
                    
                    if (MemoryPanel.Instance != null)
                    {
                        if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_XZ.ContainsKey(stcCollect.id))
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_XZ.Add(stcCollect.id,stcCollect.value);
                        }
                        // If a xz view is open, its unlock animation plays at once.
                        if (MemoryPanel.Instance.MemoryXieZhensScript.NowXieZhenScript != null)
                        {
                            MemoryPanel.Instance.MemoryXieZhensScript.NowXieZhenScript.StartPlayUnLock();
                        }
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[stcCollect.girlid - 1001].shUnlockCount += 1;
                    }
                    TalkingDataCtr.Instance.SetXZUnlock(stcCollect.id);
                    break;
                case 4:
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zp.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zp[i].id == stcCollect.id)
                        {
                            return;
                        }
                    }
                    ProtoLogin.Collect_Item collectItemZp=new ProtoLogin.Collect_Item();
                    collectItemZp.id = stcCollect.id;
                    collectItemZp.type = 1;
                    GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zp.Add(collectItemZp);
                    GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect++;
					_ud.byWitch = 4;
					_ud.ushid = stcCollect.id;
					Commons.Instance.List_UnLock.Add(_ud);
                    PlayerPrefs.SetInt("MZP"+Commons.Instance.byGirlOrder+stcCollect.id,1);
                    Commons.Instance.bZPNew = true;
                    MainBtnsCtr.Instance.MemoryBtnScript.ShowTip();
                    
                    if (MemoryPanel.Instance != null)
                    {
                        
                        
                        if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZP.ContainsKey(stcCollect.id))
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZP.Add(stcCollect.id, stcCollect.value);
                        }
                        MemoryPanel.Instance.MemoryMainScript.arr_MMZS[stcCollect.girlid - 1001].shUnlockCount += 1;
                    }
                    TalkingDataCtr.Instance.SetZPUnlock(stcCollect.id);
                    break;
                // Case 5 appends a zc entry on every path and raises Collect once: through
                // byNowGirlOrder when the panel is active, through byGirlOrder otherwise.
                case 5:
                    if (MemoryPanel.Instance != null)
                    {
                        if (MemoryPanel.Instance.gameObject.activeSelf)
                        {
                            GameMain.m_GirlInfo[MemoryPanel.Instance.byNowGirlOrder].Collect++;
                            // zc cells are in forward order, three per row: id 4 gives (4-1)/3 = 1
                            // for the row and 3%3 = 0 for the column.
                            MemoryPanel.Instance.MemoryZhenCangsScript.List_MemoryZCS[(stcCollect.id - 1) / 3].arr_ZC[
                                (stcCollect.id - 1) % 3].StartUnLock();
                            MemoryPanel.Instance.bUnLockSend = false;
                            if (!MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.ContainsKey(stcCollect.id))
                        {
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].dic_ZC.Add(stcCollect.id, stcCollect.value);
                            MemoryPanel.Instance.MemoryMainScript.arr_MMZS[MemoryPanel.Instance.byNowGirlOrder].UpdateLock();
                        }
                        }
                        else
                        {
                            // bIsSpEvent is set by STC_Calendar; while it is on, the unlocked item
                            // autoplays, and the flag is cleared below after the entry is stored.
                            if (MainBtnsCtr.Instance.bIsSpEvent)
                            {
                                Commons.Instance.AutoPlayZC(stcCollect.id);
                            }
                            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect += 1;
                        }
                        
                    }
                    else
                    {
                        if (MainBtnsCtr.Instance.bIsSpEvent)
                        {
                            Commons.Instance.AutoPlayZC(stcCollect.id);
                        }
                        GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Collect += 1;
                    }
                    ProtoLogin.Collect_Item collectItemZc=new ProtoLogin.Collect_Item();
                    collectItemZc.id =stcCollect.id;
                    collectItemZc.type = 1;
                    GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zc.Add(collectItemZc);
                    MainBtnsCtr.Instance.bIsSpEvent = false;
                    TalkingDataCtr.Instance.SetZCUnlock(stcCollect.id);
                    break;
                case 6:
                    for (int i = 0; i < GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zl.Count; i++)
                    {
                        if (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zl[i].id == stcCollect.id)
                        {
                            return;
                        }
                    }
                    ProtoLogin.Collect_Item collectItemZl=new ProtoLogin.Collect_Item();
                    collectItemZl.id =stcCollect.id;
                    collectItemZl.type = 1;
                    GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].zl.Add(collectItemZl);
					_ud.byWitch = 6;
					_ud.ushid = stcCollect.id;
					Commons.Instance.List_UnLock.Add(_ud);
                    PlayerPrefs.SetInt("MZL"+Commons.Instance.byGirlOrder+stcCollect.id,1);
                    // zl unlocks raise the tip on DataBtnScript instead of MemoryBtnScript and
                    // leave the Collect counter unchanged.
                    MainBtnsCtr.Instance.DataBtnScript.ShowTip();
                    break;
                case 100:
                    // The entry and the cell below are both located through girlid. The handler
                    // assumes MemoryPanel exists.
                    GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy[stcCollect.id - 1].count++;
                    // Both panel flags are cleared before the cell at the same reversed row and
                    // column as in case 1 runs ReduceMoney.
                    MemoryPanel.Instance.bUnLockSend = false;
                    MemoryPanel.Instance.bIsLock = false;
                    MemoryPanel.Instance.MemorHuiYisScript.List_MemoryMems[
                        (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy.Count - stcCollect.id) / 3].arr_mhy[
                        (GameMain.m_RoleData.Collect_List[stcCollect.girlid - 1001].hy.Count - stcCollect.id) % 3].ReduceMoney();
                    break;
            }
            // Runs for every type that reaches the end of the switch; the early returns in cases
            // 2, 3, 4 and 6 skip it.
            if (MemoryPanel.Instance != null)
            {
                MemoryPanel.Instance.MemoryMainScript.arr_MMZS[stcCollect.girlid - 1001].SetUnlockAgain();
            }
        }

        public static void STC_Calendar(byte[] buffer)
        {
            STC_Calendar stcCalendar=new STC_Calendar();
            ProtocolBuffer.Serializer.Deserialize(stcCalendar,buffer,0);
            // Same canvas set-up as STC_GoStreet but without the yh_count update; the true flag
            // and the calendar id are passed in place of false and the path.
            GameMain.Instance.HideUI();
            GameObject dateTimeCanvas = UnityEngine.Object.Instantiate(Resources.Load("DateTime/DateTimeCanvas")) as GameObject;
            dateTimeCanvas.name = "DateTimeCanvas";
            dateTimeCanvas.transform.SetParent(GameMain.Instance.gameObject.transform);
            DateTimeMain dateTimeMain = dateTimeCanvas.GetComponent<DateTimeMain>();
            ManagerScript.Instance.StartCoroutine(dateTimeMain.StartDateTime(GameMain.m_GirlBinaryData.GirlId,stcCalendar.placeid,stcCalendar.id,true));
            SpEventButton.Instance.isSend = false;
            // bIsSpEvent stays true until the type 5 branch of STC_Collect clears it, and Activity
            // is set to 1 on the girl found by byGirlOrder before the event button's object is
            // hidden.
            MainBtnsCtr.Instance.bIsSpEvent = true;
            GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Activity = 1;
            SpEventButton.Instance.ShowObj.SetActive(false);
        }
    }
    }
