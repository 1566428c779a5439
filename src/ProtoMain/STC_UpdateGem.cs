/*
 * Carries the player's new gem total as a single Int32, which the same Serialize call either
 * writes out or reads back.
 */
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The new gem total.
    /// </summary>
    public class STC_UpdateGem : IExtensible
    {
        public int Gem;
        public STC_UpdateGem()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref Gem);
        }
    }
}
