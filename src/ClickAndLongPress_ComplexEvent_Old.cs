/*
 * Tells a click from a long press on one UI object with a three-state machine. Pointer down enters
 * a waiting state, Update moves to long pressing once the press has lasted over 0.25 seconds, and
 * pointer up or exit returns to None. Returning to None from waiting counts as a click only within
 * that delay and when the pointer moved under 12 pixels; returning from long pressing fires the
 * long-press-over callback. While the press is held, the interval callback fires once per
 * 0.4-second step counted from the end of the delay. The click and long-press-start callbacks are
 * gated by the teaching module on their own input IDs.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickAndLongPress_ComplexEvent_Old : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
	string m_LongPress_InputID = "-1";
	/// <summary>
	/// 特殊按鈕才使用
	/// </summary>
	public string LongPress_InputID{
		get{ return m_LongPress_InputID; }
		// Both ID setters hand the ID and this object to the teaching module before storing the
		// ID.
		set{	
			TeachingModule.SetTeachingFingerAsset_static (this.gameObject, value);
			m_LongPress_InputID = value;
		}
	} 
	string m_Click_InputID = "-1";
	/// <summary>
	/// 特殊按鈕才使用
	/// </summary>
	public string Click_InputID{
		get{ return m_Click_InputID; }
		set{	
			TeachingModule.SetTeachingFingerAsset_static (this.gameObject, value);
			m_Click_InputID = value;
		}
	} 
	eStatus m_LongPressStatus = eStatus.None;
	float m_touchBeginTime = 0;
	const float const_longPressDelay = 0.25f;

	//Click
	Action<bool, object> m_OnBtnClickCallWithCustomObj = null;
	//LongPressStart
	Action<bool, object> m_OnLongPressStart_CallWithCustomObj = null;

	//LongPressOver
	Action<bool, object> m_OnLongPressOver_CallWithCustomObj = null;

	//LongPressInterval
	Action<int, object> m_OnLongPressInterval_CallWithCustomObj = null;
	const float const_LongPressInterval = 0.4f;//longpress CallBack之間隔時間

	object m_CustomObj;
	Vector3 ClickPosRecord;
	/// <summary>
	/// Keys are the interval step numbers already fired during the current press, so each step
	/// fires at most once; OnPointerDown replaces it with an empty table.
	/// </summary>
	Hashtable m_intervalCall_TimesHash = new Hashtable ();

	void Awake()
	{
		#region 解決因為prefab 重複add 腳本 造成事件重複呼叫
		Component[] ccList = this.GetComponents<Component>();
		bool foundSelf = false;
		foreach (var item in ccList)
		{
			if (ReferenceEquals(item, this))
			{
				foundSelf = true;
			}
			if (item.GetType().ToString() == this.GetType().ToString())
			{
				// foundSelf becomes true only once the loop reaches this instance, so only copies
				// listed after it are destroyed and the first copy on the object survives.
				if (foundSelf && item.GetHashCode() != this.GetHashCode())
				{
					Debug.LogError("腳本：" + item.GetType().ToString() + "重複Add");
					GameObject.Destroy(item);
				}
			}
		}
		#endregion
	}

	#region IPointer
	/// <summary>
	/// Each call replaces the custom object and all four callbacks together.
	/// </summary>
	public void SetClickAndLongPress_CallWithCustomObj<T>(
		T iCustomObj,
		Action<bool, T> iOnBtnClickCallWithCustomObj,//Click
		Action<bool, T> iOnLongPressStart_CallWithCustomObj,//longpress開始
		Action<bool, T> iOnLongPressOver_CallWithCustomObj,//longpress結束
		Action<int, T> iOnLongPressInterval_CallWithCustomObj = null)//longpress多久呼叫一次
	{
		m_CustomObj = iCustomObj;
		m_OnBtnClickCallWithCustomObj = Utility.ConvertActionToActionObjWithBool(iOnBtnClickCallWithCustomObj);
		m_OnLongPressStart_CallWithCustomObj = Utility.ConvertActionToActionObjWithBool(iOnLongPressStart_CallWithCustomObj);
		m_OnLongPressOver_CallWithCustomObj = Utility.ConvertActionToActionObjWithBool(iOnLongPressOver_CallWithCustomObj);
		m_OnLongPressInterval_CallWithCustomObj = Utility.ConvertActionToActionObjWithInt(iOnLongPressInterval_CallWithCustomObj);
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		ClickPosRecord = Input.mousePosition;
		m_intervalCall_TimesHash = new Hashtable ();
		ChangeStatus(eStatus.MouseDowned_WaittingForLongPressOccur);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		ClickOverProcess();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		ClickOverProcess();
	}

	/// <summary>
	/// Exit and up both land here, and the status guard keeps the second of them from re-running
	/// the None transition, so leaving the object and then releasing ends the press only once.
	/// </summary>
	void ClickOverProcess()
	{
		if (m_LongPressStatus != eStatus.None)
		{
			ChangeStatus(eStatus.None);
		}
	}
	#endregion

	void Update()
	{
		if (m_LongPressStatus == eStatus.MouseDowned_WaittingForLongPressOccur)
		{
			if (Time.time - m_touchBeginTime > const_longPressDelay)
			{
				ChangeStatus(eStatus.LongPressing);
			}
		}
		if ((m_LongPressStatus == eStatus.MouseDowned_WaittingForLongPressOccur)
			|| (m_LongPressStatus == eStatus.LongPressing))
		{
			// Example: 1.0 s after pointer down, timeOfLp is 1.0 - 0.25 = 0.75 and interval_times
			// is floor(0.75 / 0.4) = 1. Before the delay ends the value is negative and nothing
			// fires, and step 0 fires in the same frame that long pressing starts.
			float timeOfLp = Time.time - (m_touchBeginTime + const_longPressDelay);//長壓狀態下 按下了多久的時間
			int interval_times = Mathf.FloorToInt(timeOfLp / const_LongPressInterval);//現在應該進行幾次callback
			if (interval_times >= 0 && m_intervalCall_TimesHash[interval_times] == null)//還沒callback過
			{
				m_intervalCall_TimesHash.Add(interval_times, 0);
				if (m_OnLongPressInterval_CallWithCustomObj != null)
				{
					m_OnLongPressInterval_CallWithCustomObj(interval_times, m_CustomObj);
				}
			}
		}
	}

	void ChangeStatus(eStatus iNewStatus)//無錯，勿動
	{
		// A repeated or out-of-order transition is only logged; the switch still runs and the new
		// status is stored.
		if (m_LongPressStatus == iNewStatus)
		{
			Debug.LogError("重複轉換到同一個狀態");
		}
		switch (iNewStatus)
		{
		case eStatus.MouseDowned_WaittingForLongPressOccur:
			if (m_LongPressStatus != eStatus.None)
			{
				Debug.LogError("狀態轉換 只能" + eStatus.None.ToString() + " To " + eStatus.MouseDowned_WaittingForLongPressOccur.ToString());
			}
			m_touchBeginTime = Time.time;
			break;
		case eStatus.None:
			if (m_LongPressStatus == eStatus.MouseDowned_WaittingForLongPressOccur)
			{
				if (Time.time - m_touchBeginTime <= const_longPressDelay)//是Click
				{
					if (Singleton<GameProgressModule>.isSingletonExist())
					{
                        ClickLog iLog = new ClickLog
                        {
                            BtnObjName= this.gameObject.name,
                            UIviewName= Singleton<UIViewStackModule>.Ins.GetActiveUITopest_TwoUI_str(1),
                            PosX= (float)System.Math.Round(Input.mousePosition.x / Screen.width, 2),
                            PosY= (float)System.Math.Round(Input.mousePosition.y / Screen.height, 2),
                        };

						Singleton<NetWorkUdpModule>.Ins.SendBtnClickLogPacket(iLog);
					}

					// Distance is measured in screen pixels from the pointer-down position; the
					// click is logged above even when this distance rules it out.
					float dis = Vector3.Distance(Input.mousePosition, ClickPosRecord);
					if (dis < 12)//距離重製點怎樣才不叫Click
					{
						if (m_OnBtnClickCallWithCustomObj != null)
						{
							if (TeachingModule.InputID_Occur_GetTeachingInputResult_static(Click_InputID))
							{
								m_OnBtnClickCallWithCustomObj(true, m_CustomObj);//OnBtnClick_CallBack
							}
						}
					}
				}
			}
			else if (m_LongPressStatus == eStatus.LongPressing)
			{
				//long press結束
				if (m_OnLongPressOver_CallWithCustomObj != null)
				{
					// Unlike the click and start callbacks, the over callback is not checked with
					// the teaching module, and it is passed false.
					m_OnLongPressOver_CallWithCustomObj(false, m_CustomObj);//OnLongPressOver_CallBack
				}
			}
			m_touchBeginTime = 0;
			break;
		case eStatus.LongPressing:
			if (m_LongPressStatus != eStatus.MouseDowned_WaittingForLongPressOccur)
			{
				Debug.LogError("狀態轉換 只能" + eStatus.MouseDowned_WaittingForLongPressOccur.ToString() + " To " + eStatus.LongPressing.ToString());
			}
			if (m_OnLongPressStart_CallWithCustomObj != null&&TeachingModule.InputID_Occur_GetTeachingInputResult_static(LongPress_InputID))
			{
				//long press開始
				m_OnLongPressStart_CallWithCustomObj(true, m_CustomObj);//OnLongPressStart_CallBack
			}
			break;
		default:
			break;
		}
		m_LongPressStatus = iNewStatus;
	}

	private enum eStatus
	{
		None = 0,
		MouseDowned_WaittingForLongPressOccur,
		LongPressing,
	}
}
