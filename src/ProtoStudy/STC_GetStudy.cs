using ProtocolBuffer;

namespace ProtoStudy
{
    /// <summary>
    /// A study reward: value for the study's attribute, then two attribute types and values.
    /// </summary>
    public class STC_GetStudy : IExtensible
    {
        public byte num;
        public ushort value;
        public byte type1;
        public ushort value1;
        public byte type2;
        public ushort value2;
        public STC_GetStudy()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref num);
            ar.Serialize(ref value);
            ar.Serialize(ref type1);
            ar.Serialize(ref value1);
            ar.Serialize(ref type2);
            ar.Serialize(ref value2);
        }
    }
}
