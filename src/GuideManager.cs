/// <summary>
/// 新手引导管理: 记下正在进行的引导
/// </summary>
public class GuideManager : MonoSingletion<GuideManager>
{
    public string m_strCurGuide;

    /// <summary>
    /// Plain string equality, so while nothing is set only IsGuide(null) returns true.
    /// </summary>
    public bool IsGuide(string name)
    {
        return m_strCurGuide == name;
    }
}
