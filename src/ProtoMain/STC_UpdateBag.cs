using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The whole bag.
    /// </summary>
    public class STC_UpdateBag : IExtensible
    {
        public List<ProtoLogin.Bag_Item> Bag_List = new List<ProtoLogin.Bag_Item>();
        public STC_UpdateBag()
        {

        }
        public void Serialize(IArchive ar)
        {
            if (Bag_List.Count != 0)
            {
                ushort len_t = (ushort)Bag_List.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(Bag_List[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ProtoLogin.Bag_Item item = new ProtoLogin.Bag_Item();
                    ar.DoSomething(item);
                    Bag_List.Add(item);
                }
            }
        }
    }
}
