using ProtocolBuffer;

namespace ProtoDate
{
    /// <summary>
    /// A collection unlock: type 1 to 6 the kind, 100 a repeat-unlock cost; girlid 1001 and up.
    /// </summary>
    public class STC_Collect : IExtensible
    {
        public ushort girlid;
        public byte type;
        public ushort id;
        public byte value;
        public STC_Collect()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref girlid);
            ar.Serialize(ref type);
            ar.Serialize(ref id);
            ar.Serialize(ref value);
        }
    }
}
