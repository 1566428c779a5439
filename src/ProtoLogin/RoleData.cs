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
            ar.DoSomething(Shop_List);
            ar.DoSomething(Collect_List);
            ar.DoSomething(BinaryData);
            ar.DoSomething(ref Update_Gift);
            ar.DoSomething(ref StudyCount);
        }
    }
}
