/*
 * Reads a path with Unity's WWW inside a coroutine started on MonoBehaviourForSCO's instance,
 * because this plain class cannot run coroutines, then hands the finished WWW to the callback.
 * Init just calls its callback at once.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 资源读取: 用WWW读本地路径, 读完回调
/// </summary>
public class WxResourceDownLoad
{
    private static WxResourceDownLoad instance = null;

    public static WxResourceDownLoad GetInstance()
    {
        if (instance == null)
        {
            instance = new WxResourceDownLoad();
        }
        return instance;
    }

    public void Init(DELE_VOID callFun)
    {
        if (callFun != null)
        {
            callFun();
        }
    }

    public void LoadFromDataPath_WWW(string path, Action<WWW> callFun)
    {
        MonoBehaviourForSCO.GetInstance().StartCoroutine(LoadWWW(path, callFun));
    }

    IEnumerator LoadWWW(string path, Action<WWW> callFun)
    {
        WWW www = new WWW(path);
        // Resumes once the request ends. callFun gets the WWW whether or not it failed and has to
        // check its error itself.
        yield return www;

        callFun(www);
    }
}
