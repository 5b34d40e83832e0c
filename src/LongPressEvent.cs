/*
 * Turns pointer down, up and exit into a three-state long-press cycle driven from Update. Pointer
 * handlers only record the requested next status; Update promotes a held press to LongPressing
 * after const_longPressDelay, applies changes through ChangeStatus, which raises the start and
 * over callbacks, and raises the interval callback once per const_LongPressInterval step.
 * Callbacks and their custom object come from SetLongPress_CallWithCustomObj.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LongPressEvent : MonoBehaviour, IPointerUpHandler
    , IPointerDownHandler, IPointerExitHandler
{
	//為何用字串?因為GameObj的Inspector的介面不再是你自己開發的，採用String相當於自訂TextArea

	//Constant--------------------------------
	private const float const_LongPressInterval = 0.4f;
	/// <summary>
	/// Seconds a press must be held before LongPressing; being public, the Inspector value replaces
	/// 0.3.
	/// </summary>
	public float const_longPressDelay = 0.3f;
	//System--------------------------------
	public eStatus LongPressStatus;
	private eStatus m_NextNewStatus;
	private float m_touchBeginTime;
	/// <summary>
	/// Records interval indexes already raised in the current press; OnPointerDown replaces it so
	/// each press starts again at index 0.
	/// </summary>
	private Hashtable m_intervalCall_TimesHash = new Hashtable();
	//RegisterFunction--------------------------------
	//call with custom obj
	private Action<bool, object> m_OnLongPressStart_CallWithCustomObj;
	private Action<bool, object> m_OnLongPressOver_CallWithCustomObj;
	private Action<int, object> m_OnLongPressInterval_CallWithCustomObj;

	private object m_CustomObj;
	private UIViewNoneStackModule m_noneStackModule;


	private string m_InputID = "-1";
	public string InputID
	{
		get
		{
			return m_InputID;
		}
		set
		{
			TeachingModule.SetTeachingFingerAsset_static(gameObject, value);
			m_InputID = value;
		}
	}

	public enum eStatus
	{
		None,
		MouseDowned_WaittingForLongPressOccur,
		LongPressing,
	}

	//Func---------------------------------------------------------------------------------------------
	void Awake()
	{
		Component[] thisGameObjAndChildComps = GetComponents<Component>();
		for (int i = 0; i < thisGameObjAndChildComps.Length; i++)
		{
			// Any other component of this exact type on the same GameObject is destroyed, leaving
			// only this one.
			if(thisGameObjAndChildComps[i].GetType().ToString() == GetType().ToString() && thisGameObjAndChildComps[i].GetHashCode() != GetHashCode())
			{
				Debug.LogError("腳本：" + thisGameObjAndChildComps[i].GetType().ToString() + "重複Add");
				Destroy(thisGameObjAndChildComps[i]);
			}
		}
	}
	public void SetLongPress_CallWithCustomObj<T>(T iCustomObj,
												  Action<bool, T> iOnLongPressStart_CallWithCustomObj,
												  Action<bool, T> iOnLongPressOver_CallWithCustomObj,
												  Action<int, T> iOnLongPressInterval_CallWithCustomObj = null)
	{
		// The UI module is captured for the check in OnDestroy; before this call it stays null and
		// that check is skipped.
		m_noneStackModule = Singleton<UIViewNoneStackModule>.Ins;
		m_CustomObj = iCustomObj;
		m_OnLongPressStart_CallWithCustomObj = Utility.ConvertActionToActionObjWithBool<T>(iOnLongPressStart_CallWithCustomObj);
		m_OnLongPressOver_CallWithCustomObj = Utility.ConvertActionToActionObjWithBool<T>(iOnLongPressOver_CallWithCustomObj);
		m_OnLongPressInterval_CallWithCustomObj = Utility.ConvertActionToActionObjWithInt<T>(iOnLongPressInterval_CallWithCustomObj);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		m_intervalCall_TimesHash = new Hashtable();
		m_NextNewStatus = eStatus.MouseDowned_WaittingForLongPressOccur;
	}
	public void OnPointerExit(PointerEventData eventData)
	{
		ClickOverProcess();
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		ClickOverProcess();
	}
	private void ClickOverProcess()
	{
		if (LongPressStatus != eStatus.None || m_NextNewStatus != eStatus.None)
		{
			m_NextNewStatus = eStatus.None;
		}
	}
	void Update()
	{
		//Long press trigger
		if(LongPressStatus == eStatus.MouseDowned_WaittingForLongPressOccur)
		{
			// Strictly more than the delay: with the 0.3 s default, a press begun at 10.0 becomes
			// LongPressing on the first frame after 10.3.
			if (Time.time - m_touchBeginTime > const_longPressDelay)
			{
				m_NextNewStatus = eStatus.LongPressing;
			}
		}
		//Change status
		if (m_NextNewStatus != LongPressStatus)
		{
			ChangeStatus(m_NextNewStatus);
		}		
		//Long press internal
		if(LongPressStatus == eStatus.MouseDowned_WaittingForLongPressOccur || LongPressStatus == eStatus.LongPressing)
		{
			// Counts steps past the threshold: begin 10.0, delay 0.3, now 10.75 gives floor(0.45 /
			// 0.4) = 1. While waiting the value is negative and skipped; the frame that starts
			// LongPressing gives 0, so index 0 fires then. A frame gap over 0.4 s skips an index.
			var m_intervalCall_CurTime = Time.time - (m_touchBeginTime + const_longPressDelay);
			var m_intervalCall_Times = Mathf.FloorToInt(m_intervalCall_CurTime / const_LongPressInterval);
			if (m_intervalCall_Times >= 0 && m_intervalCall_TimesHash[m_intervalCall_Times] == null)
			{
				m_intervalCall_TimesHash.Add(m_intervalCall_Times, 0);
				if (m_OnLongPressInterval_CallWithCustomObj != null)
				{
					m_OnLongPressInterval_CallWithCustomObj(m_intervalCall_Times, m_CustomObj);
				}
			}
		}
	}
	void OnDisable()
	{
		// Forcing the status to None here means Update will not run ChangeStatus, so no over
		// callback is raised when disabled mid-press.
		ClickOverProcess();
		LongPressStatus = eStatus.None;
	}
	private void ChangeStatus(eStatus iNewStatus)
	{
		// Invalid transitions are logged but still applied below.
		if (LongPressStatus == iNewStatus)
		{
			Debug.LogError("重複轉換到同一個狀態");
		}
		switch (iNewStatus)
		{
			case eStatus.MouseDowned_WaittingForLongPressOccur:
				if (LongPressStatus != eStatus.None)
				{
					Debug.LogWarning("狀態轉換 只能" + eStatus.None.ToString() + " To " + eStatus.MouseDowned_WaittingForLongPressOccur.ToString());
				}
				m_touchBeginTime = Time.time;
				break;
			case eStatus.None:
				m_touchBeginTime = 0;
				// Leaving the waiting state is a short press and raises nothing; only leaving
				// LongPressing raises the over callback with false.
				if (LongPressStatus == eStatus.MouseDowned_WaittingForLongPressOccur)
				{
				}
				else if (LongPressStatus == eStatus.LongPressing)
				{
					if (m_OnLongPressOver_CallWithCustomObj != null)
					{
						m_OnLongPressOver_CallWithCustomObj(false, m_CustomObj);
					}
				}
				break;
			case eStatus.LongPressing:
				if (LongPressStatus != eStatus.MouseDowned_WaittingForLongPressOccur)
				{
					Debug.LogError("狀態轉換 只能" + eStatus.MouseDowned_WaittingForLongPressOccur.ToString() + " To " + eStatus.LongPressing.ToString());
				}
				// The start callback also needs TeachingModule to accept InputID; when it refuses,
				// the state still becomes LongPressing and the interval and over callbacks still
				// run.
				if (m_OnLongPressStart_CallWithCustomObj != null 
					&& TeachingModule.InputID_Occur_GetTeachingInputResult_static(InputID))
				{
					m_OnLongPressStart_CallWithCustomObj(true, m_CustomObj);
				}
				break;
		}
		LongPressStatus = iNewStatus;
	}
	void OnDestroy()
	{
		//防止 重試活動 時返回巫妖的Interaction件狀況
		if (m_noneStackModule && m_noneStackModule.isExistThisUiType(typeof(Global_MainUI_LongPress_Tip_Item),typeof(Global_MainUI_LongPress_Tip_Text)))
		{
			m_OnLongPressOver_CallWithCustomObj(false, m_CustomObj);
		}
	}
}
