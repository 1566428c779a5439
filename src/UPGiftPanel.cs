using UnityEngine;

/// <summary>
/// 更新赠品界面: 赠送的物品和数量
/// </summary>
public class UPGiftPanel : MonoBehaviour
{
    public uint[] ARR_ItemsId;
    public uint[] ARR_Counts;
}
