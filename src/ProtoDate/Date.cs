/*
 * Date and street packets, each passing its fields by ref to the archive in Serialize. The order
 * of those calls is the order of the fields in the stream, so the types with several fields depend
 * on it. Those types are CTS_InviteGirl, STC_GoStreet, CTS_SelectChat and CTS_Collect, and
 * reordering their calls changes the layout that both ends must agree on.
 */
using ProtocolBuffer;

namespace ProtoDate
{
    public class CTS_InviteGirl : IExtensible
    {
        public byte type;
        public byte placid;
        public CTS_InviteGirl()
        {

        }
        public void Serialize(IArchive ar)
        {
            // type goes through the archive before placid, so a reader must take the bytes in the
            // same order.
            ar.Serialize(ref type);
            ar.Serialize(ref placid);
        }
    }

    public class STC_InviteGirl : IExtensible
    {
        public byte result;//返回前台一个结果//0：在地图外  1:在地图上
        public STC_InviteGirl()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref result);
        }

    }


    public class CTS_GoStreet : IExtensible
    {
        public byte placeid;
        public CTS_GoStreet()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref placeid);
        }

    }

    public class STC_GoStreet : IExtensible
    {
        public byte placeid;
        public byte path;
        public STC_GoStreet()
        {

        }
        public void Serialize(IArchive ar)
        {
            // placeid is serialized first and path second, following the order of the
            // declarations.
            ar.Serialize(ref placeid);
            ar.Serialize(ref path);
        }
    }

    public class CTS_SelectChat : IExtensible
    {
        public byte type;
        public byte num;
        public CTS_SelectChat()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref type);
            ar.Serialize(ref num);
        }

    }

    public class CTS_MatchChat : IExtensible
    {
        public byte type;
        public CTS_MatchChat()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref type);
        }

    }

    public class CTS_Collect : IExtensible
    {
        public ushort girlid;
        public byte type;
        public ushort id;
        public CTS_Collect()
        {
            
        }
        /// <summary>
        /// CTS_Collect mixes widths: the ushort girlid, then the byte type, then the ushort id.
        /// </summary>
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref girlid);
            ar.Serialize(ref type);
            ar.Serialize(ref id);
        }

    }
}
