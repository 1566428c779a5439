/*
 * Request that carries the guide step to save as one byte, moved through the archive by ref.
 */
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// Saves the guide step.
    /// </summary>
    public class CTS_SaveNewbie : IExtensible
    {
        public byte value;
        public CTS_SaveNewbie()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref value);
        }
    }
}
