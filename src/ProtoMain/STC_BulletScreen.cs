using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoMain
{
    /// <summary>
    /// The bullet comments of a video.
    /// </summary>
    public class STC_BulletScreen : IExtensible
    {
        public ushort video_time_before;
        public List<string> bullet_list = new List<string>();
        public STC_BulletScreen()
        {

        }
        public void Serialize(IArchive ar)
        {
            ar.DoSomething(ref video_time_before);
            if (bullet_list.Count != 0)
            {
                ushort len_t = (ushort)bullet_list.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    string item = bullet_list[i];
                    ar.DoSomething(ref item);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    string item = null;
                    ar.DoSomething(ref item);
                    bullet_list.Add(item);
                }
            }
        }
    }
}
