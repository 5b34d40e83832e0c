/*
 * Runs the story book screen with its region tab buttons. Awake finds the buttons and content
 * objects by name, and Start wires each button to OnBtnClick and asks StageModule to sync the
 * Normal difficulty areas. When that sync finishes, the tab matching the last open region is
 * selected. Selecting a tab clears the story list. SyncSectionByAreaID syncs the queued areas one
 * at a time and then has SetSectionContent fill the list with one button per open section.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryBook_UIView : MainUIBase {
	private enum eStage_StoryBook_ButGroup {
		None = -1,
		Btn_Wind,
		Btn_Rock,
		Btn_Water,
		Btn_Fire,
		Btn_Machine,
		Btn_Light,
		Btn_Dark,
		Btn_Close,
		Btn_Play,
		Max
	}

	private enum eStage_StoryBook_ObjGroup {
		None = -1,
		Txt_StoryName,
		Txt_StoryContent,
		Obj_StoryScrollView,
		Obj_StoryContent,
		Obj_Story,
		Max
	}

	private GameObject[] m_btnList;
	private GameObject[] m_gameObjectList;
	private StageModule stageModule;
	private eStageDifficulty nowStageDifficulty;
	List<StageAreaData> openStageAreaDataList = new List<StageAreaData> ();

	private void Awake() {
		// Names are listed in enum order, so each button's index equals its enum value.
		m_btnList = this.GetGOs(new string[] {	"Wind_Btn",
												"Rock_Btn",
												"Water_Btn",
												"Fire_Btn",
												"Machine_Btn",
												"Light_Btn",
												"Dark_Btn",
												"Close_Btn",
												"Go_Btn"});

		m_gameObjectList = this.GetGOs(new string[] {	"title_content_Text",
														"content_Text",
														"mask_A",
														"Story_1",
														"content"});
	}
	private void Start () {
		for (int i = 0; i < (int)eStage_StoryBook_ButGroup.Max; i++) {
			// Each button reports its own enum value back to OnBtnClick when clicked.
			m_btnList[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eStage_StoryBook_ButGroup>(
				(eStage_StoryBook_ButGroup)i, OnBtnClick, "-1");
		}
		stageModule = Singleton<StageModule>.Ins;
		nowStageDifficulty = eStageDifficulty.Normal;
		SyncAreaByDifficulty();
		Singleton<LoadingViewModule>.Ins.Loading(false);
		UIInitEnd();
	}
	public override void OnCreateUISend(params object[] iObject) {

	}

	public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) {
	}

	public override void OnEscKeyCalled() { // 當 Esc被呼叫的時做什麼處理 (沒有實作什麼都不會發生)
		DesrtoyUIView_MySelf();
	}

	public override void OnUIMessage(params object[] iObject) { // 從另一個 mUI傳送來的訊息
	}

	public override void OnDirectlyCloseThisUI() {// 當這個 UI被強制消除時做什麼
		Destroy(gameObject);
	}

	/// <summary>
	/// The seven region buttons play the page sound and switch tabs. Close plays the back sound and
	/// destroys the view. Play only plays a sound.
	/// </summary>
	private void OnBtnClick(bool iBtnStatus, eStage_StoryBook_ButGroup iEnumOnBtnClick) {

		switch (iEnumOnBtnClick) {
		case eStage_StoryBook_ButGroup.Btn_Wind:
		case eStage_StoryBook_ButGroup.Btn_Rock:
		case eStage_StoryBook_ButGroup.Btn_Water:
		case eStage_StoryBook_ButGroup.Btn_Fire:
		case eStage_StoryBook_ButGroup.Btn_Machine:
		case eStage_StoryBook_ButGroup.Btn_Light:
		case eStage_StoryBook_ButGroup.Btn_Dark:
			Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
			RegionBtnClick(iEnumOnBtnClick);
			break;
		case eStage_StoryBook_ButGroup.Btn_Close:
			Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
			DesrtoyUIView_MySelf();
			break;
		case eStage_StoryBook_ButGroup.Btn_Play:
			Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
			break;
		default:
			break;
		}
	}

	private void SyncAreaByDifficulty(){
		// The tab is chosen only after StageModule finishes syncing, because SetRegionBtn reads
		// the synced region lists.
		Action CallBack = () => {
			SetRegionBtn();
		};
		Singleton<LoadingViewModule>.Ins.Loading(true);
		stageModule.SyncAreaByDifficulty(nowStageDifficulty, CallBack);
	}

	private void SetRegionBtn(){
		int allRegionCount = stageModule.GetRegionListByDifficulty(nowStageDifficulty).Count;
		Debug.Log ("----------------------------------allRegionCount =(" + allRegionCount);
		List<StageRegionData> stageRegionDataList = stageModule.GetOpenRegionListByDifficulty(nowStageDifficulty);
		// The last open region picks the tab by position. For example, 3 open regions give index
		// 2, Btn_Water, and 0 open regions give -1, which is None.
		int iEnumOn =stageRegionDataList.Count - 1;
		RegionBtnClick( (eStage_StoryBook_ButGroup)iEnumOn );
	}

	private void RegionBtnClick(eStage_StoryBook_ButGroup iRegionBtnType){
		Debug.Log ("----------------------------------iRegionBtnType =(" + iRegionBtnType.ToString());
		// Removes every earlier entry from the story list before a new tab is shown.
		Utility.DestroyAllChlid(m_gameObjectList[(int)eStage_StoryBook_ObjGroup.Obj_StoryContent].transform);
	}

	/// <summary>
	/// Works through openStageAreaDataList as a queue. It syncs the first area, removes that area
	/// in the callback and recurses, and once the queue is empty it builds the content and hides
	/// the loading overlay. An empty list builds right away.
	/// </summary>
	private void SyncSectionByAreaID(int iAreaID){
		if (openStageAreaDataList.Count <= 0) {
			SetSectionContent(iAreaID);

			Singleton<LoadingViewModule>.Ins.Loading(false);
			return;
		}

		Debug.Log ("----------------------------------openStageAreaDataList.Count = (" + openStageAreaDataList.Count);
		StageAreaData tampStageAreaData = openStageAreaDataList[0];

		Action CallBack = () => {
			Debug.Log ("----------------------------------SyncAreaByDifficulty");
			openStageAreaDataList.Remove(tampStageAreaData);
			SyncSectionByAreaID(iAreaID);
		};
		stageModule.SyncSectionByArea(tampStageAreaData.areaID, CallBack);
	}
		
	private void SetSectionContent(int iAreaID){

		List<StageSectionData> sectionList = stageModule.GetOpenSectionListByRegionID(iAreaID);
		Debug.Log ("----------------------------------sss =(" + sectionList.Count);
		for (int i = 0; i < sectionList.Count; i++) {
			BtnStorySection tBtnStorySection = null;
			// Each entry is a clone of the Obj_Story template with a BtnStorySection added. It is
			// parented under Obj_StoryContent, made active, and then initialised with its section.
			tBtnStorySection = UnityEngine.Object.Instantiate(m_gameObjectList[(int)eStage_StoryBook_ObjGroup.Obj_Story]).AddComponent<BtnStorySection>();
			Utility.AddChild(tBtnStorySection.gameObject, m_gameObjectList[(int)eStage_StoryBook_ObjGroup.Obj_StoryContent],false);
			tBtnStorySection.gameObject.SetActive(true);


			tBtnStorySection.Init(sectionList[i]);
		}
	}
}
