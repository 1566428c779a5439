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
        public uint Money;//money paid, gives the VIP level
        public ushort gift_count;
        public byte yh_count;//dates today
        public ushort wh_value;//attribute 1
        public ushort ys_value;//attribute 2
        public ushort tn_value;//attribute 3
        public ushort rz_value;//attribute 4
        public List<Bag_Item> Bag_List = new List<Bag_Item>();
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
            ar.DoSomething(ref Head);
            ar.DoSomething(ref Money);
            ar.DoSomething(ref gift_count);
            ar.DoSomething(ref yh_count);
            ar.DoSomething(ref wh_value);
            ar.DoSomething(ref ys_value);
            ar.DoSomething(ref tn_value);
            ar.DoSomething(ref rz_value);
            ar.DoSomething(Bag_List);
            ar.DoSomething(Work_List);
            ar.DoSomething(ref Work_Count);
            ar.DoSomething(StudyData);
            ar.DoSomething(ref ds_add);
            ar.DoSomething(ref zf_add);
            ar.DoSomething(ref wg_add);
            ar.DoSomething(ref hc_add);
            ar.DoSomething(ref hylg_add);
            ar.DoSomething(ref yy_add);
            ar.DoSomething(ref dl_add);
            ar.DoSomething(ref yh_add);
            ar.DoSomething(ref vip6_gift);
            ar.DoSomething(ref vip7_gift);
            ar.DoSomething(ref SigninActivity);
            ar.DoSomething(ref SigninCount);
        }
    }
}
