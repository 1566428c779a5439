using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面与图片资源的加载
/// </summary>
public static class UIResourceLoadMgr
{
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
        Texture texture = Resources.Load<Texture>("Texture/" + name);
        rawImage.texture = texture;
        if (callFun != null)
        {
            callFun(texture);
        }
    }
}
