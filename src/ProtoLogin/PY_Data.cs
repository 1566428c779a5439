using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// One day's feed record.
    /// </summary>
    public class PY_Data : IExtensible
    {
        public ushort day;
        public byte choose;//chosen option + 1, 0 for none
        public byte good;//1 once liked
        public byte path;
        public PY_Data()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref day);
            ar.DoSomething(ref choose);
            ar.DoSomething(ref good);
            ar.DoSomething(ref path);
        }
    }
}
