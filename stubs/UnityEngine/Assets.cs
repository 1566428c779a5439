// Stand-in for the Unity engine: art and sound assets, and the components that would play or draw them.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Plays nothing; it keeps what was asked.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        // Hosts: the last clip given to PlayOneShot.
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            lastOneShot = oneShot;
        }
    }

    // Records what was played last.
    public class Animation : Behaviour
    {
        public string lastPlayed { get; private set; }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            return true;
        }
    }

    // Records the state played last.
    public class Animator : Behaviour
    {
        public string lastPlayed { get; private set; }

        public void Play(string stateName)
        {
            lastPlayed = stateName;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }
}
