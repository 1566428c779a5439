using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The update gift was granted; no fields.
    /// </summary>
    public class STC_UpdateGift : IExtensible
    {
        public STC_UpdateGift()
        {

        }
        public void Serialize(IArchive ar)
        {
            //no fields
        }
    }
}
