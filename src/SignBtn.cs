using UnityEngine;

/// <summary>
/// 主界面签到按钮
/// </summary>
public class SignBtn : MonoBehaviour
{
    public GameObject TipObj;//未签到提示

    //已签到
    public void SetSign()
    {
        TipObj.SetActive(false);
    }
}
