/*
 * Pulses a tip frame while running: every 0.02 s the scale moves toward 1.1 wide and 1.2 tall and
 * then back to 1, switching direction each time the timer reaches 1.
 */
using UnityEngine;
using UnityEngine.UI;

//提示框动画脚本
public class GuideTipFrameAni : MonoBehaviour {

    public Image _frameImg;
    private float f_timer;
    private sbyte sby_step;

	void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void StartAni()
    {
        f_timer = 0.0f;
        sby_step = 1;
        InvokeRepeating("Ani", 0.0f, 0.02f);
    }

    private void Ani()
    {
        // Adding 0.03 per call makes each half pulse take 34 calls, about 0.68 s.
        f_timer += 0.03f;
        if (sby_step == 1)
        {
            transform.localScale = new Vector3(Mathf.Lerp(1.0f, 1.1f, f_timer), Mathf.Lerp(1.0f, 1.2f, f_timer), 0.0f);
        }
        else
        {
            transform.localScale = new Vector3(Mathf.Lerp(1.1f, 1.0f, f_timer), Mathf.Lerp(1.2f, 1.0f, f_timer), 0.0f);
        }
        if (f_timer >= 1.0f)
        {
            f_timer = 0.0f;
            sby_step *= -1;
        }
    }

    /// <summary>
    /// Stops the pulse where it is; the scale is not reset.
    /// </summary>
    public void CancalAni()
    {
        CancelInvoke("Ani");
    }
}
