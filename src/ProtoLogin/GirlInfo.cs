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
            ar.DoSomething(ref Head);
            ar.DoSomething(ref Day);
            ar.DoSomething(ref Collect);
            ar.DoSomething(ref Activity);
            ar.DoSomething(ref Lock);
            ar.DoSomething(ref Girl_Feeling);
        }
    }
}
