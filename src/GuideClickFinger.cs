/*
 * Animates a guide finger with two independent loops, each driven by InvokeRepeating every 0.02
 * seconds. The tap loop cycles the finger sprites, and the scroll loop slides the finger downward.
 * Each loop has its own pair of public start and stop methods.
 */
using UnityEngine;
using UnityEngine.UI;


public class GuideClickFinger : MonoBehaviour {

    public Image _fingerImg;
    public Sprite[] arr_fingerSp;
    private float f_timer;
    //0 正常 1蓄力 2下压 3正常
    private byte by_step;
    private float f_scrollTimer;
    private Vector2 vec_oriPos;
    

	void Start () {
	
	}
	
	
	void Update () {
	
	}

    public void StartClickAni()
    {
        f_timer = 0.0f;
        by_step = 0;
        InvokeRepeating("Clicking", 0.0f, 0.02f);
    }

    private void Clicking()
    {
        // Each call adds 0.12, so the step advances on every ninth call (9 × 0.12 = 1.08), about
        // 0.18 s per step.
        f_timer += 0.12f;
        if (f_timer >= 1.0f)
        {
            by_step++;
            f_timer = 0.0f;
            // Steps 1 to 3 show sprites 1 to 3, step 4 returns to sprite 0, steps 5 to 7 keep it,
            // and step 8 wraps back to step 0, so arr_fingerSp needs at least four sprites.
            if (by_step < 4)
            {
                _fingerImg.sprite = arr_fingerSp[by_step];
            }
            else if (by_step == 4)
            {
                _fingerImg.sprite = arr_fingerSp[0];
            }
            else if (by_step >= 8)
            {
                by_step = 0;
                _fingerImg.sprite = arr_fingerSp[by_step];
            }
        }
    }

    public void CancelClicking()
    {
        gameObject.SetActive(false);
        CancelInvoke("Clicking");
    }

    //滑动引导
    public void StartScroll()
    {
        f_scrollTimer = 0.0f;
        // The origin is the position at the moment of the call; each slide runs from it to 150
        // units below.
        vec_oriPos = new Vector2(transform.localPosition.x,transform.localPosition.y);
        InvokeRepeating("Scrolling", 0.0f, 0.02f);
    }

    private void Scrolling()
    {
        // Each 0.02 s call adds 0.015, so one 150-unit slide takes about 67 calls, roughly 1.3 s,
        // before the finger snaps back to its start.
        f_scrollTimer += 0.015f;
        transform.localPosition = new Vector3(vec_oriPos.x,Mathf.Lerp(vec_oriPos.y,vec_oriPos.y-150.0f,f_scrollTimer),0.0f);
        if (f_scrollTimer >= 1.0f)
        {
            f_scrollTimer = 0.0f;
        }
    }

    public void CancelScroll()
    {
        CancelInvoke("Scrolling");
    }
}
