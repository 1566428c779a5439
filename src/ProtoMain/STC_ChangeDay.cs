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
            ar.Serialize(ref passtime);
            ar.Serialize(ref path);
        }
    }
}
