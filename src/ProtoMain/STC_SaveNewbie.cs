/*
 * Reply that carries the saved guide step as one byte, moved through the archive by ref.
 */
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The guide step saved.
    /// </summary>
    public class STC_SaveNewbie : IExtensible
    {
        public byte value;
        public STC_SaveNewbie()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref value);
        }
    }
}
