using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// Login reply. type: 0 wrong password, 1 success, 2 server busy, 3 version too old,
    /// 6 and 7 reconnected, 8 logged in elsewhere.
    /// </summary>
    public class STC_Login : IExtensible
    {
        public byte type;
        public uint uid;
        public uint ticket;
        public string encrypt;//session key sent back with the signed HTTP requests
        public STC_Login()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref type);
            ar.Serialize(ref uid);
            ar.Serialize(ref ticket);
            ar.Serialize(ref encrypt);
        }
    }
}
