using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Utility;

/// <summary>
/// Animated loading spinner driven by a repeating 0.02 s timer that steps through the arr_load
/// frames. While the bar is enabled, a 90 s timeout runs the optional callback once and hides the
/// bar. StartLoading shows the bar and restarts the animation. The StopLoading and CloseLoading
/// methods hide or destroy it, and their coroutine forms do so after a delay.
/// </summary>
public class LoadBar : MonoBehaviour
{
    public Image _loadImg;
    public Sprite[] arr_load;
    private float f_timer = 0;
    private byte by_step = 0;

    private DELE_VOID mDELE_TimeOut;

    void Start()
    {
        by_step = 0;
        // Avoids a second repeating timer when StartLoading already started one before Start ran.
        if (!IsInvoking("Loading"))
        {
            InvokeRepeating("Loading", 0f, 0.02f);
        }
    }

    void OnEnable()
    {
        // Restarted on every enable because OnDisable cancels it.
        Invoke("TimeOut", 90f);
    }
    void OnDisable()
    {
        CancelInvoke("TimeOut");
    }

    void TimeOut()
    {
        if (mDELE_TimeOut != null)
        {
            mDELE_TimeOut();
            mDELE_TimeOut = null;
        }
        StopLoading();
    }

    public void StartLoading(DELE_VOID mDELE_VOID = null)
    {
        mDELE_TimeOut = mDELE_VOID;
        gameObject.SetActive(true);
        CancelInvoke("Loading");
        InvokeRepeating("Loading", 0f, 0.02f);
    }

    /// <summary>
    /// f_timer gains 0.23 per tick, so the frame changes on every fifth tick (1.15 ≥ 1), about
    /// every 0.1 s. The index wraps after 11, so arr_load needs at least 12 sprites.
    /// </summary>
    void Loading()
    {
        f_timer += 0.23f;
        if (f_timer >= 1f)
        {
            f_timer = 0f;
            if (by_step == 11)
                by_step = 0;
            else
                by_step++;
            _loadImg.sprite = arr_load[by_step];
        }
    }

    public void StopLoading()
    {
        CancelInvoke("Loading");
        gameObject.SetActive(false);
    }

    public IEnumerator StopLoading(float delay)
    {
        yield return new WaitForSeconds(delay);
        CancelInvoke("Loading");
        this.gameObject.SetActive(false);
    }

    public IEnumerator CloseLoading(float delay)
    {
        yield return new WaitForSeconds(delay);
        CancelInvoke("Loading");
        Destroy(this.gameObject);
    }
}
