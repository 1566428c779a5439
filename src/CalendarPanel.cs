/*
 * Calendar screen controller: it publishes itself as a static instance on Start and may launch the
 * calendar guide on first use. It plays its enter and leave animations, and on Click restores the
 * main UI and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarPanel : MonoBehaviour
{
    public CalendarNumbers CalendarNumbersScript;
    public Animation _animation;
    public Text _describeText;
    public Text _monthText;
    public Transform ReturnTrans;
    static CalendarPanel _instance;

    public CalendarPanel() { }
    public static CalendarPanel Instance { get { return _instance; } }
    // Use this for initialization
    void Start()
    {
        // Set in Start, so Instance stays null until this panel's first frame;
        // CalendarReturn.Click relies on it.
        _instance = this;

        // The guide runs only when the "CalendarNew" key is absent and byGirlOrder is zero or
        // less.
        if (!PlayerPrefs.HasKey("CalendarNew"))
        {
            if (Commons.Instance.byGirlOrder > 0)
            {
                return;
            }
            Commons.Instance.CreateGuide();
            Commons.Instance.GuideCanvasScript.CalenderEvent0();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }
    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    public void Click()
    {
        GameMain.Instance.ShowUI();
        Object.Destroy(gameObject);
    }
    public void JumpOver()
    {
    }
}
