using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// Login request. Guest and channel logins send channel "internal" with an empty password,
    /// account logins send "official" with the account and password.
    /// </summary>
    public class CTS_Login : IExtensible
    {
        public uint uid;
        public uint ticket;
        public string channel;
        public string channel_uid;
        public string password;
        public string version;//bundle version of the client
        public CTS_Login()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref uid);
            ar.Serialize(ref ticket);
            ar.Serialize(ref channel);
            ar.Serialize(ref channel_uid);
            ar.Serialize(ref password);
            ar.Serialize(ref version);
        }
    }
}
