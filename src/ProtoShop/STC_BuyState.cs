using ProtocolBuffer;

namespace ProtoShop
{
    /// <summary>
    /// A store purchase done: the store item id and the order id.
    /// </summary>
    public class STC_BuyState : IExtensible
    {
        public string itemid;
        public string orderid;
        public STC_BuyState()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref itemid);
            ar.Serialize(ref orderid);
        }
    }
}
