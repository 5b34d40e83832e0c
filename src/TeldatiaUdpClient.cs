using System;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// UDP sender for the log server: Connect only fixes the address (UDP has no handshake), so its
/// result comes at once; each SendPacket is one datagram. A failed send is logged and reported
/// through the error callback.
/// </summary>
public class TeldatiaUdpClient
{
    private UdpClient m_UdpClient;
    private Action m_OnError;

    public bool isConnect { get; private set; }

    public string Ip { get; private set; }

    public int Port { get; private set; }

    public void Connect(string iIp, int iPort, Action<bool, string> iConnectResult_CallBack, Action iOnError)
    {
        Ip = iIp;
        Port = iPort;
        m_OnError = iOnError;
        try
        {
            m_UdpClient = new UdpClient();
            // GAME_HOST (environment, see GameHost): when set, the datagrams go to its host instead, on the same port.
            m_UdpClient.Connect(GameHost.Host(iIp), iPort);
            isConnect = true;
        }
        catch (Exception e)
        {
            isConnect = false;
            iConnectResult_CallBack(false, e.Message);
            return;
        }
        iConnectResult_CallBack(true, "UDP Connect Success");
    }

    public void SendPacket(byte[] iBytes)
    {
        if (!isConnect)
        {
            return;
        }
        try
        {
            m_UdpClient.Send(iBytes, iBytes.Length);
        }
        catch (Exception e)
        {
            Debug.LogError("TeldatiaUdpClient " + Ip + ":" + Port + " : " + e.Message);
            if (m_OnError != null)
            {
                m_OnError();
            }
        }
    }

    public void CloseSocket()
    {
        isConnect = false;
        if (m_UdpClient != null)
        {
            m_UdpClient.Close();
        }
    }
}
