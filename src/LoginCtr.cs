/*
 * Login panel controller plus the static login flow. The panel checks the phone number and
 * password, requires the agreement toggle and limits login clicks to one per 3 seconds. It then
 * stores the credentials in static fields and calls LoginAccount, which connects the socket.
 * LoginSeverAccount takes a result message; on "success" it starts the heartbeat and receive loop
 * and sends a CTS_Login built from the stored mode. The user agreement panel is loaded once and
 * then reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using ProtoLogin;
using Utility;

public class LoginCtr : MonoBehaviour
{
    public GetElement mGetElement;
    WarnTipsPanel mWarnTipsPanel;

    GameObject mUserPactObj;

    void Start()
    {
        if (!mGetElement)
        {
            mGetElement = transform.GetComponent<GetElement>();
        }
        // Element indices: game objects 0 and 1 are the account and password fields, buttons 0 to
        // 2 are login, forgot password and user agreement, and rect transform 0 holds the
        // agreement Toggle.
        InputField account = mGetElement.getGameObject(0).GetComponent<InputField>();
        InputField password = mGetElement.getGameObject(1).GetComponent<InputField>();
        // Returning '\0' makes the InputField drop a typed character that fails
        // Util.LetterAndNumber.
        password.onValidateInput = (string text, int charIndex, char addedChar) =>
        {
            if (!Util.LetterAndNumber(addedChar.ToString()))
            {
                addedChar = '\0';
            }
            return addedChar;
        };
        mGetElement.getButton(0).onClick.AddListener(() =>
        {
            string currAccount = account.text;
            string currpassWord = password.text;

            // Empty or invalid input only shows the tip and does not use the 3 s lockout.
            if (currAccount.Equals(string.Empty) || currpassWord.Equals(string.Empty) || !Util.PhoneRegex(currAccount) || !Util.PassWordRegex(currpassWord))
            {
                ShowWarnTips("手机号或密码错误,请重新输入");
            }
            else if (bCanLogin)
            {
                // The agreement check runs before bCanLogin is cleared, so an unticked box does
                // not start the lockout.
                if (!mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn)
                {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示","请先确认用户协议", string.Empty, null, null);
                    return;
                }

                // Blocks further clicks until CanLogin runs 3 s later.
                bCanLogin = false;
                Invoke("CanLogin", 3f);
                SetAccountPassword(LoginMode.account, currAccount, currpassWord);
                LoginAccount();
            }
        });
        mGetElement.getButton(1).onClick.AddListener(() =>
        {
            Singleton<EventManager>.Instance.DispatchEvent(EventID.LoginOpenForgetView);
        });
        mGetElement.getButton(2).onClick.AddListener(OnClickUserPact);
    }

    void ShowWarnTips(string str)
    {
        if (!mWarnTipsPanel)
        {
            GameObject obj = Instantiate(Resources.Load("WarnTips/WarnTipsPanel")) as GameObject;
            obj.transform.SetParent(transform, false);
            mWarnTipsPanel = obj.GetComponent<WarnTipsPanel>();
        }
        // The tips panel is created once and reused; the current child count is passed along with
        // the text.
        mWarnTipsPanel.ShowTips(str, this.transform.childCount);
    }

    void Update()
    {

    }

    public void OpenView()
    {
        // Clears both fields each time the view opens.
        mGetElement.getGameObject(0).GetComponent<InputField>().text = string.Empty;
        mGetElement.getGameObject(1).GetComponent<InputField>().text = string.Empty;
    }

    /// <summary>
    /// Static, so the later static steps can read the mode and credentials without the panel
    /// instance.
    /// </summary>
    public static LoginMode m_LoginMode;
    public static string m_Account;
    public static string m_Password;
    public static void SetAccountPassword(LoginMode mLoginMode, string account = null, string password = null)
    {
        m_LoginMode = mLoginMode;
        m_Account = account;
        m_Password = password;
    }

    public static bool isLogin = false;

	public static int serverport;

    public static void LoginAccount()
    {
        try
        {
            // VIP data must be loaded first. Otherwise the method warns, requests the data unless
            // bIsGetVip is set, and returns with isLogin unchanged.
            if (Commons.Instance.VipTime == null || Commons.Instance.VipTime.Count <= 0)
            {
                Debug.LogError("----vip数据未初始化成功");
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示","数据未初始化成功，请稍后重试！", string.Empty, null, null);
                if (!Commons.Instance.bIsGetVip)
                {
                    Commons.Instance.GetVipTime();
                }
                return;
            }

            // Blocks a second connect; in this class only the exception path below clears the
            // flag.
            if (isLogin)
                return;
            isLogin = true;

			// A port set beforehand is kept; 0 falls back to the bundle's configured port.
			if(serverport == 0)
			{
				serverport = CurrentBundleVersion.serverport;//发布端口号
			}

			LogManager.Log("-------------------登录的端口号:"+serverport);
            //连接socket
            ManagerScript.Instance.m_ClientNetwork.Connect(CurrentBundleVersion.serverip, serverport);
        }
        catch (Exception e)
        {
            // A connection error is reported as a failed ChannelLogin event, and isLogin is
            // cleared so login can be tried again.
            Singleton<EventManager>.Instance.DispatchEvent(EventID.ChannelLogin, new object[] { false });
            isLogin = false;
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示","连接异常", string.Empty, null, null);
            Debug.Log(string.Format("连接异常:{0}", e));
        }
    }

    //发送账号密码
    public static void LoginSeverAccount(string msg)
    {
        // Any other message is shown to the user as the failure text.
        if (msg == "success")
        {
            PlayerPrefs.SetInt("userPact", 1);//进入游戏同意协议

            //发送账号和密码
            if (!ManagerScript.Instance.IsInvoking("Heartbeat"))
            {
                ManagerScript.Instance.InvokeRepeating("Heartbeat", 5, 5f);
            }

            ManagerScript.Instance.StartCoroutine(ManagerScript.Instance.m_ClientNetwork.Recv());
            CTS_Login request = new CTS_Login();
            // Visitor and channel modes use channel "internal" with a GUID or the channel user ID.
            // Account mode sends the stored phone number and password as "official". Any other
            // mode sends the request with none of these fields set.
            if (m_LoginMode == LoginMode.visitor)
            {
                request.channel = "internal";
                request.channel_uid = Util.GetGUID;
                request.ticket = 0;
                request.uid = 0;
                request.version = CurrentBundleVersion.bundle;
                request.password = string.Empty;
            }
            else if (m_LoginMode == LoginMode.account)
            {
                request.channel = "official";
                request.channel_uid = m_Account;
                request.ticket = 0;
                request.uid = 0;
                request.version = CurrentBundleVersion.bundle;
                request.password = m_Password;
            }
            else if (m_LoginMode == LoginMode.channel)
            {
                request.channel_uid = MonoSingletion<ChannelMgr>.Instance.UserID;
                request.channel = "internal";
                request.ticket = 0;
                request.uid = 0;
                request.version = CurrentBundleVersion.bundle;
                request.password = string.Empty;
            }
            ManagerScript.Instance.m_ClientNetwork.Send(request, (int)Network_Cmd.Login, (int)Network_Login.CTS_Login_Request, false);
        }
        else//登录失败提示
        {
            SystemMessage.Instance.Set_SureButtonName("确定");
            SystemMessage.Instance.SetMessage("提示",msg, string.Empty, null, null);
        }
    }

    public static void SaveAccountAndPassWord()
    {
        // Visitor logins store only the mode, not an account.
        if (m_LoginMode != LoginMode.visitor)
        {
            PlayerPrefs.SetString("loginAccount", m_Account);
        }
        PlayerPrefs.SetInt("loginMode", (int)m_LoginMode);
    }


    public string GetUID()
    {
        // Appends a random number from 0 to 999 to the GUID.
        return Util.GetGUID + UnityEngine.Random.Range(0, 1000).ToString();
    }

    bool bCanLogin = true;
    void CanLogin()
    {
        bCanLogin = true;
    }

    /// <summary>
    /// 用户协议
    /// </summary>
    public void OnClickUserPact()
    {
        if (!mUserPactObj)
        {
            // Loaded asynchronously on the first click. Its agree button ticks the login toggle
            // and hides the panel, and later clicks only show it again.
            UIResourceLoadMgr.LoadUIPanel("UIUserPact", (o, args) =>
            {
                mUserPactObj = o as GameObject;
                mUserPactObj.transform.SetParent(transform.parent, false);
                GetElement pactElement = mUserPactObj.GetComponent<GetElement>();
                pactElement.getButton(0).onClick.AddListener(() =>
                {
                    this.mGetElement.getRectTransform(0).GetComponent<Toggle>().isOn = true;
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
