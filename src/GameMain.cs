using UnityEngine;

/// <summary>
/// 主界面, 在Main/GameMainCamera上
/// </summary>
public class GameMain : MonoBehaviour
{
    public static GameMain Instance;
    public GameObject UIObj;

    void Awake()
    {
        Instance = this;
    }

    public void ShowUI()
    {
        UIObj.SetActive(true);
    }
}
