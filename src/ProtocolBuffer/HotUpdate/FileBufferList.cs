/*
 * A hot-update package's list of files, serialized through an IArchive as a ushort count followed
 * by each FileBuffer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ProtocolBuffer.HotUpdate
{
    public class FileBufferList : IExtensible
    {
        public List<FileBuffer> AllFile = new List<FileBuffer>();

        public void Serialize(IArchive ar)
        {
            // A non-empty list is written. An empty one takes the reading path, where the count
            // the archive leaves in len_t decides how many FileBuffers are created and appended.
            // The count is a ushort, so a list of 70000 files is written as 4464.
            if (AllFile.Count != 0)
            {
                ushort len_t = (ushort)AllFile.Count;
                ar.Serialize(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.Serialize(AllFile[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.Serialize(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    FileBuffer FBuffer = new FileBuffer();
                    ar.Serialize(FBuffer);
                    AllFile.Add(FBuffer);
                }
            }
        }
    }
}
