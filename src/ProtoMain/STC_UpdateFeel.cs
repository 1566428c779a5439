/*
 * A girl's new feeling. Serialize handles Girlid and then Feel, both as ushort, so a feeling above
 * 65535 cannot be carried.
 */
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// A girl's new feeling value.
    /// </summary>
    public class STC_UpdateFeel : IExtensible
    {
        public ushort Girlid;
        public ushort Feel;
        public STC_UpdateFeel()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref Girlid);
            ar.Serialize(ref Feel);
        }
    }
}
