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
            ar.DoSomething(ref num);
            ar.DoSomething(ref value);
            ar.DoSomething(ref type1);
            ar.DoSomething(ref value1);
            ar.DoSomething(ref type2);
            ar.DoSomething(ref value2);
        }
    }
}
