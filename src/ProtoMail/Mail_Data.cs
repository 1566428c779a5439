namespace ProtoMail
{
    /// <summary>
    /// One mail of the user/mails list (read from JSON by JsonMapper).
    /// </summary>
    public class Mail_Data
    {
        public byte read;//1 once read
    }
}
