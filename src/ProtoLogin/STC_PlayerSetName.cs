using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// The name set; empty when the name was taken.
    /// </summary>
    public class STC_PlayerSetName : IExtensible
    {
        public string name;
        public STC_PlayerSetName()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref name);
        }
    }
}
