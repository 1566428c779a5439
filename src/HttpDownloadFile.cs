/*
 * Downloads one URL into a temp file and reports the result through one of two callbacks.
 * StartAsyDownLoad does all the work on the calling thread. Close, called from elsewhere, stops
 * the copy between chunks. An exception always calls the failure callback; otherwise success is
 * reported only if Close was not called.
 */
using System;
using System.IO;
using System.Net;

/// <summary>
/// 在下载线程里把url下载到临时文件, 完成或失败时回调
/// </summary>
public class HttpDownloadFile
{
    private string m_Url;
    private string m_TempPath;
    private string m_ResName;
    private DELE_Download_VOID_STRING m_SuccessCallFun;
    private DELE_Download_VOID_ErrorStruct m_FaileCallFun;
    private bool bIsClose;

    public HttpDownloadFile(string url, string tempPath, string resName, DELE_Download_VOID_STRING successCallFun, DELE_Download_VOID_ErrorStruct faileCallFun)
    {
        m_Url = url;
        m_TempPath = tempPath;
        m_ResName = resName;
        m_SuccessCallFun = successCallFun;
        m_FaileCallFun = faileCallFun;
    }

    public void StartAsyDownLoad()
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_TempPath));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_Url);
            // Ten-second timeout; a timeout or HTTP error throws and goes to the failure callback.
            request.Timeout = 10 * 1000;
            using (WebResponse response = request.GetResponse())
            using (Stream rs = response.GetResponseStream())
            using (FileStream fs = new FileStream(m_TempPath, FileMode.Create))
            {
                byte[] buffer = new byte[102400];
                int size;
                // Copies in 100 KB chunks and checks bIsClose before each read.
                while (!bIsClose && (size = rs.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fs.Write(buffer, 0, size);
                }
            }
        }
        catch (Exception ex)
        {
            LogManager.LogError("-----下载出错：" + ex.Message + "-------:" + m_ResName);
            ErrorStruct mErrorStruct = new ErrorStruct();
            mErrorStruct.m_resName = m_ResName;
            m_FaileCallFun(mErrorStruct);
            return;
        }
        // Reached after the streams are disposed, so the file is fully written when success is
        // reported.
        if (!bIsClose)
        {
            m_SuccessCallFun(m_ResName);
        }
    }

    public void Close()
    {
        bIsClose = true;
    }

    //临时文件名(不带.o), 即资源映射里的名字
    public string GetDownFileName()
    {
        // For example, a temp path ending in abc.o gives abc.
        return Path.GetFileNameWithoutExtension(m_TempPath);
    }
}
