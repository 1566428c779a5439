/*
 * Tests resource downloading against a local WebServer, using a fresh persistent data path and web
 * root for each test. Write, Package and Versions build the files on disk: a protobuf
 * FileBufferList holding one text file, and a FileVersionList with every byte inverted. Start
 * resets the loop, starts the server and points CurrentBundleVersion.download at it. The tests
 * cover DownLoadManager with its MD5 maps, LoadAsset resuming and unpacking, and HotUpdate
 * unpacking once and posting changed files. Errors counts "[Error]" log lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using GameServer;
using ProtocolBuffer;
using ProtocolBuffer.HotUpdate;
using TinyTeam.UI;
using UnityEngine;
using Utility;
using Xunit;
using static ProtocolTests;

public class DownLoadTests
{
    static void Write(string file, byte[] bytes)
    {
        // Creates any missing parent folders first; this does nothing when they already exist.
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllBytes(file, bytes);
    }

    // a resource package holding one text file
    static byte[] Package(string path, string text)
    {
        // The stored path is where the file is unpacked: "Memory/Resource/Movie/v1.mp4" ends up
        // below the sync folder.
        FileBufferList list = new FileBufferList();
        list.AllFile.Add(new FileBuffer { path = path, buffer = Encoding.UTF8.GetBytes(text) });
        return Pack(list);
    }

    // a version list "num path md5,…" as FileVersionFunc writes it (bytes inverted)
    static byte[] Versions(string files)
    {
        FileVersionList list = new FileVersionList();
        foreach (string[] f in files.Split(',').Select(f => f.Split(' ')))
        {
            list.AllFile.Add(new FileVersion { num = ushort.Parse(f[0]), path = f[1], md5 = f[2] });
        }
        return Pack(list).Select(b => (byte)(0xff - b)).ToArray();
    }

    static WebServer Start()
    {
        PlayerLoop.Reset();
        Application.persistentDataPath = NewDir();
        WebServer web = new WebServer { root = NewDir() };
        web.Start();
        // The download base is stored without its trailing slash.
        CurrentBundleVersion.download = web.url.TrimEnd('/');
        return web;
    }

    static int Errors()
    {
        // The read is done under a lock on the list, because log lines can be added while a
        // download is running.
        lock (Debug.logs)
        {
            return Debug.logs.Count(l => l.StartsWith("[Error]"));
        }
    }

    [Fact]
    public void DownLoadManagerChecksUnpacksAndRecords()
    {
        using WebServer web = Start();
        string maps = ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "ResMD5MapJson/";
        byte[] pack = Package("Memory/Resource/Movie/v1.mp4", "movie");
        // An uppercase hex MD5 of the exact package bytes, used as the expected hash of m1 and m2.
        string md5 = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(pack));
        Write(web.root + "/chinamovie/m1.o", pack);
        // "bad" is listed only in the second map, with the hash "0", so its download cannot pass
        // the check.
        Write(web.root + "/chinamovie/bad.o", Package("x", "x"));
        string cached = Application.persistentDataPath + "/m2.o";
        // m2 is already on disk with the right hash and exists only in the cache, not on the
        // server.
        Write(cached, pack);
        Write(maps + "EncryptionVideoMD5Map.json", Encoding.UTF8.GetBytes("{\"m1\":\"" + md5 + "\",\"m2\":\"" + md5 + "\"}"));
        Write(maps + "NoEncryptionVideoMD5Map.json", Encoding.UTF8.GetBytes("{\"m1\":\"0\",\"bad\":\"0\"}"));
        Write(maps + "EncryptionXIEZHENMD5Map.json", Encoding.UTF8.GetBytes("{}"));
        Write(maps + "NoEncryptionVoiceMD5Map.json", Encoding.UTF8.GetBytes("{\"voice\":\"" + md5 + "\"}"));
        MainThread.Install();
        DownLoadManager mgr = DownLoadManager.Instance;
        bool inited = false;
        mgr.Init(() => inited = true);
        // the first map wins, later ones add names
        Assert.True(inited && mgr.CheckResIsNew("m1", cached) && mgr.CheckResIsNew("voice", cached));

        List<string> events = new List<string>();
        EventManager.Instance.AddEventListener(EventID.DownloadSuccess, a => events.Add("ok " + a[0]));
        EventManager.Instance.AddEventListener(EventID.DownloadFaile, a => events.Add("fail"));
        string done = null, failed = null;
        // The true argument shows UIDownLoadPage while the download runs.
        mgr.DownLoad("v1", "m1", DownLoadTypeEm.Video, true, s => done = s);
        Assert.True(TTUIPage.CheckIsShowing<UIDownLoadPage>());
        Assert.True(PlayerLoop.RunUntil(() => done != null));
        Assert.Equal("movie", File.ReadAllText(ABConstConfig.GetPersistentPath_FileStream_SyncFolder + "Memory/Resource/Movie/v1.mp4"));
        // The local map records only m1; m2 is not listed even though it is in the cache.
        Assert.Equal("{\"m1\":\"" + md5 + "\"}", File.ReadAllText(maps + "LocalResMD5Map.json"));
        // The package moves from the temp cache to the final cache path.
        Assert.True(File.Exists(mgr.LocalCacheUrl("m1")) && !File.Exists(mgr.LocalTempCacheUrl("m1")));
        Assert.False(TTUIPage.CheckIsShowing<UIDownLoadPage>() || NetLinkerWaitMgr.instance.gameObject.activeSelf);
        Assert.Equal(("v1", 0), (done, Errors()));

        mgr.DownLoad("b", "bad", DownLoadTypeEm.Video, false, s => done = s, s => failed = s);
        Assert.True(PlayerLoop.RunUntil(() => failed != null));
        // A failed check removes the download record and both cache files, and shows the failure
        // message.
        Assert.Null(mgr.GetDownLoadDataVo("b"));
        Assert.False(File.Exists(mgr.LocalTempCacheUrl("bad")) || File.Exists(mgr.LocalCacheUrl("bad")));
        Assert.Equal("资源下载失败！", SystemMessage.Instance.strMessage);

        // a cached package with the right MD5 is unpacked without a download
        mgr.DownLoad("v2", "m2", DownLoadTypeEm.Video, false, s => done = s);
        Assert.True(PlayerLoop.RunUntil(() => done == "v2"));
        // No request names m2, so the cached package was unpacked in place.
        Assert.DoesNotContain(web.requests, r => r.path.Contains("m2"));
        Assert.Equal(new[] { "ok v1", "fail", "ok v2" }, events);
    }

    [Fact]
    public void LoadAssetStopsResumesAndUnpacks()
    {
        using WebServer web = Start();
        // A fixed seed makes the 1 MB body the same on every run.
        byte[] big = new byte[1000000];
        new System.Random(1).NextBytes(big);
        Write(web.root + "/big.o", big);
        string save = Application.persistentDataPath + "/big.o";
        ManagerScript.Instance.StartCoroutine(new LoadAsset("big").DownLoadFile(web.url + "big.o", save, true));
        // Progress is already below 1 just after StartCoroutine returns.
        Assert.True(LoadAsset.Dic_Progress["big"].progress < 1);
        // The bar is tied to the download by filename.
        DownLoad bar = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("DownLoad"))).GetComponentInChildren<DownLoad>();
        bar.filename = "big";
        bar.bDownLoad = true;
        // a second download of the same name stops the first and goes on from its file
        ManagerScript.Instance.StartCoroutine(new LoadAsset("big").DownLoadFile(web.url + "big.o", save, true));
        Assert.True(PlayerLoop.RunUntil(() => bar.Percent.text == "100%"));
        Assert.Equal(1f, bar.Load_out.fillAmount);
        Assert.Equal(big, File.ReadAllBytes(save));
        GameObject parent = bar.transform.parent.gameObject;
        // About a second after 100%, the bar's parent is destroyed and the progress table is
        // emptied.
        PlayerLoop.RunSeconds(1.1f);
        Assert.False(parent);
        Assert.Empty(LoadAsset.Dic_Progress);

        Write(web.root + "/pkg.o", Package("Memory/a.txt", "pkg"));
        ManagerScript.Instance.StartCoroutine(new LoadAsset("pkg").DownLoadPackage(web.url + "pkg.o", "pkg"));
        // AlowType 0 together with the unpacked file marks a finished package. The unpack root is
        // the SyncFolder under persistentDataPath.
        Assert.True(PlayerLoop.RunUntil(() => ServerRes.Instance.AlowType == 0 && File.Exists(Application.persistentDataPath + "/SyncFolder/Memory/a.txt")));
        Assert.Equal("pkg", File.ReadAllText(Application.persistentDataPath + "/SyncFolder/Memory/a.txt"));
        // FreePort has no listener, so the connection fails and AlowType must become 2.
        ManagerScript.Instance.StartCoroutine(new LoadAsset("dead").DownLoadPackage("http://127.0.0.1:" + WebServer.FreePort() + "/dead.o", "dead"));
        Assert.True(PlayerLoop.RunUntil(() => ServerRes.Instance.AlowType == 2));

        // the connection drops part way: the download ends and its entry goes
        TcpListener cut = new TcpListener(IPAddress.Loopback, 0);
        cut.Start();
        Task.Factory.StartNew(() =>
        {
            while (true)
            {
                using Socket s = cut.AcceptSocket();
                s.Receive(new byte[4096]);
                s.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000000\r\nConnection: close\r\n\r\n"));
                s.Send(new byte[1000]);
            }
        }, TaskCreationOptions.LongRunning);
        ManagerScript.Instance.StartCoroutine(new LoadAsset("cut").DownLoadPackage("http://127.0.0.1:" + ((IPEndPoint)cut.LocalEndpoint).Port + "/cut.o", "cut"));
        // The entry exists as soon as the coroutine starts, and must be gone once the short body
        // ends.
        Assert.True(LoadAsset.Dic_Progress.ContainsKey("cut"));
        Assert.True(PlayerLoop.RunUntil(() => !LoadAsset.Dic_Progress.ContainsKey("cut")));
        cut.Stop();
    }

    [Fact]
    public void HotUpdateUnpacksOncePerVersionAndPostsChangedFiles()
    {
        using WebServer web = Start();
        string persistent = Application.persistentDataPath;
        // Area "cn" picks the package at myasset/android/cn/asset.o.
        ManagerScript.Instance.area = "cn";
        Write(web.root + "/myasset/android/cn/asset.o", Package("res/a.txt", "asset"));
        // The Loading object starts inactive, and Init is expected to turn it on.
        GameObject go = new GameObject("Loading");
        go.SetActive(false);
        Loading loading = go.AddComponent<Loading>();
        HotUpdate.VersionUrl = web.url + "ch_normal/";
        HotUpdate.VersionPack = web.url;
        HotUpdate hot = new HotUpdate(ManagerScript.Instance);
        AppUpdateInfo info = new AppUpdateInfo();
        Assert.Equal("0.0.0.0", info.GetCurrentSourceVersion());
        ManagerScript.Instance.StartCoroutine(hot.Init(loading));
        Assert.True(PlayerLoop.RunUntil(() => PlayerPrefs.HasKey("HotUpdate")));
        Assert.Equal("asset", File.ReadAllText(persistent + "/res/a.txt"));
        Assert.Equal(Application.version, info.GetCurrentSourceVersion());
        Assert.True(go.activeSelf);
        // A second Init for the same version sends no new request within three frames.
        int count = web.requests.Count;
        ManagerScript.Instance.StartCoroutine(hot.Init(loading));
        PlayerLoop.RunFrames(3);
        Assert.Equal(count, web.requests.Count);

        // The local and remote version.md5 differ, so the two version lists are compared.
        Write(persistent + "/version.md5", Encoding.UTF8.GetBytes("old"));
        Write(persistent + "/version", Versions("1 a.txt A,2 b.txt B,3 gone.txt G"));
        Write(web.root + "/ch_normal/assets/version.md5", Encoding.UTF8.GetBytes("new"));
        // Against the local list, a.txt is unchanged, b.txt changed from B to X, c.txt is new and
        // gone.txt was dropped. The post therefore carries nums 2 and 5 and nothing for the
        // dropped file.
        Write(web.root + "/ch_normal/assets/version", Versions("1 a.txt A,2 b.txt X,5 c.txt C"));
        ManagerScript.Instance.StartCoroutine(hot.CheckVersion(loading));
        Assert.True(PlayerLoop.RunUntil(() => web.requests.Any(r => r.path == "")));
        WebServer.Request post = web.requests.Single(r => r.path == "");
        // The ch field is the last path segment of VersionUrl.
        Assert.Equal(("ch_normal", "2,5"), (post.form["ch"], post.form["data"]));
        Assert.Equal(0, Errors());
    }
}
