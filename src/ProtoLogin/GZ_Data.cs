using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// A timed slot (work, study, task): starttime 0 idle, 1 finished and not claimed,
    /// otherwise the start time.
    /// </summary>
    public class GZ_Data : IExtensible
    {
        public byte worknum;
        public int starttime;
        public GZ_Data()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref worknum);
            ar.Serialize(ref starttime);
        }
    }
}
