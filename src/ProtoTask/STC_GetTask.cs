/*
 * Reports a claimed task reward by its one-byte task number, the only field this message
 * exchanges.
 */
using ProtocolBuffer;

namespace ProtoTask
{
    /// <summary>
    /// A task reward claimed.
    /// </summary>
    public class STC_GetTask : IExtensible
    {
        public byte num;
        public STC_GetTask()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
        }
    }
}
