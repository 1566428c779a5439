/*
 * Checks that socket messages reach their handlers and that the bag replies update the bag UI. The
 * first test connects the client network to a local SocketServer and waits for the callback on
 * 10000. It runs the heartbeat, then sends login type 8 to end the heartbeat and destroy GameMain.
 * Finally it swaps every entry of m_CmdFuncs for a recorder and pushes one message per key. The
 * second test fills three bag entries, opens BagMain and feeds use, sell, wear and lucky bag
 * replies straight to BagHandler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using ExecuteFunc;
using GameServer;
using ProtoBag;
using ProtoLogin;
using TinyTeam.UI;
using UnityEngine;
using Xunit;
using static DateTests;
using static ProtocolTests;

public class DispatchTests
{
    [Fact]
    public void EveryRegisteredMessageReachesItsHandlerAndType8EndsTheHeartbeat()
    {
        PlayerLoop.Reset();
        using SocketServer socket = new SocketServer();
        GameMain main = Open<GameMain>("Main/GameMainCamera");
        bool up = false;
        // This callback is used as the sign that the connection is up before the test goes on.
        MonoSingletion<MessageCenter>.Instance.AddParseMessageCallback(10000, d => up = true);
        ManagerScript.Instance.m_ClientNetwork.Connect("127.0.0.1", socket.port);
        Assert.True(PlayerLoop.RunUntil(() => up));
        WeakNetWork.instance.StartHeartBeat();
        // The loop is advanced a little over five seconds before a heartbeat is expected on
        // command 2, 0.
        PlayerLoop.RunSeconds(5.1f);
        Assert.True(PlayerLoop.RunUntil(() => socket.Received<CTS_Heartbeat>(2, 0) != null));

        // logged in elsewhere: no more heartbeat, the game main goes
        socket.Push(new STC_Login { type = 8 }, 2, 2);
        // Unity's bool operator on a destroyed object gives false, so this waits until GameMain is
        // destroyed.
        Assert.True(PlayerLoop.RunUntil(() => !main));
        Assert.False(ManagerScript.Instance.IsInvoking("Heartbeat"));

        // ManagerScript's table holds every ExecuteFunc reply handler; each pair pushed by the
        // server reaches its entry, on the main thread
        Dictionary<ushort, ExecuteFunction> table = ManagerScript.Instance.m_ClientNetwork.m_CmdFuncs;
        // Counts every public static one-parameter method in the ExecuteFunc namespace and
        // compares it with the distinct methods in the table. Each handler must be registered, and
        // Distinct lets one method serve several commands.
        Assert.Equal(typeof(LoginHandler).Assembly.GetTypes().Where(t => t.Namespace == "ExecuteFunc").SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)).Count(m => m.GetParameters().Length == 1),
            table.Values.Select(f => f.Method).Distinct().Count());
        int mainThread = Thread.CurrentThread.ManagedThreadId;
        List<(ushort, int)> reached = new List<(ushort, int)>();
        // The loop runs over a copy of the keys, because its body writes into table.
        foreach (ushort cmd in table.Keys.ToList())
        {
            // The foreach variable is new on each pass, so each recorder logs its own key together
            // with the thread it ran on.
            table[cmd] = buffer => reached.Add((cmd, Thread.CurrentThread.ManagedThreadId));
            // A key holds the two command bytes as high and low byte: for main 2 and sub 5, the
            // key is 0x0205 (517), split here back into 2 and 5.
            socket.Push(new STC_Heartbeat(), cmd >> 8, cmd & 0xFF);
        }
        Assert.True(PlayerLoop.RunUntil(() => reached.Count == table.Count));
        // Both sides are sorted, so arrival order does not matter. Every pair must equal the
        // test's thread id, which means handlers run on the main loop and not on the socket
        // thread.
        Assert.Equal(table.Keys.OrderBy(k => k).Select(k => (k, mainThread)), reached.OrderBy(r => r.Item1));
    }

    [Fact]
    public void BagRepliesUseSellWearAndLuckyBag()
    {
        PlayerLoop.Reset();
        GameMain.m_RoleData = new RoleData();
        List<Bag_Item> list = GameMain.m_RoleData.BinaryData.Bag_List;
        // The middle entry has count 2 and equip 1, so it is the only cell expected to show the
        // equip marks.
        list.AddRange(new[] { new Bag_Item { count = 1 }, new Bag_Item { count = 2, equip = 1 }, new Bag_Item { count = 1 } });
        Open<GameMain>("Main/GameMainCamera");
        BagMain bag = Open<BagMain>("Bag/BagMain");
        PlayerLoop.RunFrame();
        // one cell an entry, with its index, count and equip marks
        BagItem[] items = bag.Grid.GetComponentsInChildren<BagItem>();
        // Each cell is written as "index count equipped".
        Assert.Equal(new[] { "0 1 False", "1 2 True", "2 1 False" }, items.Select(i => i.index + " " + i.CountTxt.text + " " + (i.Equip.activeSelf && i.ValueBack.activeSelf)));

        // use takes one off; the emptied slot goes and the items left are renumbered at once
        items[1].OnPointerClick(null);
        bag.bSendMsg = true;
        // The first use takes the count from 2 to 1 and clears bSendMsg.
        BagHandler.STC_Use(Pack(new STC_Use { index = 1 }));
        Assert.Equal((false, 1, "1"), (bag.bSendMsg, list[1].count, items[1].CountTxt.text));
        // The second use empties slot 1: the list shrinks to 2, the cell hides, and cell 2 is
        // renumbered to 1 at once.
        BagHandler.STC_Use(Pack(new STC_Use { index = 1 }));
        Assert.Equal((2, false, 1), (list.Count, items[1].gameObject.activeSelf, items[2].index));

        // sell likewise, renumbered a frame later, with the buy sound
        items[0].OnPointerClick(null);
        // Sell removes the entry, but cell 2 keeps index 1 until the next frame.
        BagHandler.STC_Sell(Pack(new STC_Sell { index = 0 }));
        Assert.Equal((1, 1), (list.Count, items[2].index));
        PlayerLoop.RunFrame();
        Assert.Equal(0, items[2].index);
        Assert.Equal("buy", MainAudioSources.Instance.GetComponents<AudioSource>()[1].lastOneShot.name);

        // put on marks the selected item, get off the item at the index
        items[2].OnPointerClick(null);
        // PutOn marks the selected cell and the entry at index 0, and EquipTxt shows the count as
        // "1".
        BagHandler.STC_PutOn(Pack(new STC_PutOn { index = 0 }));
        Assert.Equal((1, true, true, "1"), (list[0].equip, items[2].Equip.activeSelf, items[2].ValueBack.activeSelf, bag.EquipTxt.text));
        BagHandler.STC_GetOff(Pack(new STC_GetOff { index = 0 }));
        Assert.Equal((0, false, false, "0"), (list[0].equip, items[2].Equip.activeSelf, items[2].ValueBack.activeSelf, bag.EquipTxt.text));

        // the lucky bag waits behind an open level-up popup, only the latest; else shows at once
        Commons.Instance.CreateVipUp();
        BagHandler.STC_NotifyFudai(Pack(new STC_NotifyFudai { itemid = 5 }));
        BagHandler.STC_NotifyFudai(Pack(new STC_NotifyFudai { itemid = 6 }));
        Assert.False(TTUIPage.CheckIsShowing<UIActivityGetFelicityPage>());
        // Destroy takes effect at the end of a frame, so the frame that follows lets the stored
        // reply show.
        Object.Destroy(GameObject.Find("VipUpCanvas(Clone)"));
        PlayerLoop.RunFrame();
        Assert.True(TTUIPage.CheckIsShowing<UIActivityGetFelicityPage>());
        // Only the last queued item id, 6, is shown.
        Assert.Equal(6u, TTUIPage.GetPage<UIActivityGetFelicityPage>().data);
        // With no popup open, a new reply updates the showing page at once.
        BagHandler.STC_NotifyFudai(Pack(new STC_NotifyFudai { itemid = 7 }));
        Assert.Equal(7u, TTUIPage.GetPage<UIActivityGetFelicityPage>().data);
        Assert.DoesNotContain(Debug.logs, l => l.StartsWith("[Error]"));
    }
}
