using ProtocolBuffer;

namespace ProtoShop
{
    /// <summary>
    /// A VIP gift pack claimed.
    /// </summary>
    public class STC_VipGift : IExtensible
    {
        public byte vip;
        public STC_VipGift()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref vip);
        }
    }
}
