/// <summary>
/// 物品数据
/// </summary>
public class PropVo
{
    public string Icon;
    /// <summary>
    /// Kept as text, so compare Type with "1", not with a number.
    /// </summary>
    public string Type;//"1"为碎片
    public string Level;//ClothesType
    public string Name;
}
