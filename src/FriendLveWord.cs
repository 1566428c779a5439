using UnityEngine;

/// <summary>
/// 朋友圈的点赞留言
/// </summary>
public class FriendLveWord : MonoBehaviour
{
    public GameObject GoodObj;//已点赞

    /// <summary>
    /// Only shows the mark; nothing is sent from here.
    /// </summary>
    public void PlayerGood()
    {
        GoodObj.SetActive(true);
    }
}
