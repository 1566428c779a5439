using ProtocolBuffer;

namespace ProtoTask
{
    /// <summary>
    /// Finishes a task; type 2 finishes at once.
    /// </summary>
    public class CTS_FilishTask : IExtensible
    {
        public byte num;
        public byte type;
        public CTS_FilishTask()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref type);
        }
    }
}
