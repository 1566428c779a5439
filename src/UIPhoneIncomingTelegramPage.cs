/*
 * Declares a normal page with no collider, loaded from the UIPhoneIncomingTelegramPage path.
 */
using TinyTeam.UI;

/// <summary>
/// 手机来信界面, data为trigger_events的数据
/// </summary>
public class UIPhoneIncomingTelegramPage : TTUIPage
{
    public UIPhoneIncomingTelegramPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIPhoneIncomingTelegramPage";
    }
}
