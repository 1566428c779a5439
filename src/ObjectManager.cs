using System.Text;

/// <summary>
/// 公用对象
/// </summary>
public class ObjectManager
{
    //拼接路径用, 只在主线程使用
    public static StringBuilder strb = new StringBuilder();
}
