/*
 * Chat screen whose Awake stores it as the static Instance, exposing its message frame and
 * night-wait hint.
 */
using UnityEngine;

/// <summary>
/// 微信聊天界面
/// </summary>
public class MicroChatTwoPanel : MonoBehaviour
{
    public static MicroChatTwoPanel Instance;
    public MesFrame MesFrameScript;
    public GameObject bootNightObj;//深夜等待回复提示

    void Awake()
    {
        Instance = this;
    }
}
