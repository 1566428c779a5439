/*
 * Holds scene-set debug flags and a version prefix, reachable through the static instance that
 * Awake sets.
 */
using UnityEngine;

/// <summary>
/// 启动场景上的调试开关: 预发布服, 测试模式与版本号前缀
/// </summary>
public class SceneChangeDebug : MonoBehaviour
{
    public static SceneChangeDebug m_instance;
    public bool isSandBox;
    public bool isTestMode;
    public string VerStr;

    void Awake()
    {
        m_instance = this;
    }
}
