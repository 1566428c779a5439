/*
 * Heartbeat request whose Serialize leaves the archive untouched.
 */
using ProtocolBuffer;

namespace ProtoLogin
{
    //心跳, 没有字段
    public class CTS_Heartbeat : IExtensible
    {
        public void Serialize(IArchive ar)
        {
        }
    }
}
