// Stand-in for DOTween (DG.Tweening): the tween calls the game makes, run by the frame driver.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
    }
}
