using ProtocolBuffer;

namespace ProtoSignIn
{
    /// <summary>
    /// Signed in: the reward item and count.
    /// </summary>
    public class STC_SignIn : IExtensible
    {
        public uint id;
        public uint count;
        public STC_SignIn()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref id);
            ar.Serialize(ref count);
        }
    }
}
