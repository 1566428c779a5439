/*
 * Plays background music and button sounds through three AudioSources that are added to the
 * singleton's object when it wakes. One source plays the looping music, and two play one-shot
 * effects side by side.
 */
using UnityEngine;

/// <summary>
/// 声音, 第一次使用时创建
/// </summary>
public class MainAudioSources : MonoSingletion<MainAudioSources>
{
    private AudioSource m_EffectSource;
    private AudioSource m_EffectSource2;
    private AudioSource m_BackSource;

    protected override void OnAwake()
    {
        m_EffectSource = gameObject.AddComponent<AudioSource>();
        m_EffectSource2 = gameObject.AddComponent<AudioSource>();
        m_BackSource = gameObject.AddComponent<AudioSource>();
    }

    //背景音乐, 循环播放
    public void OpenBackMusic()
    {
        // Each call reloads the clip and restarts the music from the beginning.
        m_BackSource.clip = Resources.Load<AudioClip>("Sound/BackMusic");
        m_BackSource.loop = true;
        m_BackSource.Play();
    }

    //按钮音效
    public void PlayEffectSound(eButtons button)
    {
        // The clip path comes from the enum member's name, that is, Sound/ followed by the
        // eButtons name.
        m_EffectSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + button));
    }

    //另一路音效, 不打断按钮音效
    public void PlayEffectSound2(eButtons button)
    {
        m_EffectSource2.PlayOneShot(Resources.Load<AudioClip>("Sound/" + button));
    }
}
