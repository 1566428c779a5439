using TinyTeam.UI;

/// <summary>
/// 街区对话界面
/// </summary>
public class UIStreetDialogPage : TTUIPage
{
    public UIStreetDialogPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIStreetDialogPage";
    }
}
