/// <summary>
/// 一张自拍, 可选作妹纸头像
/// </summary>
public class MemoryZiPai : SettingHead
{
}
