/*
 * Tutorial overlay that advances Commons.byGuideStep and shows the first calendar hint.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导界面
/// </summary>
public class GuideCanvas : MonoBehaviour
{
    public GameObject CalendarTipObj;
    public Image BackMaskImg;//遮罩

    //进入下一步引导
    public void NextStep()
    {
        Commons.Instance.byGuideStep++;
    }

    //第一次打开日历的引导
    public void CalenderEvent0()
    {
        CalendarTipObj.SetActive(true);
        // Saved as 1 in PlayerPrefs under CalendarNew.
        PlayerPrefs.SetInt("CalendarNew", 1);
    }
}
