/*
 * Runs two update steps as coroutines on a host MonoBehaviour. Init downloads a full asset package
 * once per app version, unpacks it on a worker thread into persistent storage, and records the
 * version in PlayerPrefs. CheckVersion compares the stored version.md5 with the server's copy.
 * When they differ, it downloads the server's file list, diffs it against the local list by path
 * and MD5, and posts the numbers of new or changed files to the pack server, whose reply
 * DownLoadInfo parses.
 */
using UnityEngine;
using System.Collections;
using ProtocolBuffer.HotUpdate;
using System;
using LitJson;
using System.Collections.Generic;

public class HotUpdate : IDisposable {

    public static string Channle = "ch_normal";
    
    public static string VersionUrl = "http://192.168.1.251:420/" + Channle + "/";
    public static string VersionPack = "http://192.168.1.251:8081/";
    /// <summary>
    /// The host that starts nested coroutines, because this class is not a MonoBehaviour.
    /// </summary>
    private MonoBehaviour MonoObj;

    public HotUpdate(MonoBehaviour obj)
    {
        MonoObj = obj;
    }

    public IEnumerator Init(Loading LoadObj)
    {
        // The stored value is the app version whose package was last unpacked; a match means this
        // version is already done.
        string HotUpdateValue = PlayerPrefs.GetString("HotUpdate");
        if (HotUpdateValue == Application.version)
        {
            //已完成热更新量
            yield break;
        }

        LoadObj.gameObject.SetActive(true);
        // The download URL is built from CurrentBundleVersion.download and the manager's area.
        string downlaod = string.Format("{0}/myasset/android/{1}/asset.o", CurrentBundleVersion.download, ManagerScript.Instance.area);
        ManagerScript.Instance.www_donw = new WWW(downlaod);
        yield return ManagerScript.Instance.www_donw;
        // On a download error the loader is hidden and no version is recorded, so the next Init
        // tries the download again.
        if (ManagerScript.Instance.www_donw.error != null)
        {
            //请检查网络情况
            ManagerScript.Instance.www_donw.Dispose();
            LoadObj.gameObject.SetActive(false);
            yield break;
        }
        LoadObj.gameObject.SetActive(true);
        
        FileBufferFunc BufferFunc = new FileBufferFunc();
        BufferFunc.UnPackage(ManagerScript.Instance.www_donw.bytes, Application.persistentDataPath);
        // UnPackage returns at once and unpacks on another thread; this loop yields one frame at a
        // time until bDoThread turns false.
        while (BufferFunc.bDoThread) 
        {
            yield return null;
        }

        ManagerScript.Instance.www_donw.Dispose();
        // The version is recorded only after unpacking finishes, so an interrupted run repeats the
        // download.
        PlayerPrefs.SetString("HotUpdate", Application.version);
    }

    public IEnumerator CheckVersion(Loading LoadObj)
    {
        WWW game_version = new WWW("file://" + Application.persistentDataPath +
            "/version.md5");
        yield return game_version;
        // Without a local version.md5 there is nothing to compare, so the check stops.
        if (game_version.error != null)
        {
            //首次安装
            game_version.Dispose();
            yield break;
        }

        WWW now_version = new WWW(VersionUrl + "assets/version.md5");
        yield return now_version;
        if (now_version.error != null)
        {
            game_version.Dispose();
            now_version.Dispose();
            yield break;
        }

        // The two md5 files are compared as plain text; any difference triggers a file-by-file
        // diff.
        if (game_version.text != now_version.text)
        {
            //需要下载版本文件进行比对
            LoadAsset m_LoadAsset = new LoadAsset("version");
            // The server list is saved as version_now so it can be compared with the local list
            // stored as version.
            yield return MonoObj.StartCoroutine(m_LoadAsset.DownLoadFile(VersionUrl + "assets/version", Application.persistentDataPath + "/version_now", false, 102400));
            //解压文件
            FileVersionFunc VersionFunc = new FileVersionFunc();
            FileVersionList version_list_now = VersionFunc.UnPackage(Application.persistentDataPath + "/version_now");
            FileVersionList version_list = VersionFunc.UnPackage(Application.persistentDataPath + "/version");
            //转成字典
            Dictionary<string, string> version_dic = new Dictionary<string, string>();
            for (int i = 0; i < version_list.AllFile.Count; i++)
            {
                // Add throws if the local list holds the same path twice.
                version_dic.Add(version_list.AllFile[i].path, version_list.AllFile[i].md5);
            }
            // A server file is selected when its path is missing locally or its MD5 differs. For
            // local {a: x, b: y} and server {a: x, b: z, c: w} with nums 1, 2 and 3, PathNum
            // becomes 2, 3 and data becomes "2,3".
            List<int> PathNum = new List<int>();
            for (int i = 0; i < version_list_now.AllFile.Count; i++)
            {
                if (version_dic.ContainsKey(version_list_now.AllFile[i].path))
                {
                    if (version_dic[version_list_now.AllFile[i].path] != version_list_now.AllFile[i].md5)
                    {
                        PathNum.Add(version_list_now.AllFile[i].num);
                    }
                }
                else
                {
                    PathNum.Add(version_list_now.AllFile[i].num);
                }
            }
            string data = string.Empty;
            for (int i = 0; i < PathNum.Count; i++)
            {
                data += PathNum[i];
                if (i < PathNum.Count - 1)
                {
                    data += ",";
                }
            }
            // RequestHttp.data is shared static state, so it is cleared before the two form fields
            // are added.
            RequestHttp.data.Clear();
            RequestHttp.data.Add("ch", "ch_normal");
            RequestHttp.data.Add("data",data);
            // DownLoadInfo receives the response text.
            yield return MonoObj.StartCoroutine(RequestHttp.Post(VersionPack, new RequestHttpCallBack(DownLoadInfo)));
            LoadObj.gameObject.SetActive(true);
        }
        game_version.Dispose();
        now_version.Dispose();
    }

    /// <summary>
    /// Expects a JSON object with the string fields url and name.
    /// </summary>
    private void DownLoadInfo(string Info)
    {
        JsonData Json_t  = JsonMapper.ToObject(Info);
        string pack_url = (string)Json_t["url"];
        string pack_name = (string)Json_t["name"];
    }

    public void Dispose()
    {
        
    }
}
