// Stand-in for the Unity engine: art and sound assets, and the components that would play or draw them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    // Blank: pixels are not kept; LoadImage reads a PNG's size.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            return true;
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    // Plays nothing; it keeps what was asked.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;

        public bool isPlaying { get; private set; }

        // Hosts: the last clip given to PlayOneShot.
        public AudioClip lastOneShot { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            lastOneShot = oneShot;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            lastOneShot = oneShot;
        }
    }

    // Records what was played (lastPlayed, played); a clip plays until Stop.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;

        public readonly List<string> played = new List<string>();

        public string lastPlayed { get; private set; }
        public bool isPlaying { get; private set; }

        public bool Play()
        {
            return Play(clip != null ? clip.name : lastPlayed ?? "");
        }

        public bool Play(string animation)
        {
            lastPlayed = animation;
            played.Add(animation);
            isPlaying = true;
            return true;
        }

        public bool IsPlaying(string animation)
        {
            return isPlaying && lastPlayed == animation;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Stop(string animation)
        {
            if (lastPlayed == animation)
            {
                isPlaying = false;
            }
        }
    }

    // Records the played states and the parameters set.
    public class Animator : Behaviour
    {
        public float speed = 1f;

        public readonly List<string> played = new List<string>();
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly HashSet<string> triggers = new HashSet<string>();

        public string lastPlayed { get; private set; }

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            lastPlayed = stateName;
            played.Add(stateName);
        }

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object v) && v is bool b && b;
        }

        public int GetInteger(string name)
        {
            return parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class Camera : Behaviour
    {
    }
}
