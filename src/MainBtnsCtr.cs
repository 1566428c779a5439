/*
 * Holds the main screen's button scripts so other code reaches them through Instance; for example,
 * Mails reads MailBtnScript.List_Mails.
 */
using UnityEngine;

/// <summary>
/// 主界面按钮
/// </summary>
public class MainBtnsCtr : MonoBehaviour
{
    public static MainBtnsCtr Instance;
    public MainBtn MemoryBtnScript;
    public MainBtn DataBtnScript;
    public BagButton BagBtnScript;
    public UpGiftBtn UpGiftBtnScript;
    public UPGiftPanel UPGiftPanelScript;
    public bool bIsSpEvent;//正在特殊事件中
    public SignBtn SignBtnScript;
    public MailBtn MailBtnScript;
    public bool bChangeDayOut;

    void Awake()
    {
        Instance = this;
    }

    //切换回按钮界面
    public void ChangePanel()
    {
        // Only reactivates this object.
        gameObject.SetActive(true);
    }
}
