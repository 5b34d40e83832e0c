// Stand-in for the game's scheduler server: the first server the login connects to
// (RPS_ProjectSettings.FirstConnect_SchedulerServer_IP/PORT, reached through GAME_HOST). It listens on 127.0.0.1,
// reads RootPackets framed as TeldatiaTcpClient frames them (4-byte big-endian length, then the protobuf bytes) and
// answers each VersionControlServerPacket (1001) with a reply root (packetID 1002) that Login_Main_UIView reads:
// VersionControlServerRes with errorCode 0 and the project's own fake server (NetWorkModule.VirtualServer_IP/Port,
// no SSL) as the game server, plus CheckFunctionStateRes. Other packets get no answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.teldatia.game.protobuf;
using ProtoBuf;

public class SchedulerStandIn
{
    // The switches LoginModule.SetServerAdditionalInfo_to_client reads: "0" off, "1" on, "" keeps the client's value.
    const string JsonInfo = "{\"loginAnnouncement\":\"\",\"notifyNewVer\":\"0\",\"YimoBattle\":\"1\",\"WuDouPVP\":\"1\","
        + "\"udp_pve_log\":\"0\",\"udp_notpve_log\":\"0\",\"udp_log_ip\":\"\",\"udp_log_port\":\"\",\"Official_Vse\":\"\","
        + "\"IOSHami\":\"0\",\"AndroidHami\":\"0\",\"HamiTest\":\"0\"}";

    // Login_Main_UIView.SetFunctionState reads entries 1 to 8 always and 9 to 11 when present; 0 is off.
    const int FunctionStateCount = 12;

    readonly List<TcpClient> m_Clients = new List<TcpClient>();
    TcpListener m_Listener;

    int m_AnsweredCount;

    // How many VersionControlServerPackets were answered (a test can tell the login really asked it).
    public int AnsweredCount { get { return Volatile.Read(ref m_AnsweredCount); } }

    public void Start(int port)
    {
        m_Listener = new TcpListener(IPAddress.Loopback, port);
        m_Listener.Start();
        TcpListener listener = m_Listener;
        Thread thread = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = "SchedulerStandIn" };
        thread.Start();
    }

    public void Stop()
    {
        if (m_Listener == null) return;
        m_Listener.Stop();
        m_Listener = null;
        lock (m_Clients)
        {
            foreach (TcpClient client in m_Clients) client.Close();
            m_Clients.Clear();
        }
    }

    void AcceptLoop(TcpListener listener)
    {
        try
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                lock (m_Clients) m_Clients.Add(client);
                Thread thread = new Thread(() => Serve(client)) { IsBackground = true, Name = "SchedulerStandIn client" };
                thread.Start();
            }
        }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
        catch (InvalidOperationException) { } // stopped before the first accept
    }

    void Serve(TcpClient client)
    {
        try
        {
            NetworkStream stream = client.GetStream();
            byte[] header = new byte[4];
            while (ReadFully(stream, header))
            {
                int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                byte[] body = new byte[length];
                if (!ReadFully(stream, body)) break;
                RootPacket request = Serializer.Deserialize<RootPacket>(new MemoryStream(body));
                if (request.VersionControlServerPacket == null) continue;
                Write(stream, Answer());
                Interlocked.Increment(ref m_AnsweredCount);
            }
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        finally
        {
            lock (m_Clients) m_Clients.Remove(client);
            client.Close();
        }
    }

    static RootPacket Answer()
    {
        RootPacket root = new RootPacket();
        root.packetID = (int)ePacketFormat_RPS.VersionControlServerRes;
        root.VersionControlServerRes = new VersionControlServerRes
        {
            errorCode = 0,
            serverIP = NetWorkModule.VirtualServer_IP,
            serverPort = NetWorkModule.VirtualServer_Port,
            isUseSSL = false,
            // -1: no node of its own, so the client keeps its built-in soft-update nodes (RPS_ProjectSettings).
            settingsNodeId = -1,
            artNodeId = -1,
            translationNodeId = -1,
            isQA = false,
            jsonInfo = JsonInfo,
        };
        root.CheckFunctionStateRes = new CheckFunctionStateRes();
        for (int i = 0; i < FunctionStateCount; i++) root.CheckFunctionStateRes.functionStateList.Add(0);
        return root;
    }

    static void Write(Stream stream, RootPacket root)
    {
        MemoryStream body = new MemoryStream();
        Serializer.Serialize(body, root);
        int length = (int)body.Length;
        stream.Write(new byte[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length }, 0, 4);
        body.WriteTo(stream);
        stream.Flush();
    }

    static bool ReadFully(Stream stream, byte[] buffer)
    {
        int offset = 0;
        while (offset < buffer.Length)
        {
            int read = stream.Read(buffer, offset, buffer.Length - offset);
            if (read <= 0) return false;
            offset += read;
        }
        return true;
    }
}
