using ProtocolBuffer;

namespace ProtoTask
{
    /// <summary>
    /// A task finished: type 0 or 2 done, otherwise by video.
    /// </summary>
    public class STC_FilishTask : IExtensible
    {
        public byte num;
        public byte type;
        public STC_FilishTask()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
        }
    }
}
