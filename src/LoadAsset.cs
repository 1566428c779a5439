/*
 * Downloads files over HTTP inside Unity coroutines, writing chunks to disk with optional resume
 * and publishing progress in a static dictionary keyed by download name that UI code polls.
 * DownLoadFile first asks for the full length and finishes at once if the local file already
 * matches it. Otherwise it re-requests from the local length and streams fixed-size chunks, one
 * per frame. DownLoadPackage wraps it to fetch a package into persistent data and unpack it into
 * SyncFolder. Stop and the private stop code handle cancellation, and a new download under the
 * same name stops the old one first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System;
using Utility;


/// <summary>
/// 资源下载的信息
/// </summary>
public class LoadAssetInfo
{
    /// <summary>
    /// Download that owns this entry; it is cleared before the entry is removed.
    /// </summary>
    public LoadAsset asset;
    /// <summary>
    /// Fraction done from 0 to 1, rounded to two decimals while streaming.
    /// </summary>
    public float progress;
}

public class LoadAsset
{
    /// <summary>
    /// Shared by every download and read by progress UI. An entry exists only while its download
    /// runs and is removed on success, failure or stop.
    /// </summary>
    public static Dictionary<string, LoadAssetInfo> Dic_Progress = new Dictionary<string, LoadAssetInfo>();
    //----------------------强制更新-------------
    //强制更新下载路径
    public string m_LoadName;

    //0下载中 1请求停止 2完成 3已停止
    private byte stop;

    /// <summary>
    /// Becomes false after a failed request; DownLoadPackage checks it to decide whether to unpack.
    /// </summary>
    public bool bCanLoad = true;

    public LoadAsset(string name)
    {
        m_LoadName = name;
    }

    //强制更新下载资源0.0.11版
    public IEnumerator DownLoadFile(string url, string savepath, bool bcontinue = false, int maxread_byte = 102400)
    {
        // Waits until the earlier download with the same name acknowledges the stop before its
        // entry is replaced.
        if (Dic_Progress.ContainsKey(m_LoadName) && Dic_Progress[m_LoadName].asset != null)
        {
            LogManager.Log("-----先关闭下载：" + m_LoadName);
            yield return Dic_Progress[m_LoadName].asset.Stop();
        }
        LogManager.Log("-----开始下载：" + m_LoadName);

        LoadAssetInfo Info = new LoadAssetInfo();
        Info.asset = this;
        Info.progress = 0;
        if (Dic_Progress.ContainsKey(m_LoadName))
            Dic_Progress[m_LoadName] = Info;
        else
            Dic_Progress.Add(m_LoadName, Info);

        ServicePointManager.DefaultConnectionLimit = 200; //多线程限制
        Dic_Progress[m_LoadName].progress = 0;

        FileInfo _fileinfo = new FileInfo(savepath);
        DirectoryInfo _dirinfo = _fileinfo.Directory;
        if (!_dirinfo.Exists)
            _dirinfo.Create();
        long lStartPos = 0;
        FileStream fs;
        // Resume keeps the existing bytes and appends to them; without resume the file is
        // truncated.
        if (bcontinue && File.Exists(savepath))
        {
            fs = File.OpenWrite(savepath);
            lStartPos = fs.Length;
            // The stream starts at 0, so seeking by Length from Current moves to the end.
            fs.Seek(lStartPos, SeekOrigin.Current);
        }
        else
        {
            fs = new FileStream(savepath, FileMode.Create, FileAccess.Write);
        }

        //创建WebRequest实例
        HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(url);
        Request.KeepAlive = false;
        //超时时间
        Request.Timeout = 10 * 1000;
        WebResponse Response = null;
        bCanLoad = false;
        try
        {
            Response = Request.GetResponse();
            bCanLoad = true;
        }
        catch (Exception ex)
        {
            LogManager.LogError("-----下载出错：" + ex + "-------:" + m_LoadName);
            bCanLoad = false;
            fs.Close();
            LogManager.Log("------移除下载资源：" + m_LoadName);
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
        // This first response is used only to learn the full length.
        long FileLength = Response.ContentLength;

        // A local length equal to the full length means nothing is left; with resume off this
        // holds only for empty content.
        if (FileLength == lStartPos)
        {
            bCanLoad = true;
            Dic_Progress[m_LoadName].progress = 1;
            // Progress stays at 1 for one frame so pollers can see completion before the entry is
            // removed.
            yield return null;
            Response.Close();
            Request.Abort();
            fs.Close();
            Dic_Progress[m_LoadName].asset = null;
            LogManager.Log("------移除下载资源：" + m_LoadName);
            Dic_Progress.Remove(m_LoadName);
            stop = 2;
            yield break;
        }
        Response.Close();
        Request.Abort();
        //创建WebRequest实例
        Request = (HttpWebRequest)WebRequest.Create(url);
        Request.KeepAlive = false;
        //超时时间
        Request.Timeout = 10 * 1000;
        // Requests only the bytes after the local file, so this response's ContentLength is the
        // remaining size.
        if (lStartPos > 0)
        {
            Request.AddRange((int)lStartPos);
        }

        Response = null;
        try
        {
            Response = Request.GetResponse();
            bCanLoad = true;
        }
        catch (Exception ex)
        {
            LogManager.LogError("-----下载出错：" + ex + "-------:" + m_LoadName);
            bCanLoad = false;
            fs.Close();
            LogManager.Log("------移除下载资源：" + m_LoadName);
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
        if (!bCanLoad)
        {
            fs.Close();
            LogManager.Log("------移除下载资源：" + m_LoadName);
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
        long countLength = Response.ContentLength;
        Stream rs = Response.GetResponseStream();
        if (!rs.CanRead)
        {
            bCanLoad = false;
            fs.Close();
            LogManager.Log("------移除下载资源：" + m_LoadName);
            Dic_Progress.Remove(m_LoadName);
            yield break;
        }
        // One reusable chunk buffer of maxread_byte bytes, 102400 by default.
        byte[] nbytes = new byte[maxread_byte];
        int nReadSize = 0;
        nReadSize = ReadOrStop(rs, nbytes, maxread_byte);

        //流元素大于0则写入，并开始总的读取下载存储大小
        while (nReadSize > 0 && stop == 0)
        {
            fs.Write(nbytes, 0, nReadSize);
            nReadSize = ReadOrStop(rs, nbytes, maxread_byte);

            //进度条
            Dic_Progress[m_LoadName].progress = (float)Math.Round((double)fs.Length / (double)(countLength + lStartPos), 2);
            yield return null;
        }

        Response.Close();
        rs.Close();
        fs.Close();
        Request.Abort();
        // An unfinished download is treated as stopped.
        if (Dic_Progress[m_LoadName].progress != 1)
        {
            stop = 1;
        }
        Dic_Progress[m_LoadName].asset = null;
        LogManager.Log("------移除下载资源：" + m_LoadName);
        Dic_Progress.Remove(m_LoadName);
        // Stop waits while the code is 1, so changing it to 3 releases Stop; a finished download
        // ends at 2.
        if (stop == 1)
        {
            stop = 3;
        }
        else
        {
            stop = 2;
        }
    }

    //读取出错(断网,超时)时按读完处理, 未下完的由进度判为停止
    int ReadOrStop(Stream rs, byte[] nbytes, int maxread_byte)
    {
        try
        {
            return rs.Read(nbytes, 0, maxread_byte);
        }
        catch (Exception ex)
        {
            LogManager.LogError("-----下载出错：" + ex + "-------:" + m_LoadName);
            return 0;
        }
    }

    /// <summary>
    /// 下载资源包，下载后自动解压缩包到SyncFolder
    /// </summary>
    public IEnumerator DownLoadPackage(string url, string filename, int readsize = 0)
    {
        // Resume is always on here, so a partial .o file from an earlier try is continued;
        // readsize 0 means 102400-byte chunks.
        string LoadPath = Application.persistentDataPath + "/" + filename + ".o";
        LogManager.Log("-----开始下载：" + LoadPath);

        //如果有断点续传，拼接源压缩包
        if (readsize != 0)
        {
            yield return ManagerScript.Instance.StartCoroutine(DownLoadFile(url, LoadPath, true, readsize));
        }
        else
        {
            yield return ManagerScript.Instance.StartCoroutine(DownLoadFile(url, LoadPath, true, 102400));
        }

        // A failed request or an unfinished stream sets AlowType to 2 and skips unpacking.
        if (!bCanLoad || stop == 3)
        {
            ServerRes.Instance.AlowType = 2;
            LogManager.Log("-----下载失败：" + LoadPath);
            yield break;
        }

        //拆出压缩包
        ProtocolBuffer.HotUpdate.FileBufferFunc BufferFunc = new ProtocolBuffer.HotUpdate.FileBufferFunc();
        string AssetsPath = string.Empty;
        AssetsPath = string.Format("{0}/SyncFolder/", Application.persistentDataPath);

        BufferFunc.UnPackage(LoadPath, AssetsPath);

        // Unpacking runs on another thread, and bDoThread is polled each frame until it clears.
        while (BufferFunc.bDoThread)
        {
            yield return null;
        }
        ServerRes.Instance.AlowType = 0;
        System.GC.Collect();
        LogManager.Log("-----下载成功：" + LoadPath);
    }

    /// <summary>
    /// Requests cancellation, then waits until DownLoadFile sees the request between chunks and
    /// moves the code past 1.
    /// </summary>
    public IEnumerator Stop()
    {
        stop = 1;
        while (stop == 1)
            yield return null;
    }
}
