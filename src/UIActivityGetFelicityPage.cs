/*
 * Declares a normal page with no collider, loaded from the UIActivityGetFelicityPage path.
 */
using TinyTeam.UI;

/// <summary>
/// 获得福袋, data为物品id
/// </summary>
public class UIActivityGetFelicityPage : TTUIPage
{
    public UIActivityGetFelicityPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIActivityGetFelicityPage";
    }
}
