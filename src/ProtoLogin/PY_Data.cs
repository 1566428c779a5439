using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// One day's feed record.
    /// </summary>
    public class PY_Data : IExtensible
    {
        public ushort day;
        /// <summary>
        /// Example: option 0 chosen is sent as 1.
        /// </summary>
        public byte choose;//chosen option + 1, 0 for none
        public byte good;//1 once liked
        public byte path;
        public PY_Data()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref day);
            ar.Serialize(ref choose);
            ar.Serialize(ref good);
            ar.Serialize(ref path);
        }
    }
}
