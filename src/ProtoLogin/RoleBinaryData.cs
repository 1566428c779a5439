using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// The player's counters, bag, works and study.
    /// </summary>
    public class RoleBinaryData : IExtensible
    {
        public byte Head;
        /// <summary>
        /// uint, so the money paid is never negative.
        /// </summary>
        public uint Money;//money paid, gives the VIP level
        public ushort gift_count;
        public byte yh_count;//dates today
        public ushort wh_value;//attribute 1
        public ushort ys_value;//attribute 2
        public ushort tn_value;//attribute 3
        public ushort rz_value;//attribute 4
        public List<Bag_Item> Bag_List = new List<Bag_Item>();
        /// <summary>
        /// Its length follows the opened works; Work_Count travels apart, after the list.
        /// </summary>
        public List<GZ_Data> Work_List = new List<GZ_Data>();//one entry per opened work
        public byte Work_Count;
        public GZ_Data StudyData = new GZ_Data();
        public byte ds_add;//task starts, task 1
        public byte zf_add;//task 2
        public byte wg_add;//task 3
        public byte hc_add;//task 4
        public byte hylg_add;//task 5
        public byte yy_add;//task 6
        public byte dl_add;//task 7
        public byte yh_add;//task 8
        public byte vip6_gift;//1 once claimed
        public byte vip7_gift;//1 once claimed
        public byte SigninActivity;//1 once signed in today
        public uint SigninCount;
        public RoleBinaryData()
        {

        }
        public void Serialize(IArchive ar)
        {
            // Wire order runs top to bottom as declared; the bag, works and StudyData sit between
            // the attributes and the task counters.
            ar.Serialize(ref Head);
            ar.Serialize(ref Money);
            ar.Serialize(ref gift_count);
            ar.Serialize(ref yh_count);
            ar.Serialize(ref wh_value);
            ar.Serialize(ref ys_value);
            ar.Serialize(ref tn_value);
            ar.Serialize(ref rz_value);
            ar.Serialize(Bag_List);
            ar.Serialize(Work_List);
            ar.Serialize(ref Work_Count);
            ar.Serialize(StudyData);
            // Eight task counters, tasks 1 to 8 in order, one byte each.
            ar.Serialize(ref ds_add);
            ar.Serialize(ref zf_add);
            ar.Serialize(ref wg_add);
            ar.Serialize(ref hc_add);
            ar.Serialize(ref hylg_add);
            ar.Serialize(ref yy_add);
            ar.Serialize(ref dl_add);
            ar.Serialize(ref yh_add);
            ar.Serialize(ref vip6_gift);
            ar.Serialize(ref vip7_gift);
            ar.Serialize(ref SigninActivity);
            // The last field; SigninCount is uint while the flags before it are bytes.
            ar.Serialize(ref SigninCount);
        }
    }
}
