using ProtocolBuffer;

namespace ProtoWork
{
    /// <summary>
    /// Finishes a work; type 2 finishes at once.
    /// </summary>
    public class CTS_FilishWork : IExtensible
    {
        public byte num;
        public byte type;
        public CTS_FilishWork()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
        }
    }
}
