/*
 * Manages on-demand downloads of packaged video, voice and picture resources: it fetches a ".o"
 * package over HTTP on a worker thread, checks its MD5 against server maps, moves it into the
 * persistent cache and unpacks it into SyncFolder. Each request is tracked in a dictionary keyed
 * by resource name until it succeeds or fails, and repeat requests only merge their callbacks into
 * that entry. Worker-thread results return to the main thread through MainThread.RunOnMainThread
 * before files, coroutines and callbacks are touched. Init must load the server and local MD5 maps
 * first, because CheckIsDownLoad decides between download, unpack and immediate success only from
 * those maps and the cache files.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;
using System.Text;
using ProtocolBuffer.HotUpdate;
using System.Security.Cryptography;
using System.Threading;
using System;
using System.Collections.Generic;
using TinyTeam.UI;
using Utility;

public class DownLoadManager : MonoSingletion<DownLoadManager> {
    /// <summary>
    /// Requests in flight keyed by resName; an entry is added when a request starts and removed by
    /// Decompress, HandleDownLoadFaile or an immediate-success branch, so a name is never
    /// downloaded twice at once.
    /// </summary>
    private Dictionary<string, DownLoadDataVo> m_DownLoadDataVoDir = new Dictionary<string, DownLoadDataVo>();
    private List<string> voiceCheckList = new List<string>();
    /// <summary>
    /// Expected MD5 per package name, merged by Init from the server-provided map files; names
    /// absent here are treated as needing no download.
    /// </summary>
    private Dictionary<string, string> m_ResMD5MapDir = new Dictionary<string, string>();
    /// <summary>
    /// MD5 of packages already unpacked, loaded by Init and rewritten to LocalResMD5Map.json by
    /// SaveFileInfo after each verified download.
    /// </summary>
    private Dictionary<string, string> m_LocalResMD5MapDir = new Dictionary<string, string>();
    protected override void OnAwake()
    {
        base.OnAwake();
        this.gameObject.name = "DownLoadManager_MonoSingletion";
    }

    public Dictionary<string, DownLoadDataVo> DownLoadDataVoDir
    {
        get { return m_DownLoadDataVoDir; }
        set { m_DownLoadDataVoDir = value; }
    }

    /// <summary>
    /// 根据资源名称映射资源对象
    /// </summary>
    /// <param name="resName"></param>
    /// <returns></returns>
    public DownLoadDataVo GetDownLoadDataVo(string resName)
    {
        if (m_DownLoadDataVoDir.ContainsKey(resName))
        {
            return m_DownLoadDataVoDir[resName];
        }
        return null;
    }

    /// <summary>
    /// 只属于资源下载器的下载
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="resMd5Name"></param>
    /// <param name="mDownLoadTypeEm"></param>
    /// <param name="isShowDownLoad"></param>
    /// <param name="mSuccessCallFun"></param>
    /// <param name="mFaileCallFun"></param>
    public void DownLoad(string resName,string resMd5Name, DownLoadTypeEm mDownLoadTypeEm, bool isShowDownLoad = false, DELE_Download_VOID_STRING mSuccessCallFun = null, DELE_Download_VOID_STRING mFaileCallFun = null)
    {
        // This overload builds the remote URL, temp file and cache checks from resMd5Name but
        // tracks the request under resName; an unlisted type leaves the URL empty.
        string path = string.Empty;
        switch (mDownLoadTypeEm)
        {
            case DownLoadTypeEm.Video:
                path = DownVideoCacheUrl(resMd5Name);
                break;
            case DownLoadTypeEm.Voice:
                path = DownVoiceCacheUrl(resMd5Name);
                break;
            case DownLoadTypeEm.Picture:
                path = DownPictureCacheUrl(resMd5Name);
                break;
            default:
                break;
        }
        DownLoadDataVo tempDownLoadDataVo;
        // A second request for a name already in flight starts nothing new; it only adds its
        // callbacks and overwrites isShowDownLoad.
        if (m_DownLoadDataVoDir.ContainsKey(resName))
        {
            tempDownLoadDataVo = m_DownLoadDataVoDir[resName];
            if (mSuccessCallFun != null)
            {
                // Removing before adding keeps the same delegate from being attached twice when a
                // caller repeats a request.
                tempDownLoadDataVo.mSuccessCallFun -= mSuccessCallFun;
                tempDownLoadDataVo.mSuccessCallFun += mSuccessCallFun;
            }
            if (mFaileCallFun != null)
            {
                tempDownLoadDataVo.mFaileCallFun -= mFaileCallFun;
                tempDownLoadDataVo.mFaileCallFun += mFaileCallFun;
            }
            tempDownLoadDataVo.isShowDownLoad = isShowDownLoad;
        }
        else
        {
            tempDownLoadDataVo = new DownLoadDataVo();
            tempDownLoadDataVo.resName = resName;
            tempDownLoadDataVo.mSuccessCallFun = mSuccessCallFun;
            tempDownLoadDataVo.mFaileCallFun = mFaileCallFun;
            tempDownLoadDataVo.isShowDownLoad = isShowDownLoad;
            HttpDownloadFile tempDownLoadFile = new HttpDownloadFile(path, LocalTempCacheUrl(resMd5Name), resName, DownLoadSucces, DownLoadFaile);
            tempDownLoadDataVo.m_HttpDownloadFile = tempDownLoadFile;
            m_DownLoadDataVoDir.Add(resName, tempDownLoadDataVo);
            // CheckIsDownLoad is true when the cache holds no package matching the server MD5, so
            // a fresh download thread starts.
            if (CheckIsDownLoad(resMd5Name))
            {
                Thread myDownLoadThread = new Thread(new ThreadStart(tempDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad));
                myDownLoadThread.Start();
            }
            else
            {
                // When no download is needed but a cached package exists, it is unpacked directly;
                // returning here skips the download page, and Decompress is called without isWrite
                // so the local MD5 map is not updated.
                var cachePath = LocalCacheUrl(resMd5Name);
                if(File.Exists(cachePath))
                {
                    StartCoroutine(Decompress(tempDownLoadDataVo.resName));
                    return;
                }
                Thread myDownLoadThread = new Thread(new ThreadStart(tempDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad));
                myDownLoadThread.Start();
            }
        }
        // Reached for merged requests and new downloads alike, so the page can be shown again for
        // a download already running.
        if (isShowDownLoad)
        {
            TTUIPage.ShowPage<UIDownLoadPage>(resName);
        }
    }

    /// <summary>
    /// 公共的下载逻辑
    /// </summary>
    /// <param name="resName"></param>
    /// <param name="mDownLoadTypeEm"></param>
    /// <param name="isShowDownLoad"></param>
    /// <param name="mSuccessCallFun"></param>
    /// <param name="mFaileCallFun"></param>
    public void DownLoad(string resName, DownLoadTypeEm mDownLoadTypeEm, bool isShowDownLoad = false, DELE_Download_VOID_STRING mSuccessCallFun = null, DELE_Download_VOID_STRING mFaileCallFun = null)
    {
        // This overload uses resName for the URL, temp file, cache file and MD5 map lookups alike.
        string path = string.Empty;
        switch (mDownLoadTypeEm)
        {
            case DownLoadTypeEm.Video:
                path = DownVideoCacheUrl(resName);
                break;
            case DownLoadTypeEm.Voice:
                path = DownVoiceCacheUrl(resName);
                break;
            case DownLoadTypeEm.Picture:
                path = DownPictureCacheUrl(resName);
                break;
            default:
                break;
        }
        DownLoadDataVo tempDownLoadDataVo;
        if (m_DownLoadDataVoDir.ContainsKey(resName))
        {
            tempDownLoadDataVo = m_DownLoadDataVoDir[resName];
            if (mSuccessCallFun != null)
            {
                tempDownLoadDataVo.mSuccessCallFun -= mSuccessCallFun;
                tempDownLoadDataVo.mSuccessCallFun += mSuccessCallFun;
            }
            if (mFaileCallFun != null)
            {
                tempDownLoadDataVo.mFaileCallFun -= mFaileCallFun;
                tempDownLoadDataVo.mFaileCallFun += mFaileCallFun;
            }
            tempDownLoadDataVo.isShowDownLoad = isShowDownLoad;
        }
        else
        {
            tempDownLoadDataVo = new DownLoadDataVo();
            tempDownLoadDataVo.resName = resName;
            tempDownLoadDataVo.mSuccessCallFun = mSuccessCallFun;
            tempDownLoadDataVo.mFaileCallFun = mFaileCallFun;
            tempDownLoadDataVo.isShowDownLoad = isShowDownLoad;
            HttpDownloadFile tempDownLoadFile = new HttpDownloadFile(path, LocalTempCacheUrl(resName), resName, DownLoadSucces, DownLoadFaile);
            tempDownLoadDataVo.m_HttpDownloadFile = tempDownLoadFile;
            m_DownLoadDataVoDir.Add(resName, tempDownLoadDataVo);
            // A false result covers three cases: the name is missing from the server map, the
            // local map matches and the package is cached, or an unrecorded cached package matches
            // the server MD5.
            if (!CheckIsDownLoad(resName))
            {
                if(mDownLoadTypeEm == DownLoadTypeEm.Video)
                {
                    // The negated check means a video whose .mp4 is missing gets unpacked from the
                    // cached package, or downloaded when there is none; one already on disk
                    // reports success at once.
                    if (!CheckLocalResExist(resName, DownLoadTypeEm.Video))
                    {
                        if (File.Exists(LocalCacheUrl(resName)))
                        {
                            StartCoroutine(Decompress(tempDownLoadDataVo.resName));
                            return;
                        }
                    }
                    else
                    {
                        if (tempDownLoadDataVo.mSuccessCallFun != null)
                        {
                            tempDownLoadDataVo.mSuccessCallFun(resName);
                        }
                        m_DownLoadDataVoDir.Remove(resName);
                        tempDownLoadDataVo = null;
                        EventManager.Instance.DispatchEvent(EventID.DownloadSuccess, resName);
                        return;
                    }
                }
                else
                {
                    // Only the third case reaches this branch (not recorded locally but listed on
                    // the server, so a matching cached package exists), and that package is
                    // unpacked; the other two report success at once.
                    if(!m_LocalResMD5MapDir.ContainsKey(resName) && m_ResMD5MapDir.ContainsKey(resName))
                    {
                        StartCoroutine(Decompress(tempDownLoadDataVo.resName));
                        return;
                    }
                    // Immediate success still drops the entry and dispatches DownloadSuccess, so
                    // listeners see the same sequence as after a real download.
                    if (tempDownLoadDataVo.mSuccessCallFun != null)
                    {
                        tempDownLoadDataVo.mSuccessCallFun(resName);
                    }
                    m_DownLoadDataVoDir.Remove(resName);
                    tempDownLoadDataVo = null;
                    EventManager.Instance.DispatchEvent(EventID.DownloadSuccess, resName);
                    return;
                }
            }
            // Also reached by a video whose .mp4 and cached package are both missing; the page is
            // shown only here, never for merged requests in this overload.
            Thread myDownLoadThread = new Thread(new ThreadStart(tempDownLoadDataVo.m_HttpDownloadFile.StartAsyDownLoad));
            myDownLoadThread.Start();
            if (isShowDownLoad)
            {
                TTUIPage.ShowPage<UIDownLoadPage>(resName);
            }
        }
    }

    /// <summary>
    /// Runs as the HttpDownloadFile completion callback; the body is queued onto the main thread
    /// because it touches the dictionary, files and StartCoroutine.
    /// </summary>
    private void DownLoadSucces(string resName)
    {
        MainThread.RunOnMainThread(() =>
        {
            if (m_DownLoadDataVoDir.ContainsKey(resName))
            {
                DownLoadDataVo m_DownLoadDataVo = m_DownLoadDataVoDir[resName];
                var localFileName = m_DownLoadDataVo.m_HttpDownloadFile.GetDownFileName();
                var tempFilePath = LocalTempCacheUrl(localFileName);
                // The MD5 check runs only when the server map lists the file name, and it ignores
                // case; a mismatch deletes the temp file and goes through the normal failure path.
                string expectedMd5;
                if (m_ResMD5MapDir.TryGetValue(localFileName, out expectedMd5) && !string.Equals(GetMD5WithFilePath(tempFilePath), expectedMd5, StringComparison.OrdinalIgnoreCase))
                {
                    LogManager.LogError("------------------下载文件MD5校验不一致：" + localFileName);
                    File.Delete(tempFilePath);
                    HandleDownLoadFaile(resName);
                    return;
                }
                var localFilePath = LocalCacheUrl(localFileName);
                // File.Move throws if the destination exists, so the old cached package is deleted
                // first.
                if(File.Exists(localFilePath))
                {
                    File.Delete(localFilePath);
                }
                File.Move(tempFilePath, localFilePath);
                LogManager.Log("---------开始解压：" + localFileName);
                // isWrite true makes Decompress record the new package's MD5 in the local map
                // after unpacking.
                StartCoroutine(Decompress(resName,true));
            }
            else
            {
                LogManager.LogError("------------------下载出错,m_DownLoadDataVoDir中不包含：" + resName);
            }

        });
    }

    /// <summary>
    /// Precondition: resName must still be in the dictionary, since the lookup below throws
    /// otherwise; the wait UI opened here is closed only at the end of the coroutine.
    /// </summary>
    public IEnumerator Decompress(string resName, bool isWrite = false)
    {
        NetLinkerWaitMgr.instance.OpenWaitUIUnlimited("DecompressWaitEffectClock");
        DownLoadDataVo mDownLoadDataVo = m_DownLoadDataVoDir[resName];
        string localSaveAssetsPath = string.Empty;
        string localoFilePath = LocalCacheUrl(mDownLoadDataVo.m_HttpDownloadFile.GetDownFileName());
        FileBufferFunc BufferFunc = new FileBufferFunc();
        localSaveAssetsPath = string.Format("{0}/SyncFolder/", Application.persistentDataPath);
        BufferFunc.UnPackage(localoFilePath, localSaveAssetsPath);
        
        // UnPackage works in the background; polling bDoThread once per frame keeps the main
        // thread responsive until it clears.
        while (BufferFunc.bDoThread)
        {
            yield return null;
        }
        LogManager.Log("---------解压完成：" + resName);
        // The success callback and DownloadSuccess fire before SaveFileInfo, so the local map on
        // disk is updated only after listeners have run.
        if (mDownLoadDataVo.mSuccessCallFun != null)
        {
            mDownLoadDataVo.mSuccessCallFun(resName);
        }
        m_DownLoadDataVoDir.Remove(resName);
        EventManager.Instance.DispatchEvent(EventID.DownloadSuccess, resName);
        if (isWrite)
        {
            SaveFileInfo(localoFilePath);
        }
        mDownLoadDataVo = null;
        NetLinkerWaitMgr.instance.EndWaitUI("DecompressWaitEffectClock");
    }

    private void SaveFileInfo(string path)
    {
        // The extension is stripped so the key matches the names used in CheckIsDownLoad, e.g.
        // ".../abc.o" becomes "abc".
        var fileName = Path.GetFileName(path);
        fileName = fileName.Remove(fileName.LastIndexOf("."));
        var md5 = GetMD5WithFilePath(path);
        if (m_LocalResMD5MapDir.ContainsKey(fileName))
        {
            m_LocalResMD5MapDir[fileName] = md5;
        }
        else
        {
            m_LocalResMD5MapDir.Add(fileName, md5);
        }
        // The whole map is serialized and the file rewritten each time, creating the ResMD5MapJson
        // folder on first use.
        string saveJson = JsonMapper.ToJson(m_LocalResMD5MapDir);
        string localMapPath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/LocalResMD5Map.json";
        var mapDir = Path.GetDirectoryName(localMapPath);
        if(!Directory.Exists(mapDir))
        {
            Directory.CreateDirectory(mapDir);
        }
        File.WriteAllText(localMapPath, saveJson, System.Text.Encoding.UTF8);
        LogManager.Log("----------写入成功：" + fileName);
    }

    /// <summary>
    /// Returns the hash as uppercase hex without separators: bytes 0x0A 0xFF become "0A-FF" from
    /// BitConverter and then "0AFF", 32 characters for a full MD5. Opening throws if the file does
    /// not exist.
    /// </summary>
    public static string GetMD5WithFilePath(string filePath)
    {
        var file = filePath;
        using (FileStream fs = new FileStream(file, System.IO.FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] md5Info = md5.ComputeHash(fs);
            fs.Close();
            string outString = System.BitConverter.ToString(md5Info);
            outString = outString.Replace("-", "");
            return outString;
        }
        
    }


    /// <summary>
    /// Failure callback from HttpDownloadFile, queued onto the main thread like DownLoadSucces.
    /// </summary>
    private void DownLoadFaile(ErrorStruct mErrorStruct)
    {
        MainThread.RunOnMainThread(() =>
        {
            HandleDownLoadFaile(mErrorStruct.m_resName);
        });
    }

    /// <summary>
    /// Shows the failure message and dispatches DownloadFaile, then runs the request's failure
    /// callback and drops its entry so a later DownLoad can retry; the entry must still exist, or
    /// the lookup below throws.
    /// </summary>
    private void HandleDownLoadFaile(string resName)
    {
        SystemMessage.Instance.Set_SureButtonName("确定");
        SystemMessage.Instance.SetMessage("提示", "资源下载失败！",string.Empty);
        EventManager.Instance.DispatchEvent(EventID.DownloadFaile);
        DownLoadDataVo tempDownLoadDataVo = m_DownLoadDataVoDir[resName];
        if (tempDownLoadDataVo.mFaileCallFun != null)
        {
            tempDownLoadDataVo.mFaileCallFun(resName);
        }
        m_DownLoadDataVoDir.Remove(resName);
        tempDownLoadDataVo = null;
        UIDownLoadPage tempUIDownLoadPage = TTUIPage.GetPage<UIDownLoadPage>();
        if (tempUIDownLoadPage != null)
        {
            tempUIDownLoadPage.Hide();
        }
    }

    private void OnDestroy()
    {
        StopAllDownLoad();
    }

    /// <summary>
    /// Each pending HttpDownloadFile is closed, then the dictionary is replaced rather than
    /// cleared, so a late success callback finds no entry and only logs an error.
    /// </summary>
    public void StopAllDownLoad()
    {
        foreach (KeyValuePair<string, DownLoadDataVo> item in m_DownLoadDataVoDir)
        {
            item.Value.m_HttpDownloadFile.Close();
        }
        m_DownLoadDataVoDir = new Dictionary<string, DownLoadDataVo>();
        EventManager.Instance.RemoveEventListener(EventID.DownloadSuccess);
    }

    /// <summary>
    /// Every URL builder shares the static ObjectManager.strb, resetting its length first; each
    /// returns its own string, so the builder is free again when the call ends. Example: "abc"
    /// gives "&lt;persistentDataPath&gt;/abc.o".
    /// </summary>
    public string LocalCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(Application.persistentDataPath);
        ObjectManager.strb.Append("/");
        ObjectManager.strb.Append(resName);
        ObjectManager.strb.Append(".o");
        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// Temp downloads sit in a folder named after the bundle version, e.g.
    /// "&lt;persistentDataPath&gt;/TempResV&lt;version&gt;/abc.o", apart from the cache path that
    /// DownLoadSucces moves them into.
    /// </summary>
    public string LocalTempCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(Application.persistentDataPath);
        ObjectManager.strb.Append("/TempResV");
        ObjectManager.strb.Append(CurrentBundleVersion.version);
        ObjectManager.strb.Append("/");
        ObjectManager.strb.Append(resName);
        ObjectManager.strb.Append(".o");
        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// The remote URL is the bundle download root plus a per-type folder and "&lt;resName&gt;.o".
    /// </summary>
    public string DownVideoCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(string.Format("{0}/chinamovie/{1}.o", CurrentBundleVersion.download, resName));
        return ObjectManager.strb.ToString();
    }

    public string DownPictureCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(string.Format("{0}/chinaphoto/{1}.o", CurrentBundleVersion.download, resName));
        return ObjectManager.strb.ToString();
    }

    public string DownVoiceCacheUrl(string resName)
    {
        ObjectManager.strb.Length = 0;
        ObjectManager.strb.Append(string.Format("{0}/voice_v1.1.7.0/{1}.o", CurrentBundleVersion.download, resName));
        return ObjectManager.strb.ToString();
    }

    /// <summary>
    /// Reports whether the unpacked file exists under SyncFolder: "intro" always counts as present
    /// for video, and voice always returns false because no path is checked.
    /// </summary>
    public bool CheckLocalResExist(string resName, DownLoadTypeEm mDownLoadTypeEm)
    {
        string localPath = string.Empty;
        bool hasFile = false;
        switch (mDownLoadTypeEm)
        {
            case DownLoadTypeEm.Video:
                if(resName == "intro")
                {
                    return true;
                }
                localPath = string.Format("{0}/SyncFolder/Memory/Resource/Movie/{1}.mp4", Application.persistentDataPath, resName);
                hasFile = File.Exists(localPath);
                break;
            case DownLoadTypeEm.Voice:
                
                break;
            case DownLoadTypeEm.Picture:
                localPath = string.Format("{0}/SyncFolder/Memory/Resource/XieZhen/{1}.jpg", Application.persistentDataPath, resName);
                hasFile = File.Exists(localPath);
                break;
            default:
                break;
        }
        return hasFile;
    }

    /// <summary>
    /// True only when the server map lists resName and the file's hash matches it exactly, case
    /// included; reading a missing file throws.
    /// </summary>
    public bool CheckResIsNew(string resName,string localFilePath)
    {
        string resMd5String;
        string localMd5String = GetMD5WithFilePath(localFilePath);
        if (m_ResMD5MapDir.TryGetValue(resName, out resMd5String))
        {
            if(localMd5String.Equals(resMd5String))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Decides whether a fresh download is needed: false means use what is cached (or nothing is
    /// known about the name), true means download; a stale cached package is deleted on the way.
    /// </summary>
    private bool CheckIsDownLoad(string resName)
    {
        string resMd5String;
        if (!m_ResMD5MapDir.TryGetValue(resName, out resMd5String))
        {
            LogManager.Log("-------------版本资源映射文件中不存在此资源:" + resName);
            return false;
        }
        string localResMd5String;
        if (m_LocalResMD5MapDir.TryGetValue(resName, out localResMd5String))
        {
            // This comparison is case-sensitive, so a server value must match the stored value
            // exactly.
            if (localResMd5String.Equals(resMd5String))
            {
                var filePath = LocalCacheUrl(resName);
                LogManager.Log("-------准备删除文件："+filePath);
                if (File.Exists(LocalCacheUrl(resName)))
                {
                    return false;
                }
                return true;
            }
            else
            {
                LogManager.Log("----------本地资源文件与版本资源文件MD5不一致,开始下载------resMD5：" + resMd5String + "---------localResMD5:" + localResMd5String + "-----resName:" + resName);
                var filePath = LocalCacheUrl(resName);
                LogManager.Log("-------准备删除文件："+filePath);
                if (File.Exists(LocalCacheUrl(resName)))
                {
                    File.Delete(filePath);
                    LogManager.Log("------删除文件成功：" + filePath);
                }
                else
                {
                    LogManager.Log("------删除文件失败,本地不存在此文件：" + filePath);
                }
                return true;
            }
        }
        else
        {
            // With no local record, a cached package counts only if its computed uppercase hash
            // equals the server value exactly; otherwise execution falls through to download.
            var localPath = LocalCacheUrl(resName);
            if(File.Exists(localPath))
            {
                var localFileMD5 = GetMD5WithFilePath(localPath);
                if(resMd5String.Equals(localFileMD5))
                {
                    return false;
                }
            }
        }
        LogManager.Log("----------本地资源文件不包含此文件MD5,开始下载------：" + resName);
        
        return true;
    }

    /// <summary>
    /// 读取服务器下载的资源MD5文件
    /// </summary>
    public void Init(DELE_VOID mCallFun = null)
    {
        // Missing files are logged and skipped; a missing first map leaves m_ResMD5MapDir as it
        // was before.
        string resMD5JsonPath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/EncryptionVideoMD5Map.json";
        if (File.Exists(resMD5JsonPath))
        {
            string readJson = File.ReadAllText(resMD5JsonPath);
            // The first map replaces the whole dictionary, and the later ones merge into it.
            m_ResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(readJson);
        }
        else
        {
           LogManager.LogError("-------加密视频映射文件本地不存在--------");
        }
        resMD5JsonPath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/NoEncryptionVideoMD5Map.json";
        if (File.Exists(resMD5JsonPath))
        {
            string readJson = File.ReadAllText(resMD5JsonPath);
            Dictionary<string, string> tempReadMap = JsonMapper.ToObject<Dictionary<string, string>>(readJson);
            foreach (KeyValuePair<string,string> item in tempReadMap)
            {
                // On duplicate names the first map loaded wins; later values are only logged.
                if(!m_ResMD5MapDir.ContainsKey(item.Key))
                {
                    m_ResMD5MapDir.Add(item.Key, item.Value);
                }
                else
                {
                    LogManager.Log("---NoEncryptionVideoMD5Map----资源映射出现重名文件：" + item.Key);
                }
            }
        }
        else
        {
            LogManager.LogError("-------不加密视频映射文件本地不存在--------");
        }

        resMD5JsonPath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/EncryptionXIEZHENMD5Map.json";
        if (File.Exists(resMD5JsonPath))
        {
            string readJson = File.ReadAllText(resMD5JsonPath);
            Dictionary<string, string> tempReadMap = JsonMapper.ToObject<Dictionary<string, string>>(readJson);
            foreach (KeyValuePair<string, string> item in tempReadMap)
            {
                if (!m_ResMD5MapDir.ContainsKey(item.Key))
                {
                    m_ResMD5MapDir.Add(item.Key, item.Value);
                }
                else
                {
                    LogManager.Log("---EncryptionXIEZHENMD5Map----资源映射出现重名文件：" + item.Key);
                }
            }
        }
        else
        {
            LogManager.LogError("-------加密写真映射文件本地不存在--------");
        }

        resMD5JsonPath = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/NoEncryptionVoiceMD5Map.json";
        if (File.Exists(resMD5JsonPath))
        {
            string readJson = File.ReadAllText(resMD5JsonPath);
            Dictionary<string, string> tempReadMap = JsonMapper.ToObject<Dictionary<string, string>>(readJson);
            foreach (KeyValuePair<string, string> item in tempReadMap)
            {
                if (!m_ResMD5MapDir.ContainsKey(item.Key))
                {
                    m_ResMD5MapDir.Add(item.Key, item.Value);
                }
                else
                {
                    LogManager.Log("---NoEncryptionVoiceMD5Map----资源映射出现重名文件：" + item.Key);
                }
            }
        }
        else
        {
            LogManager.LogError("-------不加密声音映射文件本地不存在--------");
        }
        string localResMD5Path = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/LocalResMD5Map.json";
        if (File.Exists(localResMD5Path))
        {
            // A corrupt local map is ignored and the previous in-memory map is kept, so packages
            // may be treated as unrecorded and re-checked against the cache.
            try
            {
                string readJson = File.ReadAllText(localResMD5Path);
                m_LocalResMD5MapDir = JsonMapper.ToObject<Dictionary<string, string>>(readJson);
            }
            catch
            {

            }
        }
        // The callback runs whether or not any map file was found.
        if(mCallFun != null)
        {
            mCallFun();
        }
        LogManager.Log("----------------资源映射文件加载成功----------------");
    }
}
