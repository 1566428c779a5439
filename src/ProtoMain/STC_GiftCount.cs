using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The total number of gifts given.
    /// </summary>
    public class STC_GiftCount : IExtensible
    {
        public ushort gift_count;
        public STC_GiftCount()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref gift_count);
        }
    }
}
