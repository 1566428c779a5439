using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// One attribute's new value; type 1 to 4.
    /// </summary>
    public class STC_UpdateAttrValue : IExtensible
    {
        public byte type;
        public ushort value;
        public STC_UpdateAttrValue()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref type);
            ar.Serialize(ref value);
        }
    }
}
