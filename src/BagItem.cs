/*
 * One bag cell that shows an item count and becomes BagMain's selection when clicked, with index
 * naming its Bag_List entry.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 背包格子, index为在Bag_List中的位置
/// </summary>
public class BagItem : MonoBehaviour, IPointerClickHandler
{
    public byte index;
    public GameObject Equip;//已装备标记
    public GameObject ValueBack;
    public Text CountTxt;

    //设置数量, 用完隐藏
    public void SetCount(byte count)
    {
        CountTxt.text = count.ToString();
        // A count of 0 hides the whole cell, not only the number.
        gameObject.SetActive(count > 0);
    }

    //点中的格子为当前选中
    public void OnPointerClick(PointerEventData eventData)
    {
        BagMain.Instance.SelectItem = this;
    }
}
