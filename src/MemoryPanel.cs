using UnityEngine;

/// <summary>
/// 回忆界面
/// </summary>
public class MemoryPanel : MonoBehaviour
{
    public static MemoryPanel Instance;
    public MemoryMain MemoryMainScript;

    void Awake()
    {
        Instance = this;
    }
}
