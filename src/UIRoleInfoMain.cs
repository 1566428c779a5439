//----------------------------------------------------
// 属性-状态条UI（四个游戏泛用）
//----------------------------------------------------
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 资源条UI
/// </summary>
public class UIRoleInfoMain : MonoBehaviour
{
    private GetElement mGetElement = null;          // 属性组件

    public BigScale BigScaleScript;
    public BigScale MoneyBigSt;
	private static UIRoleInfoMain _instance;
	public static UIRoleInfoMain Instance
	{
		get { return _instance; }
	}
	
	void Awake()
	{
			
		mGetElement = GetComponent<GetElement>();

        //钻石按钮
        mGetElement.getButton((int)ERoleInfoOBJ.OBJ_GEMBTN).onClick.AddListener(() => { 
            // Both shop buttons refuse to open the shop while byGuideStep is below 210 and show a
            // notice instead; from 210 on they open the shop on the gem or gold tab.
            if (Commons.Instance.byGuideStep < 210) {
                SystemMessage.Instance.Set_SureButtonName("确定");
                SystemMessage.Instance.SetMessage("提示", "商店功能第五天开启！", (string.Empty), null, null);
                return;
            }
            //商店界面 推荐
            ShopMain.OpenShop(null, (byte)CurrencyType.Gem);
        });

        //金币按钮
        mGetElement.getButton((int)ERoleInfoOBJ.OBJ_COINBTN).onClick.AddListener(() =>
            {
                if (Commons.Instance.byGuideStep < 210) {
                    SystemMessage.Instance.Set_SureButtonName("确定");
                    SystemMessage.Instance.SetMessage("提示", "商店功能第五天开启！", (string.Empty), null, null);
                    return;
                }
                //商店界面 推荐
                ShopMain.OpenShop(null, (byte)CurrencyType.Gold);
            });
    }

    void Start()
    {
        // Instance is set in Start, so it stays null during the first OnEnable and until Start
        // runs, unlike UIRoleInfo, which sets it in Awake.
        _instance = this;
    }

    #region 继承事件
    /// <summary>
    /// Subscribing on enable and unsubscribing in OnDisable stops a disabled bar from being
    /// refreshed; the immediate Refresh covers changes made while it was off.
    /// </summary>
    void OnEnable()
    {
        // 事件监听 根据参数刷新UI
        Utility.Singleton<Utility.EventManager>.Instance.AddEventListener(EventID.RoleInfoChange, Refresh);
        Refresh(null);
    }

    /// <summary>
    /// 更新角色属性
    /// </summary>
    /// <param name="obj"></param>
    public void Refresh(object[] obj)
    {
        if (gameObject == null)
            return;

        //计算vip
        Commons.Instance.SetLvM();

        // Unlike UIRoleInfo.Refresh, this calls SetLvM first, then picks the highest index in
        // ListLvM whose threshold Money reaches; with no match the level stays 0.
        Commons.by_S_VIPLv = 0;
        for (int index = Commons.ListLvM.Count - 1; index >= 0; index--)
        {
            if (GameMain.m_RoleData.BinaryData.Money >= Commons.ListLvM[index])
            {
                Commons.by_S_VIPLv = (byte)index;
                break;
            }
        }

        mGetElement.getText((int)ERoleInfoOBJ.OBJ_GEMVALUE).text = GameMain.m_RoleData.Gem.ToString();
        mGetElement.getText((int)ERoleInfoOBJ.OBJ_COINVALUE).text = GameMain.m_RoleData.Gold.ToString();
        mGetElement.getText((int)ERoleInfoOBJ.OBJ_NAME).text = GameMain.m_RoleData.Name;
        mGetElement.getText((int)ERoleInfoOBJ.OBJ_LV).text = "Lv." + Commons.by_S_VIPLv.ToString();

        //加载头像
        string strHeadIcon = string.Format("touxiang_man_{0}", GameMain.m_RoleData.BinaryData.Head);
        // The icon name is built from the head value, e.g. Head 3 gives "touxiang_man_3".
        UIResourceLoadMgr.LoadAsset_Texture(strHeadIcon, null, mGetElement.getRawImage(0));
    }

    void OnDisable()
    {
        Utility.Singleton<Utility.EventManager>.Instance.RemoveEventListener(EventID.RoleInfoChange, Refresh);
    }
    #endregion
}
