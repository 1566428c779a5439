using UnityEngine;

/// <summary>
/// 主界面按钮
/// </summary>
public class MainBtnsCtr : MonoBehaviour
{
    public static MainBtnsCtr Instance;

    void Awake()
    {
        Instance = this;
    }

    //切换回按钮界面
    public void ChangePanel()
    {
        gameObject.SetActive(true);
    }
}
