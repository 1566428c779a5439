/*
 * The version list that HotUpdate.CheckVersion compares: a ushort count followed by each
 * FileVersion, read or written through an IArchive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ProtocolBuffer.HotUpdate
{
    public class FileVersionList : IExtensible
    {
        public List<FileVersion> AllFile = new List<FileVersion>();

        public void Serialize(IArchive ar)
        {
            // A non-empty list is written. An empty list reads, creating as many FileVersion
            // entries as the count the archive leaves in len_t. Counts above 65535 wrap when cast
            // to ushort.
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
                    FileVersion FOption = new FileVersion();
                    ar.Serialize(FOption);
                    AllFile.Add(FOption);
                }
            }
        }
    }
}
