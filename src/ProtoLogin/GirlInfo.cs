using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// One girl of the girl list.
    /// </summary>
    public class GirlInfo : IExtensible
    {
        public byte Head;
        public byte Day;
        public byte Collect;//number of collected items
        public byte Activity;//1 once the calendar event of the day ran
        public byte Lock;//1 when unlocked
        public ushort Girl_Feeling;
        public GirlInfo()
        {

        }
        public void Serialize(IArchive ar)
        {
            // Six fields in fixed order; all bytes except Girl_Feeling, which is ushort.
            ar.Serialize(ref Head);
            ar.Serialize(ref Day);
            ar.Serialize(ref Collect);
            ar.Serialize(ref Activity);
            ar.Serialize(ref Lock);
            ar.Serialize(ref Girl_Feeling);
        }
    }
}
