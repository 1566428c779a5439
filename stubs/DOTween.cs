// Stand-in for DOTween (DG.Tweening): the tween calls the game makes, run by the frame driver.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class DOTweenAnimation : MonoBehaviour
    {
        // No tween runs in the stand-in, so there is nothing to stop.
        public void DOKill()
        {
        }
    }

    public class Tweener
    {
        internal TweenCallback m_OnComplete;

        public Tweener OnComplete(TweenCallback action)
        {
            m_OnComplete = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        // The alpha goes to endValue over duration seconds of game time, one step a frame; then OnComplete.
        public static Tweener DOFade(this RawImage target, float endValue, float duration)
        {
            Tweener t = new Tweener();
            target.StartCoroutine(Fade(target, endValue, duration, t));
            return t;
        }

        static IEnumerator Fade(RawImage target, float endValue, float duration, Tweener t)
        {
            float from = target.color.a;
            float start = Time.time;
            while (Time.time < start + duration)
            {
                yield return null;
                Color c = target.color;
                c.a = Mathf.Lerp(from, endValue, (Time.time - start) / duration);
                target.color = c;
            }
            if (t.m_OnComplete != null)
            {
                t.m_OnComplete();
            }
        }
    }
}
