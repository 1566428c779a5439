using ProtocolBuffer;

namespace ProtoMail
{
    /// <summary>
    /// A mail's items claimed; index in the mail list.
    /// </summary>
    public class STC_GetMailItem : IExtensible
    {
        public byte index;
        public STC_GetMailItem()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref index);
        }
    }
}
