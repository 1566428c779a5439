using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Application update information.
/// </summary>
public class AppUpdateInfo : GCloud.Dolphin.DolphinDateInterface
{
    /// <summary>
    /// Gets the update temp path. 更新临时路径：该路径下的文件在设备存储空间不足时，可能会被删除，请在重启游戏后，
    /// * 确认是否需要重新下载.
    /// </summary>
    /// <returns>The update temp path.</returns>
    public string GetUpdateTempPath()
    {
        // Temp, source-save and bundle paths all return the same persistentDataPath, so files from
        // all three share one folder.
        return Application.persistentDataPath;
    }

    /// <summary>
    /// Gets the update source save path. 资源文件持久化存储路径：该路径下的文件不会被操作系统删除.
    /// </summary>
    /// <returns>The update source save path.</returns>
    public string GetUpdateSourceSavePath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// Gets the update apollo path. 更新AB包路径
    /// </summary>
    /// <returns>The update apollo path.</returns>
    public string GetUpdateApolloPath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// Gets the user date string.
    /// </summary>
    /// <returns>The user date string.</returns>
    public string GetUserDateString()
    {
        return string.Empty;
    }

    /// <summary>
    /// Gets the current source version.返回当前资源版本
    /// </summary>
    /// <returns>The current source version.</returns>
    public string GetCurrentSourceVersion()
    {
        //由于是从目前开始嵌入腾讯更新代码，所以当前资源版本应该保存起来，并为此施加了一下逻辑
        string version = PlayerPrefs.GetString("HotUpdate");
        // With no saved "HotUpdate" key, PlayerPrefs.GetString returns an empty string, so a fresh
        // install reports resource version 0.0.0.0.
        if (version == string.Empty)
        {
            return "0.0.0.0";
        }

        return version;
    }

    /// <summary>
    /// Gets the current program version. //返回当前整包版本
    /// </summary>
    /// <returns>The current program version.</returns>
    public string GetCurrentProgramVersion()
    {
        // Program version comes from CurrentBundleVersion, not from PlayerPrefs.
        return CurrentBundleVersion.version;
    }
}
