/*
 * Lazy per-type singleton. The first read of Instance makes a new GameObject named after T, adds T
 * to it and calls OnAwake, and later reads return that same component.
 */
using UnityEngine;

/// <summary>
/// 挂在自己的GameObject上的单例, 第一次取Instance时创建
/// </summary>
public class MonoSingletion<T> : MonoBehaviour where T : MonoSingletion<T>
{
    private static T m_Instance;

    public static T Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so a destroyed
            // instance is created again here.
            if (m_Instance == null)
            {
                GameObject obj = new GameObject(typeof(T).Name);
                m_Instance = obj.AddComponent<T>();
                m_Instance.OnAwake();
            }
            return m_Instance;
        }
    }

    protected virtual void OnAwake()
    {
    }
}
