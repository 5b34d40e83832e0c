/*
 * Shows a success animation and closes itself once the animation ends, with the Esc key disabled
 * while it is open. The animation-end event calls DelayOverTime, which waits 0.5 s and closes,
 * unless OnDelayClose asked it to hold. A hold of 1.2 s, for example, makes it wait 1.2 s, check
 * again, then wait 0.5 s and close.
 */
using UnityEngine;
using System.Collections;
using System;

public class Global_MainUI_StarOrStrengthSuccess : MainUIBase
{
    OnAnimaWayAndEndEvent m_onAnimaEvent;

	float m_startTime = 0;
	float m_holdOverTime = 0;

	public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
		// Both close paths restore the Esc key that Awake disabled.
		OnCloseSetting();

        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();

        OnUIDismiss(() => {
			DesrtoyUIView_MySelf();
		});
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

	void OnCloseSetting()
	{
		Singleton<UIViewStackModule>.Ins.EscKeyEnable = true;
	}

	void Awake()
    {
        m_onAnimaEvent = GetGO("Strengthen_main").GetComponent<OnAnimaWayAndEndEvent>();
        m_onAnimaEvent.SetAnimaPlayOverEvent(DelayOverTime);

        Singleton<UIViewStackModule>.Ins.EscKeyEnable = false;
    }
	
	void Start()
	{
		m_startTime = Time.time;
		UIInitEnd();
	}

	void DelayOverTime()
	{
		if (m_holdOverTime > 0)
			StartCoroutine(DelayClose());
        else
            StartCoroutine(DelayHalf1Second());
    }

    IEnumerator DelayHalf1Second()
    {
        yield return new WaitForSeconds(0.5f);
        OnEscKeyCalled();
    }

    IEnumerator DelayClose()
	{
		float _delayCloseTime = m_holdOverTime;
		// Clears the hold before waiting, so the next DelayOverTime takes the 0.5 s path unless
		// OnDelayClose is called again during the wait.
		m_holdOverTime = 0;
		// Resets the reference time so that a call to OnDelayClose during this wait holds only for
		// the time since this point.
		m_startTime = Time.time;

		yield return new WaitForSeconds(_delayCloseTime);
		DelayOverTime();
	}

    public void OnAnimaWayEvent(Action iAction)
    {
        m_onAnimaEvent.SetAnimaWayEvent(iAction);
    }
    
	//UI有提示，可等UI轉場動畫跑完在關閉
	public void OnDelayClose()
	{
		// The hold equals the time since Start or since the last DelayClose began; called 1.2 s
		// after Start, it holds for 1.2 s.
		m_holdOverTime = Time.time - m_startTime;
    }
}
