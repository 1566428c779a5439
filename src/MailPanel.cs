/*
 * Mail screen reachable through Instance, set in Awake, together with its list.
 */
using UnityEngine;

/// <summary>
/// 邮件界面
/// </summary>
public class MailPanel : MonoBehaviour
{
    public static MailPanel Instance;
    public Mails MailsScript;

    void Awake()
    {
        Instance = this;
    }
}
