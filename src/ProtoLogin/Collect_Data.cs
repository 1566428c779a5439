/*
 * One girl's collection as six Collect_Item lists, which Serialize handles in the fixed order hy,
 * yy, xz, zp, zc, zl that both ends must share.
 */
using System.Collections.Generic;
using ProtocolBuffer;

namespace ProtoLogin
{
    /// <summary>
    /// One girl's collection, one list per kind.
    /// </summary>
    public class Collect_Data : IExtensible
    {
        public List<Collect_Item> hy = new List<Collect_Item>();//memories
        public List<Collect_Item> yy = new List<Collect_Item>();
        public List<Collect_Item> xz = new List<Collect_Item>();//photo sets
        public List<Collect_Item> zp = new List<Collect_Item>();
        public List<Collect_Item> zc = new List<Collect_Item>();//treasures
        public List<Collect_Item> zl = new List<Collect_Item>();
        public Collect_Data()
        {

        }
        public void Serialize(IArchive ar)
        {
            // Lists are passed without ref, so the archive can only read or fill the existing
            // instances, which is why each field starts as a new list.
            ar.Serialize(hy);
            ar.Serialize(yy);
            ar.Serialize(xz);
            ar.Serialize(zp);
            ar.Serialize(zc);
            ar.Serialize(zl);
        }
    }
}
