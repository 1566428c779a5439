using ProtocolBuffer;

namespace ProtoStudy
{
    /// <summary>
    /// A study finished: type 0 or 2 done, otherwise by video.
    /// </summary>
    public class STC_FilishStudy : IExtensible
    {
        public byte num;
        public byte type;
        public STC_FilishStudy()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
        }
    }
}
