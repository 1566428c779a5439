using UnityEngine;

namespace ProtocolBuffer.HotUpdate
{
    public class FileVersion : IExtensible
    {
        public ushort num;
        public string path;
        public string md5;

        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref num);
            ar.DoSomething(ref path);
            ar.DoSomething(ref md5);
        }
    }
}
