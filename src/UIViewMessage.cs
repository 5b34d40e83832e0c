/*
 * Keeps a registry of open MainUIBase views and a queue of messages addressed to one view type. A
 * send picks its receivers at send time by comparing exact runtime type names, so a subclass of T
 * is not matched, and queues the message with that fixed receiver list. Update then passes each
 * queued message's parameters to every receiver's OnUIMessage, in send order. A view must register
 * through AddUIView before a send to be found, and destroyed views are pruned on each registration
 * and after each send.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



/// <summary>
/// Queues messages for open main screens and delivers them on the next Update, not at send time.
/// </summary>
public sealed class UIViewMessage : DataModuleBase
{
    /// <summary>
    /// One queued message. Its receivers are fixed when it is sent, so a view registered afterwards
    /// does not get it.
    /// </summary>
    class TeldatiaUIViewMessage
    {
        public string FromClassName = string.Empty;
        public String FromMethedName = string.Empty;
        public string ToClassName = string.Empty;
        public object[] ParamsObjects;
        public List<MainUIBase> ReceiverUIViewBase = new List<MainUIBase>();
    }

    /// <summary>
    /// Every registered view that a send can address. Destroyed views stay here until the next
    /// prune.
    /// </summary>
    List<MainUIBase> m_RunningUIViewBase = new List<MainUIBase>();
    List<TeldatiaUIViewMessage> m_WaittingToSendList = new List<TeldatiaUIViewMessage>();
    List<TeldatiaUIViewMessage> m_CurrentSendBufferList = new List<TeldatiaUIViewMessage>();
    // Use this for initialization
    void Start()
    {
        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }

    public override void OnDataModuleMessage(params System.Object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    void Update()
    {
        if (m_WaittingToSendList.Count > 0)
        {
            // The queue is swapped before delivery, so messages sent by a receiver during delivery
            // wait for the next frame instead of growing the current batch.
            m_CurrentSendBufferList = m_WaittingToSendList;
            m_WaittingToSendList = new List<TeldatiaUIViewMessage>();
            while (m_CurrentSendBufferList.Count > 0)
            {
                // Every receiver of the head message is called before that message is removed, so
                // the messages of one batch arrive in the order they were sent.
                for (int i = 0; i < m_CurrentSendBufferList[0].ReceiverUIViewBase.Count; i++)
                {
                    // A receiver destroyed after queuing is skipped here.
                    if (m_CurrentSendBufferList[0].ReceiverUIViewBase[i] != null)
                        m_CurrentSendBufferList[0].ReceiverUIViewBase[i].OnUIMessage(m_CurrentSendBufferList[0].ParamsObjects);
                }
                //移除第一個
                m_CurrentSendBufferList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// 預設，UIView都會經過這邊把自己加入
    /// </summary>
    /// <param name="iUIViewBase"></param>
    public void AddUIView(MainUIBase iUIViewBase)
    {
        // Views destroyed since they registered are dropped before the new view is added, so the
        // list does not grow with dead entries.
        ClearAllNullUIViewMessageObj();

        m_RunningUIViewBase.Add(iUIViewBase);
    }

    void ClearAllNullUIViewMessageObj()
    {
        // Destroyed views compare equal to null under Unity's overloaded ==. They are collected
        // first and removed in a second pass, not inside the index loop.
        List<MainUIBase> rRemoveMainBaseUI = new List<MainUIBase>();
        for (int i = 0; i < m_RunningUIViewBase.Count; i++)
        {
            if (m_RunningUIViewBase[i] == null)
            {
                rRemoveMainBaseUI.Add(m_RunningUIViewBase[i]);
            }
        }

        for (int i = 0; i < rRemoveMainBaseUI.Count; i++)
        {
            m_RunningUIViewBase.Remove(rRemoveMainBaseUI[i]);
        }
    }

    /// <summary>
    /// 向下傳至
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="iParamsObjects"></param>
    public void SendUIMessageToActiveUI_AsyncOneToOne<T>(params System.Object[] iParamsObjects) where T : MainUIBase
    {
        TeldatiaUIViewMessage rTeldatiaUIViewMessage = new TeldatiaUIViewMessage();
        rTeldatiaUIViewMessage.ToClassName = typeof(T).ToString();
        rTeldatiaUIViewMessage.ParamsObjects = iParamsObjects;
        rTeldatiaUIViewMessage.ReceiverUIViewBase = new List<MainUIBase>();

        int rSendToUIReceiverNr = 0;
        for (int i = 0; i < m_RunningUIViewBase.Count; i++)
        {
            if (m_RunningUIViewBase[i] != null &&
                m_RunningUIViewBase[i].GetType().ToString() == typeof(T).ToString())
            {
                rTeldatiaUIViewMessage.ReceiverUIViewBase.Add(m_RunningUIViewBase[i]);
                rSendToUIReceiverNr++;
            }
        }

        // Zero or several receivers only logs an error. With two matches both still get the
        // message; with none it is dropped.
        if (rSendToUIReceiverNr != 1)
        {
            Debug.LogError("送出Message非 一個送出、一個接收： 目前" + rSendToUIReceiverNr + "個接收者，接收者為："
            + typeof(T).ToString());
        }
        if (rSendToUIReceiverNr != 0)
        {
            m_WaittingToSendList.Add(rTeldatiaUIViewMessage);
        }
        ClearAllNullUIViewMessageObj();
    }
}
