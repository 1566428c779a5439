/*
 * Declares a normal page with no collider, loaded from UIPhoneMainPage.
 */
using TinyTeam.UI;

/// <summary>
/// 手机主界面
/// </summary>
public class UIPhoneMainPage : TTUIPage
{
    public UIPhoneMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPhoneMainPage";
    }
}
