using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// The girl list, in girl id order (index i is girl 1001 + i), and the newbie guide step.
    /// </summary>
    public class STC_GirlInfo : IExtensible
    {
        public List<GirlInfo> GirlInfo_List = new List<GirlInfo>();
        public byte Newbie;//guide step saved on the server
        public byte UserNameBool;//0 while the player has no name yet
        public STC_GirlInfo()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(GirlInfo_List);
            ar.Serialize(ref Newbie);
            ar.Serialize(ref UserNameBool);
        }
    }
}
