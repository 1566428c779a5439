/*
 * Exposes a request-sent flag through a static instance, and CatchDay shows the button object
 * again for a new day.
 */
using UnityEngine;

/// <summary>
/// 主界面的特殊事件按钮
/// </summary>
public class SpEventButton : MonoBehaviour
{
    public static SpEventButton Instance;
    public bool isSend;//已请求事件
    public GameObject ShowObj;

    void Awake()
    {
        Instance = this;
    }

    //新的一天, 特殊事件又可以触发
    public void CatchDay()
    {
        ShowObj.SetActive(true);
    }
}
