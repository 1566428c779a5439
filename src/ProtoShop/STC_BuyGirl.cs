/*
 * Reports a bought girl's id as a single byte field, so the id can only range from 0 to 255.
 */
using ProtocolBuffer;

namespace ProtoShop
{
    /// <summary>
    /// A girl bought.
    /// </summary>
    public class STC_BuyGirl : IExtensible
    {
        public byte girlid;
        public STC_BuyGirl()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref girlid);
        }
    }
}
