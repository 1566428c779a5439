/*
 * Sends HTTP GET and POST requests through Unity WWW coroutines started on MonoBehaviourForSCO,
 * shows a wait UI while they run, and passes the response text or error string to the caller's
 * callbacks. When a retry count is given, the request is recorded under its URL and registered
 * with ClockTools under that same URL. OnHttpRequestTimeOut then stops the running coroutine and
 * starts a fresh one until the retries run out, and finally reports failure. A finished request
 * removes both its timer and its record, so the URL string is the key that ties the coroutine, the
 * timer and the callbacks together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using System.Collections;

#region
public class HttpManager
{

    /// <summary>
    /// Holds what OnHttpRequestTimeOut needs to restart a request: the callbacks, the form (null
    /// means a GET), the sign flag and the coroutine currently running.
    /// </summary>
    private class URLData
    {
        public string url;
        /// <summary>
        /// Remaining attempts: each timeout decrements it, and a timeout that finds it at 1 gives
        /// up.
        /// </summary>
        public int lastReTryCount;
        public WWWForm param;
        public DELE_VOID_STRING succeedFunc;
        public DELE_VOID_STRING errorFunc;
        public Coroutine mCoroutine;
        public bool isSign;
        public URLData(string url, int count)
        {
            this.url = url;
            this.lastReTryCount = count;

            succeedFunc = null;
            errorFunc = null;
            param = null;
        }
    }



    private static HttpManager instance = null;
    /// <summary>
    /// Keyed by URL, so only one retried request per URL is tracked. A second call for a URL that
    /// is already tracked still runs, but gets no retry record of its own.
    /// </summary>
    private Dictionary<string, URLData> m_dicURL;
    private HttpManager()
    {
        m_dicURL = new Dictionary<string, URLData>();
    }

    /// <summary>
    /// Creates the single instance on first use; the private constructor makes this the only way to
    /// get one.
    /// </summary>
    public static HttpManager GetInstance()
    {
        if (instance == null)
        {
            instance = new HttpManager();
        }
        return instance;
    }

	public void Http_Get_Bytes(string url, bool isSign = true, DELE_VOID_STRING succeedFunc=null, DELE_VOID_STRING errorFunc=null,int RetryCount=0,bool isEffect=true)
    {
		if (isEffect)
		{
            // The wait time grows with the number of attempts, at 5 seconds each: RetryCount 2
            // gives 5 * (2 + 1) = 15 seconds.
            NetLinkerWaitMgr.instance.OpenWaitUI(5f * (RetryCount + 1), null);
		}

        Coroutine coroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Get_Bytes(url, isSign, succeedFunc, errorFunc));
        // Retry tracking happens only for a positive RetryCount and an untracked URL. Otherwise
        // the request runs once, with no timeout handling here.
        if (RetryCount > 0 && !m_dicURL.ContainsKey(url))
        {
            URLData nData = new URLData(url, RetryCount);
            nData.succeedFunc = succeedFunc;
            nData.errorFunc = errorFunc;
            nData.mCoroutine = coroutine;
            nData.isSign = isSign;
            m_dicURL.Add(url, nData);


            // The URL serves both as the timer key and as the object handed to
            // OnHttpRequestTimeOut, which casts it back to string.
            ClockTools.Add(url, OnHttpRequestTimeOut, 5f, -1f, 0f, RetryCount, url);
        }
    }
    public void Http_Post_Bytes(string url, WWWForm param, bool isSign = true, DELE_VOID_STRING succeedFunc = null, DELE_VOID_STRING errorFunc = null,int RetryCount=0, bool isEffect = true)
    {
        if (isEffect)
        {
            NetLinkerWaitMgr.instance.OpenWaitUI(5f * (RetryCount + 1), null);
        }

        Coroutine coroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Do_Bytes(url, isSign, param, succeedFunc, errorFunc));
        if (RetryCount > 0 && !m_dicURL.ContainsKey(url))
        {
            URLData nData = new URLData(url, RetryCount);
            nData.succeedFunc = succeedFunc;
            nData.errorFunc = errorFunc;
            nData.mCoroutine = coroutine;
            // Storing the form lets the timeout handler tell a POST from a GET when it restarts
            // the request.
            nData.param = param;
            nData.isSign = isSign;
            m_dicURL.Add(url, nData);

            ClockTools.Add(url, OnHttpRequestTimeOut, 5f, -1f, 0f, RetryCount, url);
        }
    }
    IEnumerator Get_Bytes(string url, bool isSign, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc)
    {
        string signUrl = url;
        if (isSign == true)
        {
            // The sign parameters go only into the requested URL. The unsigned url stays the
            // dictionary key and is what gets logged.
            signUrl = url + "?uid=" + GameMain.m_uid + "&encrypt=" + GameMain.m_encrypt + "&sign=" + Util.CreatGameSign() + "";
        }

        
        LogManager.LogWarning("http start:" + url + "--time:" + ServerTime.GetDateTimeNow().ToString("yyyyMMddHHmmss"));
        

        WWW www = new WWW(signUrl);
        yield return www;

        if (www.error != null)
        {
            LogManager.LogError("---------Get_Bytes-----------DoGetError:" + www.error + "---url:" + url);
            if (errorFunc != null)
            {
                errorFunc(www.error);
            }
        }
        else
        {

            
            LogManager.Log("----------Get_Bytes----------Get:" + www.text + "---url:" + url);
            if (succeedFunc != null)
            {
                succeedFunc(www.text);
            }
        }
        // Runs after both success and error, so the wait UI closes either way.
        NetLinkerWaitMgr.instance.EndWaitUI("acquiescent");


        // Drops the timer and the record so no retry fires after a completed request; URLs that
        // were never tracked skip this step.
        if (m_dicURL.ContainsKey(url))
        {
            ClockTools.Remove(url);
            m_dicURL.Remove(url);
        }
    }
    IEnumerator Do_Bytes(string url, bool isSign, WWWForm param, DELE_VOID_STRING successCallBack, DELE_VOID_STRING errorCallBack)
    {
        string signUrl = url;
        if (isSign == true)
        {
            signUrl = url + "?uid=" + GameMain.m_uid + "&encrypt=" + GameMain.m_encrypt + "&sign=" + Util.CreatGameSign() + "";
        }

        LogManager.LogWarning("http post start:" + url + "--time:" + ServerTime.GetDateTimeNow().ToString("yyyyMMddHHmmss"));

        WWW post;
        if (param == null)
        {
            post = new WWW(signUrl);
        }
        else
        {
            post = new WWW(signUrl, param);
        }
        yield return post;
        if (post.error != null)
        {
            LogManager.LogError("---------Do_Bytes-----------DoPostError:" + post.error + "---url:" + url);
            if (errorCallBack != null)
            {
                errorCallBack(post.error);
            }
        }
        else
        {
        
            LogManager.Log("----------Do_Bytes----------DoPost:" + post.text + "---url:" + url);
            if (successCallBack != null)
            {
                successCallBack(post.text);
            }
        }
        NetLinkerWaitMgr.instance.EndWaitUI("acquiescent");

        if (m_dicURL.ContainsKey(url))
        {
            ClockTools.Remove(url);
            m_dicURL.Remove(url);
        }
    }

    /// <summary>
    /// Receives the URL as an object; a null value is logged and ignored.
    /// </summary>
    void OnHttpRequestTimeOut(object ob)
    {
        if (ob == null)
        {
            Debug.LogError("OnHttpRequestTimeOut: ob is null");

            return;
        }

        string url = (string)ob;
        if (m_dicURL.ContainsKey(url))
        {
            URLData nData = m_dicURL[url];
            // Stopping the in-flight coroutine means its callbacks never run, so an abandoned
            // attempt cannot report after a restart.
            if (nData.mCoroutine != null)
            {
                MonoBehaviourForSCO.GetInstance().StopCoroutine(nData.mCoroutine);
                nData.mCoroutine = null;
            }
            // With RetryCount 3, timeouts move the count 3→2 and 2→1, each starting a new attempt;
            // the third timeout finds 1 and gives up, for three attempts in all.
            if (nData.lastReTryCount > 1)
            {
                nData.lastReTryCount--;

                if (nData.param == null)
                {
                    nData.mCoroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Get_Bytes(url, nData.isSign, nData.succeedFunc, nData.errorFunc));
                }
                else
                {
                    nData.mCoroutine = MonoBehaviourForSCO.GetInstance().StartCoroutine(Do_Bytes(url, nData.isSign, nData.param, nData.succeedFunc, nData.errorFunc));
                }
            }
            else
            {
                // Removing the record lets later calls for this URL register retries again.
                if (m_dicURL.ContainsKey(nData.url))
                {
                    m_dicURL.Remove(nData.url);
                }
  
                NetLinkerWaitMgr.instance.EndWaitUI("acquiescent");
                if (nData.errorFunc != null)
                {
                    // A null argument marks a timeout, unlike the WWW error string passed on a
                    // failed response.
                    nData.errorFunc(null);
                }
            }
        }
    }



    /// <summary>
    /// Joins the entries as key=value pairs separated by "&amp;", with values URL-escaped, in
    /// dictionary enumeration order. For example, {a:"1", b:"2"} gives "a=1&amp;b=2".
    /// </summary>
    string URLEcoder(Dictionary<string, string> _params)
    {
        ArrayList keys = new ArrayList(_params.Keys);
        string sendString = string.Empty;
        try
        {
            for (int i = 0; i < keys.Count; i++)
            {
                string key = keys[i] as string;
                string value = _params[key];
                if (i == keys.Count - 1)
                {
                    sendString = sendString + key + "=" + WWW.EscapeURL(value);
                }
                else
                {
                    // Null values become empty strings only in this branch; the last pair's value
                    // is escaped as it is.
                    value = value == null ? string.Empty : value;
                    sendString = sendString + key + "=" + WWW.EscapeURL(value) + "&";
                }
            }
        }
        catch (Exception e)
        {
            // An exception is only logged, and the string built up to that point is returned.
            Debug.LogError(e.Message);
        }
        return sendString;
    }
}
#endregion
