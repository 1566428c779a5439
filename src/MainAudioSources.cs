using UnityEngine;

/// <summary>
/// 声音, 第一次使用时创建
/// </summary>
public class MainAudioSources : MonoSingletion<MainAudioSources>
{
    private AudioSource m_EffectSource;

    protected override void OnAwake()
    {
        m_EffectSource = gameObject.AddComponent<AudioSource>();
    }

    //按钮音效
    public void PlayEffectSound(eButtons button)
    {
        m_EffectSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + button));
    }
}
