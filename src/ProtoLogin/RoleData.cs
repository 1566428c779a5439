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
            ar.Serialize(ref Uid);
            ar.Serialize(ref Name);
            ar.Serialize(ref Gold);
            ar.Serialize(ref Gem);
            ar.Serialize(Shop_List);
            ar.Serialize(Collect_List);
            ar.Serialize(BinaryData);
            ar.Serialize(ref Update_Gift);
            ar.Serialize(ref StudyCount);
        }
    }
}
