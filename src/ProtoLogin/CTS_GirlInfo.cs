using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// Asks for the list of girls; the request has no fields.
    /// </summary>
    public class CTS_GirlInfo : IExtensible
    {
        public CTS_GirlInfo()
        {

        }
        public void Serialize(IArchive ar)
        {
            //no fields
        }
    }
}
