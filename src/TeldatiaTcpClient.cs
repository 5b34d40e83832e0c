using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Threading;
using com.teldatia.game.protobuf;
using ProtoBuf;
using ProtoBuf.Meta;
using UnityEngine;

/// <summary>
/// TCP connection to the game server. Each RootPacket goes as a 4-byte big-endian length and its
/// protobuf bytes, both ways; with SSL the stream is wrapped in TLS. Connecting and receiving run on
/// worker threads; their callbacks are handed to the main thread through TeldatiaThread, so the
/// NetWorkModule callbacks run in the frame loop.
/// </summary>
public class TeldatiaTcpClient
{
    private readonly bool m_IsUseSSL;
    private readonly ConcurrentQueue<Action> m_MainThreadActions = new ConcurrentQueue<Action>();
    private readonly object m_SendLock = new object();
    private readonly object m_StateLock = new object();

    private TcpClient m_TcpClient;
    private Stream m_Stream;
    private Action<RootPacket> m_OnReceive;
    private Action m_OnError;
    private volatile bool m_isConnect;
    private volatile bool m_IsClosed;
    private volatile bool m_IsSelfClose;

    public TeldatiaTcpClient(bool iIsUseSSL)
    {
        m_IsUseSSL = iIsUseSSL;
    }

    public bool isConnect
    {
        get { return m_isConnect; }
    }

    public string Ip { get; private set; }

    public int Port { get; private set; }

    /// <summary>
    /// The last packet given to SendPacket, for a resend.
    /// </summary>
    public object LastedSendPacketObj { get; private set; }

    public void Connect(string iIp, int iPort, Action<bool, string> iConnectResult_CallBack, Action<RootPacket> iOnReceive, Action iOnError)
    {
        Ip = iIp;
        Port = iPort;
        m_OnReceive = iOnReceive;
        m_OnError = iOnError;
        TeldatiaThread.Start(RunMainThreadActions());

        Thread tThread = new Thread(() =>
        {
            try
            {
                m_TcpClient = new TcpClient();
                // GAME_HOST (environment, see GameHost): when set, the socket goes to its host instead, on the same port.
                m_TcpClient.Connect(GameHost.Host(iIp), iPort);
                Stream tStream = m_TcpClient.GetStream();
                if (m_IsUseSSL)
                {
                    SslStream tSslStream = new SslStream(tStream, false);
                    tSslStream.AuthenticateAsClient(iIp);
                    tStream = tSslStream;
                }
                m_Stream = tStream;
                m_isConnect = true;
            }
            catch (Exception e)
            {
                m_MainThreadActions.Enqueue(() => iConnectResult_CallBack(false, e.Message));
                m_IsClosed = true;
                return;
            }
            m_MainThreadActions.Enqueue(() => iConnectResult_CallBack(true, "Connect Success"));
            ReceiveLoop();
        });
        tThread.IsBackground = true;
        tThread.Start();
    }

    public void SendPacket(object iPacket)
    {
        LastedSendPacketObj = iPacket;
        if (!m_isConnect)
        {
            return;
        }

        MemoryStream tBody = new MemoryStream();
        RuntimeTypeModel.Default.Serialize(tBody, iPacket);
        int tLength = (int)tBody.Length;
        byte[] tHeader = new byte[] { (byte)(tLength >> 24), (byte)(tLength >> 16), (byte)(tLength >> 8), (byte)tLength };
        try
        {
            lock (m_SendLock)
            {
                m_Stream.Write(tHeader, 0, 4);
                tBody.WriteTo(m_Stream);
                m_Stream.Flush();
            }
        }
        catch (Exception e)
        {
            OnSocketError(e);
        }
    }

    /// <param name="iIsSelfClose">true: the client closes the connection itself; nothing more is reported,
    /// not even what was already received. false: the close is reported as an error.</param>
    public void CloseSocket(bool iIsSelfClose)
    {
        m_IsSelfClose = iIsSelfClose;
        bool tWasConnect = SetDisconnected();
        if (!iIsSelfClose && tWasConnect)
        {
            m_MainThreadActions.Enqueue(() => { if (m_OnError != null) m_OnError(); });
        }
        m_IsClosed = true;
    }

    private void ReceiveLoop()
    {
        try
        {
            byte[] tHeader = new byte[4];
            while (true)
            {
                ReadFully(tHeader);
                int tLength = (tHeader[0] << 24) | (tHeader[1] << 16) | (tHeader[2] << 8) | tHeader[3];
                byte[] tBody = new byte[tLength];
                ReadFully(tBody);
                RootPacket tRootPacket = Serializer.Deserialize<RootPacket>(new MemoryStream(tBody));
                m_MainThreadActions.Enqueue(() => m_OnReceive(tRootPacket));
            }
        }
        catch (Exception e)
        {
            OnSocketError(e);
        }
    }

    private void ReadFully(byte[] iBuffer)
    {
        int tOffset = 0;
        while (tOffset < iBuffer.Length)
        {
            int tRead = m_Stream.Read(iBuffer, tOffset, iBuffer.Length - tOffset);
            if (tRead <= 0)
            {
                throw new IOException("The server closed the connection.");
            }
            tOffset += tRead;
        }
    }

    /// <summary>
    /// A broken or unreadable connection is closed and reported once, unless the client closed it.
    /// </summary>
    private void OnSocketError(Exception iException)
    {
        if (m_IsSelfClose || !SetDisconnected())
        {
            return;
        }
        Debug.LogError("TeldatiaTcpClient " + Ip + ":" + Port + " : " + iException.Message);
        m_MainThreadActions.Enqueue(() => { if (m_OnError != null) m_OnError(); });
        m_IsClosed = true;
    }

    /// <summary>
    /// Closes the socket; returns whether it was connected until now.
    /// </summary>
    private bool SetDisconnected()
    {
        lock (m_StateLock)
        {
            bool tWasConnect = m_isConnect;
            m_isConnect = false;
            if (m_TcpClient != null)
            {
                m_TcpClient.Close();
            }
            return tWasConnect;
        }
    }

    /// <summary>
    /// Hands what the worker threads queued to the main thread, once a frame, until the connection
    /// is over and the queue is empty (or at once after a self close).
    /// </summary>
    private IEnumerator RunMainThreadActions()
    {
        while (!m_IsSelfClose)
        {
            bool tIsClosed = m_IsClosed;
            Action tAction;
            while (m_MainThreadActions.TryDequeue(out tAction))
            {
                tAction();
            }
            if (tIsClosed)
            {
                yield break;
            }
            yield return null;
        }
    }
}
