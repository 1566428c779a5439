/// <summary>
/// 货币类型
/// </summary>
public enum CurrencyType
{
    Gold = 1,
    Gem = 2,
}
