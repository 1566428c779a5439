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
            ar.DoSomething(ref uid);
            ar.DoSomething(ref ticket);
            ar.DoSomething(ref channel);
            ar.DoSomething(ref channel_uid);
            ar.DoSomething(ref password);
            ar.DoSomething(ref version);
        }
    }
}
