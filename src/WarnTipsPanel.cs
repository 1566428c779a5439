/*
 * Shows a warning text at a given sibling position and hides it two seconds after the latest call.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 警告提示, 显示在最上层, 2秒后隐藏
/// </summary>
public class WarnTipsPanel : MonoBehaviour
{
    public Text mText;

    public void ShowTips(string str, int index)
    {
        gameObject.SetActive(true);
        transform.SetSiblingIndex(index);
        mText.text = str;
        // A new tip restarts the timer, so an earlier tip's pending Hide cannot cut the new one
        // short.
        CancelInvoke("Hide");
        Invoke("Hide", 2f);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
