/*
 * Runs as a coroutine that posts every pair in the static data dictionary as form fields and calls
 * back with the response text; when an error is reported, no callback runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 把data里的字段POST到url, 成功时回调返回的文本
/// </summary>
public class RequestHttp
{
    /// <summary>
    /// This dictionary is shared by every Post call, and its entries stay until they are removed.
    /// </summary>
    public static Dictionary<string, string> data = new Dictionary<string, string>();

    public static IEnumerator Post(string url, RequestHttpCallBack callBack)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> item in data)
        {
            form.AddField(item.Key, item.Value);
        }
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error == null)
        {
            callBack(www.text);
        }
    }
}
