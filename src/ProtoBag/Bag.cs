/*
 * Bag packets, each carrying a single field: a byte slot index for use, sell, put-on and get-off,
 * or a uint item id for STC_NotifyFudai. Each type's only method is Serialize, which hands the
 * field by ref to the IArchive. Handlers elsewhere in this program use such methods both to decode
 * STC_ replies from a buffer and to send CTS_ requests.
 */
using ProtocolBuffer;

namespace ProtoBag
{
    public class CTS_Use : IExtensible
    {
        public byte index;
        public CTS_Use()
        {

        }
        public void Serialize(IArchive ar)
        {
            // Passing the field by ref lets one call fill it when decoding and read it when
            // encoding.
            ar.Serialize(ref this.index);
        }

    }

    public class STC_Use : IExtensible
    {
        public byte index;
        public STC_Use()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref this.index);
        }

    }

    public class CTS_Sell : IExtensible
    {
        public byte index;
        public CTS_Sell()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref this.index);
        }

    }

    public class STC_Sell : IExtensible
    {
        public byte index;
        public STC_Sell()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref this.index);
        }
    }

    public class CTS_PutOn : IExtensible
    {
        public byte index;
        public CTS_PutOn()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref index);
        }
    }

    public class STC_PutOn : IExtensible
    {
        public byte index;
        public STC_PutOn()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref index);
        }
    }

    public class CTS_GetOff : IExtensible
    {
        public byte index;
        public CTS_GetOff()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref index);
        }
    }

    public class STC_GetOff : IExtensible
    {
        public byte index;
        public STC_GetOff()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref index);
        }
    }

    public class STC_NotifyFudai : IExtensible
    {
        public uint itemid;
        public STC_NotifyFudai()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref itemid);
        }
    }
}
