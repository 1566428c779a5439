/*
 * Drives the login screen: it shows the version text and switches between the quick-login view and
 * the account panels. The login group, login, register and user-agreement panels are created on
 * first use and reused after that. The visitor and quick-login buttons first check that VIP time
 * data is present and, for quick login, that the agreement toggle is on. When the network layer
 * reports message 10000, it builds a CTS_Login from LoginCtr.m_LoginMode and sends it; on 10001 it
 * restores the channel view and reports failure. OnDestroy removes the listeners that Start
 * registers.
 */
using ProtoLogin;
using UnityEngine;
using UnityEngine.UI;

public class LoginPanel : MonoBehaviour
{
    /// <summary>
    /// Action run by the login group's close button.
    /// </summary>
    private delegate void CloseDelegate();

    /// <summary>
    /// Indexed element lookup; if unassigned, the component on this object is used.
    /// </summary>
    public GetElement mGetElement;
    private GameObject mLoginGroup;
    private GetElement mLoginGroupElem;
    //登录界面
    private GameObject mLogin;
    private LoginCtr mLoginCtr;
    //注册界面
    private GameObject mRegister;
    private RegisterCtr mRegisterCtr;

    /// <summary>
    /// Replaced each time a panel opens, so closing returns to whichever view opened it.
    /// </summary>
    private CloseDelegate mCloseDelegate;
    /// <summary>
    /// Throttle for visitor login; CanLogin resets it 3 seconds after a click.
    /// </summary>
    private bool bCanLogin = true;

    private GameObject mUserPactObj = null;

    private void Start()
    {
        if (!mGetElement)
        {
            mGetElement = transform.GetComponent<GetElement>();
        }

        // The port field is read only when it is active, and only values that read as a number
        // are written to LoginCtr.serverport.
        RectTransform mInput_el = mGetElement.getRectTransform(1);
        if (mInput_el.gameObject.activeSelf)
        {
            mInput_el.GetComponent<InputField>().onValueChanged.AddListener((string value) =>
            {
                int port;
                if (int.TryParse(value, out port))
                {
                    LoginCtr.serverport = port;
                }
            });
        }

        // Both listeners are removed in OnDestroy with the same handlers.
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.LoginOpenForgetView, OpenForgetView);
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.ChannelLogin, OnChannelLogin);

        string version = CurrentBundleVersion.version;

        if (SceneChangeDebug.m_instance.isTestMode)
        {
            mGetElement.getText(1).text = SceneChangeDebug.m_instance.VerStr + "_ver:" + version.Substring(0, version.LastIndexOf(".")); 
        }
        else
        {
            mGetElement.getText(1).text =  "ver:" + version.Substring(0, version.LastIndexOf(".")); 
        }

        mGetElement.getButton(0).onClick.AddListener(OnClickUserPact);

        // Callbacks are keyed by message ID and released by the same IDs in OnDestroy.
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10000, OnConncetSucCallBack);
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10001, OnConnectFileCallBack);
    }

    private void OnChannelLogin(object[] obj)
    {
        // obj[0] is a bool; visitor login hides both views, and any other login shows view 1.
        bool _visitorLogin = (bool)obj[0];
        if (_visitorLogin)
        {
            mGetElement.getGameObject(0).SetActive(false);
            mGetElement.getGameObject(1).SetActive(false);
        }
        else
        {
            mGetElement.getGameObject(0).SetActive(false);
            mGetElement.getGameObject(1).SetActive(true);
        }

    }

    //自动登录失败
    private void OnConnectFileCallBack(object data)
    {
        // Dispatching false routes through OnChannelLogin, which shows view 1 again.
        Utility.Singleton<Utility.EventManager>.Instance.DispatchEvent(EventID.ChannelLogin, new object[] { false });
        LoginCtr.isLogin = false;
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "登录失败！");
    }

    //socket连接成功发送账号数据
    private void OnConncetSucCallBack(object data)
    {
        LoginCtr.isLogin = false;

        // A successful connection records the agreement as accepted and starts the heartbeat
        // before sending the login request.
        PlayerPrefs.SetInt("userPact", 1);
        WeakNetWork.instance.StartHeartBeat();
        CTS_Login mCTS_Login = new CTS_Login();

        // Each mode sets channel and channel_uid, with ticket and uid at 0 and the bundle version;
        // if no mode matches, the message keeps its default fields.
        if (LoginCtr.m_LoginMode == LoginMode.visitor)
        {
            mCTS_Login.channel = "internal";
            mCTS_Login.channel_uid = Util.GetGUID;
            mCTS_Login.ticket = 0;
            mCTS_Login.uid = 0;
            mCTS_Login.version = CurrentBundleVersion.bundle;
            mCTS_Login.password = string.Empty;
        }

        if (LoginCtr.m_LoginMode == LoginMode.account)
        {
            mCTS_Login.channel = "official";
            mCTS_Login.channel_uid = LoginCtr.m_Account;
            mCTS_Login.ticket = 0;
            mCTS_Login.uid = 0;
            mCTS_Login.version = CurrentBundleVersion.bundle;
            mCTS_Login.password = LoginCtr.m_Password;
        }

        if (LoginCtr.m_LoginMode == LoginMode.channel)
        {
            mCTS_Login.channel_uid = MonoSingletion<ChannelMgr>.Instance.UserID;
            mCTS_Login.channel = "internal";
            mCTS_Login.ticket = 0;
            mCTS_Login.uid = 0;
            mCTS_Login.version = CurrentBundleVersion.bundle;
            mCTS_Login.password = string.Empty;
        }

        ManagerScript.Instance.m_ClientNetwork.Send(mCTS_Login, (int)Network_Cmd.Login, (int)Network_Login.CTS_Login_Request, false);
    }

    private void OnDestroy()
    {
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.LoginOpenForgetView, OpenForgetView);
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.ChannelLogin, OnChannelLogin);
        MonoSingletion<MessageCenter>.Instance.ReleaseParseMessageCallback(10000);
        MonoSingletion<MessageCenter>.Instance.ReleaseParseMessageCallback(10001);

    }

    /// <summary>
    /// Called by LoginMain once startup finishes; shows the saved player name, or nothing if none
    /// is saved.
    /// </summary>
    public void MainInTo()
    {
        string playerName = PlayerPrefs.GetString("playerName");
        if (playerName.Equals(string.Empty))
        {
            mGetElement.getText(0).text = string.Empty;
        }
        else
        {
            mGetElement.getText(0).text = "当前账户:" + PlayerPrefs.GetString("playerName");
        }

        mGetElement.getGameObject(0).SetActive(false);
        mGetElement.getGameObject(1).SetActive(true);
        mGetElement.getGameObject(2).SetActive(false);
    }

    /// <summary>
    /// 通过第三方平台快捷登陆主页面(该平台已验证过的账号登录)
    /// </summary>
    public void QuickLogin()
    {
        // If VIP time is loaded but empty, the click only requests it (unless a request is already
        // marked) and returns, so the user must click again.
        if (Commons.Instance != null && Commons.Instance.VipTime != null && Commons.Instance.VipTime.Count == 0)
        {
            if (Commons.Instance.bIsGetVip == false)
            {
                Commons.Instance.GetVipTime();
            }

            return;
        }

        if (mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn == false)
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示", "请先确认用户协议");
            return;
        }

        // Login is blocked until the agreement toggle is on.
        MonoSingletion<ChannelMgr>.Instance.Login();
    }

    private void CanLogin()
    {
        bCanLogin = true;
    }

    public void OnClickVisitor()
    {
        if (Commons.Instance != null && Commons.Instance.VipTime != null && Commons.Instance.VipTime.Count == 0)
        {
            if (Commons.Instance.bIsGetVip == false)
            {
                Commons.Instance.GetVipTime();
            }

            return;
        }

        if (bCanLogin)
        {
            bCanLogin = false;
            // Invoke finds CanLogin by its name, so renaming that method breaks the reset.
            Invoke("CanLogin", 3f);
            //游客登陆
            LoginCtr.SetAccountPassword(LoginMode.visitor, null, null);
            LoginCtr.LoginAccount();
        }
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public void ChangeAccount()
    {
        // Clears the saved login mode and player name, then shows the account view.
        PlayerPrefs.SetInt("loginMode", 0);
        PlayerPrefs.SetString("playerName", string.Empty);

        //打开登录界面
        mGetElement.getGameObject(0).SetActive(true);
        mGetElement.getGameObject(1).SetActive(false);
    }


    //加载登录的页面
    public void LoadLoginGroup()
    {
        // The group is created once and only reactivated after that; its close button calls
        // whichever delegate is current at click time.
        if (!mLoginGroup)
        {
            mLoginGroup = Instantiate(Resources.Load("Login/LoginGroup")) as GameObject;
            mLoginGroup.transform.SetParent(transform, false);
            mLoginGroupElem = mLoginGroup.GetComponent<GetElement>();
            mLoginGroupElem.getButton(0).onClick.AddListener(() =>
            {
                mCloseDelegate();
            });
        }
        else
        {
            mLoginGroup.SetActive(true);
        }
    }

    //打开登录页面
    public void OnClickAccountLogin()
    {
        mGetElement.getGameObject(0).SetActive(false);
        // Set before LoadLoginGroup so the close button has an action even on the first open.
        mCloseDelegate = () =>
        {
            mLoginGroup.SetActive(false);
            mGetElement.getGameObject(0).SetActive(true);
        };
        LoadLoginGroup();
        if (!mLogin)
        {
            mLogin = Instantiate(Resources.Load("Login/login")) as GameObject;
            mLogin.transform.SetParent(mLoginGroup.transform, false);
            // Index 0 puts the panel first among the group's children.
            mLogin.transform.SetSiblingIndex(0);
            mLoginCtr = mLogin.GetComponent<LoginCtr>();
        }
        else
        {
            mLogin.SetActive(true);
        }
        mLoginCtr.OpenView();
        mLoginGroupElem.getText(0).text = "账号登录";
        // Only one of the login and register panels is visible at a time.
        if (mRegister && mRegister.activeSelf)
        {
            mRegister.SetActive(false);
        }
    }

    /// <summary>
    /// The forgot-password view is the register panel opened in non-register mode.
    /// </summary>
    void OpenForgetView(params object[] obj)
    {
        OnClickRegister(false);
    }

    /// <summary>
    /// 打开注册页面
    /// </summary>
    public void OnClickRegister(bool isRegis)
    {
        mGetElement.getGameObject(0).SetActive(false);
        // Closing in register mode returns to the account view, and in forgot-password mode it
        // returns to account login.
        mCloseDelegate = () =>
        {
            if (isRegis)
            {
                mLoginGroup.SetActive(false);
                mGetElement.getGameObject(0).SetActive(true);
            }
            else
            {
                OnClickAccountLogin();
            }
        };
        LoadLoginGroup();
        if (isRegis)
        {
            mLoginGroupElem.getText(0).text = "注册账号";
        }
        else
        {
            mLoginGroupElem.getText(0).text = "找回您的密码";
        }
        if (!mRegister)
        {
            mRegister = Instantiate(Resources.Load("Login/register")) as GameObject;
            mRegister.transform.SetParent(mLoginGroup.transform, false);
            mRegister.transform.SetSiblingIndex(0);
            mRegisterCtr = mRegister.GetComponent<RegisterCtr>();
        }
        else
        {
            mRegister.SetActive(true);
        }
        mRegisterCtr.OpenView(isRegis);
        if (mLogin && mLogin.activeSelf)
        {
            mLogin.SetActive(false);
        }
    }

    /// <summary>
    /// An empty value passes; any other value must match Util.PhoneRegex.
    /// </summary>
    private bool CheckAccount(string value)
    {
        if (!value.Equals(string.Empty))
        {
            if (!Util.PhoneRegex(value))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// An empty value passes; any other value must match Util.PassWordRegex.
    /// </summary>
    private bool CheckPassWord(string value)
    {
        if (!value.Equals(string.Empty))
        {
            if (!Util.PassWordRegex(value))
            {
                return false;
            }
        }
        return true;
    }


    public void OnClickUserPact()
    {
        if (!mUserPactObj)
        {
            // The panel loads through a callback; its confirm button turns the agreement toggle on
            // and hides the panel.
            UIResourceLoadMgr.LoadUIPanel("UIUserPact", delegate (UnityEngine.Object o, object[] args)
            {
                mUserPactObj = o as GameObject;
                mUserPactObj.transform.SetParent(transform, false);
                GetElement mUserPactObj_el = mUserPactObj.GetComponent<GetElement>();
                mUserPactObj_el.getButton(0).onClick.AddListener(() =>
                {
                    mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn = true;
                    mUserPactObj.SetActive(false);
                });
            });
        }
        else
        {
            mUserPactObj.SetActive(true);
        }
    }
}
