/*
 * Loads UI prefabs and textures from Resources. Preloaded panels live in a cache keyed by name:
 * LoadUIPanelBeforehand creates a panel hidden, GetUIPanel shows it, and DestroyUIPanel drops it
 * from the cache and destroys it. A name must therefore be preloaded before GetUIPanel is called.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面与图片资源的加载
/// </summary>
public static class UIResourceLoadMgr
{
    //预加载的界面, 按名字
    private static Dictionary<string, GameObject> m_Panels = new Dictionary<string, GameObject>();

    //预加载界面: 实例化后隐藏, 已加载的不再加载
    public static void LoadUIPanelBeforehand(string path, string name, OnResourceLoadedParamsobject callFun, params object[] args)
    {
        GameObject go;
        // The !go test also catches a cached panel that Unity has already destroyed, and that
        // panel is then rebuilt.
        if (!m_Panels.TryGetValue(name, out go) || !go)
        {
            go = Object.Instantiate(Resources.Load(path)) as GameObject;
            go.name = name;
            go.SetActive(false);
            m_Panels[name] = go;
        }
        if (callFun != null)
        {
            callFun(go, args);
        }
    }

    //显示预加载的界面
    public static void GetUIPanel(string name, OnResourceLoadedParamsobject callFun)
    {
        // The indexer throws for any name that was never preloaded.
        GameObject go = m_Panels[name];
        go.SetActive(true);
        if (callFun != null)
        {
            callFun(go);
        }
    }

    //销毁界面: 预加载的或场景里的
    public static void DestroyUIPanel(string name, OnResourceLoadedParamsobject callFun)
    {
        GameObject go;
        // A name not found in the cache falls back to a scene search by object name.
        if (!m_Panels.Remove(name, out go))
        {
            go = GameObject.Find(name);
        }
        Object.Destroy(go);
        if (callFun != null)
        {
            // The callback receives the object after Destroy is requested, and Unity removes it at
            // the end of the frame.
            callFun(go);
        }
    }

    //加载界面预设并实例化
    public static void LoadUIPanel(string name, OnResourceLoadedParamsobject callFun)
    {
        GameObject go = Object.Instantiate(Resources.Load(name)) as GameObject;
        if (callFun != null)
        {
            callFun(go);
        }
    }

    public static void LoadAsset_Texture(string name, OnResourceLoadedNoParams callFun, RawImage rawImage)
    {
        // Texture names resolve under the Texture folder, so "x" loads Texture/x.
        Texture texture = Resources.Load<Texture>("Texture/" + name);
        rawImage.texture = texture;
        if (callFun != null)
        {
            callFun(texture);
        }
    }
}
