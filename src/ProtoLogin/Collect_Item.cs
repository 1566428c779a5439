/*
 * One collected item, whose Serialize moves id, type and count through the archive in that order
 * as a ushort and two bytes.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// One collected item.
    /// </summary>
    public class Collect_Item : IExtensible
    {
        public ushort id;
        public byte type;//1 when unlocked
        public byte count;
        public Collect_Item()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref id);
            ar.Serialize(ref type);
            ar.Serialize(ref count);
        }
    }
}
