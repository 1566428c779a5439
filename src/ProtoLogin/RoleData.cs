using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// The player data (STC_PlayerInfo). The two event functions are not sent; they start empty
    /// so the money handlers can call them before any view has hooked in.
    /// </summary>
    public class RoleData : IExtensible
    {
        public uint Uid;
        public string Name;
        public uint Gold;
        public uint Gem;
        public List<byte> Shop_List = new List<byte>();//one-off store items, 0 once bought
        public List<Collect_Data> Collect_List = new List<Collect_Data>();//one entry per girl
        public RoleBinaryData BinaryData = new RoleBinaryData();
        public byte Update_Gift;
        public byte StudyCount;
        public DELE_VOID Gold_Event_Fun = delegate { };
        public DELE_VOID Gem_Event_Fun = delegate { };
        public RoleData()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref Uid);
            ar.DoSomething(ref Name);
            ar.DoSomething(ref Gold);
            ar.DoSomething(ref Gem);
            if (Shop_List.Count != 0)
            {
                ushort len_t = (ushort)Shop_List.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    byte item = Shop_List[i];
                    ar.DoSomething(ref item);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    byte item = 0;
                    ar.DoSomething(ref item);
                    Shop_List.Add(item);
                }
            }
            if (Collect_List.Count != 0)
            {
                ushort len_t = (ushort)Collect_List.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(Collect_List[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Data item = new Collect_Data();
                    ar.DoSomething(item);
                    Collect_List.Add(item);
                }
            }
            ar.DoSomething(BinaryData);
            ar.DoSomething(ref Update_Gift);
            ar.DoSomething(ref StudyCount);
        }
    }
}
