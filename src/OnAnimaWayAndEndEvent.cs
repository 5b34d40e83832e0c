/*
 * Stores one callback for a mid-animation moment and one for the end; the private parameterless
 * handlers, reachable by name such as from animation events, call them only once set.
 */
using UnityEngine;
using System;

public class OnAnimaWayAndEndEvent : MonoBehaviour
{
    Action m_animaPlayOverEvent;
    Action m_animaWayEvent;

    void OnAnimaWayEvent()
    {
        if (m_animaWayEvent != null)
        {
            m_animaWayEvent();
        }
    }
    void OnAnimaPlayOverEvent()
    {
        if (m_animaPlayOverEvent != null)
        {
            m_animaPlayOverEvent();
        }
    }
    public void SetAnimaPlayOverEvent(Action iAnimaPlayOverEvent) { m_animaPlayOverEvent = iAnimaPlayOverEvent; }
    public void SetAnimaWayEvent(Action iAnimaWayEvent) { m_animaWayEvent = iAnimaWayEvent; }
}
