using UnityEngine;

/// <summary>
/// 地点界面的邀约对话
/// </summary>
public class PhonePlacePanel2 : MonoBehaviour
{
    //对话点击下一句
    public void NextChat()
    {
        PhonePlaceMainPanel.Instance.byTalkStep++;
    }
}
