/*
 * Keeps a registry of BtnClickEvent buttons that own toggles, reachable through a static instance
 * set in Awake. It restricts which toggles are enabled during teaching and switches off the other
 * toggles of a ToggleGroup; both operations first drop null entries.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ToggleComponentCollector : MonoBehaviour
{
	//static--------------------------------------------------------
	private static ToggleComponentCollector m_ins;
	public static ToggleComponentCollector ins
	{
		get 
		{
			if(m_ins == null)
			{
				// Logs when read before any Awake ran, then still returns null.
				Debug.LogError("ToggleComponentCollector怎麼可能取得的值是Null，你一定在Editor非Run time下取值!!!");
			}
			return m_ins;
		}
		set { m_ins = value; }
	}

	//Var-----------------------------------------------------------
	private List<BtnClickEvent> m_BtnClickEvent_HaveToggleCom_List = new List<BtnClickEvent>();

	//Func------------------------------------------------------------------------------

	void Awake()
	{
		// The last instance to wake replaces any earlier one.
		ins = this;
	}
	public void AddTo_ToggleCollector(BtnClickEvent iBtnClickEvent)
	{
		m_BtnClickEvent_HaveToggleCom_List.Add(iBtnClickEvent);
	}
	private void ClearNull()
	{
		while(m_BtnClickEvent_HaveToggleCom_List.Contains(null))
		{
			m_BtnClickEvent_HaveToggleCom_List.Remove(null);
		}
	}
	public void SetAllToggleBtnEnableStatus_ForTeaching()
	{
		ClearNull();
		if (Singleton<TeachingModule>.isSingletonExist() == false) { return; }

		string currentEnable_teachingInputID = string.Empty;
		if( Singleton<TeachingModule>.Ins.GetTeachingStatus() == true)
		{
			currentEnable_teachingInputID = Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID().Trim().ToLower();
		}
		// An empty ID, because teaching is off or none is set, enables every registered toggle.
		if (currentEnable_teachingInputID == string.Empty)
		{
			foreach (var item in m_BtnClickEvent_HaveToggleCom_List)
			{
				item.toggle.enabled = true;
			}
		}
		else
		{
			foreach (var item in m_BtnClickEvent_HaveToggleCom_List) 
			{
				// Matching ignores case and surrounding spaces, so ' BTN_A' matches 'btn_a'; every
				// other toggle is disabled.
				if(item.InputID.Trim().ToLower() == currentEnable_teachingInputID.Trim().ToLower() )
				{
					item.toggle.enabled = true;
				}
				else
				{
					item.toggle.enabled = false;
				}
			}
		}
	}
	public void OtherToggleSetIsOnFalse_inTheSameGroup(BtnClickEvent iTheOne_SetIsOn_True)
	{
		ClearNull();

		// Returns early when the given button has no toggle or no group; entries in other groups
		// are left alone.
		if(! iTheOne_SetIsOn_True.toggle)
		{
			return;
		}
		if(iTheOne_SetIsOn_True.toggle.group == null)
		{
			return;
		}
		foreach (BtnClickEvent item in m_BtnClickEvent_HaveToggleCom_List)
		{
			if(item != iTheOne_SetIsOn_True /*當要設定的IsOn的元件不是自己時*/)
			{
				if(item.toggle.group == iTheOne_SetIsOn_True.toggle.group)/*如果是在相同的Group時*/
				{
					var oldStatus_AllowSwitchOff = item.toggle.group.allowSwitchOff;//記錄AllowSwitchOff狀態
					item.toggle.group.allowSwitchOff = true;//暫時性AllowSwitchOff,讓設定false的時候，動作不會被中斷
					item.toggle.isOn = false;//設定false
					item.toggle.group.allowSwitchOff = oldStatus_AllowSwitchOff;//設定回當初的狀態
				}
			}
		}
	}



}
