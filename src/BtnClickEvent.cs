/*
 * Routes a pointer click on a UI object to one of two callback styles: a plain action, or an
 * action given a custom object plus a bool that is the attached Toggle's isOn, or true when there
 * is no Toggle. Each click is logged over UDP when the game progress module exists. It is then
 * passed to the teaching module, which can veto it by input ID, and it is dropped while a
 * LongPressEvent on the same object is long pressing. Awake removes other copies of this script
 * and registers any Toggle with the collector, so a click can switch off the other toggles of its
 * group. Start then enables or disables the Toggle to match teaching mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using com.teldatia.game.protobuf;

public class BtnClickEvent : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private string m_InputID = "-1";
	/// <summary>
	/// Setting the ID first passes it, with this object, to the teaching module and then stores it;
	/// the serialized default is "-1".
	/// </summary>
	public string InputID{
		get{ return m_InputID; }
		set{	
			TeachingModule.SetTeachingFingerAsset_static (this.gameObject, value);
			m_InputID = value;
		}
	}
	public Toggle toggle = null;
	//普通
	public System.Action OnBtnClickCall = null;
	// 覆寫click callback，可夾帶自訂義object，同進行傳遞到function裡面。
	private System.Action<bool, object> m_OnBtnClickCallWithCustomObj = null;
	private object m_CustomObj;

	/// <summary>
	/// Replaces any earlier custom object and callback, and sets InputID through its setter, so the
	/// teaching module is told of the ID here too.
	/// </summary>
	public void SetBtnClick_CallWithCustomObj<T>(T iCustomObj, System.Action<bool, T> iOnBtnClickCallWithCustomObj, string iBtnID = "-1")
	{
		InputID = iBtnID;
		m_CustomObj = iCustomObj;
		m_OnBtnClickCallWithCustomObj = Utility.ConvertActionToActionObjWithBool(iOnBtnClickCallWithCustomObj);
	}
	void Awake()
	{
		#region 解決因為prefab 重複add 腳本 造成事件重複呼叫
		Component[] ccList = this.GetComponents<Component>();
		foreach (var item in ccList)
		{
			// Copies are matched by type name and told apart by hash code, so every same-type
			// component other than this instance is destroyed.
			if (item.GetType().ToString() == this.GetType().ToString())
			{
				if (item.GetHashCode() != this.GetHashCode())
				{
					Debug.LogError("Gameobject：" + this.name + "上的腳本：" + item.GetType().ToString() + "重複Add，已將重複Add的刪除");
					GameObject.Destroy(item);
				}
			}
		}
		#endregion
		toggle = this.GetComponent<Toggle>();
		if (toggle != null && ToggleComponentCollector.ins != null)
		{
			ToggleComponentCollector.ins.AddTo_ToggleCollector(this);
		}
	}
	void Start()
	{
		ResetToggleEnable();
	}

	private void ResetToggleEnable()
	{
		Toggle TmpToggle = GetComponent<Toggle>();
		if (TmpToggle == null)
		{
			return;
		}
		if (!Singleton<TeachingModule>.isSingletonExist())
		{
			return;
		}
		// IDs are compared after trimming and lowering case, so " 26_04" matches "26_04". In
		// teaching mode only the target's Toggle stays enabled; in normal mode a matching Toggle
		// is re-enabled and the others are left as they are.
		if (Singleton<TeachingModule>.Ins.GetTeachingStatus())//教學模式中，非目標教學功能按鍵，toogle不能作用
		{
			if (Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID().Trim().ToLower() != m_InputID.Trim().ToLower())
			{
				TmpToggle.enabled = false;
			}
		}
		else//正常模式
		{
			if (Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID().Trim().ToLower() == m_InputID.Trim().ToLower())
			{
				TmpToggle.enabled = true;
			}
		}
	}

	public virtual void OnPointerClick(PointerEventData eventData)
	{
		if (Singleton<GameProgressModule>.isSingletonExist())
		{
            // The log carries the object name, a view name from the view stack module, and the
            // pointer position as a fraction of the screen rounded to two places; a click at x 960
            // on a 1920-wide screen gives 0.5.
            ClickLog iLog = new ClickLog
            {
                BtnObjName = this.gameObject.name,
                UIviewName = Singleton<UIViewStackModule>.Ins.GetActiveUITopest_TwoUI_str(1),
                PosX = (float)System.Math.Round(Input.mousePosition.x / Screen.width, 2),
                PosY = (float)System.Math.Round(Input.mousePosition.y / Screen.height, 2),
            };

			Singleton<NetWorkUdpModule>.Ins.SendBtnClickLogPacket(iLog);
		}
		if (OnBtnClickCall != null)
		{
			Toggle TmpToggle = this.GetComponent<Toggle>();
			if (TmpToggle != null && ToggleComponentCollector.ins != null)
			{
				ToggleComponentCollector.ins.OtherToggleSetIsOnFalse_inTheSameGroup(this);
			}
			// The teaching check runs only when no long press is under way, because the && stops
			// at the first false term.
			if ((this.GetComponent<LongPressEvent>() == null || this.GetComponent<LongPressEvent>().LongPressStatus != LongPressEvent.eStatus.LongPressing) && TriggerUserInputEvent(InputID))
			{
				// For this ID a TeachingRecordPacket is sent and the loading overlay stays up
				// until its reply arrives; the callback below runs at once without waiting for
				// that reply.
				if (InputID == "26_04")
				{	
					Debug.Log ("=======組隊選擇哈比送封包特殊處理=======");
					Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
					TeachingRecordPacket iLog= new TeachingRecordPacket();
					Singleton<NetWorkModule>.Ins.SendPacket(iLog,(iResPackt) => {
						Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
					});
				}
				OnBtnClickCall();
			}
		}

		if (m_OnBtnClickCallWithCustomObj != null)
		{
			Toggle TmpToggle = this.GetComponent<Toggle>();
			if (TmpToggle != null)
			{
				if (ToggleComponentCollector.ins != null)
				{
					ToggleComponentCollector.ins.OtherToggleSetIsOnFalse_inTheSameGroup(this);
				}
				if ((this.GetComponent<LongPressEvent>() == null || this.GetComponent<LongPressEvent>().LongPressStatus != LongPressEvent.eStatus.LongPressing) && TriggerUserInputEvent(InputID))
				{
					if (InputID == "26_04")
					{	
						Debug.Log ("=======組隊選擇哈比送封包特殊處理=======");
						Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
						TeachingRecordPacket iLog= new TeachingRecordPacket();
						Singleton<NetWorkModule>.Ins.SendPacket(iLog,(iResPackt) => {
							Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
						});
					}
					// isOn is read after the other toggles of the group have been switched off.
					m_OnBtnClickCallWithCustomObj(TmpToggle.isOn, m_CustomObj);
				}
			}
			else
			{
				if ((this.GetComponent<LongPressEvent>() == null || this.GetComponent<LongPressEvent>().LongPressStatus != LongPressEvent.eStatus.LongPressing) && TriggerUserInputEvent(InputID))
				{
					if (InputID == "26_04")
					{	
						Debug.Log ("=======組隊選擇哈比送封包特殊處理=======");
						Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(true);
						TeachingRecordPacket iLog= new TeachingRecordPacket();
						Singleton<NetWorkModule>.Ins.SendPacket(iLog,(iResPackt) => {
							Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
						});
					}
					//一般按鈕
					m_OnBtnClickCallWithCustomObj(true, m_CustomObj);
				}
			}
		}
		// Having neither or both callbacks set only logs an error; any callback set above has
		// already run by this point.
		if (OnBtnClickCall == null && m_OnBtnClickCallWithCustomObj == null)
		{
			Debug.LogError("BtnClick時，沒有呼叫Function");
		}
		else if (OnBtnClickCall != null && m_OnBtnClickCallWithCustomObj != null)
		{
			Debug.LogError("BtnClick時，呼叫多個Function(OnBtnClickCall + SetBtnClick_CallWithCustomObj 都設定call back)");
		}
	}

	private bool TriggerUserInputEvent(string iInPutID)
	{
		return TeachingModule.InputID_Occur_GetTeachingInputResult_static(iInPutID);
	}
}
