/*
 * Closes the help panel. If Commons.byChangePanel is 0 it shows the main game UI, otherwise it has
 * MainBtnsCtr change panel; in both cases it destroys the help canvas object.
 */
using UnityEngine;

public class HelpReturnEvent : MonoBehaviour {

	void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void Click()
    {
        if (Commons.Instance.byChangePanel == 0)
        {
            GameMain.Instance.ShowUI();
            Destroy(HelpCanvas.Instance.gameObject);
        }
        else
        {
            MainBtnsCtr.Instance.ChangePanel();
            Destroy(HelpCanvas.Instance.gameObject);
        }
    }

    public void JumpOver()
    {
        
    }
}
