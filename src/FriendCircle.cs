using UnityEngine;

/// <summary>
/// 朋友圈界面
/// </summary>
public class FriendCircle : MonoBehaviour
{
    public static FriendCircle Instance;
    public PYMesFrame PYMesFrameScript;
    public byte BySelectOrderId;//选的回复项
    public bool bHasClickSend;//已点发送, 等待返回

    void Awake()
    {
        // The last one to wake becomes Instance.
        Instance = this;
    }
}
