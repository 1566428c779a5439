using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The new money paid total.
    /// </summary>
    public class STC_UpdateMoney : IExtensible
    {
        public uint money;
        public STC_UpdateMoney()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref money);
        }
    }
}
