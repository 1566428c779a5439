/*
 * Guards in-app purchases with one flag. Purchase returns early while a purchase is pending, and
 * otherwise marks one as pending. GetReceipt and both PurchaseError overloads clear the flag so
 * another purchase may start. The error paths also close the "ShopWaitEffectClock" wait UI, and
 * the overload with text shows that text in a message box. Instance stays null until Start has
 * run.
 */
using UnityEngine;
using LitJson;
using Prime31;
public class IOSMainCtr : MonoBehaviour
{
    [HideInInspector]
    public bool bCanPayment = false;
    [HideInInspector]
    public string strTransactionId;
    [HideInInspector]
    public string strUserName;


    private static IOSMainCtr _instance;
    public static IOSMainCtr Instance
    {
        get { return _instance; }
    }
    private bool bCanPurcharse = true;

    void Start()
    {
        _instance = this;
    }

    void Update()
    { }

    //解析传入的消息
    public string[] AZTransaction(string content)
    {
        // Splits on every comma, so "a,b," gives three parts, the last one empty.
        return content.Split(',');
    }
    //取回收据
    public void GetReceipt()
    {
        bCanPurcharse = true;

       
    }

    public void PostRecall(string content)
    { }

    public bool ReceiptNull()
    {
        return false;
    }

    //删除文件
    public void DeleteFile()
    {
        PlayerPrefs.SetInt("ReceiptSend", 0);
    }

    public void FinishTransaction(string transactionId)
    { }

    //发起购买请求
    public void Purchase(string productId)
    {

        if (!bCanPurcharse)
        {
            return;
        }

        bCanPurcharse = false;

    }

    //调用SDK，购买出错
    public void PurchaseError(string error)
    {
        bCanPurcharse = true;
        NetLinkerWaitMgr.instance.EndWaitUI("ShopWaitEffectClock");

        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "购买失败：" + error, (string.Empty), null, null);
    }

    //调用SDK，购买出错
    public void PurchaseError()
    {
        bCanPurcharse = true;
        NetLinkerWaitMgr.instance.EndWaitUI("ShopWaitEffectClock");
    }

}
