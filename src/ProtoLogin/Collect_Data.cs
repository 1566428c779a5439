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
            if (hy.Count != 0)
            {
                ushort len_t = (ushort)hy.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(hy[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Item item = new Collect_Item();
                    ar.DoSomething(item);
                    hy.Add(item);
                }
            }
            if (yy.Count != 0)
            {
                ushort len_t = (ushort)yy.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(yy[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Item item = new Collect_Item();
                    ar.DoSomething(item);
                    yy.Add(item);
                }
            }
            if (xz.Count != 0)
            {
                ushort len_t = (ushort)xz.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(xz[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Item item = new Collect_Item();
                    ar.DoSomething(item);
                    xz.Add(item);
                }
            }
            if (zp.Count != 0)
            {
                ushort len_t = (ushort)zp.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(zp[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Item item = new Collect_Item();
                    ar.DoSomething(item);
                    zp.Add(item);
                }
            }
            if (zc.Count != 0)
            {
                ushort len_t = (ushort)zc.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(zc[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Item item = new Collect_Item();
                    ar.DoSomething(item);
                    zc.Add(item);
                }
            }
            if (zl.Count != 0)
            {
                ushort len_t = (ushort)zl.Count;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    ar.DoSomething(zl[i]);
                }
            }
            else
            {
                ushort len_t = 0;
                ar.DoSomething(ref len_t);
                for (int i = 0; i < len_t; i++)
                {
                    Collect_Item item = new Collect_Item();
                    ar.DoSomething(item);
                    zl.Add(item);
                }
            }
        }
    }
}
