/*
 * Handles the login replies. LoginResponse branches on the login type and, on success, requests
 * girl info. STC_GirlInfo rebuilds GameMain.m_GirlInfo, sets the guide step and shows the girl
 * selection. STC_PlayerInfo copies role data, and STC_GirlData loads the chosen girl and builds
 * the main UI. GameMain.loginType, stored by LoginResponse, is read by STC_PlayerInfo, and
 * STC_GirlData takes the feeling value from m_GirlInfo, which STC_GirlInfo fills; reconnect flags
 * on Commons let both of those handlers stop early.
 */
using LitJson;
using ProtoLogin;
using Utility;
using UnityEngine;
using System.Collections;
namespace ExecuteFunc
{
    class LoginHandler
    {

        /// <summary>
        /// Loads the camera prefab asynchronously, waits on the request, then instantiates it and
        /// renames it to GameMainCamera in place of the clone name.
        /// </summary>
        private static IEnumerator LoadGameMainCamera()
        {
            ResourceRequest req = Resources.LoadAsync("Main/GameMainCamera");
            yield return req;
            Object.Instantiate(req.asset).name = "GameMainCamera";
        }

        private static IEnumerator CallReLogin_Quick()
        {
            yield return new WaitForSeconds(1.5f);
        }

        public static void LoginResponse(byte[] buffer)
        {
            STC_Login _login = new STC_Login();
            ProtocolBuffer.Serializer.Deserialize(_login, buffer, 0);
            // encrypt and type are stored on GameMain before branching, so later handlers see them
            // whatever the outcome.
            GameMain.m_encrypt = _login.encrypt;
            GameMain.loginType = _login.type;

            // Types 0 and 2 show a failure message with one confirm button, 3 is only logged, 1 is
            // a fresh login, 6 and 7 request girl and player info again, and 8 ends the heartbeat
            // and destroys GameMain; other types change only the stored fields.
            if (_login.type == 0)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("登录失败", "密码错误", string.Empty, null, null);
            }
            else if (_login.type == 1)
            {
                UIResourceLoadMgr.DestroyUIPanel("LoginCamera", null);
                Commons.Instance.CreateGirlPanel();
                ProtoLogin.CTS_GirlInfo _GirlInfo = new CTS_GirlInfo();
                // The girl info request goes out before the uid and ticket are saved; its reply is
                // handled by STC_GirlInfo.
                ManagerScript.Instance.m_ClientNetwork.Send(_GirlInfo, (int)Network_Cmd.Login, (int)Network_Login.CTS_GirlInfo);

                PlayerPrefs.SetInt("uid", (int)_login.uid);
                PlayerPrefs.SetInt("ticket", (int)_login.ticket);
                LoginCtr.SaveAccountAndPassWord();
            }
            else if (_login.type == 2)
            {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("登录失败", "服务器繁忙", string.Empty, null, null);
            }
            else if (_login.type == 3)
            {
                Debug.Log("版本过低");
            }
            else if (_login.type == 6 || _login.type == 7)
            {
                // Both girl info and player info are requested again, the player request carrying
                // the girl id already held on GameMain.
                ProtoLogin.CTS_GirlInfo _GirlInfo = new CTS_GirlInfo();
                ManagerScript.Instance.m_ClientNetwork.Send(_GirlInfo, (int)Network_Cmd.Login, (int)Network_Login.CTS_GirlInfo);

                ProtoLogin.CTS_PlayerInfo _PlayerInfo = new CTS_PlayerInfo();
                _PlayerInfo.girlid = GameMain.m_GirlBinaryData.GirlId;
                ManagerScript.Instance.m_ClientNetwork.Send(_PlayerInfo, (int)Network_Cmd.Login, (int)Network_Login.CTS_PlayerInfo);

                if (MainBtnsCtr.Instance != null)
                {
                    MainBtnsCtr.Instance.bChangeDayOut = false;
                }
                if (TimeCount.Instance != null)
                {
                    TimeCount.Instance.ReConnectChcek();
                }
            }
            else if (_login.type == 8)
            {
                WeakNetWork.instance.EndHeartBeat();
                if (GameMain.Instance)
                {
                    GameMain.Instance.DestroyGameMain();
                }
            }
            // Only the failure types 0, 2 and 3 dispatch ChannelLogin with false; no other type
            // dispatches it here.
            if (_login.type == 0 || _login.type == 2 || _login.type == 3)
            {
                Singleton<EventManager>.Instance.DispatchEvent(EventID.ChannelLogin, false);
            }
        }

        public static void STC_GirlInfo(byte[] buffer)
        {
            STC_GirlInfo _GirlInfo = new STC_GirlInfo();
            ProtocolBuffer.Serializer.Deserialize(_GirlInfo, buffer, 0);
            // The list is cleared and refilled in GirlInfo_List order, and STC_GirlData treats
            // index i as girl id 1001 plus i.
            GameMain.m_GirlInfo.Clear();
            for (int i = 0; i < _GirlInfo.GirlInfo_List.Count; i++)
            {
                ProtoLogin.GirlInfo _item = new ProtoLogin.GirlInfo();
                _item.Head = _GirlInfo.GirlInfo_List[i].Head;
                _item.Day = _GirlInfo.GirlInfo_List[i].Day;
                _item.Collect = _GirlInfo.GirlInfo_List[i].Collect;
                _item.Activity = _GirlInfo.GirlInfo_List[i].Activity; 
                _item.Lock = _GirlInfo.GirlInfo_List[i].Lock;
				_item.Girl_Feeling = _GirlInfo.GirlInfo_List[i].Girl_Feeling;
                GameMain.m_GirlInfo.Add(_item);
            }
            
            // During a reconnect with no girl panel open only the list is refreshed; the flag is
            // cleared on both paths, so it affects one reply at most.
            if (Commons.bIsGReCon && GirlPanel.Instance == null)
            {

				Commons.bIsGReCon = false;
				return;
            }
            else
            {
				Commons.bIsGReCon = false;
            }
            Commons.Instance.byGuideStep = _GirlInfo.Newbie;

            // A Newbie value of 0 on an account whose first girl has reached day 1 becomes guide
            // step 210.
            if (_GirlInfo.Newbie == 0)
            {
                if (GameMain.m_GirlInfo[0].Day >= 1)
                {
                    Commons.Instance.byGuideStep = 210;
                }
            }
            // Guide step 19 with the current girl on day 2 jumps to step 23 and sends that step to
            // the server.
            if (Commons.Instance.byGuideStep == 19)
            {
                if (GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day == 2)
                {
                    Commons.Instance.byGuideStep = 23;
                    ProtoMain.CTS_SaveNewbie _SaveNewbie = new ProtoMain.CTS_SaveNewbie();
                    _SaveNewbie.value = 23;
                    ManagerScript.Instance.m_ClientNetwork.Send(_SaveNewbie, (int)Network_Cmd.Main, (int)Network_Main.CTS_SaveNewbie);
                }
            }
            if (GirlPanel.Instance != null)
            {
                GirlPanel.Instance.CloseMask();
            }
            // A UserNameBool of 0 opens the name panel; otherwise the girls are built at once if
            // the panel exists, or after GirlsCanvas finishes loading.
            if (_GirlInfo.UserNameBool == 0)
            {
                Commons.Instance.CreateSetNamePanel();
            }
            else if (GirlPanel.Instance == null)
            {
                UIResourceLoadMgr.DestroyUIPanel("LoginCamera", null);
				UIResourceLoadMgr.LoadUIPanelBeforehand("Girls/GirlsCanvas","GirlsCanvas(Clone)",null);
                UIResourceLoadMgr.GetUIPanel("GirlsCanvas(Clone)", (obj, objs) => {
                    GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
                });
            }
            else
            {
                GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
            }
        }

        
        public static void STC_PlayerInfo(byte[] buffer)
        {
            // Fields are copied one by one onto the existing m_RoleData instead of replacing it,
            // so fields not listed keep their earlier values.
            RoleData _RoleData = new RoleData();
            ProtocolBuffer.Serializer.Deserialize(_RoleData, buffer, 0);
            Commons.uiDelayGirlId = _RoleData.Uid;
            GameMain.m_RoleData.Uid = _RoleData.Uid;
            GameMain.m_uid = _RoleData.Uid.ToString();
            GameMain.m_RoleData.Name = _RoleData.Name;
            GameMain.m_RoleData.Gold = _RoleData.Gold;
            GameMain.m_RoleData.Gem = _RoleData.Gem;
            GameMain.m_RoleData.Shop_List = _RoleData.Shop_List;
            GameMain.m_RoleData.Collect_List = _RoleData.Collect_List;
            GameMain.m_RoleData.BinaryData = _RoleData.BinaryData;
            GameMain.m_RoleData.Update_Gift = _RoleData.Update_Gift;
            GameMain.m_RoleData.StudyCount = _RoleData.StudyCount;
            PlayerPrefs.SetString("playerName", _RoleData.Name);
            // Only loginType 1, the fresh login from LoginResponse, uploads role info through
            // ChannelMgr.
            if (GameMain.loginType == 1)
            {
                MonoSingletion<ChannelMgr>.Instance.UpLoadRoleInfo();    
            }
            TalkingDataCtr.Instance.SetCount();
            Singleton<EventManager>.Instance.DispatchEvent(EventID.SocketConnectSuccess);
        }
        //设置姓名的返回处理
        public static void STC_PlayerSetName(byte[] buffer)  
        {
            STC_PlayerSetName _STC_PlayerSetName = new STC_PlayerSetName();
            ProtocolBuffer.Serializer.Deserialize(_STC_PlayerSetName, buffer, 0);
            SetName _setname = Commons.Instance.SetNameObj.GetComponent<SetName>();
            // An empty name in the reply shows the duplicate-name hint and keeps the panel open;
            // otherwise the name is stored, the girls are rebuilt and the name panel is destroyed.
            if (_STC_PlayerSetName.name == string.Empty)
            {
                _setname.TintText.gameObject.SetActive(true);
                _setname.TintText.text = "*名字重复*";
            }
            else
            {
                GameMain.m_RoleData.Name = _STC_PlayerSetName.name;
                GirlPanel.Instance.GirlSetGirlsScript.CreateGirls();
                Commons.Instance.DestroySetName();
                MonoSingletion<ChannelMgr>.Instance.CreatRoleUpLoadRoleInfo();
            }
        }
        //请求选择女朋友的返回处理
        public static void STC_GirlData(byte[] buffer)
        {
            // Without bIsPRecon the buffer is not read; isDelayToLogin is set instead and the
            // method returns.
            if (!Commons.bIsPRecon)
            {
                Commons.isDelayToLogin = true;
                return;
            }
            Commons.bIsPRecon = false;
            UIResourceLoadMgr.GetUIPanel("GameMainCamera", null);
            ProtoLogin.GirlBinaryData _GirlBinaryData = new GirlBinaryData();
            ProtocolBuffer.Serializer.Deserialize(_GirlBinaryData, buffer, 0);
            GameMain.m_GirlBinaryData.GirlId = _GirlBinaryData.GirlId;
            GameMain.Girl_Feeling = _GirlBinaryData.Girl_Feeling;
            GameMain.m_GirlBinaryData.Girl_Path = _GirlBinaryData.Girl_Path;
            GameMain.m_GirlBinaryData.Girl_Progress = _GirlBinaryData.Girl_Progress;
            GameMain.m_GirlBinaryData.Girl_pylist = _GirlBinaryData.Girl_pylist;
            GameMain.m_GirlBinaryData.Girl1_wxlist = _GirlBinaryData.Girl1_wxlist;
            GameMain.m_GirlBinaryData.PassTime = _GirlBinaryData.PassTime;
            GameMain.m_GirlBinaryData.TaskData = _GirlBinaryData.TaskData;
            // The deserialized Girl_Feeling is replaced by the one from m_GirlInfo whose index
            // matches the id: GirlId 1003 matches i = 2; if none matches, the deserialized value
            // stays.
            for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
            {
                if (1001 + i == GameMain.m_GirlBinaryData.GirlId)
                {
                    GameMain.Girl_Feeling = GameMain.m_GirlInfo[i].Girl_Feeling;
                    break;
                }
            }
            // Any existing GirlInfo and PlayerInfo components refresh before the main UI coroutine
            // starts.
            GirlInfo _girlinfo = UnityEngine.Object.FindObjectOfType<GirlInfo>();
            if (_girlinfo != null)
            {
                _girlinfo.UpDataUI();
            }

            PlayerInfo _playerinfo = UnityEngine.Object.FindObjectOfType<PlayerInfo>();
            if (_playerinfo != null)
            {
                _playerinfo.UpDataUI();
            }
            ManagerScript.Instance.StartCoroutine(GameMain.Instance.CreateUI());
            GameMain.Instance.Prestrain();
            // Guide step 3 moves on once the girl data has arrived.
            if (Commons.Instance.byGuideStep == 3)
            {
                Commons.Instance.GuideCanvasScript.NextStep();
            }
            Singleton<AdMgr>.Instance.Init(GameMain.m_RoleData.Uid.ToString());
        }
        //返回游戏主菜单处理
        public static void STC_BackGirlInfo(byte[] buffer)
        {
            GameMain.Instance.ToGirlsChoice();    
        }
    }
}
