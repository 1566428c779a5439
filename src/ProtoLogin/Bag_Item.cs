/*
 * One bag slot. Serialize passes count and then equip to the archive by ref, and reordering them
 * would change the message layout.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// One bag slot.
    /// </summary>
    public class Bag_Item : IExtensible
    {
        public byte count;
        public byte equip;//1 when worn
        public Bag_Item()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref count);
            ar.Serialize(ref equip);
        }
    }
}
