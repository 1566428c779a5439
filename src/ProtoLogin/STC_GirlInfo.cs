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
            if (GirlInfo_List.Count != 0)
            {
                ushort len_t = (ushort)GirlInfo_List.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(GirlInfo_List[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    GirlInfo item = new GirlInfo();
                    ar.DoSomething(item);
                    GirlInfo_List.Add(item);
                }
            }
            ar.DoSomething(ref Newbie);
            ar.DoSomething(ref UserNameBool);
        }
    }
}
