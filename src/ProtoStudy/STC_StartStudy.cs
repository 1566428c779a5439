/*
 * Reports a started study as its byte slot number followed by an Int32 timestamp, exchanged in
 * that fixed order on both sides.
 */
using ProtocolBuffer;

namespace ProtoStudy
{
    /// <summary>
    /// A study started.
    /// </summary>
    public class STC_StartStudy : IExtensible
    {
        public byte num;
        public int timeStamp;
        public STC_StartStudy()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref timeStamp);
        }
    }
}
