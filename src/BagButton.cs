/// <summary>
/// 主界面的背包按钮
/// </summary>
public class BagButton : MainBtn
{
    public static bool bBagTip;//主界面还没建好时背包有更新, 建好后显示提示
}
