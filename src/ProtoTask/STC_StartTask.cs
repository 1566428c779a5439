using ProtocolBuffer;

namespace ProtoTask
{
    /// <summary>
    /// A task started; type 1 counts the start by num.
    /// </summary>
    public class STC_StartTask : IExtensible
    {
        public byte num;
        public byte type;
        public int timestamp;
        public STC_StartTask()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
            ar.Serialize(ref timestamp);
        }
    }
}
