/*
 * Thin wrappers that pass each message unchanged to UnityEngine.Debug at the matching level.
 */
using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public class LogManager
{
    public static void Log(string str)
    {
        Debug.Log(str);
    }

    public static void LogWarning(string str)
    {
        Debug.LogWarning(str);
    }

    public static void LogError(string str)
    {
        Debug.LogError(str);
    }
}
