// Stand-in for DOTween (DG.Tweening): the tween calls the game makes, run by the frame driver.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        // No tween runs in the stand-in, so there is nothing to stop.
        public void DOKill()
        {
        }
    }
}
