/*
 * Checks the Serializer round trip and the two folder-packing helpers. Pack serializes into a
 * fixed buffer and keeps only the bytes up to where the Serializer left the offset. The folder
 * tests build a small tree with a .meta file and pack it with FileBufferFunc or FileVersionFunc.
 * They then unpack into fresh temp folders and poll bDoThread until the unpack ends, comparing
 * content, layout and MD5 hashes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ProtocolBuffer;
using ProtocolBuffer.HotUpdate;
using Xunit;

public class ProtocolTests
{
    /// <summary>
    /// Used by MainTests as well to build handler input; messages here stay within the 4096-byte
    /// buffer.
    /// </summary>
    internal static byte[] Pack(IExtensible message)
    {
        byte[] buffer = new byte[4096];
        int offset = 0;
        // Serialize advances offset past the last byte written, so Take(offset) returns exactly
        // the message.
        Serializer.Serialize(message, buffer, ref offset);
        return buffer.Take(offset).ToArray();
    }

    [Fact]
    public void MessagesComeBackFieldForField()
    {
        ProtoDate.CTS_Collect collect = new ProtoDate.CTS_Collect { girlid = 1003, type = 5, id = 65000 };
        byte[] bytes = Pack(collect);
        // The first four bytes, read as an Int32, hold the whole message length including those
        // four bytes.
        Assert.Equal(bytes.Length, BitConverter.ToInt32(bytes, 0));
        ProtoDate.CTS_Collect collectBack = new ProtoDate.CTS_Collect();
        Serializer.Deserialize(collectBack, bytes);
        Assert.Equal((1003, (byte)5, (ushort)65000), (collectBack.girlid, collectBack.type, collectBack.id));

        ProtoBag.STC_NotifyFudai fudai = new ProtoBag.STC_NotifyFudai();
        // 4000000001 is above int.MaxValue (2147483647), so this checks that an unsigned field
        // keeps its full range through the overload taking a start offset of 0.
        Serializer.Deserialize(fudai, Pack(new ProtoBag.STC_NotifyFudai { itemid = 4000000001 }), 0);
        Assert.Equal(4000000001u, fudai.itemid);

        FileVersionList list = new FileVersionList();
        // A non-ASCII path and short hex strings must come back unchanged and in list order.
        list.AllFile.Add(new FileVersion { num = 1, path = "a/图.png", md5 = "0A" });
        list.AllFile.Add(new FileVersion { num = 2, path = "b.txt", md5 = "FF" });
        FileVersionList listBack = new FileVersionList();
        Serializer.Deserialize(listBack, Pack(list));
        Assert.Equal(new[] { "1 a/图.png 0A", "2 b.txt FF" }, listBack.AllFile.Select(f => f.num + " " + f.path + " " + f.md5));
    }

    [Fact]
    public void NestedListsComeBack()
    {
        ProtoLogin.RoleData role = new ProtoLogin.RoleData { Name = "名字", Gold = 7 };
        // The zero byte inside the list must survive the round trip, and the empty hy list must
        // come back with count 0.
        role.Shop_List.AddRange(new byte[] { 1, 0 });
        ProtoLogin.Collect_Data collect = new ProtoLogin.Collect_Data();
        collect.zc.Add(new ProtoLogin.Collect_Item { id = 9, type = 5, count = 2 });
        role.Collect_List.Add(collect);
        role.BinaryData.Bag_List.Add(new ProtoLogin.Bag_Item { count = 3, equip = 1 });
        ProtoLogin.RoleData roleBack = new ProtoLogin.RoleData();
        Serializer.Deserialize(roleBack, Pack(role));
        Assert.Equal(("名字", 7u), (roleBack.Name, roleBack.Gold));
        Assert.Equal(new byte[] { 1, 0 }, roleBack.Shop_List);
        Assert.Equal((0, 9, 2), (roleBack.Collect_List[0].hy.Count, roleBack.Collect_List[0].zc[0].id, roleBack.Collect_List[0].zc[0].count));
        Assert.Equal(3, roleBack.BinaryData.Bag_List[0].count);

        ProtoLogin.GirlBinaryData girl = new ProtoLogin.GirlBinaryData { GirlId = 1002 };
        // 65535 is the largest ushort and -1 a negative int, the edge values for these two list
        // types.
        girl.Girl1_wxlist.Add(65535);
        girl.PassTime.AddRange(new[] { -1, 5 });
        ProtoLogin.GirlBinaryData girlBack = new ProtoLogin.GirlBinaryData();
        Serializer.Deserialize(girlBack, Pack(girl));
        Assert.Equal(1002, girlBack.GirlId);
        Assert.Equal(new ushort[] { 65535 }, girlBack.Girl1_wxlist);
        Assert.Equal(new[] { -1, 5 }, girlBack.PassTime);

        ProtoMain.STC_BulletScreen bullets = new ProtoMain.STC_BulletScreen();
        // An empty string inside a repeated field must be kept, not dropped.
        bullets.bullet_list.AddRange(new[] { "a", "" });
        ProtoMain.STC_BulletScreen bulletsBack = new ProtoMain.STC_BulletScreen();
        Serializer.Deserialize(bulletsBack, Pack(bullets));
        Assert.Equal(new[] { "a", "" }, bulletsBack.bullet_list);
    }

    internal static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "gametest_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Three files: one at the top, one two folders deep, and a .meta file that must not come out
    /// of an unpack.
    /// </summary>
    private static string MakeTree()
    {
        string src = NewDir();
        Directory.CreateDirectory(Path.Combine(src, "sub", "deep"));
        File.WriteAllText(Path.Combine(src, "top.txt"), "top");
        File.WriteAllText(Path.Combine(src, "sub", "deep", "a.json"), "{\"a\":1}");
        File.WriteAllText(Path.Combine(src, "skip.meta"), "meta");
        return src;
    }

    private static void Wait(FileBufferFunc func)
    {
        // Polls at most 500 times at 10 ms, about five seconds, and then asserts that the flag
        // cleared, so a stuck unpack fails instead of passing early.
        for (int i = 0; i < 500 && func.bDoThread; i++)
        {
            Thread.Sleep(10);
        }
        Assert.False(func.bDoThread);
    }

    [Fact]
    public void FolderTreeIsPackedAndUnpacked()
    {
        string src = MakeTree();
        string package = Path.Combine(NewDir(), "res.pkg");
        new FileBufferFunc().Package(src, package);

        string fromFile = NewDir();
        FileBufferFunc func = new FileBufferFunc();
        func.UnPackage(package, fromFile);
        Wait(func);
        Assert.Equal("{\"a\":1}", File.ReadAllText(Path.Combine(fromFile, "sub", "deep", "a.json")));
        Assert.Equal("top", File.ReadAllText(Path.Combine(fromFile, "top.txt")));
        Assert.False(File.Exists(Path.Combine(fromFile, "skip.meta")));

        string listPackage = Path.Combine(NewDir(), "list.pkg");
        // The list overload takes src as its base, so the entry's path is relative to it and
        // unpacks under sub/deep; the byte overload must yield exactly that one file.
        new FileBufferFunc().Package(new System.Collections.Generic.List<string> { Path.Combine(src, "sub", "deep", "a.json") }, listPackage, src);
        string fromBytes = NewDir();
        func = new FileBufferFunc();
        func.UnPackage(File.ReadAllBytes(listPackage), fromBytes);
        Wait(func);
        Assert.Equal(new[] { Path.Combine(fromBytes, "sub", "deep", "a.json") }, Directory.GetFiles(fromBytes, "*", SearchOption.AllDirectories));
    }

    [Fact]
    public void UnpackKeepsInsideTargetAndReadsWindowsSeparators()
    {
        FileBufferList list = new FileBufferList();
        // The ../ entry must not land beside the target, and a backslash in a stored path is read
        // as a folder separator.
        list.AllFile.Add(new FileBuffer { path = "../escape.txt", buffer = new byte[] { 1 } });
        list.AllFile.Add(new FileBuffer { path = "win\\inner.txt", buffer = new byte[] { 2 } });
        string root = NewDir();
        string target = Path.Combine(root, "target");
        FileBufferFunc func = new FileBufferFunc();
        func.UnPackage(Pack(list), target);
        Wait(func);
        Assert.False(File.Exists(Path.Combine(root, "escape.txt")));
        Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(Path.Combine(target, "win", "inner.txt")));
    }

    [Fact]
    public void VersionListKeepsNumbersAndMd5s()
    {
        string src = MakeTree();
        string save = Path.Combine(NewDir(), "version");
        FileVersionFunc func = new FileVersionFunc();
        func.Package(src, save);
        byte[] saved = File.ReadAllBytes(save);
        // The first Int32 holds the bitwise complement of the file length: a 100-byte file stores
        // ~100 = -101.
        Assert.Equal(saved.Length, ~BitConverter.ToInt32(saved, 0));

        FileVersionList list = new FileVersionFunc().UnPackage(save);
        // Entries are numbered from 1 in the order shown, with paths relative to src using the
        // platform separator; the .meta file gets no entry.
        Assert.Equal(new[] { "1 top.txt", "2 " + Path.Combine("sub", "deep", "a.json") }, list.AllFile.Select(f => f.num + " " + f.path));
        // Hashes are uppercase hex with no dashes: a file's hash is taken over its UTF-8 content,
        // and the package's hash is written to a .md5 file beside it.
        string md5 = BitConverter.ToString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes("top"))).Replace("-", "");
        Assert.Equal(md5, list.AllFile[0].md5);
        string packageMd5 = BitConverter.ToString(System.Security.Cryptography.MD5.HashData(File.ReadAllBytes(save))).Replace("-", "");
        Assert.Equal(packageMd5, File.ReadAllText(save + ".md5"));
        // The MD5 of "abc" checks the string helper against a known value in the same uppercase
        // form.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", func.getMD5HashWithStr("abc"));
    }
}
