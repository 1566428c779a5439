using UnityEngine;

/// <summary>
/// 全局管理, 第一次使用时创建
/// </summary>
public class ManagerScript : MonoSingletion<ManagerScript>
{
    //随包数据(JsonConfigData/, Help/)的目录
    public string AssetsPath
    {
        get { return Application.streamingAssetsPath + "/"; }
    }
}
