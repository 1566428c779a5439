/*
 * Reports a started work as a byte number followed by an Int32 timestamp, so a serialized body
 * takes 1 + 4 = 5 bytes.
 */
using ProtocolBuffer;

namespace ProtoWork
{
    /// <summary>
    /// A work started.
    /// </summary>
    public class STC_StartWork : IExtensible
    {
        public byte num;
        public int timeStamp;
        public STC_StartWork()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref timeStamp);
        }
    }
}
