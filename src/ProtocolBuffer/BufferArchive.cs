/*
 * Moves primitive values, strings and lists between variables and a byte array, with one archive
 * object serving either writing or reading as chosen at construction. Every typed Serialize
 * funnels its bytes through Exchange, which copies at the cursor and then advances it. Because
 * reading simply replays the write sequence, a message must call the overloads in the same order
 * and with the same types in both directions.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ProtocolBuffer
{
    /// <summary>
    /// Little-endian archive over a byte buffer; strings are an Int16 byte count and UTF-8 bytes.
    /// </summary>
    public class BufferArchive : IArchive
    {
        private byte[] m_Buffer;
        private bool m_bIsReading;
        /// <summary>
        /// This is the cursor into m_Buffer, and it is public so Serializer can work out the
        /// written length from where the archive stops.
        /// </summary>
        public int m_Offset;

        public BufferArchive(byte[] buffer, int offset, bool bIsReading)
        {
            m_Buffer = buffer;
            m_Offset = offset;
            m_bIsReading = bIsReading;
        }

        //写入时拷贝到缓冲区, 读取时从缓冲区取出同样长度
        private byte[] Exchange(byte[] bytes)
        {
            if (m_bIsReading)
            {
                // On read, the incoming array only supplies the length: an int passes four
                // placeholder bytes, and four bytes are then copied out of the buffer at the
                // cursor.
                bytes = new byte[bytes.Length];
                Array.Copy(m_Buffer, m_Offset, bytes, 0, bytes.Length);
            }
            else
            {
                bytes.CopyTo(m_Buffer, m_Offset);
            }
            // Both directions advance the cursor by the same count, which keeps each following
            // field aligned.
            m_Offset += bytes.Length;
            return bytes;
        }

        /// <summary>
        /// Writing passes the real value's bytes, while reading passes a same-size dummy and
        /// decodes what Exchange copied back, so a ushort always moves two bytes and an int four.
        /// </summary>
        public void Serialize(ref byte value) { value = Exchange(new byte[] { value })[0]; }
        public void Serialize(ref short value) { value = BitConverter.ToInt16(Exchange(BitConverter.GetBytes(value)), 0); }
        public void Serialize(ref ushort value) { value = BitConverter.ToUInt16(Exchange(BitConverter.GetBytes(value)), 0); }
        public void Serialize(ref int value) { value = BitConverter.ToInt32(Exchange(BitConverter.GetBytes(value)), 0); }
        public void Serialize(ref uint value) { value = BitConverter.ToUInt32(Exchange(BitConverter.GetBytes(value)), 0); }

        public void Serialize(ref string value)
        {
            // A null string is written as empty, so it reads back as an empty string rather than
            // null.
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            // The UTF-8 byte count is stored, not the character count: "héllo" is six bytes,
            // giving a prefix of 6 and eight bytes in total.
            short len = (short)bytes.Length;
            // On read, this call overwrites len with the stored prefix, which then sizes the array
            // taken from the buffer.
            Serialize(ref len);
            value = Encoding.UTF8.GetString(Exchange(m_bIsReading ? new byte[len] : bytes));
        }

        public void Serialize(IExtensible value)
        {
            value.Serialize(this);
        }

        //列表: UInt16个数, 然后逐项
        private void SerializeList<T>(List<T> list, Func<T, T> exchange)
        {
            // On write this is the real element count; on read it is overwritten by the stored
            // UInt16 count before the loop uses it.
            ushort len_t = (ushort)list.Count;
            Serialize(ref len_t);
            for (int i = 0; i < len_t; i++)
            {
                if (m_bIsReading)
                {
                    // Reading appends to the list, so any items already in it stay ahead of the
                    // decoded ones.
                    list.Add(exchange(default(T)));
                }
                else
                {
                    exchange(list[i]);
                }
            }
        }

        public void Serialize<T>(List<T> value) where T : class, IExtensible, new()
        {
            // On read, each element starts as null and is replaced by a fresh T filled from the
            // buffer; on write, the existing element serializes itself.
            SerializeList(value, delegate (T item) { item = item ?? new T(); item.Serialize(this); return item; });
        }

        /// <summary>
        /// Primitive lists reuse the ref overloads, so after the two-byte count each byte item
        /// takes one byte and each int item takes four.
        /// </summary>
        public void Serialize(List<byte> value) { SerializeList(value, delegate (byte item) { Serialize(ref item); return item; }); }
        public void Serialize(List<ushort> value) { SerializeList(value, delegate (ushort item) { Serialize(ref item); return item; }); }
        public void Serialize(List<int> value) { SerializeList(value, delegate (int item) { Serialize(ref item); return item; }); }
        public void Serialize(List<string> value) { SerializeList(value, delegate (string item) { Serialize(ref item); return item; }); }
    }
}
