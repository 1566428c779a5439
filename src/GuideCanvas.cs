using UnityEngine;

/// <summary>
/// 新手引导界面
/// </summary>
public class GuideCanvas : MonoBehaviour
{
    //进入下一步引导
    public void NextStep()
    {
        Commons.Instance.byGuideStep++;
    }
}
