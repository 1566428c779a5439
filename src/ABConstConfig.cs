/*
 * Builds the SyncFolder path under Application.persistentDataPath, ending in a slash so file names
 * can be appended.
 */
using UnityEngine;

/// <summary>
/// 资源路径
/// </summary>
public class ABConstConfig
{
    //资源包解压到的同步目录
    public static string GetPersistentPath_FileStream_SyncFolder
    {
        get { return Application.persistentDataPath + "/SyncFolder/"; }
    }
}
