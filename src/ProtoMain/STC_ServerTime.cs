using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The server's time stamp in seconds.
    /// </summary>
    public class STC_ServerTime : IExtensible
    {
        public int ServerTimeStamp;
        public STC_ServerTime()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref ServerTimeStamp);
        }
    }
}
