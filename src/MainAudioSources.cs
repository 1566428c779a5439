using UnityEngine;

/// <summary>
/// 声音, 第一次使用时创建
/// </summary>
public class MainAudioSources : MonoSingletion<MainAudioSources>
{
    private AudioSource m_EffectSource2;

    protected override void OnAwake()
    {
        m_EffectSource2 = gameObject.AddComponent<AudioSource>();
    }

    //第二个音效通道, 不打断按钮音效
    public void PlayEffectSound2(eButtons button)
    {
        m_EffectSource2.PlayOneShot(Resources.Load<AudioClip>("Sound/" + button));
    }
}
