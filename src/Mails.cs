/*
 * Rebuilds the displayed mail rows from MailBtn.List_Mails whenever that list changes, newest
 * first.
 */
using System.Collections.Generic;
using ProtoMail;
using UnityEngine;

/// <summary>
/// 邮件列表, 新的在前(与List_Mails顺序相反)
/// </summary>
public class Mails : MonoBehaviour
{
    public List<MailItem> List_Mail = new List<MailItem>();

    void Start()
    {
        ResetMails();
    }

    //领取附件后邮件删除, 重排
    public void ResetId(byte index)
    {
        // index is a List_Mails position, not a display row: with three mails, the top row is
        // List_Mails[2].
        MainBtnsCtr.Instance.MailBtnScript.List_Mails.RemoveAt(index);
        ResetMails();
    }

    //按List_Mails重建列表
    public void ResetMails()
    {
        foreach (MailItem mi in List_Mail)
        {
            // Old rows are destroyed at the end of the frame, but the list is cleared now so new
            // rows never mix with old ones.
            Destroy(mi.gameObject);
        }
        List_Mail.Clear();
        List<Mail_Data> mails = MainBtnsCtr.Instance.MailBtnScript.List_Mails;
        for (int i = mails.Count - 1; i >= 0; i--)
        {
            GameObject obj = Instantiate(Resources.Load("Mail/MailItem"), transform) as GameObject;
            MailItem mi = obj.GetComponent<MailItem>();
            mi.NewObj.SetActive(mails[i].read == 0);
            List_Mail.Add(mi);
        }
    }
}
