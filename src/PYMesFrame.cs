using UnityEngine;

/// <summary>
/// 朋友圈消息列表
/// </summary>
public class PYMesFrame : MonoBehaviour
{
    public FrendMessage NowFrendMessageScript;//当前操作的那条
}
