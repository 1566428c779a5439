/*
 * A video's bullet comments. Serialize handles video_time_before as a ushort and then the string
 * list, which is passed without ref, so the archive works on the existing list.
 */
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
            ar.Serialize(ref video_time_before);
            ar.Serialize(bullet_list);
        }
    }
}
