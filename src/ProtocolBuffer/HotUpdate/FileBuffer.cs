/*
 * One file in a hot-update package: a relative path and its bytes. It is serialized through an
 * IArchive as the path, an int length, and then each byte.
 */
using UnityEngine;

namespace ProtocolBuffer.HotUpdate
{
    public class FileBuffer : IExtensible
    {
        public string path;
        public byte[] buffer;

        public FileBuffer()
        {
        }

        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref path);
            // A non-null buffer is written with its real length. With no buffer, len_t goes by
            // ref, so whatever length the archive leaves in it sizes a new array, which is then
            // filled byte by byte.
            if (buffer != null)
            {
                int len_t = buffer.Length;
                ar.Serialize(ref len_t);
                for (int i = 0; i < buffer.Length; i++)
                {
                    ar.Serialize(ref buffer[i]);
                }
            }
            else
            {
                int len_t = 0;
                ar.Serialize(ref len_t);
                buffer = new byte[len_t];
                for (int i = 0; i < len_t; i++)
                {
                    ar.Serialize(ref buffer[i]);
                }
            }
        }
    }
}
