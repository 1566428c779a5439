/*
 * Declares a normal page whose Hide first runs the base hide and then passes data to mHindCall
 * when a callback is set.
 */
using TinyTeam.UI;

/// <summary>
/// 功能开启提示, data为GuideTypeEnum; 关闭时调mHindCall
/// </summary>
public class UIGuideFunctionOpenNotice : TTUIPage
{
    public OptionalSingleParams mHindCall;

    public UIGuideFunctionOpenNotice() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "UIGuideFunctionOpenNotice";
    }

    public override void Hide()
    {
        base.Hide();
        if (mHindCall != null)
        {
            mHindCall(data);
        }
    }
}
