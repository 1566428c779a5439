using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包界面
/// </summary>
public class BagMain : MonoBehaviour
{
    public static BagMain Instance;
    public bool bSendMsg;//已发请求, 等待返回
    public BagItem SelectItem;
    public GameObject Grid;
    public Text EquipTxt;

    void Awake()
    {
        Instance = this;
    }

    //显示已装备的件数
    public void ShowEquipInfo()
    {
        int num = 0;
        foreach (ProtoLogin.Bag_Item item in GameMain.m_RoleData.BinaryData.Bag_List)
        {
            num += item.equip;
        }
        EquipTxt.text = num.ToString();
    }
}
