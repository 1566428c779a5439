using System;

namespace ProtocolBuffer
{
    /// <summary>
    /// A serialized message is an Int32 total length (header included) followed by its fields.
    /// </summary>
    public class Serializer
    {
        //消息头的长度, 读取时跳过
        public static int Uesd = 4;

        public static void Serialize(IExtensible obj, byte[] buffer, ref int offset)
        {
            BufferArchive ar = new BufferArchive(buffer, offset + 4, false);
            obj.Serialize(ar);
            BitConverter.GetBytes(ar.m_Offset - offset).CopyTo(buffer, offset);
            offset = ar.m_Offset;
        }

        public static void Deserialize(IExtensible obj, byte[] buffer)
        {
            Deserialize(obj, buffer, 0);
        }

        public static void Deserialize(IExtensible obj, byte[] buffer, int offset)
        {
            obj.Serialize(new BufferArchive(buffer, offset + Uesd, true));
        }
    }
}
