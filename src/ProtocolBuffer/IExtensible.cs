namespace ProtocolBuffer
{
    /// <summary>
    /// A message: one Serialize call both writes and reads its fields, in the same order.
    /// </summary>
    public interface IExtensible
    {
        void Serialize(IArchive ar);
    }
}
