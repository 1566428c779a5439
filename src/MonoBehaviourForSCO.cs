/// <summary>
/// 给非MonoBehaviour的类跑协程
/// </summary>
public class MonoBehaviourForSCO : MonoSingletion<MonoBehaviourForSCO>
{
    /// <summary>
    /// Static alias of Instance, so the host object is created on the first call.
    /// </summary>
    public static MonoBehaviourForSCO GetInstance()
    {
        return Instance;
    }
}
