/*
 * Exposes the sign-in panel's grid script and guide flag through the instance that Awake sets.
 */
using UnityEngine;

/// <summary>
/// 签到界面
/// </summary>
public class SignCanvas : MonoBehaviour
{
    public static SignCanvas Instance;
    public Signs SignsScript;
    public bool bCreateGuild;//要创建引导

    void Awake()
    {
        Instance = this;
    }
}
