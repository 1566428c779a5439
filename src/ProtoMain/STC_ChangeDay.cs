using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// A new day: the time passed and the day's path.
    /// </summary>
    public class STC_ChangeDay : IExtensible
    {
        public int passtime;
        public byte path;
        public STC_ChangeDay()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref passtime);
            ar.DoSomething(ref path);
        }
    }
}
