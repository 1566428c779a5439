using UnityEngine;

/// <summary>
/// 主界面的更新赠品按钮
/// </summary>
public class UpGiftBtn : MonoBehaviour
{
    //关闭赠品界面
    public void ClosePanel()
    {
        // Hides the panel instead of destroying it, so it can be shown again.
        MainBtnsCtr.Instance.UPGiftPanelScript.gameObject.SetActive(false);
    }
}
