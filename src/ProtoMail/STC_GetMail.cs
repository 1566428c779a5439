using ProtocolBuffer;

namespace ProtoMail
{
    /// <summary>
    /// Mail reply; no fields (the list comes over HTTP).
    /// </summary>
    public class STC_GetMail : IExtensible
    {
        public STC_GetMail()
        {

        }
        public void Serialize(IArchive ar)
        {
            //no fields
        }
    }
}
