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
            ar.DoSomething(ref GirlId);
            ar.DoSomething(ref Girl_Feeling);
            byte path = (byte)Girl_Path;
            ar.DoSomething(ref path);
            Girl_Path = (PathType)path;
            ar.DoSomething(ref Girl_Progress);
            if (Girl_pylist.Count != 0)
            {
                ushort len_t = (ushort)Girl_pylist.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(Girl_pylist[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    PY_Data item = new PY_Data();
                    ar.DoSomething(item);
                    Girl_pylist.Add(item);
                }
            }
            if (Girl1_wxlist.Count != 0)
            {
                ushort len_t = (ushort)Girl1_wxlist.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ushort item = Girl1_wxlist[i];
                    ar.DoSomething(ref item);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ushort item = 0;
                    ar.DoSomething(ref item);
                    Girl1_wxlist.Add(item);
                }
            }
            if (PassTime.Count != 0)
            {
                ushort len_t = (ushort)PassTime.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    int item = PassTime[i];
                    ar.DoSomething(ref item);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    int item = 0;
                    ar.DoSomething(ref item);
                    PassTime.Add(item);
                }
            }
            ar.DoSomething(TaskData);
        }
    }
}
