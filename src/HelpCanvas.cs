/*
 * Controls the help panel as a singleton. Start publishes the instance, SetContent shows the title
 * and body of a Features entry, JumpOut and JumpIn play the panel's animations, and StartShow
 * fades the panel in. FeaturesBtn writes _nowSelectFB, and the help buttons read it to find the
 * current entry.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class HelpCanvas : MonoBehaviour {

    public Features FeaturesScript;
    public Text TitleTxt;
    public Text ContentTxt;
    public Animation _animation;
    public CanvasGroup _canvasGroup;

    /// <summary>
    /// Null until Start runs.
    /// </summary>
    private static HelpCanvas _instance;
    [HideInInspector]
    public FeaturesBtn _nowSelectFB;
    private float f_alphaTimer;

    public static HelpCanvas Instance
    {
        get
        {
            return _instance;
        }
    }

	void Start () {
        _instance = this;
	}
	
	
	void Update () {
	
	}

    public void JumpOut()
    {
        _animation.Play("JumpOut");
    }

    public void JumpIn()
    {
        _animation.Play("JumpIn");
    }

    public void SetContent(byte id)
    {
        // id must be a valid index into List_Content, or the list throws.
        TitleTxt.text = FeaturesScript.List_Content[id].str_title;
        ContentTxt.text = FeaturesScript.List_Content[id].str_content;
    }

    public void StartShow()
    {
        InvokeRepeating("Showing", 0.0f, 0.02f);
    }

    private void Showing()
    {
        // Adds 0.02 on each 0.02 s call, so the fade from 0 to 1 takes 50 calls, about one second;
        // after it ends, PhonePanel.bIsCreateHelp is cleared.
        f_alphaTimer += 0.02f;
        _canvasGroup.alpha = Mathf.Lerp(0.0f,1.0f,f_alphaTimer);
        if (f_alphaTimer >= 1.0f)
        {
            CancelInvoke("Showing");
            PhonePanel.Instance.bIsCreateHelp = false;
        }
    }

    public void ChangePanel()
    {
        Instance.JumpIn();
    }
}
