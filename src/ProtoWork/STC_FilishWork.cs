using ProtocolBuffer;

namespace ProtoWork
{
    /// <summary>
    /// A work finished: type 0 or 2 done, 1 by video.
    /// </summary>
    public class STC_FilishWork : IExtensible
    {
        public byte num;
        public byte type;
        public STC_FilishWork()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
        }
    }
}
