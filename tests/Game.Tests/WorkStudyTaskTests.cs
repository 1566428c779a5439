/*
 * Drives the work, study and task client handlers directly with packed server messages against a
 * freshly loaded panel, then checks the role data, the panel's item objects and the guide step
 * after each one. Each test goes open or start, finish, then pay or claim, and ends with
 * FinishedAtOnce, which repeats a start while subscribed and connected to a local socket server.
 * Across the asserts, a GZ_Data's starttime is 0 when idle, holds the start timestamp while
 * running and is 1 once finished. Open must run first in each test, because it builds the role,
 * girl and guide state that the handlers write to.
 */
using System.Linq;
using ExecuteFunc;
using GameServer;
using ProtoLogin;
using UnityEngine;
using Xunit;
using static DateTests;
using static ProtocolTests;

public class WorkStudyTaskTests
{
    // a fresh world with the panel open and the guide made; not subscribed and not connected (a send would throw)
    static T Open<T>(WebServer web, string path)
    {
        PlayerLoop.Reset();
        web.Start();
        // Points the game at the local web server so the subscription fetch that follows reads
        // that server's answer.
        CurrentBundleVersion.webGameServerIp = web.url;
        SubscriptionTests.Fetch();
        GameMain.m_RoleData = new RoleData();
        GameMain.m_GirlBinaryData = new GirlBinaryData();
        Commons.Instance.CreateGuide();
        // Loads the panel prefab by its Resources path, instantiates it and returns its component
        // of type T.
        return (Object.Instantiate(Resources.Load(path)) as GameObject).GetComponent<T>();
    }

    // subscribed (days > 0) and connected: the start sends the finish (type 2) at once; the stand-in's reply goes to the
    // handler that Handler.RegisterCmdMain registered and marks it done (the three finish requests are all num, type)
    static void FinishedAtOnce(WebServer web, int module, int id, System.Action start, GZ_Data gd, byte num)
    {
        // The answer must be replaced before the second Fetch, or the subscription stays as the
        // first fetch in Open left it.
        web.answers["user/subscribe"] = "{\"code\":0,\"data\":{\"days\":3,\"voucher\":0,\"had_try\":1}}";
        SubscriptionTests.Fetch();
        using SocketServer server = new SocketServer();
        bool connected = false;
        // Message 10000 sets the flag, and RunUntil pumps the loop until it is set, returning
        // false if it never is.
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10000, d => connected = true);
        ManagerScript.Instance.m_ClientNetwork.Connect("127.0.0.1", server.port);
        Assert.True(PlayerLoop.RunUntil(() => connected));
        start();
        // Waiting for starttime 1, the done mark, shows the finish request went out and its reply
        // came back through the handler.
        Assert.True(PlayerLoop.RunUntil(() => gd.starttime == 1));
        // The module and id pairs are 7/5 for work, 8/3 for study and 9/3 for task, as the three
        // callers pass them.
        ProtoWork.CTS_FilishWork cf = server.Received<ProtoWork.CTS_FilishWork>(module, id);
        Assert.Equal((num, 2), (cf.num, cf.type));
        // Also checks that the whole exchange logged no error.
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }

    /// <summary>
    /// Casts the enum to the byte type of byGuideStep so it can be compared and assigned.
    /// </summary>
    static byte Step(GuideStep s)
    {
        return (byte)s;
    }

    [Fact]
    public void WorkOpenStartFinishPay()
    {
        using WebServer web = new WebServer();
        WorkPanel panel = Open<WorkPanel>(web, "Work/WorkPanel");
        var items = panel.WorkMissionsScript.List_WMS;
        panel.bIsWorkBtn = true;
        // bIsWorkBtn is set before the open so the assert can show that the open clears it; num 2
        // unlocks item index 1, while item 0 stays locked.
        WorkHandler.STC_OpenWork(Pack(new ProtoWork.STC_OpenWork { num = 2 }));
        GZ_Data gd = GameMain.m_RoleData.BinaryData.Work_List.Single();
        Assert.Equal((2, 0, false, true, false), (gd.worknum, gd.starttime, items[1].LockObj.activeSelf, items[0].LockObj.activeSelf, panel.bIsWorkBtn));

        // A running job shows a count of 1 and disables the start buttons of the other items.
        WorkHandler.STC_StartWork(Pack(new ProtoWork.STC_StartWork { num = 2, timeStamp = 1000 }));
        Assert.Equal((1000, "1", true, false), (gd.starttime, panel.WorkCountText.text, items[1].WorkingObj.activeSelf, items[0].StartBtn.interactable));
        // the video path leaves it running; a normal finish marks it done, pay back to idle; the guide walks its two steps
        WorkHandler.STC_FilishWork(Pack(new ProtoWork.STC_FilishWork { num = 2, type = 1 }));
        // The guide is not on a work step here, so the step stays 0.
        Assert.Equal((1000, false, 0), (gd.starttime, items[1].VedioObj.activeSelf, Commons.Instance.byGuideStep));
        // Putting the guide on WorkLookEnd lets the normal finish move it to GetWorkEnd.
        Commons.Instance.byGuideStep = Step(GuideStep.WorkLookEnd);
        WorkHandler.STC_FilishWork(Pack(new ProtoWork.STC_FilishWork { num = 2, type = 0 }));
        Assert.Equal((1, false, true, Step(GuideStep.GetWorkEnd)), (gd.starttime, items[1].WorkingObj.activeSelf, items[1].GetObj.activeSelf, Commons.Instance.byGuideStep));
        WorkHandler.STC_PayWork(Pack(new ProtoWork.STC_PayWork { num = 2 }));
        // Paying clears the job, so starttime goes back to 0 and the start buttons work again.
        Assert.Equal((0, false, false, true), (gd.starttime, panel.WorkMissionsScript.bHasWork, items[1].GetObj.activeSelf, items[0].StartBtn.interactable));
        Assert.Equal(Step(GuideStep.GetWorkEnd) + 1, Commons.Instance.byGuideStep);

        FinishedAtOnce(web, 7, 5, () => WorkHandler.STC_StartWork(Pack(new ProtoWork.STC_StartWork { num = 2, timeStamp = 2000 })), gd, 2);
        // Work_Count counts both starts in this test, so it is 2.
        Assert.Equal(2, GameMain.m_RoleData.BinaryData.Work_Count);

        // the work panel not opened yet: the work still opens
        WorkPanel.Instance = null;
        // With no panel instance, the open only updates data, so the new GZ_Data is appended with
        // worknum 1.
        WorkHandler.STC_OpenWork(Pack(new ProtoWork.STC_OpenWork { num = 1 }));
        Assert.Equal(1, GameMain.m_RoleData.BinaryData.Work_List.Last().worknum);
    }

    [Fact]
    public void StudyStartFinishClaim()
    {
        using WebServer web = new WebServer();
        StudyPanel panel = Open<StudyPanel>(web, "Study/StudyPanel");
        var items = panel.StudyMissionsScript.List_SM;
        GZ_Data sd = GameMain.m_RoleData.BinaryData.StudyData;
        // The guide is placed on the study step so the claim below can move it past GetStudyEnd.
        Commons.Instance.byGuideStep = Step(GuideStep.SetOneEnd);
        panel.bClickStudyBtn = true;
        StudyHanlder.STC_StartStudy(Pack(new ProtoStudy.STC_StartStudy { num = 3, timeStamp = 1000 }));
        Assert.Equal((3, 1000, "1", false, true, false), (sd.worknum, sd.starttime, panel.StudyCountText.text, panel.bClickStudyBtn, items[2].WorkingObj.activeSelf, items[0].StartBtn.interactable));
        StudyHanlder.STC_FilishStudy(Pack(new ProtoStudy.STC_FilishStudy { num = 3, type = 0 }));
        Assert.Equal((1, true), (sd.starttime, items[2].GetObj.activeSelf));
        // In the asserted texts, type1 1 with value1 2 gives "+2" at index 0, type2 4 with value2
        // 1 gives "+1" at index 3, value 5 fills index 2, and index 1 stays empty.
        StudyHanlder.STC_GetStudy(Pack(new ProtoStudy.STC_GetStudy { num = 3, value = 5, type1 = 1, value1 = 2, type2 = 4, value2 = 1 }));
        Assert.Equal((0, 0, false, true), (sd.worknum, sd.starttime, items[2].GetObj.activeSelf, items[0].StartBtn.interactable));
        Assert.Equal(new[] { "+2", "", "+5", "+1" }, panel.StudyBilityPointsScript.arr_AddText.Select(t => t.text));
        Assert.Equal(Step(GuideStep.GetStudyEnd) + 1, Commons.Instance.byGuideStep);

        FinishedAtOnce(web, 8, 3, () => StudyHanlder.STC_StartStudy(Pack(new ProtoStudy.STC_StartStudy { num = 1, timeStamp = 2000 })), sd, 1);
    }

    [Fact]
    public void TaskCountersFinishAndClaim()
    {
        using WebServer web = new WebServer();
        MissionPanel panel = Open<MissionPanel>(web, "Mission/MissionPanel");
        var items = panel.MissionsScript.List_MI;
        RoleBinaryData bd = GameMain.m_RoleData.BinaryData;
        GZ_Data td = GameMain.m_GirlBinaryData.TaskData;
        // type 1 by num 1-8 raises that counter alone, 9 none; off its step the guide stays
        for (byte num = 1; num <= 9; num++)
        {
            // A timestamp of 100 never shows in these asserts, because type 1 only raises
            // counters.
            TaskHandler.STC_StartTask(Pack(new ProtoTask.STC_StartTask { num = num, type = 1, timestamp = 100 }));
        }
        Assert.Equal(new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 }, new[] { bd.ds_add, bd.zf_add, bd.wg_add, bd.hc_add, bd.hylg_add, bd.yy_add, bd.dl_add, bd.yh_add });
        // Item 1's NumText reads "3" after the counters, and the guide stays 0 because it was
        // never set to a mission step.
        Assert.Equal((0, "3"), (Commons.Instance.byGuideStep, items[1].NumText.text));

        Commons.Instance.byGuideStep = Step(GuideStep.SetMissionEnd);
        // With type 0 the task really starts, so TaskData takes num and the timestamp, and item
        // 1's NumText changes to "2".
        TaskHandler.STC_StartTask(Pack(new ProtoTask.STC_StartTask { num = 2, type = 0, timestamp = 1000 }));
        Assert.Equal((2, 1000, "2", true, false), (td.worknum, td.starttime, items[1].NumText.text, items[1].WorkingObj.activeSelf, items[0].StartBtn.interactable));
        TaskHandler.STC_FilishTask(Pack(new ProtoTask.STC_FilishTask { num = 2, type = 0 }));
        Assert.Equal((1, true), (td.starttime, items[1].GetObj.activeSelf));
        TaskHandler.STC_GetTask(Pack(new ProtoTask.STC_GetTask { num = 2 }));
        Assert.Equal((0, 0, false, Step(GuideStep.GetMissionEnd) + 1), (td.worknum, td.starttime, items[1].GetObj.activeSelf, (int)Commons.Instance.byGuideStep));
        // A video finish after the claim changes nothing, leaving starttime at 0 and the guide
        // where the claim left it.
        TaskHandler.STC_FilishTask(Pack(new ProtoTask.STC_FilishTask { num = 2, type = 1 }));
        Assert.Equal((0, false, Step(GuideStep.GetMissionEnd) + 1), (td.starttime, items[1].VedioObj.activeSelf, (int)Commons.Instance.byGuideStep));

        FinishedAtOnce(web, 9, 3, () => TaskHandler.STC_StartTask(Pack(new ProtoTask.STC_StartTask { num = 1, type = 0, timestamp = 2000 })), td, 1);
    }
}
