using ProtocolBuffer;

namespace ProtoMail
{
    /// <summary>
    /// New mail arrived; no fields.
    /// </summary>
    public class STC_NewMail : IExtensible
    {
        public STC_NewMail()
        {

        }
        public void Serialize(IArchive ar)
        {
            //no fields
        }
    }
}
