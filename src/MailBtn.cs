/*
 * Holds the player's mail list and drives the unread-mail marker on the main screen.
 */
using System.Collections.Generic;
using ProtoMail;
using UnityEngine;

/// <summary>
/// 主界面邮件按钮, 保存邮件列表
/// </summary>
public class MailBtn : MonoBehaviour
{
    public List<Mail_Data> List_Mails = new List<Mail_Data>();
    public GameObject TipObj;//有未读邮件提示

    //从count起加上未读邮件数, 有则提示
    public void MailCount(int count)
    {
        foreach (Mail_Data md in List_Mails)
        {
            if (md.read == 0)
            {
                count++;
            }
        }
        // Example: a count of 1 with two unread mails gives 3, so the marker shows.
        TipObj.SetActive(count > 0);
    }
}
