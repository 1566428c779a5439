/// <summary>
/// 预加载的界面: 资源路径与加载后的名字
/// </summary>
public class LoadBeforehandVo
{
    public string path;
    /// <summary>
    /// The object name after loading, such as the GirlsCanvas(Clone) used by Commons.
    /// </summary>
    public string name;

    public LoadBeforehandVo(string path, string name)
    {
        this.path = path;
        this.name = name;
    }
}
