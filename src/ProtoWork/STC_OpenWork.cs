using ProtocolBuffer;

namespace ProtoWork
{
    /// <summary>
    /// A work slot opened; num is one-based.
    /// </summary>
    public class STC_OpenWork : IExtensible
    {
        public byte num;
        public STC_OpenWork()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
        }
    }
}
