/*
 * Reports a bought consumable as two UInt32 fields, item id then count, and Serialize must keep
 * this order so reads line up with writes.
 */
using ProtocolBuffer;

namespace ProtoShop
{
    /// <summary>
    /// A consumable bought.
    /// </summary>
    public class STC_ShopBuy : IExtensible
    {
        public uint itemid;
        public uint count;
        public STC_ShopBuy()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref itemid);
            ar.Serialize(ref count);
        }
    }
}
