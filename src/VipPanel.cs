/*
 * Exposes the most recently awakened VIP panel through the static Instance and turns its gift
 * button off once the gift has been claimed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// VIP界面
/// </summary>
public class VipPanel : MonoBehaviour
{
    public static VipPanel Instance;
    public bool bIsWaitGift;//等待礼包返回
    public byte byLevel;//显示的VIP等级-1
    public Button GiftBtn;

    void Awake()
    {
        Instance = this;
    }

    //礼包已领, 按钮置灰
    public void SetGiftBtnGrey(byte level)
    {
        GiftBtn.interactable = false;
    }
}
