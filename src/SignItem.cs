using UnityEngine;

/// <summary>
/// 一天的签到格子
/// </summary>
public class SignItem : MonoBehaviour
{
    public GameObject SignedObj;

    //已签到
    public void HasSigned()
    {
        SignedObj.SetActive(true);
    }
}
