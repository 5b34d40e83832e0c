/*
 * Runs guided tutorial lessons whose steps come from two settings tables: main lesson rows and
 * branch rows that join a main lesson at a link step. The server record of finished lessons, saved
 * step IDs and skipped lessons is loaded, cross-checked against those tables, and then used to
 * decide whether a trigger ID may start. A started lesson becomes a queue of steps that advances
 * each time the player presses the control whose input ID the front step names. Consecutive
 * story-button steps are grouped into dialogue played by StoryPlayModule. Update draws highlight,
 * finger and speech prefabs under the registered control, or counts taps toward offering a skip
 * when that control is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// The step queue m_CurrentTeachingListALL drives most members: when it is non-empty a lesson is
/// running, its element 0 is the step waiting for input, and its last element carries the main
/// lesson ID. The three server lists and the temporary skip list decide what may start.
/// </summary>
public sealed class TeachingModule : DataModuleBase
{
	/// <summary>
	/// Input IDs are compared in lowercased, trimmed form. Steps that carry this ID are dialogue
	/// lines shown through StoryPlayModule rather than a finger on a control, and SaveToInputGOList
	/// never registers a control under it.
	/// </summary>
	private readonly string mStoryBtnID = "storybtn";

	public static readonly string FighttingBtnID = "fighttingresult";

	/// <summary>
	/// Taps counted while the current step's control is not on screen. A value of -1 stops counting
	/// until ReSetTempSkipTime sets it back to 0.
	/// </summary>
	private int m_skipShowUpTeachTime;

	/// <summary>
	/// Lesson IDs the player chose to skip through the restart dialog, persisted in PlayerPrefs
	/// under the key "m_skipTriggerTeachingCheckIDList_Temp". A lesson found here at least once
	/// gets the skip panel instead of the dialog.
	/// </summary>
	private List<int> m_skipTriggerTeachingCheckIDList_Temp = new List<int>();

	private List<int> m_finishTriggerTeachingCheckIDList = new List<int>();

	/// <summary>
	/// Saved step IDs from the server. SetActionIDRecord keeps at most one saved step per lesson
	/// among steps whose repeatable value is 0 or 2, removing the older ones before adding the new
	/// ID.
	/// </summary>
	private List<int> m_currentTeachingActionIDList = new List<int>();

	private List<int> m_skipTriggerTeachingCheckIDList_byPlayer = new List<int>();

	private List<Teaching> m_CurrentTeachingListALL = new List<Teaching>();

	/// <summary>
	/// Each inner list is one run of consecutive story-button steps taken from the queue, in queue
	/// order. PlayTeachingTalk_OrCheck plays and removes element 0.
	/// </summary>
	private List<List<Teaching>> m_CurrentTeachingTalkDataList_OnlyTalk = new List<List<Teaching>>();

	/// <summary>
	/// Called when a dialogue group finishes playing, or right away when a trigger is turned away.
	/// </summary>
	private Action m_iTeachingEnd;

	private DateTime m_startTime;

	private GameObject m_CurrentTeachingLightRootOnScreen;

	private GameObject m_CurrentTeachingFingerRootOnScreen;

	private GameObject m_CurrentTeachingDialogPeopleRootOnScreen;

	/// <summary>
	/// Maps a normalized input ID to the control registered for it. Update looks up the front
	/// step's input ID here to find where to draw the finger.
	/// </summary>
	private Dictionary<string, GameObject> m_Dic_CurrentInputTeachingGOWithRoot = new Dictionary<string, GameObject>();

	/// <summary>
	/// Input ID whose prefabs were last drawn, so Update draws them once per step instead of every
	/// frame. ClearLastFingerGo sets it back to "-1" so the next step redraws.
	/// </summary>
	private string m_LastSetID = "-1";

	private List<TeachingPreBattleData> mPreBattleData;

	private void Start()
	{
		if (InitComplete_OutCallBack != null)
		{
			InitComplete_OutCallBack();
		}
		InitPreBattleData();
	}

	public override void OnDataModuleMessage(params object[] iObjects)
	{
	}

	public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
	{
	}

	/// <summary>
	/// A forced call skips isTeachingID_CanBeTrigger entirely, including its RunInTeachingMode
	/// check, but it still stops at the busy check. When a lesson starts, its steps are queued,
	/// story runs are grouped, and WaittingFor_SendTeachingPreGetObjPacket may claim a reward step
	/// first. Only then does PlayTeachingTalk_OrCheck look at the front step.
	/// </summary>
	public void CheckTeachingPoint_And_Trigger(int iTeachingTriggerCheck_ID, Action iTeachingEnd = null, bool iIsForcedTrigger = false)
	{
		if (!isTeachingID_CanBeTrigger(iTeachingTriggerCheck_ID) && !iIsForcedTrigger)
		{
			if (iTeachingEnd != null)
			{
				iTeachingEnd();
			}
			if (TeldatiaDefineStatic.TeachingEditMode || TeldatiaDefineStatic.RunInTeachingMode)
			{
				Debug.Log("TeachingTriggerCheck_ID = " + iTeachingTriggerCheck_ID + " 觸發狀態 false");
			}
			return;
		}
		if (TeldatiaDefineStatic.TeachingEditMode || TeldatiaDefineStatic.RunInTeachingMode)
		{
			Debug.Log("TeachingTriggerCheck_ID = " + iTeachingTriggerCheck_ID + " 觸發狀態 true");
			Singleton<TrackingModule>.Ins.JpTrackTeaching(iTeachingTriggerCheck_ID);
		}
		// The end callback is stored after the busy check, so a call turned away here leaves
		// the callback of the lesson that is already running in place.
		if (m_CurrentTeachingListALL.Count > 0)
		{
			Debug.LogFormat("正處於教學模式中，無法再觸發另一系列教學。當前觸發中的教學ID={0}，另一個要新觸發的教學ID={1}", m_CurrentTeachingListALL[m_CurrentTeachingListALL.Count - 1].teachingTriggerCheck_ID, iTeachingTriggerCheck_ID);
			return;
		}
		m_iTeachingEnd = iTeachingEnd;
		m_CurrentTeachingListALL = GetTeacingCSharpClassList(iTeachingTriggerCheck_ID);
		ToggleComponentCollector.ins.SetAllToggleBtnEnableStatus_ForTeaching();
		List<Teaching> talkGroup = new List<Teaching>();
		// Groups runs of story steps. Example: inputs [storybtn, storybtn, btnA, storybtn] give
		// groups [[step0, step1], [step3]]. A non-story step closes the open group, and the
		// trailing run is added after the loop.
		for (int i = 0; i < m_CurrentTeachingListALL.Count; i++)
		{
			if (m_CurrentTeachingListALL[i].enableInputID.ToLower().Trim() == mStoryBtnID)
			{
				talkGroup.Add(m_CurrentTeachingListALL[i]);
				continue;
			}
			if (talkGroup.Count > 0)
			{
				m_CurrentTeachingTalkDataList_OnlyTalk.Add(talkGroup);
			}
			talkGroup = new List<Teaching>();
		}
		if (talkGroup.Count > 0)
		{
			m_CurrentTeachingTalkDataList_OnlyTalk.Add(talkGroup);
		}
		WaittingFor_SendTeachingPreGetObjPacket(PlayTeachingTalk_OrCheck);
	}

	/// <summary>
	/// Returns whether an input may go through. Input "1" always passes, and so does any input when
	/// no module instance exists. Otherwise InputID_Occur decides and may advance the lesson as a
	/// side effect.
	/// </summary>
	public static bool InputID_Occur_GetTeachingInputResult_static(string iInPutID)
	{
		if (iInPutID == "1")
		{
			if (TeldatiaDefineStatic.TeachingEditMode || TeldatiaDefineStatic.RunInTeachingMode)
			{
				Debug.Log("目前輸入：" + iInPutID);
			}
			return true;
		}
		if (Singleton<TeachingModule>.isSingletonExist())
		{
			return Singleton<TeachingModule>.Ins.InputID_Occur(iInPutID);
		}
		return true;
	}

	/// <summary>
	/// The finish and skip lists hold main lesson IDs, so a branch ID is first mapped to its main
	/// lesson for those checks. The original branch or main ID is still what
	/// isTeachingID_CanBeTrigger_interal tests.
	/// </summary>
	public bool isTeachingID_CanBeTrigger(int iMaintOrBrahchTeachingTriggerCheck_ID)
	{
		if (!TeldatiaDefineStatic.RunInTeachingMode)
		{
			return false;
		}
		int mainTriggerID = GetMain_TeachingTriggerCheckID_ByTriggerID(iMaintOrBrahchTeachingTriggerCheck_ID);
		if (mainTriggerID == -1)
		{
			Debug.LogError("傳入Eexcel中的觸發ID有誤，無法觸發 ，ID = " + iMaintOrBrahchTeachingTriggerCheck_ID);
			return false;
		}
		if (m_finishTriggerTeachingCheckIDList.Contains(mainTriggerID))
		{
			Debug.Log("server說「已經完成了」，所以不會再觸發 ，ID = " + iMaintOrBrahchTeachingTriggerCheck_ID);
			return false;
		}
		if (m_skipTriggerTeachingCheckIDList_byPlayer.Contains(mainTriggerID))
		{
			Debug.Log("server說「他在跳過清單中」，所以不用觸發 ，ID = " + iMaintOrBrahchTeachingTriggerCheck_ID);
			return false;
		}
		return isTeachingID_CanBeTrigger_interal(iMaintOrBrahchTeachingTriggerCheck_ID);
	}

	/// <summary>
	/// An empty result means no lesson is running, and InputID_Occur then lets every input through.
	/// </summary>
	public string GetCurrentEnableTeachingInputID()
	{
		if (m_CurrentTeachingListALL.Count > 0)
		{
			return m_CurrentTeachingListALL[0].enableInputID.ToLower().Trim();
		}
		return string.Empty;
	}

	/// <summary>
	/// "-1" is the no-text value, the same one SetTeachingFingerOnScreen takes as its default and
	/// tests before creating the speech prefab.
	/// </summary>
	public string GetCurrentEnableTouchSmallTakeStr()
	{
		if (m_CurrentTeachingListALL.Count > 0)
		{
			string smallTalk = m_CurrentTeachingListALL[0].touchSmallTalkStr;
			smallTalk = Utility.GetTextByNewLineSymbol(smallTalk);
			return smallTalk;
		}
		return "-1";
	}

	/// <summary>
	/// Diameter passed by Update to GuideSpotLight.SetDiameter. The 100 is returned only when no
	/// lesson is running.
	/// </summary>
	public int GetCurrentEnableTeachingFingerRange()
	{
		if (m_CurrentTeachingListALL.Count > 0)
		{
			return m_CurrentTeachingListALL[0].range;
		}
		return 100;
	}

	public void SetTempSkipListTeachingID(int iCurrentTeachingID)
	{
		m_skipTriggerTeachingCheckIDList_Temp.Add(GetCurrentTeachingID());
	}

	public List<int> GetTempSkipTriggerTeachingCheckIDList => m_skipTriggerTeachingCheckIDList_Temp;

	/// <summary>
	/// Reloads the persisted skip list and drops every lesson that is already in the finish list.
	/// The filter only removes entries once m_finishTriggerTeachingCheckIDList holds the server
	/// record, so the result depends on SetServerTeachingRecord having run first.
	/// </summary>
	public void GetTempSkipListKeysRecord()
	{
		m_skipTriggerTeachingCheckIDList_Temp = Singleton<PlayerPrefsModule>.Ins.GetIntArray("m_skipTriggerTeachingCheckIDList_Temp").ToList();
		List<int> finishedIDs = new List<int>();
		foreach (int item in m_finishTriggerTeachingCheckIDList)
		{
			if (m_skipTriggerTeachingCheckIDList_Temp.Contains(item))
			{
				Debug.LogError("如果教學ID已經在Finish清單中，則前端暫存Skip清單中的教學ID應該被清除，ID = " + item);
				finishedIDs.Add(item);
			}
		}
		foreach (int finishedID in finishedIDs)
		{
			m_skipTriggerTeachingCheckIDList_Temp.Remove(finishedID);
		}
	}

	/// <summary>
	/// Update calls this every frame while the front step's control is registered, so the tap count
	/// and timer in CheckTeachSkip only build up while that control is missing.
	/// </summary>
	public void ReSetTempSkipTime()
	{
		m_skipShowUpTeachTime = 0;
		m_startTime = Singleton<TimeModule>.Ins.ServerTime;
	}

	/// <summary>
	/// Hides the three roots while the restart dialog is open. The dialog's resume callback shows
	/// them again.
	/// </summary>
	public void SetOnSkipFingerRoot(bool iSwitch)
	{
		if ((bool)m_CurrentTeachingLightRootOnScreen)
		{
			m_CurrentTeachingLightRootOnScreen.SetActive(iSwitch);
		}
		if ((bool)m_CurrentTeachingFingerRootOnScreen)
		{
			m_CurrentTeachingFingerRootOnScreen.SetActive(iSwitch);
		}
		if ((bool)m_CurrentTeachingDialogPeopleRootOnScreen)
		{
			m_CurrentTeachingDialogPeopleRootOnScreen.SetActive(iSwitch);
		}
	}

	/// <summary>
	/// Replaces the three server lists instead of merging them. CheckServerRecordTeachingData then
	/// removes entries that contradict each other or the settings tables before anything reads
	/// them.
	/// </summary>
	public void SetServerTeachingRecord(RootPacket iRootPacket)
	{
		ClearServerTeachingRecord();
		m_finishTriggerTeachingCheckIDList.AddRange(iRootPacket.TeachingRecordRes.finishTriggerTeachingCheckIDList);
		m_currentTeachingActionIDList.AddRange(iRootPacket.TeachingRecordRes.currentTeachingActionIDList);
		m_skipTriggerTeachingCheckIDList_byPlayer.AddRange(iRootPacket.TeachingRecordRes.SkipTriggerTeachingCheckIDList_byPlayer);
		CheckServerRecordTeachingData();
		ShowAllRecord();
	}

	/// <summary>
	/// Clears the lesson from the skip list, removes its saved steps whose repeatable value is 0 or
	/// 2, and adds it to the finish list. The tracking event is sent only when the lesson was not
	/// finished before, so completing it twice reports it once.
	/// </summary>
	private void SetTeachingComplete_ByMainTeachingTriggerID(int iMainTeachingTriggerID)
	{
		List<int> stepIDs = new List<int>();
		if (m_skipTriggerTeachingCheckIDList_byPlayer.Contains(iMainTeachingTriggerID))
		{
			m_skipTriggerTeachingCheckIDList_byPlayer.Remove(iMainTeachingTriggerID);
		}
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, iMainTeachingTriggerID);
		foreach (TeachingData item in lessonSteps)
		{
			if (item.repeatable == 0 || item.repeatable == 2)
			{
				stepIDs.Add(item.teachingAction_ID);
			}
		}
		foreach (int stepID in stepIDs)
		{
			if (m_currentTeachingActionIDList.Contains(stepID))
			{
				m_currentTeachingActionIDList.Remove(stepID);
			}
		}
		if (!m_finishTriggerTeachingCheckIDList.Contains(iMainTeachingTriggerID))
		{
			m_finishTriggerTeachingCheckIDList.Add(iMainTeachingTriggerID);
			Dictionary<string, object> eventParams = new Dictionary<string, object>();
			eventParams.Add("fb_success", 1);
			eventParams.Add("fb_content_id", iMainTeachingTriggerID);
			Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_COMPLETED_TUTORIAL, eventParams);
		}
		ShowAllRecord();
	}

	/// <summary>
	/// Example: a lesson with steps A(0), B(1), C(2), D(1) has C as its last step with repeatable 0
	/// or 2. Saving A stores A in place of any earlier saved step of that lesson, while saving C
	/// completes the lesson instead. The action ID must exist in the table, because its row is
	/// dereferenced.
	/// </summary>
	public void SetActionIDRecord(int iNewActionID)
	{
		if (isLastRepeatable_ActionIDInMainTeaching(iNewActionID))
		{
			TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, iNewActionID);
			SetTeachingComplete_ByMainTeachingTriggerID(stepData.teachingTriggerCheck_ID);
		}
		else
		{
			TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, iNewActionID);
			List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, stepData.teachingTriggerCheck_ID);
			for (int i = 0; i < lessonSteps.Count; i++)
			{
				if ((lessonSteps[i].repeatable == 0 || lessonSteps[i].repeatable == 2) && m_currentTeachingActionIDList.Contains(lessonSteps[i].teachingAction_ID))
				{
					m_currentTeachingActionIDList.Remove(lessonSteps[i].teachingAction_ID);
				}
			}
			m_currentTeachingActionIDList.Add(iNewActionID);
		}
		ShowAllRecord();
	}

	public bool GetTeachingStatus()
	{
		if (m_CurrentTeachingListALL.Count <= 0)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the last queued step because a branch lesson queues its own rows first and then main
	/// lesson rows that carry the main lesson ID. This returns the main lesson ID in both cases,
	/// and -1 when idle.
	/// </summary>
	public int GetCurrentTeachingID()
	{
		if (m_CurrentTeachingListALL.Count > 0)
		{
			return m_CurrentTeachingListALL[m_CurrentTeachingListALL.Count - 1].teachingTriggerCheck_ID;
		}
		return -1;
	}

	/// <summary>
	/// Registers a control for an input ID. The call is ignored when no module instance exists.
	/// </summary>
	public static void SetTeachingFingerAsset_static(GameObject iInPutControllerGameObject, string iInputID)
	{
		if (Singleton<TeachingModule>.isSingletonExist())
		{
			Singleton<TeachingModule>.Ins.SaveToInputGOList(iInPutControllerGameObject, iInputID);
		}
	}

	public void SetSkipID_ByMainTeachingTriggerID(int iSkip_MainTeachingTriggerID)
	{
		m_skipTriggerTeachingCheckIDList_byPlayer.Add(iSkip_MainTeachingTriggerID);
	}

	/// <summary>
	/// Records the skip and empties every piece of running state: all saved step IDs, the step
	/// queue and the dialogue groups. It then destroys the on-screen prefabs.
	/// </summary>
	public void SkipTeachingProcess(int iMainTriggerID)
	{
		SetSkipID_ByMainTeachingTriggerID(iMainTriggerID);
		m_currentTeachingActionIDList.Clear();
		m_CurrentTeachingListALL.Clear();
		// With the queue already cleared, this call removes nothing and only refreshes toggle
		// states through ToggleComponentCollector.
		RemoveToppestOne_CurrentTeachingListALL();
		m_CurrentTeachingTalkDataList_OnlyTalk.Clear();
		ClearLastFingerGo();
		ShowAllRecord();
	}

	/// <summary>
	/// Walks the lesson's steps from the end. The first step found with repeatable 0 or 2 decides
	/// the result: true only if it is iActionID. Example: for steps A(0), B(2), C(1), B gives true
	/// and A gives false.
	/// </summary>
	private bool isLastRepeatable_ActionIDInMainTeaching(int iActionID)
	{
		TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, iActionID);
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, stepData.teachingTriggerCheck_ID);
		for (int i = lessonSteps.Count - 1; i >= 0; i--)
		{
			if (lessonSteps[i].repeatable == 0 || lessonSteps[i].repeatable == 2)
			{
				if (lessonSteps[i].teachingAction_ID == iActionID)
				{
					return true;
				}
				return false;
			}
		}
		return false;
	}

	private void ShowAllRecord()
	{
	}

	/// <summary>
	/// Returns the first saved step, or 0 when there is none.
	/// </summary>
	public int GetNowTeachingActionID()
	{
		int result = 0;
		if (m_currentTeachingActionIDList.Count > 0)
		{
			result = m_currentTeachingActionIDList[0];
		}
		return result;
	}

	/// <summary>
	/// Calls go through the singleton one after another. Once one call fills the step queue, later
	/// calls in this method are turned away by the busy check while the queue stays non-empty.
	/// Forced calls run only when the named guard ID could trigger itself. iSetHomeLeftBtnPage runs
	/// only if the alliance lesson became current, and iSetDrawCardBtnPage always runs.
	/// </summary>
	public void TriggerTeachingID(Action iSetHomeLeftBtnPage, Action iSetDrawCardBtnPage)
	{
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000001);
		if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000109))
		{
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000001, null, iIsForcedTrigger: true);
		}
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000002);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000003);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000004);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000005);
		if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000103))
		{
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000005, null, iIsForcedTrigger: true);
		}
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000006);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000007);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000008);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000009);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000010);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000011);
		Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(891000012);
		if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection))
		{
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000009);
		}
		if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Alliance))
		{
			Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000018);
			if (Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000018)
			{
				iSetHomeLeftBtnPage();
			}
		}
		iSetDrawCardBtnPage();
	}

	/// <summary>
	/// Makes the server lists agree with the settings tables. The first two loops only log IDs that
	/// are absent from the tables. Later passes move or drop entries, and every removal is
	/// collected first and applied after the loop over the same list.
	/// </summary>
	private void CheckServerRecordTeachingData()
	{
		foreach (int finishedLessonID in m_finishTriggerTeachingCheckIDList)
		{
			List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, finishedLessonID, isLogExcelNameWhenIsNull: false);
			if (lessonSteps == null)
			{
				Debug.LogError("Server給的教學Finish清單中的教學ID無法從TeachingDataExcel中找到，造成錯誤，ID = " + finishedLessonID);
			}
		}
		foreach (int skippedLessonID in m_skipTriggerTeachingCheckIDList_byPlayer)
		{
			List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, skippedLessonID, isLogExcelNameWhenIsNull: false);
			if (lessonSteps == null)
			{
				Debug.LogError("Server給的教學skip清單中的教學ID無法從TeachingDataExcel中找到，造成錯誤，ID = " + skippedLessonID);
			}
		}
		// Drops saved steps whose lesson is already finished.
		List<int> pickedIDs = new List<int>();
		foreach (int currentTeachingActionID in m_currentTeachingActionIDList)
		{
			TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, currentTeachingActionID);
			if (stepData == null)
			{
				Debug.LogError("Server在教學中列表，傳給我一個不存在的ActionID，從TeachingDataExcel中找不到，造成錯誤，ID = " + currentTeachingActionID);
			}
			else if (m_finishTriggerTeachingCheckIDList.Contains(stepData.teachingTriggerCheck_ID))
			{
				Debug.LogError("如果教學ID已經在Finish清單中，則Action教學中清單的教學ID應該被清除，ID = " + currentTeachingActionID);
				pickedIDs.Add(currentTeachingActionID);
			}
		}
		foreach (int stepID in pickedIDs)
		{
			m_currentTeachingActionIDList.Remove(stepID);
		}
		// Drops skipped lessons that are also finished, so finished takes precedence over skipped.
		pickedIDs = new List<int>();
		foreach (int skippedLessonID in m_skipTriggerTeachingCheckIDList_byPlayer)
		{
			if (m_finishTriggerTeachingCheckIDList.Contains(skippedLessonID))
			{
				Debug.LogError("如果教學ID已經在Finish清單中，則Skip清單中的教學ID應該被清除，ID = " + skippedLessonID);
				pickedIDs.Add(skippedLessonID);
			}
		}
		foreach (int lessonID in pickedIDs)
		{
			m_skipTriggerTeachingCheckIDList_byPlayer.Remove(lessonID);
		}
		// pickedIDs holds the bad step IDs and skipLessonIDs holds their lesson IDs, which go onto the skip
		// list. Entries are removed after the loop because a List cannot change while foreach
		// walks over it.
		pickedIDs = new List<int>();
		List<int> skipLessonIDs = new List<int>();
		foreach (int currentTeachingActionID in m_currentTeachingActionIDList)
		{
			TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, currentTeachingActionID);
			if (stepData == null)
			{
				Debug.LogError("Server在教學中列表，傳給我一個不存在的ActionID，從TeachingDataExcel中找不到，造成錯誤，ID = " + currentTeachingActionID);
			}
			else if (stepData.repeatable != 0 && stepData.repeatable != 2)
			{
				Debug.LogError("server傳的步驟(Action ID)，  在TeachingData中的repeatable欄位，必須是0或2，ID = " + currentTeachingActionID + "\n可能因為Excel資料表經過調整後資料錯亂，Client預防重覆執行，直接將該教學設定為Skip清單");
				pickedIDs.Add(currentTeachingActionID);
				skipLessonIDs.Add(stepData.teachingTriggerCheck_ID);
			}
		}
		foreach (int stepID in pickedIDs)
		{
			m_currentTeachingActionIDList.Remove(stepID);
		}
		foreach (int skipLessonID in skipLessonIDs)
		{
			if (!m_skipTriggerTeachingCheckIDList_byPlayer.Contains(skipLessonID))
			{
				m_skipTriggerTeachingCheckIDList_byPlayer.Add(skipLessonID);
			}
		}
		// Saved steps with no later step of repeatable 0 or 2 mark their lesson complete. Example:
		// steps X(0), Y(1), Z(2) with X saved: Z follows, so nothing changes. With Z saved, the
		// lesson is completed. Completion runs after the loop because
		// SetTeachingComplete_ByMainTeachingTriggerID removes from the list being walked.
		pickedIDs = new List<int>();
		foreach (int currentTeachingActionID in m_currentTeachingActionIDList)
		{
			TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, currentTeachingActionID);
			if (stepData == null)
			{
				continue;
			}
			List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, stepData.teachingTriggerCheck_ID);
			// If the step is not found, stepIndex stays -1 and the scan for later steps starts at
			// index 0.
			int stepIndex = -1;
			for (int i = 0; i < lessonSteps.Count; i++)
			{
				if (lessonSteps[i].teachingAction_ID == stepData.teachingAction_ID)
				{
					stepIndex = i;
					break;
				}
			}
			bool noLaterStep = true;
			for (int j = stepIndex + 1; j < lessonSteps.Count; j++)
			{
				if (lessonSteps[j].repeatable == 0 || lessonSteps[j].repeatable == 2)
				{
					noLaterStep = false;
					break;
				}
			}
			if (noLaterStep)
			{
				pickedIDs.Add(GetMainTriggerCheckID_ByMainActionID(currentTeachingActionID));
				Debug.LogErrorFormat("Action ID={0}，轉為完成的教學，完成教學ID = {1}", currentTeachingActionID, GetMainTriggerCheckID_ByMainActionID(currentTeachingActionID));
			}
		}
		foreach (int lessonID in pickedIDs)
		{
			SetTeachingComplete_ByMainTeachingTriggerID(lessonID);
		}
	}

	private void ClearServerTeachingRecord()
	{
		m_finishTriggerTeachingCheckIDList.Clear();
		m_currentTeachingActionIDList.Clear();
		m_skipTriggerTeachingCheckIDList_byPlayer.Clear();
	}

	/// <summary>
	/// Calls iCompleteCallBack directly unless the front step is a main lesson step with a reward.
	/// In that case the step leaves the queue first, so it is never shown as an input step. The
	/// reward packet and the log packet go out at once, and the callback then runs only from the
	/// server's reply.
	/// </summary>
	private void WaittingFor_SendTeachingPreGetObjPacket(Action iCompleteCallBack)
	{
		if (m_CurrentTeachingListALL.Count == 0)
		{
			if (iCompleteCallBack != null)
			{
				iCompleteCallBack();
			}
		}
		else if (!m_CurrentTeachingListALL[0].isMainTeaching)
		{
			if (iCompleteCallBack != null)
			{
				iCompleteCallBack();
			}
		}
		else if (m_CurrentTeachingListALL[0].reward != null)
		{
			int teachingTriggerCheck_ID = m_CurrentTeachingListALL[0].teachingTriggerCheck_ID;
			int teachingAction_ID = m_CurrentTeachingListALL[0].teachingAction_ID;
			RemoveToppestOne_CurrentTeachingListALL();
			ShowAllRecord();
			Singleton<NetWorkModule>.Ins.SetTeachingInfo(teachingTriggerCheck_ID, teachingAction_ID);
			Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
			Singleton<TeachingNetWorkModule>.Ins.SendTeachingPreGetObjPacket(teachingTriggerCheck_ID, teachingAction_ID, delegate
			{
				if (iCompleteCallBack != null)
				{
					Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
					ShowAllRecord();
					iCompleteCallBack();
				}
			});
			ClientTeachingLogPacket clientTeachingLogPacket = new ClientTeachingLogPacket();
			clientTeachingLogPacket.teachingActionID = teachingAction_ID;
			clientTeachingLogPacket.teachingTriggerCheckID = teachingTriggerCheck_ID;
			Singleton<NetWorkModule>.Ins.SendPacket(clientTeachingLogPacket, null);
		}
		else if (iCompleteCallBack != null)
		{
			iCompleteCallBack();
		}
	}

	/// <summary>
	/// Advances the queue by one step and refreshes toggle states after the change.
	/// </summary>
	private void RemoveToppestOne_CurrentTeachingListALL()
	{
		if (m_CurrentTeachingListALL.Count > 0)
		{
			m_CurrentTeachingListALL.RemoveAt(0);
		}
		ToggleComponentCollector.ins.SetAllToggleBtnEnableStatus_ForTeaching();
	}

	/// <summary>
	/// A main lesson ID gives its own rows. A branch ID gives its continue rows followed by the
	/// main lesson rows from the link step on. An unknown ID, or one found in both tables, gives an
	/// empty list, so the caller's queue stays empty and nothing runs.
	/// </summary>
	private List<Teaching> GetTeacingCSharpClassList(int iTeachingTriggerCheck_ID)
	{
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, iTeachingTriggerCheck_ID, isLogExcelNameWhenIsNull: false);
		List<TeachingContinueData> continueSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingContinueData>>(ExcelEnum.TeachingContinueData.teachingTriggerCheck_ID, iTeachingTriggerCheck_ID, isLogExcelNameWhenIsNull: false);
		List<Teaching> teachingList = new List<Teaching>();
		if (lessonSteps == null && continueSteps == null)
		{
			Debug.LogError("前端Settings不存在此教學觸發ID = " + iTeachingTriggerCheck_ID);
		}
		else if (lessonSteps != null && continueSteps == null)
		{
			teachingList.AddRange(TeachingDataList_To_TeachingList(lessonSteps));
		}
		else if (lessonSteps == null && continueSteps != null)
		{
			teachingList.AddRange(TeachingContinueDataList_To_TeachingList(continueSteps));
			teachingList.AddRange(GetSubMainTeacingClassList_ByBranchTeachingID(iTeachingTriggerCheck_ID));
		}
		else
		{
			Debug.LogError("怎麼可能  教學兩個表內都存在同一個觸發ID 教學觸發ID = " + iTeachingTriggerCheck_ID);
		}
		return teachingList;
	}

	/// <summary>
	/// Maps an ID to its main lesson. A main lesson ID maps to itself, and a branch ID maps to the
	/// main lesson of its link step, taken from the first row of that step's list. The result is -1
	/// when the ID is in neither table or in both.
	/// </summary>
	private int GetMain_TeachingTriggerCheckID_ByTriggerID(int iMaintOrBrahchTeachingTriggerCheck_ID)
	{
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, iMaintOrBrahchTeachingTriggerCheck_ID, isLogExcelNameWhenIsNull: false);
		List<TeachingContinueData> continueSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingContinueData>>(ExcelEnum.TeachingContinueData.teachingTriggerCheck_ID, iMaintOrBrahchTeachingTriggerCheck_ID, isLogExcelNameWhenIsNull: false);
		if (lessonSteps == null && continueSteps == null)
		{
			Debug.LogError("前端Settings不存在此教學觸發ID = " + iMaintOrBrahchTeachingTriggerCheck_ID);
			return -1;
		}
		if (lessonSteps != null && continueSteps == null)
		{
			return iMaintOrBrahchTeachingTriggerCheck_ID;
		}
		if (lessonSteps == null && continueSteps != null)
		{
			int iBranchTriggerID_inExcelTeachingContinueData = iMaintOrBrahchTeachingTriggerCheck_ID;
			return GetSubMainTeacingClassList_ByBranchTeachingID(iBranchTriggerID_inExcelTeachingContinueData)[0].teachingTriggerCheck_ID;
		}
		Debug.LogError("怎麼可能  教學兩個表內都存在同一個觸發ID 教學觸發ID = " + iMaintOrBrahchTeachingTriggerCheck_ID);
		return -1;
	}

	/// <summary>
	/// The action ID must exist in the table, because the returned row is dereferenced.
	/// </summary>
	private int GetMainTriggerCheckID_ByMainActionID(int iMainTeachingActionID)
	{
		TeachingData stepData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<TeachingData>(ExcelEnum.TeachingData.teachingAction_ID, iMainTeachingActionID);
		return stepData.teachingTriggerCheck_ID;
	}

	/// <summary>
	/// A main lesson may start only when none of the saved steps belongs to it. A branch may start
	/// when the step with repeatable 0 or 2 just before its link step is saved. Example: main steps
	/// S0(1), S1(0), S2 as link: the branch starts only while S1 is saved.
	/// </summary>
	private bool isTeachingID_CanBeTrigger_interal(int iMainOrBrahch_TeachingTriggerCheck_ID)
	{
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, iMainOrBrahch_TeachingTriggerCheck_ID, isLogExcelNameWhenIsNull: false);
		List<TeachingContinueData> continueSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingContinueData>>(ExcelEnum.TeachingContinueData.teachingTriggerCheck_ID, iMainOrBrahch_TeachingTriggerCheck_ID, isLogExcelNameWhenIsNull: false);
		if (lessonSteps == null && continueSteps == null)
		{
			Debug.LogError("前端Settings不存在此教學觸發ID = " + iMainOrBrahch_TeachingTriggerCheck_ID);
			return false;
		}
		if (lessonSteps != null && continueSteps == null)
		{
			foreach (int currentTeachingActionID in m_currentTeachingActionIDList)
			{
				if (GetMainTriggerCheckID_ByMainActionID(currentTeachingActionID) == iMainOrBrahch_TeachingTriggerCheck_ID)
				{
					Debug.Log("要新觸發的觸發ID 存在於 轉換後的mainTriggerID列表 ，表示要觸發的教學已經被觸發過");
					return false;
				}
			}
			Debug.Log("觸發成功：" + iMainOrBrahch_TeachingTriggerCheck_ID);
			return true;
		}
		if (lessonSteps == null && continueSteps != null)
		{
			TeachingData linkStep = GetMainExcelData_ByBranchTriggerID(iMainOrBrahch_TeachingTriggerCheck_ID);
			int teachingAction_ID = linkStep.teachingAction_ID;
			List<TeachingData> mainLessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, linkStep.teachingTriggerCheck_ID);
			int linkIndex = -1;
			for (int i = 0; i < mainLessonSteps.Count; i++)
			{
				if (mainLessonSteps[i].teachingAction_ID == teachingAction_ID)
				{
					linkIndex = i;
					break;
				}
			}
			int prevActionID = -1;
			for (int j = linkIndex - 1; j >= 0; j--)
			{
				if (mainLessonSteps[j].repeatable == 0 || mainLessonSteps[j].repeatable == 2)
				{
					prevActionID = mainLessonSteps[j].teachingAction_ID;
					break;
				}
			}
			if (prevActionID == -1)
			{
				// Math.Max keeps the start index at 0 or higher when the link point is the
				// lesson's first step, where linkIndex - 1 would be -1.
				for (int k = Math.Max(linkIndex - 1, 0); k < mainLessonSteps.Count; k++)
				{
					if ((mainLessonSteps[k].repeatable == 0 || mainLessonSteps[k].repeatable == 2) && m_currentTeachingActionIDList.Contains(mainLessonSteps[k].teachingAction_ID))
					{
						Debug.Log("觸發失敗(已有完成度更高的教學進度著)*(起始支線處發失敗)：" + iMainOrBrahch_TeachingTriggerCheck_ID);
						return false;
					}
				}
				Debug.Log("觸發成功(特例：由支線取代主線作初始觸發)*(雙頭觸發)：" + iMainOrBrahch_TeachingTriggerCheck_ID);
				return true;
			}
			if (m_currentTeachingActionIDList.Contains(prevActionID))
			{
				Debug.Log("觸發成功(支線觸發，接續主線)：" + iMainOrBrahch_TeachingTriggerCheck_ID);
				return true;
			}
			Debug.Log("觸發失敗：" + iMainOrBrahch_TeachingTriggerCheck_ID);
			return false;
		}
		Debug.LogError("怎麼可能  教學兩個表內都存在同一個觸發ID 教學觸發ID = " + iMainOrBrahch_TeachingTriggerCheck_ID);
		return false;
	}

	private TeachingData GetMainExcelData_ByBranchTriggerID(int iBranchTriggerID)
	{
		// Scans every main lesson row and checks only element 0 of continuePoint. The first match
		// wins, and null is returned when nothing matches.
		List<TeachingData> allSteps = Singleton<SettingsModule>.Ins.GetSettingsData<TeachingData>();
		TeachingData teachingData = null;
		foreach (TeachingData item in allSteps)
		{
			if (item.continuePoint != null && item.continuePoint.Count > 0 && item.continuePoint[0].teachingTriggerCheck_ID == iBranchTriggerID)
			{
				return item;
			}
		}
		if (teachingData == null)
		{
			Debug.LogErrorFormat("continueData中的觸發ID={0},在TeachingData的continuePoint找不到對應，ID=", iBranchTriggerID);
		}
		return teachingData;
	}

	/// <summary>
	/// Returns the link step and every row after it in the main lesson. Example: in a five-step
	/// lesson whose link is at index 2, the rows at indices 2, 3 and 4 are returned. Once
	/// startIndex is set, the continuePoint test is no longer needed.
	/// </summary>
	private List<Teaching> GetSubMainTeacingClassList_ByBranchTeachingID(int iBranchTriggerID_inExcelTeachingContinueData)
	{
		TeachingData linkStep = GetMainExcelData_ByBranchTriggerID(iBranchTriggerID_inExcelTeachingContinueData);
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, linkStep.teachingTriggerCheck_ID);
		int startIndex = -1;
		List<TeachingData> branchSteps = new List<TeachingData>();
		for (int i = 0; i < lessonSteps.Count; i++)
		{
			if (startIndex == -1 && lessonSteps[i].continuePoint != null && lessonSteps[i].continuePoint.Count > 0 && lessonSteps[i].continuePoint[0].teachingTriggerCheck_ID == iBranchTriggerID_inExcelTeachingContinueData)
			{
				startIndex = i;
			}
			if (startIndex != -1)
			{
				branchSteps.Add(lessonSteps[i]);
			}
		}
		return TeachingDataList_To_TeachingList(branchSteps);
	}

	private List<Teaching> TeachingDataList_To_TeachingList(List<TeachingData> iTeachingDataList)
	{
		List<Teaching> teachingList = new List<Teaching>();
		for (int i = 0; i < iTeachingDataList.Count; i++)
		{
			teachingList.Add(TeachingData_To_Teaching(iTeachingDataList[i]));
		}
		return teachingList;
	}

	/// <summary>
	/// Only repeatable value 1 becomes true. Values 0 and 2 become false, and InputAction then
	/// sends SetTeachingInfo for those steps. isMainTeaching lets
	/// WaittingFor_SendTeachingPreGetObjPacket consider the reward.
	/// </summary>
	private Teaching TeachingData_To_Teaching(TeachingData iTeachingData)
	{
		Teaching teaching = new Teaching();
		teaching.isMainTeaching = true;
		teaching.teachingAction_ID = iTeachingData.teachingAction_ID;
		teaching.teachingTriggerCheck_ID = iTeachingData.teachingTriggerCheck_ID;
		teaching.takeName = iTeachingData.takeName;
		teaching.talkStr = iTeachingData.talkStr;
		teaching.talkVoice = iTeachingData.talkVoice;
		teaching.touchSmallTalkStr = iTeachingData.touchSmallTalkStr;
		teaching.enableInputID = iTeachingData.enableInputID;
		teaching.repeatable = ((iTeachingData.repeatable == 1) ? true : false);
		teaching.reward = iTeachingData.reward;
		teaching.range = iTeachingData.range;
		return teaching;
	}

	private List<Teaching> TeachingContinueDataList_To_TeachingList(List<TeachingContinueData> iTeachingContinueDataList)
	{
		List<Teaching> teachingList = new List<Teaching>();
		for (int i = 0; i < iTeachingContinueDataList.Count; i++)
		{
			teachingList.Add(TeachingContinueData_To_Teaching(iTeachingContinueDataList[i]));
		}
		return teachingList;
	}

	/// <summary>
	/// Branch rows are always repeatable and carry no reward, so InputAction never sends
	/// SetTeachingInfo for them and they never trigger the reward packet.
	/// </summary>
	private Teaching TeachingContinueData_To_Teaching(TeachingContinueData iTeachingContinueData)
	{
		Teaching teaching = new Teaching();
		teaching.isMainTeaching = false;
		teaching.teachingAction_ID = iTeachingContinueData.teachingAction_ID;
		teaching.teachingTriggerCheck_ID = iTeachingContinueData.teachingTriggerCheck_ID;
		teaching.takeName = iTeachingContinueData.takeName;
		teaching.talkStr = iTeachingContinueData.talkStr;
		teaching.talkVoice = iTeachingContinueData.talkVoice;
		teaching.touchSmallTalkStr = iTeachingContinueData.touchSmallTalkStr;
		teaching.enableInputID = iTeachingContinueData.enableInputID;
		teaching.repeatable = true;
		teaching.reward = null;
		teaching.range = iTeachingContinueData.range;
		return teaching;
	}

	/// <summary>
	/// Plays the first dialogue group only when the front step is a story step, and removes the
	/// group before playing. The story steps stay in m_CurrentTeachingListALL and advance only
	/// through InputID_Occur. The stored end callback runs when playback finishes.
	/// </summary>
	private void PlayTeachingTalk_OrCheck()
	{
		if (m_CurrentTeachingTalkDataList_OnlyTalk.Count == 0)
		{
			return;
		}
		if (GetCurrentEnableTeachingInputID().ToLower().Trim() != mStoryBtnID.ToLower().Trim())
		{
			return;
		}
		List<TeachDialogue> dialogues = new List<TeachDialogue>();
		for (int i = 0; i < m_CurrentTeachingTalkDataList_OnlyTalk[0].Count; i++)
		{
			dialogues.Add(new TeachDialogue
			{
				TakeName = m_CurrentTeachingTalkDataList_OnlyTalk[0][i].takeName,
				TalkStr = Utility.GetTextByNewLineSymbol(m_CurrentTeachingTalkDataList_OnlyTalk[0][i].talkStr),
				TalkVoice = m_CurrentTeachingTalkDataList_OnlyTalk[0][i].talkVoice
			});
		}
		m_CurrentTeachingTalkDataList_OnlyTalk.RemoveAt(0);
		Singleton<StoryPlayModule>.Ins.PlayTeachingTakeList(dialogues, delegate
		{
			if (m_iTeachingEnd != null)
			{
				m_iTeachingEnd();
			}
			Singleton<StoryPlayModule>.Ins.CloseAllTeachingTakeObj();
		});
	}

	/// <summary>
	/// Returns true to let the input through. An empty ID is refused, and any ID passes when no
	/// lesson is running. The expected ID advances the lesson, and any other ID shows a warning
	/// hint and returns false. The four listed IDs skip the root check, and the other branches
	/// still advance after logging.
	/// </summary>
	private bool InputID_Occur(string iInPutID)
	{
		if (TeldatiaDefineStatic.TeachingEditMode || TeldatiaDefineStatic.RunInTeachingMode)
		{
			if (GetCurrentEnableTeachingInputID().ToLower().Trim() == string.Empty)
			{
				Debug.Log("目前輸入：" + iInPutID.ToLower().Trim() + "，非教學中");
			}
			else
			{
				Debug.Log("目前輸入：" + iInPutID.ToLower().Trim() + "，要求輸入=" + GetCurrentEnableTeachingInputID().ToLower().Trim());
			}
		}
		iInPutID = iInPutID.ToLower().Trim();
		if (iInPutID == string.Empty)
		{
			Debug.LogError("RD 設定的Input id錯誤，不設定input id時，id值應該是-1");
			return false;
		}
		if (GetCurrentEnableTeachingInputID() == string.Empty)
		{
			return true;
		}
		if (iInPutID == GetCurrentEnableTeachingInputID().ToLower().Trim())
		{
			Singleton<TrackingModule>.Ins.JpTrackTeaching(iInPutID, m_CurrentTeachingListALL[0].teachingAction_ID);
			if (iInPutID == mStoryBtnID.ToLower().Trim() || iInPutID == FighttingBtnID.ToLower().Trim() || iInPutID == "05_03" || iInPutID == "23_04")
			{
				InputAction();
			}
			else if ((bool)m_CurrentTeachingLightRootOnScreen && m_CurrentTeachingLightRootOnScreen.transform.childCount > 0 && (bool)m_CurrentTeachingFingerRootOnScreen && m_CurrentTeachingFingerRootOnScreen.transform.childCount > 0 && (bool)m_CurrentTeachingDialogPeopleRootOnScreen)
			{
				InputAction();
			}
			else
			{
				// Only the first missing root is named. When all roots exist but have no children,
				// the list stays empty.
				string missingRoots = string.Empty;
				if (!m_CurrentTeachingLightRootOnScreen)
				{
					missingRoots += "光圈root,";
				}
				else if (!m_CurrentTeachingFingerRootOnScreen)
				{
					missingRoots += "手指root,";
				}
				else if (!m_CurrentTeachingDialogPeopleRootOnScreen)
				{
					missingRoots += "小對話框root,";
				}
				Debug.LogErrorFormat("剛剛輸入的按鈕：{0}，光圈root、手指root、小對話框文字    ，缺少的root：{1}", iInPutID, missingRoots);
				InputAction();
			}
			return true;
		}
		Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_teaching_warning));
		return false;
	}

	/// <summary>
	/// Resets the skip timer, removes the last step's prefabs, logs the step and records
	/// non-repeatable steps through SetTeachingInfo. It then pops the step. A dialogue group starts
	/// only on the change from a non-story step to a story step.
	/// </summary>
	private void InputAction()
	{
		ReSetTempSkipTime();
		ClearLastFingerGo();
		string enableInputID = string.Empty;
		int triggerID = -1;
		if (m_CurrentTeachingListALL.Count > 0)
		{
			enableInputID = m_CurrentTeachingListALL[0].enableInputID;
			ClientTeachingLogPacket clientTeachingLogPacket = new ClientTeachingLogPacket();
			clientTeachingLogPacket.teachingActionID = m_CurrentTeachingListALL[0].teachingAction_ID;
			clientTeachingLogPacket.teachingTriggerCheckID = m_CurrentTeachingListALL[0].teachingTriggerCheck_ID;
			Singleton<NetWorkModule>.Ins.SendPacket(clientTeachingLogPacket, null);
			if (!m_CurrentTeachingListALL[0].repeatable)
			{
				ShowAllRecord();
				Singleton<NetWorkModule>.Ins.SetTeachingInfo(m_CurrentTeachingListALL[0].teachingTriggerCheck_ID, m_CurrentTeachingListALL[0].teachingAction_ID);
			}
			triggerID = m_CurrentTeachingListALL[0].teachingTriggerCheck_ID;
			RemoveToppestOne_CurrentTeachingListALL();
		}
		// Example: for inputs [btnA, storybtn, storybtn], input btnA starts the group. The first
		// storybtn input then sees that the previous step was also story, so the group does not
		// play a second time.
		if (m_CurrentTeachingListALL.Count > 0)
		{
			if (enableInputID.ToLower().Trim() != mStoryBtnID.ToLower().Trim() && m_CurrentTeachingListALL[0].enableInputID.ToLower().Trim() == mStoryBtnID.ToLower().Trim())
			{
				PlayTeachingTalk_OrCheck();
			}
		}
		else
		{
			// triggerID stays -1 when the list was already empty. The lesson is reported complete here
			// only if every step is repeatable 1, because otherwise the server learns of
			// completion from the saved steps.
			AllRepeatableEqualOne_SendComplete(triggerID);
			Debug.Log("教學觸發ID=" + triggerID + " 教學模式已結束");
		}
	}

	/// <summary>
	/// Uses lessonSteps[0], so the lesson must have at least one step in the table.
	/// </summary>
	public void AllRepeatableEqualOne_SendComplete(int iMainTriggerID)
	{
		List<TeachingData> lessonSteps = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TeachingData>>(ExcelEnum.TeachingData.teachingTriggerCheck_ID, iMainTriggerID);
		bool allRepeatable = true;
		foreach (TeachingData item in lessonSteps)
		{
			if (item.repeatable != 1)
			{
				allRepeatable = false;
				break;
			}
		}
		if (allRepeatable)
		{
			SetTeachingComplete_ByMainTeachingTriggerID(lessonSteps[0].teachingTriggerCheck_ID);
			Singleton<TeachingNetWorkModule>.Ins.SendTeachingTriggerIDCompletePacket(lessonSteps[0].teachingTriggerCheck_ID);
		}
	}

	/// <summary>
	/// Destroys the children of the three roots but keeps the roots themselves. Unity destroys
	/// objects at the end of the frame, so the Transform being iterated does not change during the
	/// loop.
	/// </summary>
	private void ClearLastFingerGo()
	{
		m_LastSetID = "-1";
		if ((bool)m_CurrentTeachingLightRootOnScreen && m_CurrentTeachingLightRootOnScreen.transform.childCount > 0)
		{
			foreach (Transform child in m_CurrentTeachingLightRootOnScreen.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
		if ((bool)m_CurrentTeachingFingerRootOnScreen && m_CurrentTeachingFingerRootOnScreen.transform.childCount > 0)
		{
			foreach (Transform child in m_CurrentTeachingFingerRootOnScreen.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
		if ((bool)m_CurrentTeachingDialogPeopleRootOnScreen && m_CurrentTeachingDialogPeopleRootOnScreen.transform.childCount > 0)
		{
			foreach (Transform child in m_CurrentTeachingDialogPeopleRootOnScreen.transform)
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// The key is normalized to the same form as GetCurrentEnableTeachingInputID so the lookup in
	/// Update matches. A later registration for the same ID replaces the earlier one, and the IDs
	/// "-1", "1" and storybtn are not stored.
	/// </summary>
	private void SaveToInputGOList(GameObject iInPutControllerGameObject, string iInputID)
	{
		iInputID = iInputID.ToLower().Trim();
		if (iInputID == mStoryBtnID || iInputID == "-1" || iInputID == "1")
		{
			return;
		}
		if (!m_Dic_CurrentInputTeachingGOWithRoot.ContainsKey(iInputID))
		{
			m_Dic_CurrentInputTeachingGOWithRoot.Add(iInputID, iInPutControllerGameObject);
		}
		else if (m_Dic_CurrentInputTeachingGOWithRoot[iInputID] == null)
		{
			m_Dic_CurrentInputTeachingGOWithRoot[iInputID] = iInPutControllerGameObject;
		}
		else
		{
			m_Dic_CurrentInputTeachingGOWithRoot[iInputID] = iInPutControllerGameObject;
		}
	}

	private void Update()
	{
		// When the front step's control is registered, the skip timer is reset every frame. The
		// prefabs are drawn once per input ID, and only while that GameObject still exists. If the
		// control is not registered, taps are counted toward the skip offer instead.
		if (GetTeachingStatus() && m_Dic_CurrentInputTeachingGOWithRoot.ContainsKey(GetCurrentEnableTeachingInputID()))
		{
			ReSetTempSkipTime();
			GameObject gameObject = m_Dic_CurrentInputTeachingGOWithRoot[GetCurrentEnableTeachingInputID()];
			if ((bool)gameObject && m_LastSetID != GetCurrentEnableTeachingInputID())
			{
				m_LastSetID = GetCurrentEnableTeachingInputID();
				SetTeachingFingerOnScreen(gameObject, GetCurrentEnableTeachingInputID(), GetCurrentEnableTeachingFingerRange(), GetCurrentEnableTouchSmallTakeStr());
			}
		}
		else if (GetTeachingStatus())
		{
			CheckTeachSkip();
		}
	}

	/// <summary>
	/// After skipTapCount taps and skipSeconds seconds, the first time it offers a restart that records the
	/// lesson as skipped. After that it shows the skip panel. A counter of -1 stops further
	/// counting until ReSetTempSkipTime runs. Update calls it while the lesson's control is not on screen.
	/// </summary>
	private void CheckTeachSkip()
	{
		// The tap count and the number of seconds both come from OtherSettingsData.
		int skipTapCount = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.Tutorial_Skip_ShowUp_Time).value;
		int skipSeconds = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.Tutorial_Skip_ShowUp_Second).value;
		if (m_skipShowUpTeachTime >= skipTapCount && (Singleton<TimeModule>.Ins.ServerTime - m_startTime).TotalSeconds >= (double)skipSeconds)
		{
			if (GetTempSkipTeachingIDCount(GetCurrentTeachingID()) < 1)
			{
				// One callback resumes the lesson and shows the roots again. The other adds the
				// current lesson to the temporary skip list, saves that list to PlayerPrefs before
				// ReStartGame so GetTempSkipListKeysRecord can reload it, and restarts the game.
				Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.btn_re_login), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_teaching_login), delegate
				{
					ReSetTempSkipTime();
					SetOnSkipFingerRoot(iSwitch: true);
				}, delegate
				{
					SetTempSkipListTeachingID(GetCurrentTeachingID());
					Singleton<PlayerPrefsModule>.Ins.SetIntArray("m_skipTriggerTeachingCheckIDList_Temp", m_skipTriggerTeachingCheckIDList_Temp.ToArray());
					Singleton<GameProgressModule>.Ins.ReStartGame();
				});
				SetOnSkipFingerRoot(iSwitch: false);
				m_skipShowUpTeachTime = -1;
			}
			else if (!UnityEngine.Object.FindObjectOfType<Global_TeachSkip>())
			{
				Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_TeachSkip>("Global_TeachSkip", delegate(Global_TeachSkip iTextView)
				{
				});
				m_skipShowUpTeachTime = -1;
			}
		}
		else if (m_skipShowUpTeachTime != -1 && Input.GetMouseButtonUp(0))
		{
			m_skipShowUpTeachTime++;
			// The timer restarts one tap before the threshold. For example, with skipTapCount 5 the
			// seconds are counted from the 4th tap.
			if (m_skipShowUpTeachTime == skipTapCount - 1)
			{
				m_startTime = Singleton<TimeModule>.Ins.ServerTime;
			}
		}
	}

	/// <summary>
	/// Counts how many times the lesson ID appears in the temporary skip list. The list can hold
	/// the same ID more than once.
	/// </summary>
	private int GetTempSkipTeachingIDCount(int iSkipSkipTriggerTeachingCheckID)
	{
		return m_skipTriggerTeachingCheckIDList_Temp.Where((int t) => t.Equals(iSkipSkipTriggerTeachingCheckID)).Count();
	}

	/// <summary>
	/// Searches only the control's direct children and compares names case-insensitively. If none
	/// of the three roots is found, the fields keep the roots of the previous step.
	/// </summary>
	private void FindTeachingRoot(GameObject iInPutControllerGameObject, bool iSetValue = true)
	{
		string lightRootName = "teachinglightroot";
		GameObject lightRoot = null;
		FindOneTeachingRoot(iInPutControllerGameObject, lightRootName, ref lightRoot);
		string fingerRootName = "teachingfingerroot";
		GameObject fingerRoot = null;
		FindOneTeachingRoot(iInPutControllerGameObject, fingerRootName, ref fingerRoot);
		string peopleRootName = "TeachingPeopleRoot";
		GameObject peopleRoot = null;
		FindOneTeachingRoot(iInPutControllerGameObject, peopleRootName, ref peopleRoot);
		if (lightRoot == null && fingerRoot == null && peopleRoot == null)
		{
			Debug.LogWarningFormat("物件名稱：{0}底下的新手教學輸入控件底下，光圈root and 手指root and 教學小人文字框root ， 都不存在 \n 路徑：{1}", iInPutControllerGameObject.name, Utility.GetTransformPath(iInPutControllerGameObject.transform.root, iInPutControllerGameObject.transform));
		}
		else if (iSetValue)
		{
			m_CurrentTeachingLightRootOnScreen = lightRoot;
			m_CurrentTeachingFingerRootOnScreen = fingerRoot;
			m_CurrentTeachingDialogPeopleRootOnScreen = peopleRoot;
		}
	}

	/// <summary>
	/// If more than one child has the name, the first is kept and an error is logged. The result is
	/// null when no child matches.
	/// </summary>
	private void FindOneTeachingRoot(GameObject iInPutControllerGameObject, string iRootName, ref GameObject ref_result)
	{
		GameObject foundRoot = null;
		foreach (Transform child in iInPutControllerGameObject.transform)
		{
			if (child.gameObject.name.ToLower() == iRootName.ToLower())
			{
				if (foundRoot != null)
				{
					Debug.LogErrorFormat("新手教學輸入控件底下存在多個同名的指標root，parent物件名稱：{0}，重複出現的Root={1}", iInPutControllerGameObject.name, iRootName);
				}
				else
				{
					foundRoot = child.gameObject;
				}
			}
		}
		ref_result = foundRoot;
	}

	/// <summary>
	/// A root with a RectTransform gets the UI prefab, and any other root gets the 3D prefab.
	/// Prefab creation completes in a callback, so each callback checks the root again and destroys
	/// the new object when the root is gone. The speech prefab is created only when its root exists
	/// and the text is not "-1".
	/// </summary>
	private void SetTeachingFingerOnScreen(GameObject iInPutControllerGameObject, string iInPutID, int iRange, string iTouchSmallTalkStr = "-1")
	{
		FindTeachingRoot(iInPutControllerGameObject);
		if ((bool)m_CurrentTeachingLightRootOnScreen)
		{
			string lightPrefabName = null;
			lightPrefabName = ((!m_CurrentTeachingLightRootOnScreen.GetComponent<RectTransform>()) ? "TeachingLight3D" : "TeachingLight");
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(lightPrefabName, delegate(GameObject _go)
			{
				if ((bool)m_CurrentTeachingLightRootOnScreen)
				{
					Utility.AddChild(_go, m_CurrentTeachingLightRootOnScreen);
					GuideSpotLight guideSpotLight = _go.transform.Find("Image").gameObject.AddComponent<GuideSpotLight>();
					guideSpotLight.SetDiameter(iRange);
					if ((bool)_go.GetComponent<RectTransform>())
					{
						_go.GetComponent<RectTransform>().localScale = m_CurrentTeachingLightRootOnScreen.GetComponent<RectTransform>().localScale;
					}
					else
					{
						_go.GetComponent<Transform>().localScale = m_CurrentTeachingLightRootOnScreen.GetComponent<Transform>().localScale;
					}
				}
				else
				{
					UnityEngine.Object.Destroy(_go);
				}
			});
		}
		if ((bool)m_CurrentTeachingFingerRootOnScreen)
		{
			string fingerPrefabName = ((!m_CurrentTeachingFingerRootOnScreen.GetComponent<RectTransform>()) ? "TeachingFinger3D" : "TeachingFinger");
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(fingerPrefabName, delegate(GameObject _go)
			{
				if ((bool)m_CurrentTeachingFingerRootOnScreen)
				{
					Utility.AddChild(_go, m_CurrentTeachingFingerRootOnScreen);
				}
				else
				{
					UnityEngine.Object.Destroy(_go);
				}
			});
		}
		if (!m_CurrentTeachingDialogPeopleRootOnScreen || !(iTouchSmallTalkStr != "-1"))
		{
			if (!m_CurrentTeachingDialogPeopleRootOnScreen || iTouchSmallTalkStr != "-1")
			{
				Debug.LogError("有填表顯示 教學小對話文字 ， 卻沒有Root點 ,GameObject:" + iInPutControllerGameObject.name + " ，Input id:" + iInPutID);
			}
			return;
		}
		string peoplePrefabName = ((!m_CurrentTeachingDialogPeopleRootOnScreen.GetComponent<RectTransform>()) ? "TeachingPeople" : "TeachingPeople");
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(peoplePrefabName, delegate(GameObject _go)
		{
			if ((bool)m_CurrentTeachingDialogPeopleRootOnScreen)
			{
				if (iTouchSmallTalkStr != "-1")
				{
					_go.transform.Find("TeachingDialog/Tip/TeachingText").GetComponent<UnityEngine.UI.Text>().text = iTouchSmallTalkStr;
				}
				Utility.AddChild(_go, m_CurrentTeachingDialogPeopleRootOnScreen);
			}
			else
			{
				UnityEngine.Object.Destroy(_go);
			}
		});
	}

	/// <summary>
	/// Waits one frame so the tip's layout sizes are up to date before they are read. It then
	/// places the tip above or below the touched object and clamps x to the range [half width,
	/// defaulResolution.x − half width]. Example: for a tip 200 wide, x is clamped to between 100
	/// and the resolution width minus 100.
	/// </summary>
	private IEnumerator WaittingForTipReFresh(GameObject iCret, GameObject iTouchedGameObj)
	{
		UnityEngine.UI.Text _text = iCret.transform.Find("Tip/Item_content").GetComponent<UnityEngine.UI.Text>();
		int noUse;
		string _totalContentText = Utility.GetAutoNewLineString("AAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA", 300f, _text.font, out noUse);
		iCret.transform.Find("Tip/Item_content").GetComponent<UnityEngine.UI.Text>().text = _totalContentText;
		yield return null;
		iCret.transform.position = iTouchedGameObj.transform.position;
		iCret.transform.localPosition = new Vector3(iCret.transform.localPosition.x, iCret.transform.localPosition.y, 0f);
		float _touchedObj_Height_Half = iTouchedGameObj.GetComponent<RectTransform>().sizeDelta.y / 2f;
		float _tipObj_Height_Half = iCret.GetComponent<RectTransform>().sizeDelta.y / 2f;
		Vector2 _tipOrgUI_PosV2 = iCret.GetComponent<RectTransform>().anchoredPosition;
		int _sign = 1;
		if (_tipOrgUI_PosV2.y + (_touchedObj_Height_Half + _tipObj_Height_Half) > 0f - _tipObj_Height_Half)
		{
			_sign = -1;
		}
		iCret.GetComponent<RectTransform>().anchoredPosition = new Vector2(_tipOrgUI_PosV2.x, _tipOrgUI_PosV2.y + (_touchedObj_Height_Half + _tipObj_Height_Half) * (float)_sign);
		_tipOrgUI_PosV2 = iCret.GetComponent<RectTransform>().anchoredPosition;
		float _tipObj_width_Half = iCret.GetComponent<RectTransform>().sizeDelta.x / 2f;
		if (_tipOrgUI_PosV2.x < _tipObj_width_Half)
		{
			iCret.GetComponent<RectTransform>().anchoredPosition = new Vector2(_tipObj_width_Half, _tipOrgUI_PosV2.y);
		}
		else if (_tipOrgUI_PosV2.x > RPS_Const.defaulResolution.x - _tipObj_width_Half)
		{
			iCret.GetComponent<RectTransform>().anchoredPosition = new Vector2(RPS_Const.defaulResolution.x - _tipObj_width_Half, _tipOrgUI_PosV2.y);
		}
		iCret.SetActive(value: true);
	}

	/// <summary>
	/// Loads the table only once and keeps it for later calls.
	/// </summary>
	private void InitPreBattleData()
	{
		if (mPreBattleData == null)
		{
			mPreBattleData = Singleton<SettingsModule>.Ins.GetSettingsData<TeachingPreBattleData>();
		}
	}

	/// <summary>
	/// Returns the first entry whose needTrigger_ID matches the section and whose checkTeachingID
	/// could trigger now, or null when there is none.
	/// </summary>
	public TeachingPreBattleData IsNeedTriggerPreBattle(int iSectionID)
	{
		TeachingPreBattleData meetPreBattleData = null;
		InitPreBattleData();
		if (mPreBattleData != null)
		{
			for (int i = 0; i < mPreBattleData.Count; i++)
			{
				if (mPreBattleData[i] != null && mPreBattleData[i].needTrigger_ID == iSectionID && isTeachingID_CanBeTrigger(mPreBattleData[i].checkTeachingID))
				{
					meetPreBattleData = mPreBattleData[i];
					break;
				}
			}
		}
		return meetPreBattleData;
	}
}
