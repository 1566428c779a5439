/*
 * Intro movie whose PlayMovie only activates this GameObject.
 */
using UnityEngine;

/// <summary>
/// 开场视频
/// </summary>
public class PlayIntroMovie : MonoBehaviour
{
    public void PlayMovie()
    {
        gameObject.SetActive(true);
    }
}
