using ProtocolBuffer;

namespace ProtoMail
{
    /// <summary>
    /// A mail read; index in the mail list.
    /// </summary>
    public class STC_MailRead : IExtensible
    {
        public byte index;
        public STC_MailRead()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref index);
        }
    }
}
