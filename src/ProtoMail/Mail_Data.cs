using ProtocolBuffer;

namespace ProtoMail
{
    /// <summary>
    /// One mail of the user/mails list (read from JSON by JsonMapper).
    /// </summary>
    public class Mail_Data : IExtensible
    {
        public byte read;//1 once read
        public Mail_Data()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref read);
        }
    }
}
