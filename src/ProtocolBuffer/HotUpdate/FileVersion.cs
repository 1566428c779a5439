/*
 * One entry of a version list: a file number, its relative path and its MD5, serialized in that
 * order; CheckVersion posts the number of each new or changed file.
 */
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
            ar.Serialize(ref num);
            ar.Serialize(ref path);
            ar.Serialize(ref md5);
        }
    }
}
