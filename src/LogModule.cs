/*
 * Forwards error and exception messages from Unity's log callback, plus explicit custom reports,
 * to the game server as ClientErrorLogPacket. Awake subscribes the threaded log handler and
 * OnDestroy unsubscribes it. LogProcess truncates the text, fills the packet and adds a
 * description of the visible UI. It sends the packet only while connected, and only if the same
 * content has not already been sent.
 */
using System.Collections;
using UnityEngine;
using com.teldatia.game.protobuf;
using System;

public class LogModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    private void Awake()
    {
        Application.logMessageReceivedThreaded += logMessageReceived;
    }

    private void OnDestroy()
    {
        Application.logMessageReceivedThreaded -= logMessageReceived;
    }

    private void logMessageReceived(string condition, string stackTrace, LogType type)
    {
        LogProcess(condition, stackTrace, type, string.Empty);
    }

    /// <summary>
    /// Takes the same path as Unity log messages, with type Error and an empty stack trace, so the
    /// same connection and duplicate rules apply.
    /// </summary>
    public void CustomLogToServer (string iErrorLog, string iCustomStr)
    {
        LogProcess(iErrorLog, string.Empty, LogType.Error, iCustomStr); ;
    }

    private void LogProcess(string condition, string stackTrace, LogType type, string iCustomStr = "")
    {
        // The stack trace and the message are each cut to their first 800 characters. A
        // 1200-character trace keeps characters 0 to 799, while a 300-character one is kept whole.
        int tempStackTraceLength = 0;
        if (stackTrace.Length > 800)
        {
            tempStackTraceLength = 800;
        }
        else
        {
            tempStackTraceLength = stackTrace.Length;
        }
        stackTrace = stackTrace.Substring(0, tempStackTraceLength);

        int tempConditionLength = 0;
        if (condition.Length > 800)
        {
            tempConditionLength = 800;
        }
        else
        {
            tempConditionLength = condition.Length;
        }
        condition = condition.Substring(0, tempConditionLength);

        ClientErrorLogPacket packet = new ClientErrorLogPacket();
        packet.errorLog = condition;
        packet.stackTrace = stackTrace;
        packet.customStr = iCustomStr;
     

        int _eventIDint;

        if (Singleton<PlayerModule>.isSingletonExist() && Singleton<PlayerModule>.Ins.playerID > 0)
        {
            _eventIDint = 0;
        }
        else
        {
            _eventIDint = -1;
        }

        packet.eventID = _eventIDint;
        packet.assetVersion = string.Empty;
        packet.clientVersion = packet.customStr_2 = string.Empty;
        packet.accountID = string.Empty;

        if (type == LogType.Error || type == LogType.Exception)
        {
            if (Singleton<NetWorkModule>.Ins.isConnect == true)
            {
                string _activeUITopest_TwoUI_str = Singleton<UIViewStackModule>.Ins.GetActiveUITopest_TwoUI_str(2);
                string _nonStackUIStr = Singleton<UIViewNoneStackModule>.Ins.GetNonStackUI_str();
                string _rTCameraStr = Singleton<UIViewRTCameraModule>.Ins.GetRTCamera_str();
                packet.uiStack = string.Format("st：{0} | {1} | {2}", _activeUITopest_TwoUI_str, _nonStackUIStr, _rTCameraStr);

                // The hash key covers the custom string, message, trace and UI stack, so the same
                // error seen under a different UI stack is sent again.
                string _md5Str = packet.customStr + packet.errorLog + packet.stackTrace + packet.uiStack;

                string _str = Utility.GetMD5String(_md5Str);

                if (mSendHashList[_str] == null)
                {
                    //避免重複發送
                    mSendHashList.Add(_str, 1);
                    //Socket Send
                    Singleton<NetWorkModule>.Ins.SendPacket(packet);
                }
            }
        }
    }

    /// <summary>
    /// The table is static and is not cleared in this module, so each distinct hash is sent at most
    /// once while the process runs, across all LogModule instances.
    /// </summary>
    private static Hashtable mSendHashList = new Hashtable();
}
