/*
 * Static device-status helpers: signal strength comes from a natively linked function, and battery
 * level is turned from Unity's 0 to 1 reading into a rounded percentage.
 */
using System.Runtime.InteropServices;

using UnityEngine.UI;
using UnityEngine;
using LitJson;


public static class IOSPluginBridge
{
    [DllImport("__Internal")]
    static extern  int getSignalStrengthC();
    public static int getSignalStrength()
    {
        return getSignalStrengthC();
    }

    /// <summary>
    /// 得到当前电池的电量
    /// </summary>
    /// <returns></returns>
    public static int GetbatteryLevelC()
    {
        try
        {
            // Example: a reading of 0.456 becomes 45.6 and rounds to 46.
            float value = SystemInfo.batteryLevel * 100;
            return (int)System.Math.Round(value);
        }
        catch (System.Exception ex)
        {
            Debug.Log("Failed to read battery power; " + ex.Message);
        }
        // Falls back to 100 only when reading the level throws.
        return 100;
    }
}
