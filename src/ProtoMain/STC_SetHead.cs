using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// A new head: type 0 the player's, otherwise girl order + 1.
    /// </summary>
    public class STC_SetHead : IExtensible
    {
        public byte type;
        public byte id;
        public STC_SetHead()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref type);
            ar.Serialize(ref id);
        }
    }
}
