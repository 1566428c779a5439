/*
 * The played girl's data. Serialize goes through the fields in declaration order, and the lists
 * and TaskData are passed as existing objects, so each starts non-null.
 */
using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// The data of the girl being played (STC_GirlData).
    /// </summary>
    public class GirlBinaryData : IExtensible
    {
        public ushort GirlId;
        public ushort Girl_Feeling;
        public PathType Girl_Path;
        public byte Girl_Progress;
        public List<PY_Data> Girl_pylist = new List<PY_Data>();//one feed record per day
        public List<ushort> Girl1_wxlist = new List<ushort>();
        public List<int> PassTime = new List<int>();//one entry per day passed
        public GZ_Data TaskData = new GZ_Data();
        public GirlBinaryData()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.Serialize(ref GirlId);
            ar.Serialize(ref Girl_Feeling);
            // The enum goes through a byte local because ref cannot pass the enum field as a byte.
            // On write the current path is copied out, and on read the archive fills the local,
            // which is then cast back.
            byte path = (byte)Girl_Path;
            ar.Serialize(ref path);
            Girl_Path = (PathType)path;
            ar.Serialize(ref Girl_Progress);
            ar.Serialize(Girl_pylist);
            ar.Serialize(Girl1_wxlist);
            ar.Serialize(PassTime);
            ar.Serialize(TaskData);
        }
    }
}
