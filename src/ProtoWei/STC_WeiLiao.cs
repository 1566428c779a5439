using ProtocolBuffer;

namespace ProtoWei
{
    /// <summary>
    /// Immediate reply granted; no fields.
    /// </summary>
    public class STC_WeiLiao : IExtensible
    {
        public STC_WeiLiao()
        {

        }
        public void Serialize(IArchive ar)
        {
            //no fields
        }
    }
}
