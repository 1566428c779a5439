using ProtocolBuffer;

namespace ProtoStudy
{
    /// <summary>
    /// Finishes a study; type 2 finishes at once.
    /// </summary>
    public class CTS_FilishStudy : IExtensible
    {
        public byte num;
        public byte type;
        public CTS_FilishStudy()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
        }
    }
}
