/*
 * Carries the new gold total as one Int32, which the same Serialize call writes out or reads back
 * into Gold.
 */
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The new gold total.
    /// </summary>
    public class STC_UpdateGold : IExtensible
    {
        public int Gold;
        public STC_UpdateGold()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref Gold);
        }
    }
}
