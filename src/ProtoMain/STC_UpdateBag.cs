/*
 * Carries the whole bag as ProtoLogin.Bag_Item entries, the same slot type that
 * RoleBinaryData.Bag_List holds. The list starts empty and goes to the archive without ref.
 */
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
            ar.Serialize(Bag_List);
        }
    }
}
