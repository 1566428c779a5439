/*
 * Reports a paid-out work by its one-byte number, the only field Serialize writes or reads.
 */
using ProtocolBuffer;

namespace ProtoWork
{
    /// <summary>
    /// A work paid out.
    /// </summary>
    public class STC_PayWork : IExtensible
    {
        public byte num;
        public STC_PayWork()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
        }
    }
}
