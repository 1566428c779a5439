/*
 * Runs named repeating timers as coroutines hosted on the MonoBehaviourForSCO instance. Calling
 * Add with a name already in use stops the old timer first, so each name has at most one running
 * timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按名字管理的计时器: 延迟fDelay后每fInterval秒回调一次, 共nCount次; fLifeTime小于0不限时
/// </summary>
public class ClockTools
{
    private static Dictionary<string, Coroutine> m_dicClock = new Dictionary<string, Coroutine>();

    public static void Add(string name, OptionalSingleParams func, float fInterval, float fLifeTime, float fDelay, int nCount, object param)
    {
        Remove(name);
        m_dicClock[name] = MonoBehaviourForSCO.GetInstance().StartCoroutine(Run(func, fInterval, fLifeTime, fDelay, nCount, param));
    }

    public static void Remove(string name)
    {
        if (m_dicClock.ContainsKey(name))
        {
            MonoBehaviourForSCO.GetInstance().StopCoroutine(m_dicClock[name]);
            m_dicClock.Remove(name);
        }
    }

    static IEnumerator Run(OptionalSingleParams func, float fInterval, float fLifeTime, float fDelay, int nCount, object param)
    {
        // The first callback comes after fDelay plus one fInterval.
        yield return new WaitForSeconds(fDelay);
        // The lifetime is checked before each wait. For example, interval 1, lifetime 2.5 and
        // count 10 fire three times (i = 0, 1, 2).
        for (int i = 0; i < nCount && (fLifeTime < 0 || i * fInterval < fLifeTime); i++)
        {
            yield return new WaitForSeconds(fInterval);
            func(param);
        }
    }
}
