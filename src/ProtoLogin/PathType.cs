namespace ProtoLogin
{
    /// <summary>
    /// The story path of the girl's day. It travels as a byte: lines only cast the number the
    /// server sends (STC_ChangeDay.path) to it and copy it, so no value is named here.
    /// </summary>
    public enum PathType : byte
    {
    }
}
