/*
 * Central channel entry point for the rest of the game. It reads the channel code from the Android
 * activity, routes login, payment, role reports and exit to DANGLEPlugin, and gets verified logins
 * back through DispatchLogin. Plugins find this object by the name set in OnAwake and parent
 * themselves under it. DispatchLogin stores the channel user id and starts the game's channel-mode
 * account login. Signout reloads the login screen and can log in again at once with a given id.
 */
using UnityEngine;


public class ChannelMgr : MonoSingletion<ChannelMgr> {
	
    string m_CHANNEL=null;
    public string CHANNEL
    {
        get
        {
            // Read from the activity on first access and cached; later reads reuse m_CHANNEL.
            if (m_CHANNEL == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                m_CHANNEL = jo.Call<string>("getChannelCode");
                Debug.Log("-------------当前渠道号：" + m_CHANNEL);
            }
            return m_CHANNEL;
        }
    }

    string m_UserID;
    public string UserID
    {
        get
        {
            return m_UserID;
        }
        set
        {
            m_UserID = value;
        }
    }
    protected override void OnAwake()
    {
        base.OnAwake();
        // Plugin OnAwake methods look up this exact name with GameObject.Find, so this must run
        // before any plugin wakes.
        gameObject.name = "ChannelMgr";
    }
    public void Init()
    {
        Debug.Log("----Init");
    }
    public void Login()
    {
        DANGLEPlugin.Instance.Login("1", "001", "1", "001");
    }
    //检查游戏币是否到账操作 
    public void CheckPay()
    {

    }
    public void DispatchLogin(string pid)
    {
        // A login that arrives before LoginMain reports init success is dropped, not retried.
        if (!LoginMain.m_InitSuccess)
            return;
        //派发登录成功事件
        Utility.EventManager.Instance.DispatchEvent(EventID.ChannelLogin, new object[] { true });
        // The pid is stored before LoginAccount runs, so the channel-mode login can read UserID.
        m_UserID = pid;
        LoginCtr.SetAccountPassword(LoginMode.channel, null, null);
        LoginCtr.LoginAccount();
    }

    //调起支付
    public void Pay(string Product_Id = "1", string Role_Id = "123456", string EXT = "test", string Product_Name = "10元宝", string Product_Price = "1", string Product_Count = "1", string Product_Desc = "", string Coin_Name = "元宝", string Coin_Rate = "10", string Role_Name = "test", string Role_Grade = "1", string Role_Balance = "1", string Vip_Level = "1", string Party_Name = "test", string Server_Id = "1", string Server_Name = "test")
    {
        // Only the price, product id, name and GameMain.m_uid are passed on; roleId is "1".
        DANGLEPlugin.Instance.Pay(Product_Price, "1", Product_Id, Product_Name, GameMain.m_uid);
    }

    //上传角色信息
    public void UpLoadRoleInfo( )
    {
        if (string.IsNullOrEmpty(GameMain.m_RoleData.Name))
            return;
        string strRoleName = GameMain.m_RoleData.Name;
        string strRoleId = GameMain.m_RoleData.Uid.ToString();
        Debug.Log("----roleName:" + strRoleName + "----uid:" + strRoleId);
        Commons.Instance.SetLvM();
        Commons.by_S_VIPLv = 0;
        // VIP level is the highest index whose threshold Money reaches, scanning downward:
        // thresholds [0,100,500] and Money 300 give 1; if none is reached it stays 0.
        for (int i = Commons.ListLvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[i])
            {
                Commons.by_S_VIPLv = (byte)i;
                break;
            }
        }
        string strRoleGrade = Commons.by_S_VIPLv.ToString();//VIP等级
        // Event type "1" here, "2" after role creation, "3" on level up, per
        // DANGLEPlugin.UpLoadRoleInfo.
        DANGLEPlugin.Instance.UpLoadRoleInfo( "1", strRoleId, strRoleName, strRoleGrade);
    }
    //上传角色信息
    public void CreatRoleUpLoadRoleInfo()
    {
        // Unlike UpLoadRoleInfo, there is no empty-name check here.
        string strRoleName = GameMain.m_RoleData.Name;
        string strRoleId = GameMain.m_RoleData.Uid.ToString();
        Commons.Instance.SetLvM();
        Commons.by_S_VIPLv = 0;
        for (int i = Commons.ListLvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[i])
            {
                Commons.by_S_VIPLv = (byte)i;
                break;
            }
        }
        string strRoleGrade = Commons.by_S_VIPLv.ToString();//VIP等级
        DANGLEPlugin.Instance.UpLoadRoleInfo("2", strRoleId, strRoleName, strRoleGrade);
    }
    //上传角色信息
    public void LevelUpRoleUpLoadRoleInfo()
    {
        string strRoleName = GameMain.m_RoleData.Name;
        string strRoleId = GameMain.m_RoleData.Uid.ToString();
        Commons.Instance.SetLvM();
        Commons.by_S_VIPLv = 0;
        for (int i = Commons.ListLvM.Count - 1; i >= 0; i--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[i])
            {
                Commons.by_S_VIPLv = (byte)i;
                break;
            }
        }
        string strRoleGrade = Commons.by_S_VIPLv.ToString();//VIP等级
        DANGLEPlugin.Instance.UpLoadRoleInfo("3", strRoleId, strRoleName, strRoleGrade);
    }

    //上传退出游戏时角色信息
    public void ExitGameUpLoadRoleInfo( )
    {
        if (string.IsNullOrEmpty(GameMain.m_RoleData.Name))
            return;
        string strRoleName = GameMain.m_RoleData.Name;
        string strRoleId = GameMain.m_RoleData.Uid.ToString();
    }

    //退出游戏
    public void ExitGame()
    {
        DANGLEPlugin.Instance.ExitGame();
    }
    public void Signout(string user_id = "")
    {
        //退出打开登陆界面
        WeakNetWork.instance.LoadLogin(() => {
            // With a non-empty id, login is dispatched again as soon as the login scene has
            // loaded.
            if (!string.IsNullOrEmpty(user_id))
                DispatchLogin(user_id);
        });
    }
}
