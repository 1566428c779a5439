/*
 * Runs HttpManager, NetLinkerManager and NoticeCanvas against a local WebServer whose canned
 * answers are keyed by path. The first test covers a signed GET with the wait UI, a form POST, a
 * refused connection, and a silent server that is tried twice before a null error. The second test
 * covers NoticeCanvas: it shows the announcement, only logs on an error code, and leaves its text
 * alone when destroyed before the reply arrives. Waiting reports whether the NetLinkerWaitMgr
 * object is active.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HttpTests
{
    static bool Waiting()
    {
        return NetLinkerWaitMgr.instance.gameObject.activeSelf;
    }

    [Fact]
    public void SignedGetPostAndErrorCloseTheWaitUI()
    {
        PlayerLoop.Reset();
        using (WebServer web = new WebServer())
        {
            web.Start();
            web.answers["user/mails"] = "{\"code\":0,\"data\":[]}";
            web.answers["ali/login/sign"] = "{\"data\":{\"accountId\":\"77\"}}";
            GameMain.m_uid = "1001";
            GameMain.m_encrypt = "e5";
            string body = null, error = null;
            // With true, the wait UI shows until the reply comes, and uid, encrypt and the game
            // sign go into the query.
            HttpManager.GetInstance().Http_Get_Bytes(web.url + "user/mails", true, s => body = s, s => error = s);
            Assert.True(Waiting());
            Assert.True(PlayerLoop.RunUntil(() => body != null));
            Assert.Equal(web.answers["user/mails"], body);
            Assert.False(Waiting());
            WebServer.Request req = web.requests.Single();
            Assert.Equal(("user/mails", "1001", "e5", Util.CreatGameSign()), (req.path, req.query["uid"], req.query["encrypt"], req.query["sign"]));

            WWWForm form = new WWWForm();
            form.AddField("sid", "s 1");
            JsonData jd = null;
            NetLinkerManager.Http_Post_JsonData(web.url + "ali/login/sign", form, false, j => jd = j);
            Assert.True(PlayerLoop.RunUntil(() => jd != null));
            Assert.Equal("77", jd["data"]["accountId"].ToString());
            Assert.Equal("s 1", web.requests[1].form["sid"]);
            // A request with false carries no uid query.
            Assert.Null(web.requests[1].query["uid"]);
            Assert.False(Waiting());

            // Nothing listens on this port, so only the error callback runs and body keeps the
            // previous answer.
            HttpManager.GetInstance().Http_Get_Bytes("http://127.0.0.1:" + WebServer.FreePort() + "/street", false, s => body = s, s => error = s);
            Assert.True(PlayerLoop.RunUntil(() => error != null));
            Assert.Equal(web.answers["user/mails"], body);
            Assert.False(Waiting());

            // no answer: sent again after 5 s, given up after 5 s more with a null error
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            List<Socket> tries = new List<Socket>();
            int Tries()
            {
                while (silent.Pending())
                {
                    tries.Add(silent.AcceptSocket());
                }
                return tries.Count;
            }
            // With the last argument 2, exactly two attempts are expected, five seconds apart, and
            // then the error callback receives null.
            HttpManager.GetInstance().Http_Get_Bytes("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/street", false, s => body = s, s => error = s, 2);
            Assert.True(PlayerLoop.RunUntil(() => Tries() == 1));
            PlayerLoop.RunSeconds(5f);
            Assert.True(PlayerLoop.RunUntil(() => Tries() == 2));
            PlayerLoop.RunSeconds(5f);
            Assert.Equal((null, 2, false), (error, Tries(), Waiting()));
            silent.Stop();
        }
    }

    static NoticeCanvas OpenNotice()
    {
        // The text starts as "old", so any change shows that a reply was applied. The single frame
        // lets the canvas start its request.
        GameObject go = new GameObject("NoticeCanvas");
        NoticeCanvas notice = go.AddComponent<NoticeCanvas>();
        notice.mesText = go.AddComponent<Text>();
        notice.mesText.text = "old";
        PlayerLoop.RunFrame();
        return notice;
    }

    static bool Logged(string s)
    {
        lock (Debug.logs)
        {
            return Debug.logs.Any(l => l.Contains(s));
        }
    }

    [Fact]
    public void NoticeCanvasShowsTheAnnouncement()
    {
        PlayerLoop.Reset();
        using (WebServer web = new WebServer())
        {
            web.Start();
            CurrentBundleVersion.webGameServerIp = web.url;
            NoticeCanvas notice = OpenNotice();
            Assert.True(PlayerLoop.RunUntil(() => notice.mesText.text != "old"));
            // No canned answer exists for this path, and the canvas must end on this welcome text.
            Assert.Equal("欢迎来到游戏, 祝您游戏愉快!", notice.mesText.text);
            Assert.Equal("announcement/android", web.requests.Single().path);

            web.answers["announcement/android"] = "{\"code\":3,\"data\":\"bad\"}";
            notice = OpenNotice();
            // A non-zero code logs this error and keeps the old text.
            Assert.True(PlayerLoop.RunUntil(() => Logged("获取公告出错")));
            Assert.Equal("old", notice.mesText.text);

            web.answers["announcement/android"] = "{\"code\":0,\"data\":\"late\"}";
            notice = OpenNotice();
            // The canvas is destroyed before the reply arrives. The reply is still logged but the
            // text is not set.
            Object.DestroyImmediate(notice.gameObject);
            Assert.True(PlayerLoop.RunUntil(() => Logged("late")));
            Assert.Equal("old", notice.mesText.text);
        }
    }
}
