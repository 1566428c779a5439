using UnityEngine;

/// <summary>
/// 邮件列表的一项
/// </summary>
public class MailItem : MonoBehaviour
{
    public GameObject NewObj;//未读标记

    //已读
    public void CheckedMail()
    {
        NewObj.SetActive(false);
    }
}
