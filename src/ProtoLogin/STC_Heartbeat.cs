/*
 * Heartbeat reply whose Serialize leaves the archive untouched.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    //心跳回应, 没有字段
    public class STC_Heartbeat : IExtensible
    {
        public void Serialize(IArchive ar)
        {
        }
    }
}
