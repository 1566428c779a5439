/*
 * OpenShop instantiates the shop prefab and parents it under mPart, keeping its local layout
 * rather than its world position, then stores the requested currency page on the new ShopMain.
 */
using UnityEngine;

/// <summary>
/// 商店界面
/// </summary>
public class ShopMain : MonoBehaviour
{
    public byte byShopType;//推荐的货币页 CurrencyType

    //打开商店
    public static void OpenShop(Transform mPart, byte byType)
    {
        UIResourceLoadMgr.LoadUIPanel("ShopMain", (o, args) =>
        {
            GameObject go = o as GameObject;
            go.transform.SetParent(mPart, false);
            go.GetComponent<ShopMain>().byShopType = byType;
        });
    }
}
