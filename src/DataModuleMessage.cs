/*
 * Delivers messages between modules one frame late. Modules register through AddDataModuleBase; a
 * send picks the registered modules whose runtime type name matches T and queues the message, and
 * Update later calls OnDataModuleMessage on each receiver in send order. Sends made during
 * delivery wait for the next Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public sealed class DataModuleMessage : DataModuleBase
{
    /// <summary>
    /// One queued message; its receivers are fixed when it is sent.
    /// </summary>
    class TeldatiaDataModuleMessage
    {
        public string FromClassName = string.Empty;
        public string FromMethedName = string.Empty;
        public string ToClassName = string.Empty;
        public object[] ParamsObjects;
        public List<DataModuleBase> ReceiverDataModuleBase = new List<DataModuleBase>();
    }
    List<TeldatiaDataModuleMessage> m_CurrentSendBufferList = new List<TeldatiaDataModuleMessage>();
    List<DataModuleBase> m_RunningDataModuleBase = new List<DataModuleBase>();
    List<TeldatiaDataModuleMessage> m_WaittingToSendList = new List<TeldatiaDataModuleMessage>();

    /// <summary>
    /// Invoking the completion callback here is what lets the manager continue to the next creation
    /// step.
    /// </summary>
    void Start()
    {
        if (InitComplete_OutCallBack != null) { InitComplete_OutCallBack(); }
    }
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    void Update()
    {
        if (m_WaittingToSendList.Count > 0)
        {
            // Swaps in a fresh waiting list so messages sent by receivers during this loop are not
            // delivered in the same pass.
            m_CurrentSendBufferList = m_WaittingToSendList;
            m_WaittingToSendList = new List<TeldatiaDataModuleMessage>();
            while (m_CurrentSendBufferList.Count > 0)
            {
                for (int i = 0; i < m_CurrentSendBufferList[0].ReceiverDataModuleBase.Count; i++)
                {
                    m_CurrentSendBufferList[0].ReceiverDataModuleBase[i].OnDataModuleMessage(m_CurrentSendBufferList[0].ParamsObjects);
                }
                m_CurrentSendBufferList.RemoveAt(0);
            }
        }
    }

    public void AddDataModuleBase(DataModuleBase iDataModuleBase)
    {
        m_RunningDataModuleBase.Add(iDataModuleBase);
    }

    public void SendDataModuleMessage_AsyncOneToOne<T>(params object[] iParamsObjects) where T : DataModuleBase
    {
        TeldatiaDataModuleMessage tTeldatiaDataModuleMessage = new TeldatiaDataModuleMessage();
        tTeldatiaDataModuleMessage.ToClassName = typeof(T).ToString();
        tTeldatiaDataModuleMessage.ParamsObjects = iParamsObjects;
        tTeldatiaDataModuleMessage.ReceiverDataModuleBase = new List<DataModuleBase>();
        int tCounter = 0;
        var tDataModuleBaseForDestroyList = new List<DataModuleBase>();
        for (int i = 0; i < m_RunningDataModuleBase.Count; i++)
        {
            // Destroyed modules compare equal to null under Unity; they are removed after the loop
            // so removal cannot shift the indices being walked.
            if (m_RunningDataModuleBase[i] == null)
            {
                tDataModuleBaseForDestroyList.Add(m_RunningDataModuleBase[i]);
            }
            else if (m_RunningDataModuleBase[i].GetType().ToString() == typeof(T).ToString())
            {
                tTeldatiaDataModuleMessage.ReceiverDataModuleBase.Add(m_RunningDataModuleBase[i]);
                tCounter++;
            }
        }
        if (tCounter != 1)//非 一個送出、一個接收
        { Debug.LogError("送出Message非 一個送出、一個接收： 目前" + tCounter + "個接收者"); }
        // With zero receivers the message is dropped; with several, the error is logged but all of
        // them still receive it.
        if (tCounter > 0)
        {
            m_WaittingToSendList.Add(tTeldatiaDataModuleMessage);
        }
        for (int i = 0; i < tDataModuleBaseForDestroyList.Count; i++)
        {
            m_RunningDataModuleBase.Remove(tDataModuleBaseForDestroyList[i]);
        }
    }
}
