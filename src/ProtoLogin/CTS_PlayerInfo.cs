using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// Asks for the player data of the girl being played.
    /// </summary>
    public class CTS_PlayerInfo : IExtensible
    {
        public ushort girlid;
        public CTS_PlayerInfo()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref girlid);
        }
    }
}
