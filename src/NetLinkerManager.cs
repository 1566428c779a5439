/*
 * Static front for HTTP requests, all sent through HttpManager.GetInstance(). A JsonData callback
 * is wrapped by ToJson, which parses the returned text with JsonMapper before calling it, while
 * string callbacks get the text as is.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// http请求的入口, 经HttpManager发出; JsonData回调的先解析返回的文本
/// </summary>
public class NetLinkerManager
{
    public static void Http_Get_Bytes(string url, DELE_VOID_STRING succeedFunc, DELE_VOID_STRING errorFunc, int RetryCount)
    {
        HttpManager.GetInstance().Http_Get_Bytes(url, false, succeedFunc, errorFunc, RetryCount);
    }

    // path为相对webGameServerIp的路径, 带签名
    public static void Http_Get_Bytes_Sign(string path, DELE_VOID_JsonData succeedFunc, DELE_VOID_STRING errorFunc = null, int RetryCount = 0, bool isEffect = true)
    {
        // The URL is webGameServerIp and path joined by plain concatenation with no slash added,
        // so a path of "user/mails" becomes webGameServerIp + "user/mails".
        HttpManager.GetInstance().Http_Get_Bytes(CurrentBundleVersion.webGameServerIp + path, true, ToJson(succeedFunc), errorFunc, RetryCount, isEffect);
    }

    public static void Http_Get_JsonData(string url, bool isSign, DELE_VOID_JsonData succeedFunc, DELE_VOID_STRING errorFunc = null, int RetryCount = 0)
    {
        HttpManager.GetInstance().Http_Get_Bytes(url, isSign, ToJson(succeedFunc), errorFunc, RetryCount);
    }

    public static void Http_Post_JsonData(string url, WWWForm param, bool isSign, DELE_VOID_JsonData succeedFunc)
    {
        HttpManager.GetInstance().Http_Post_Bytes(url, param, isSign, ToJson(succeedFunc));
    }

    static DELE_VOID_STRING ToJson(DELE_VOID_JsonData func)
    {
        // A null callback stays null instead of becoming a wrapper that would call null.
        if (func == null)
        {
            return null;
        }
        return s => func(JsonMapper.ToObject(s));
    }
}
