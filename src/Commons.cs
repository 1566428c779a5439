using System.Collections.Generic;

/// <summary>
/// 公共数据与方法, 第一次使用时创建
/// </summary>
public class Commons : MonoSingletion<Commons>
{
    public byte byGuideStep;
    public static List<int> ListLvM = new List<int>();//VIP各级所需的充值
    public static byte by_S_VIPLv;

    //VIP等级表
    public void SetLvM()
    {
        ListLvM.Clear();
        ListLvM.AddRange(new int[] { 0, 100, 500, 1000, 2000, 5000, 10000, 20000 });
    }
}
