using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面与图片资源的加载
/// </summary>
public static class UIResourceLoadMgr
{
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
