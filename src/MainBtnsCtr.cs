using UnityEngine;

/// <summary>
/// 主界面按钮
/// </summary>
public class MainBtnsCtr : MonoBehaviour
{
    public static MainBtnsCtr Instance;
    public SignBtn SignBtnScript;
    public MailBtn MailBtnScript;

    void Awake()
    {
        Instance = this;
    }
}
