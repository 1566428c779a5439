using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// A resource to download: type 1 video, 2 picture, 3 video without progress page.
    /// </summary>
    public class STC_DownLoadPath : IExtensible
    {
        public byte type;
        public string name;
        public string path;
        public STC_DownLoadPath()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref type);
            ar.Serialize(ref name);
            ar.Serialize(ref path);
        }
    }
}
