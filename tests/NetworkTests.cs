/*
 * Drives the game's network modules against real loopback sockets or the in-process fake server,
 * running the engine's frame loop until a callback or screen state shows up. GameServer runs a
 * background thread that reads RootPackets framed with a 4-byte big-endian length prefix and
 * queues each one for ReceivedUntil to drain. ConnectTo has to succeed before any TCP send. The
 * tests that open a socket close it and stop their listener in finally, so the next test in the
 * "engine" collection starts unconnected.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using com.teldatia.game.protobuf;
using ProtoBuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The TCP network core, the project's fake server VirtualPacket, server broadcasts, the UDP log.
[Collection("engine")]
public class NetworkTests
{
    // The modules as the "Login" scene's boot creates them; it waits at the language choice and sends nothing.
    static NetWorkModule Boot()
    {
        // Wipes saved preferences so every boot starts from the same stored state.
        PlayerPrefs.DeleteAll();
        Scene.Boot<Login_Main_LanguageChoose_UIView>("127.0.0.1", paced: false);
        return Singleton<NetWorkModule>.Ins;
    }

    static NetWorkModule BootOnFakeServer()
    {
        NetWorkModule net = Boot();
        SettingsTables.ConnectToFakeServer();
        return net;
    }

    /// <summary>
    /// Binding to port 0 lets the OS choose a free loopback port, which is read back and released.
    /// The no-server test relies on nothing listening there afterwards.
    /// </summary>
    static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    // A game server on 127.0.0.1: keeps each RootPacket it gets, answers the LoginPacket (1003) with token "t-42".
    static BlockingCollection<RootPacket> GameServer(TcpListener listener)
    {
        // Shared between the server thread, which adds, and the test thread, which takes.
        BlockingCollection<RootPacket> received = new BlockingCollection<RootPacket>();
        // Started here so that callers reading LocalEndpoint (the ConnectTo calls) get the port
        // the OS assigned rather than 0.
        listener.Start();
        new Thread(() =>
        {
            try
            {
                // Accepts a single client, so each GameServer serves one connection.
                NetworkStream stream = listener.AcceptTcpClient().GetStream();
                // The loop ends when deserialization returns null at the end of the stream. An
                // exception from a closed socket or a stopped listener also ends the thread,
                // through the empty catch.
                for (RootPacket root; (root = Serializer.DeserializeWithLengthPrefix<RootPacket>(stream, PrefixStyle.Fixed32BigEndian)) != null;)
                {
                    received.Add(root);
                    // Only the login request gets an answer; every other packet is just recorded.
                    if (root.packetID == (int)ePacketFormat_RPS.LoginPacket)
                        Serializer.SerializeWithLengthPrefix(stream, new RootPacket { packetID = (int)ePacketFormat_RPS.LoginRes,
                            LoginRes = new LoginRes { playerInitClass = new PlayerClass { token = "t-42" } } }, PrefixStyle.Fixed32BigEndian);
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        return received;
    }

    // What the server got, up to and including the first packet with the id.
    static List<RootPacket> ReceivedUntil(BlockingCollection<RootPacket> received, ePacketFormat_RPS id)
    {
        List<RootPacket> got = new List<RootPacket>();
        RootPacket root;
        // Each take waits up to 5 s. If the target id never arrives, the method returns whatever
        // came, so later Single asserts fail instead of hanging.
        while (received.TryTake(out root, 5000))
        {
            got.Add(root);
            if (root.packetID == (int)id) break;
        }
        return got;
    }

    static void ConnectTo(NetWorkModule net, int port)
    {
        // Null means not answered yet; the frame loop below runs until the callback sets it either
        // way.
        bool? connected = null;
        net.Connect(RPS_ProjectSettings.FirstConnect_SchedulerServer_IP, port, false, (ok, message) => connected = ok);
        // The 0f argument keeps frame time still while the real socket connects, as in the login
        // test.
        EngineHost.Run(FrameLimit, () => connected != null, 0f);
        // A null value also fails this assert, so a connect that never answered within FrameLimit
        // frames is caught.
        Assert.True(connected);
    }

    [Fact]
    public void A_request_goes_over_TCP_and_its_callback_gets_the_reply_with_the_request_put_back()
    {
        NetWorkModule net = Boot();
        int port = FreePort();
        SchedulerStandIn server = new SchedulerStandIn();
        server.Start(port);
        try
        {
            ConnectTo(net, port);
            VersionControlServerPacket request = new VersionControlServerPacket();
            RootPacket reply = null;
            net.SendPacket(request, root => reply = root);
            EngineHost.Run(FrameLimit, () => reply != null, 0f);
            // The reply id is the request id + 1, here VersionControlServerRes.
            Assert.Equal((int)ePacketFormat_RPS.VersionControlServerRes, reply.packetID);
            // The reply carries the very request object that was sent, not a copy.
            Assert.Same(request, reply.VersionControlServerPacket);
            Assert.Equal(NetWorkModule.VirtualServer_IP, reply.VersionControlServerRes.serverIP);
        }
        finally { server.Stop(); net.CloseSocket(); }
    }

    [Fact]
    public void The_login_reply_token_goes_with_every_later_packet_except_the_keep_alive()
    {
        NetWorkModule net = Boot();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        BlockingCollection<RootPacket> received = GameServer(listener);
        try
        {
            ConnectTo(net, ((IPEndPoint)listener.LocalEndpoint).Port);
            RootPacket reply = null;
            net.SendPacket(new LoginPacket(), root => reply = root);
            // No frame time passes while the reply travels, so the 10 s reply timeout does not interfere.
            EngineHost.Run(FrameLimit, () => reply != null, 0f);
            // The token from the login reply is stored on the module before the callback runs.
            Assert.Equal("t-42", net.Login_Token);
            net.SendPacket(new GetQuestionPacket(), root => { });
            net.SendPacket(new KeepAlivePacket());

            // KeepAlive is sent last and TCP keeps order, so waiting for it also collects the
            // login and question packets.
            List<RootPacket> got = ReceivedUntil(received, ePacketFormat_RPS.KeepAlivePacket);
            // The login request itself left before any token existed, so it goes out with an empty
            // one.
            Assert.Equal("", got.Single(r => r.packetID == (int)ePacketFormat_RPS.LoginPacket).token);
            Assert.Equal("t-42", got.Single(r => r.packetID == (int)ePacketFormat_RPS.GetQuestionPacket).token);
            Assert.Equal("", got.Single(r => r.packetID == (int)ePacketFormat_RPS.KeepAlivePacket).token);
        }
        finally { net.CloseSocket(); listener.Stop(); }
    }

    [Fact]
    public void With_no_server_the_connect_fails_and_a_send_shows_the_restart_dialog()
    {
        NetWorkModule net = Boot();
        bool? connected = null;
        // FreePort released its listener, so nothing accepts here and the connect is refused.
        net.Connect(RPS_ProjectSettings.FirstConnect_SchedulerServer_IP, FreePort(), false, (ok, message) => connected = ok);
        EngineHost.Run(FrameLimit, () => connected != null);
        Assert.False(connected);
        Assert.False(net.isConnect);

        bool answered = false;
        // Sending while disconnected opens the restart dialog; the callback must never run.
        net.SendPacket(new VersionControlServerPacket(), root => answered = true);
        // The dialog is looked up again on every call because it only appears some frames after
        // the send.
        Func<Text> content = () =>
        {
            SystemDialog_Text_UIView dialog = UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content");
        };
        EngineHost.Run(FrameLimit, () => content() != null && content().text != "");
        // StartsWith, since the dialog can add text after the connect error message.
        Assert.StartsWith(Utility.GetTextByNewLineSymbol(GameText_BeforeLoadSettings.connectError), content().text);
        Assert.False(answered);
    }

    [Fact]
    public void On_the_fake_server_a_feature_request_gets_the_reply_VirtualPacket_fills()
    {
        BootOnFakeServer();
        List<ServiceQuestionClass> questions = null;
        Singleton<AccountNetworkModule>.Ins.GetQuestion(list => questions = list);
        EngineHost.Run(FrameLimit, () => questions != null);
        Assert.NotNull(questions);
        // VirtualPacket answers with four questions. The first has no answer yet, and each later
        // one was answered after it was asked.
        Assert.Equal(4, questions.Count);
        Assert.Equal(string.Empty, questions[0].answer);
        Assert.True(questions.Skip(1).All(q => q.answerTime > q.questionTime && q.answer != ""));
    }

    [Fact]
    public void Every_request_names_its_RootPacket_slot_and_its_reply_is_the_next_id()
    {
        // NetWorkModule finds a request's id by its class name and puts it in the RootPacket property of that name;
        // the reply it awaits, and the fake server's Get_<reply>, is the id + 1.
        List<string> faults = new List<string>();
        foreach (ePacketFormat_RPS id in Enum.GetValues(typeof(ePacketFormat_RPS)))
        {
            string name = id.ToString();
            // Even ids are replies, which this check skips.
            if ((int)id % 2 == 0) continue;
            if (typeof(RootPacket).GetProperty(name) == null
                || typeof(RootPacket).GetProperty(name).PropertyType.FullName != NetWorkModule.ProtobufPackagePath + name)
                faults.Add(name);
            ePacketFormat_RPS reply;
            // "Packet" is 6 characters long, so GetQuestionPacket maps to GetQuestionRes. Names
            // with no matching Res enum value, such as one-way packets, skip this check.
            if (name.EndsWith("Packet") && Enum.TryParse(name.Substring(0, name.Length - 6) + "Res", out reply)
                && ((int)reply != (int)id + 1 || typeof(RootPacket).GetProperty(reply.ToString()) == null))
                faults.Add(name + " -> " + reply);
        }
        // Every fault is collected first, so one failure message lists them all.
        Assert.True(faults.Count == 0, string.Join(", ", faults));
    }

    [Fact]
    public void Sends_that_break_the_packet_rules_are_refused_and_leave_the_awaited_request_alone()
    {
        NetWorkModule net = BootOnFakeServer();
        int calls = 0;
        RootPacket reply = null;
        // This is the one valid request, and it becomes the awaited one.
        net.SendPacket(new GetQuestionPacket(), root => { calls++; reply = root; });

        net.SendPacket(new GetQuestionPacket());                                   // a request needs a callback
        net.SendPacket(new ClientTeachingLogPacket(), root => calls += 100);       // a one-way packet may not have one
        net.SendPacket(new GetQuestionRes(), root => calls += 100);                // replies (even ids) are never sent
        net.SendPacket(new RootPacket(), root => calls += 100);                    // the sub-packet goes, not the root
        net.SendPacket("GetQuestionPacket", root => calls += 100);                 // only protobuf messages
        net.SendPacket(new ClientTeachingLogPacket());                             // a one-way packet: no reply of its own

        // Each refused callback would add 100. A final count of exactly 1 therefore means only the
        // GetQuestion callback ran, and it ran once.
        EngineHost.Run(300);
        Assert.Equal(1, calls);
        Assert.Equal((int)ePacketFormat_RPS.GetQuestionRes, reply.packetID);
    }

    [Fact]
    public void Only_the_last_request_is_awaited_and_one_the_fake_server_cannot_answer_just_stalls()
    {
        NetWorkModule net = BootOnFakeServer();
        bool signCheckAnswered = false, questionAnswered = false, representativeAnswered = false;

        // The fake server has no handler for this reply, so the request waits with no answer and
        // no error.
        net.SendPacket(new AndroidSignCheckPacket(), root => signCheckAnswered = true);   // no Get_AndroidSignCheckRes
        EngineHost.Run(300);
        Assert.False(signCheckAnswered);

        // A second request before the first reply takes its place: the earlier reply no longer matches.
        net.SendPacket(new GetQuestionPacket(), root => questionAnswered = true);
        // This request becomes the awaited one; the GetQuestion reply that arrives afterwards no
        // longer matches and is dropped.
        net.SendPacket(new SetRepresentativePacket(), root => representativeAnswered = true);
        EngineHost.Run(300);
        Assert.True(representativeAnswered);
        Assert.False(questionAnswered);
        Assert.False(signCheckAnswered);
    }

    [Fact]
    public void A_broadcast_reaches_its_handler_only_once_the_home_screen_enables_broadcasts()
    {
        NetWorkModule net = Boot();
        RedDotModule redDots = Singleton<RedDotModule>.Ins;
        // A factory, so each injection gets a fresh packet.
        Func<RootPacket> ceremonyDone = () => new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.Broadcast_CeremonyDoneBC,
            CeremonyDoneBC = new CeremonyDoneBC { type = 1 },
        };

        // Injected as if it had come off the socket. With broadcasts still disabled, it is
        // dropped.
        net.OnReceive_Virtual_RootPacket(ceremonyDone());
        EngineHost.Run(30);
        Assert.False(redDots.IsNeedRedDot_HomePage(eSystemIDData.PremiumHand_SpecialAct));

        Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast = true;
        net.OnReceive_Virtual_RootPacket(ceremonyDone());
        // Runs at most 30 frames, stopping early once the red dot appears.
        EngineHost.Run(30, () => redDots.IsNeedRedDot_HomePage(eSystemIDData.PremiumHand_SpecialAct));
        Assert.True(redDots.IsNeedRedDot_HomePage(eSystemIDData.PremiumHand_SpecialAct));
        // Only the special-act entry is marked, not the PremiumHand system itself.
        Assert.False(redDots.IsNeedRedDot_HomePage(eSystemIDData.PremiumHand));
    }

    [Fact]
    public void An_error_logged_while_connected_goes_to_the_game_server_once()
    {
        NetWorkModule net = Boot();
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        BlockingCollection<RootPacket> received = GameServer(listener);
        try
        {
            // Logged before any connection exists, so it is never sent.
            Debug.LogError("tnet: logged before the connect");
            ConnectTo(net, ((IPEndPoint)listener.LocalEndpoint).Port);
            Debug.LogError("tnet: logged while connected");
            // The same message twice while connected; the expected list holds it once.
            Debug.LogError("tnet: logged while connected");
            // Serves as an end marker: everything logged before it has been sent by the time it
            // arrives.
            net.SendPacket(new KeepAlivePacket());

            List<string> logs = ReceivedUntil(received, ePacketFormat_RPS.KeepAlivePacket)
                .Where(r => r.ClientErrorLogPacket != null && r.ClientErrorLogPacket.errorLog.StartsWith("tnet:"))
                .Select(r => r.ClientErrorLogPacket.errorLog).ToList();
            Assert.Equal(new[] { "tnet: logged while connected" }, logs);
        }
        finally { net.CloseSocket(); listener.Stop(); }
    }

    [Fact]
    public void A_battle_log_goes_to_the_log_server_as_one_datagram_once_a_game_server_is_chosen()
    {
        Boot();
        using (UdpClient logServer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            // Without this timeout, Receive would block forever if no datagram came.
            logServer.Client.ReceiveTimeout = 5000;
            NetWorkUdpModule udp = Singleton<NetWorkUdpModule>.Ins;
            bool? connected = null;
            udp.Connect(RPS_ProjectSettings.UDP_LogServer_ip, ((IPEndPoint)logServer.Client.LocalEndPoint).Port, (ok, message) => connected = ok);
            // Connect reports its result before returning; no frames run between the call and this
            // assert.
            Assert.True(connected);
            Singleton<PlayerModule>.Ins.playerID = 11;

            // Before the game login the server id is still -1: nothing is sent.
            udp.Send_BattleLog(new N_BattleLog { BattleLog = "before login" });
            Singleton<GameProgressModule>.Ins.LastLoginGameServerID = 3;
            udp.Send_BattleLog(new N_BattleLog { BattleLog = "after login" });

            IPEndPoint from = null;
            // Only the first datagram is read. Had "before login" been sent, it would arrive first
            // and the prefix check below would fail.
            string line = Encoding.UTF8.GetString(logServer.Receive(ref from));
            // The line starts with the server id 3 and player id 11 set above, and the log object
            // follows as JSON after "data : ".
            Assert.StartsWith("server id : 3 player id : 11 action id : 980204 data : {", line);
            Assert.Contains("\"BattleLog\":\"after login\"", line);
        }
    }
}
