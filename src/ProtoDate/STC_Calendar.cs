using ProtocolBuffer;

namespace ProtoDate
{
    /// <summary>
    /// A calendar event starts: the place and the event id.
    /// </summary>
    public class STC_Calendar : IExtensible
    {
        public byte placeid;
        public byte id;
        public STC_Calendar()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref placeid);
            ar.Serialize(ref id);
        }
    }
}
