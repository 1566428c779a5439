/*
 * Builds the bag screen from the player's Bag_List and tracks which cell is selected. Start makes
 * one BagItem per list entry and gives it its list position, count and equipped markers.
 * ShowEquipInfo totals the equip fields. Instance is set in Awake, so BagItem clicks need a
 * BagMain in the scene.
 */
using System.Collections.Generic;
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

    //按Bag_List建格子, 一项一格
    void Start()
    {
        List<ProtoLogin.Bag_Item> list = GameMain.m_RoleData.BinaryData.Bag_List;
        for (byte i = 0; i < list.Count; i++)
        {
            BagItem item = (Instantiate(Resources.Load("Bag/BagItem"), Grid.transform) as GameObject).GetComponent<BagItem>();
            // Cells are created in list order, so a cell's index matches its Bag_List position.
            item.index = i;
            item.SetCount(list[i].count);
            item.Equip.SetActive(list[i].equip == 1);
            item.ValueBack.SetActive(list[i].equip == 1);
        }
    }

    //显示已装备的件数
    public void ShowEquipInfo()
    {
        int num = 0;
        foreach (ProtoLogin.Bag_Item item in GameMain.m_RoleData.BinaryData.Bag_List)
        {
            // Start treats equip == 1 as equipped, so with values of 0 or 1 this sum is the number
            // of equipped items.
            num += item.equip;
        }
        EquipTxt.text = num.ToString();
    }
}
