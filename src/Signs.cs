using UnityEngine;

/// <summary>
/// 签到的格子, 一天一个
/// </summary>
public class Signs : MonoBehaviour
{
    public SignItem[] arr_signs;
}
