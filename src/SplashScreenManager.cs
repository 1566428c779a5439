/*
 * Plays splash images in sequence with DOTween, then hands over to the intro movie. Each image
 * fades in over one second, stays opaque for two more seconds through a fade to the same alpha,
 * and fades out over one second. Start begins with the studio image, and the end of its sequence
 * calls PlayMovie and destroys this object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SplashScreenManager : MonoBehaviour {

    public PlayIntroMovie PlayScript;

    public RawImage m_ChannelSplashImag;
    public RawImage m_StudioSplashImag;

    void Start()
    {
        StudioSplashAnim();
    }

    //渠道动画
    void ChannelSplashAnim()
    {
        m_ChannelSplashImag.DOFade(1, 1).OnComplete(() =>
        {
            m_ChannelSplashImag.DOFade(1, 2).OnComplete(() =>
            {

                m_ChannelSplashImag.DOFade(0, 1).OnComplete(StudioSplashAnim);
            });
        });
    }
    //工作室动画
    void StudioSplashAnim()
    {
        m_StudioSplashImag.DOFade(1, 1).OnComplete(() =>
        {
            m_StudioSplashImag.DOFade(1, 2).OnComplete(() =>
            {

                m_StudioSplashImag.DOFade(0, 1).OnComplete(DestroySplash);
            });
        });
    }

    //销毁Splash
    void DestroySplash()
    {
        PlayScript.PlayMovie();
        Destroy(gameObject);
    }
}
