/*
 * Relays animation events to callbacks set from outside. Each private handler matches an event the
 * animation fires and invokes its stored Action. If no Action is set, the handler does nothing.
 * Each setter replaces the previous callback rather than adding to it.
 */
using UnityEngine;  //using: 掛載 "Component" 類型的元件於 GameObject 上 
using System;

public class AnimaEvent_ShowResult : MonoBehaviour
{
    Action m_event_OnAnimaOver;
    Action m_event_OnAnimaCallCG;
    Action m_event_OnAnimaSE_TurnOverCard;

    void OnAnimaOver()
    {
        // The null check means an event that fires before its setter is called does nothing.
        if (m_event_OnAnimaOver != null) { m_event_OnAnimaOver(); }
    }

    void OnAnimaCallCG()
    {
        if (m_event_OnAnimaCallCG != null) { m_event_OnAnimaCallCG(); }
    }

    void OnAnimaSE_TurnOverCard()
    {
        if (m_event_OnAnimaSE_TurnOverCard != null) { m_event_OnAnimaSE_TurnOverCard(); }
    }

    /// <summary>
    /// Plain assignment: a later call replaces the earlier callback, and passing null disables the
    /// event.
    /// </summary>
    public void SetEvent_AnimaOver(Action iEvent_OnAnimaOver) { m_event_OnAnimaOver = iEvent_OnAnimaOver; }

    public void SetEvent_AnimaCallCG(Action iEvent_OnAnimaCallCG) { m_event_OnAnimaCallCG = iEvent_OnAnimaCallCG; }

    public void SetEvent_AnimaSE_TurnOverCard(Action iEvent_OnAnimaSE_TurnOverCard) { m_event_OnAnimaSE_TurnOverCard = iEvent_OnAnimaSE_TurnOverCard; }
}
