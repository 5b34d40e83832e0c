/*
 * Builds the map of section points for one stage area. InitPath finds the scene's point anchors by
 * name and loads the marker, HUD and number-label prefabs one after another through a small
 * sequential batch loader. Once loading finishes, and after StageModule has synced the area's
 * sections if the area is open, it gives each section a marker, a number label and a HUD. The HUD
 * is parented under the separate UI view and follows its anchor through the game camera. The built
 * slots live in mPathPointMember, which SetAllPointStatus and the context-menu helpers walk later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageAreaPathMaker : MainUIBase {

	/// <summary>
	/// One slot per section. It bundles the scene anchor, the cloned marker with its cleared and
	/// not-cleared visuals, the HUD and the arrow.
	/// </summary>
	public class StageAreaPathMember {
		public GameObject MainPoint;
		public GameObject PointUI;
		public GameObject ClearGo;
		public GameObject NotClearGo;
		public StageAreaPathUIHUD HUDUI;
		public GameObject Arrow;

		/// <summary>
		/// The cleared and not-cleared visuals are set to opposite states, and either one is
		/// skipped when it was not found.
		/// </summary>
		public void SetSectionClear(bool iStatus) {
			if(ClearGo != null) ClearGo.SetActive(iStatus);
			if(NotClearGo != null) NotClearGo.SetActive(!iStatus);
		}
	}

	/// <summary>
	/// These names are also the child object names searched under this object. EnumToStringArray
	/// drops None and Max, which leaves nine anchors, and Max (9) sizes the arrays.
	/// </summary>
	private enum ePathPoint {
		None = -1,
		Point_Root_1,
		Point_Root_2,
		Point_Root_3,
		Point_Root_4,
		Point_Root_5,
		Point_Root_6,
		Point_Root_7,
		Point_Root_8,
		Point_Root_9,
		Max,
	}

	/// <summary>
	/// These names double as prefab asset IDs for the number labels, so slot i uses the prefab
	/// named Level_Num_(i+1).
	/// </summary>
	private enum ePathNum {
		None = -1,
		Level_Num_1,
		Level_Num_2,
		Level_Num_3,
		Level_Num_4,
		Level_Num_5,
		Level_Num_6,
		Level_Num_7,
		Level_Num_8,
		Level_Num_9,
		Max,
	}

	private GameObject[] PathPoint = new GameObject[(int)ePathPoint.Max];
	/// <summary>
	/// InitPathPoint reallocates this to PathPoint.Length. Slots beyond the area's section count
	/// stay null.
	/// </summary>
	private StageAreaPathMember[] mPathPointMember = new StageAreaPathMember[(int)ePathPoint.Max];
	private GameObject mPointPrefab, mBossPointPrefab;

	/// <summary>
	/// Loaded prefab templates keyed by asset ID. They are kept inactive under this object and only
	/// cloned, never shown.
	/// </summary>
	private Dictionary <string, GameObject> mPathGos = new Dictionary<string, GameObject>();

	private Camera mGameCamera;
	private GameObject mUIViewGo;
	private StageAreaData mAreaData;
	private List<StageSectionData> mThisAreaSections = new List<StageSectionData>();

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
	/// iAreaNum is an index into StageModule's full area list, not an area ID. iIsOpen decides
	/// whether sections are synced and shown with their clear state. iNeedDisplay sets the initial
	/// visibility. Every point is built inside the load callback, so nothing exists yet when this
	/// method returns.
	/// </summary>
	public void InitPath(Camera iGameCamera, GameObject iUIView, int iAreaNum, bool iIsOpen, bool iNeedDisplay) {

		mGameCamera = iGameCamera;
		mUIViewGo = iUIView;

		// GetGOs receives the names in declaration order, so PathPoint[i] is the anchor named
		// Point_Root_(i+1).
		PathPoint = GetGOs(this.gameObject.transform, this.EnumToStringArray<ePathPoint>());

		// The queue holds twelve IDs: three fixed templates followed by Level_Num_1 through
		// Level_Num_9.
		List <string> tPrefabList = new List<string>();
		tPrefabList.Add("Level_Point");
		tPrefabList.Add("Level_Boss_Point");
		tPrefabList.Add("Level_HUD_UI");
		for(int i = 0; i < (int)ePathNum.Max; i++) {
			tPrefabList.Add(((ePathNum)i).ToString());
		}

		// The callback runs only after every ID has been loaded. If another batch is still
		// running, this request is dropped and the callback never runs.
		LoadPrefabForBatch(tPrefabList, delegate(Dictionary<string, GameObject> iObjList) {

			Debug.LogError("RealSetGo : " + mUIViewGo.transform.name);
			mPathGos = new Dictionary<string, GameObject>();
			foreach (KeyValuePair<string, GameObject> tObj in iObjList) {
				mPathGos.Add(tObj.Key, tObj.Value);

				// The two marker templates are also kept in their own fields. Every loaded object
				// is parented here and deactivated so it serves only as a hidden template for
				// cloning.
				if(tObj.Key == "Level_Point") {
					mPointPrefab = mPathGos["Level_Point"];
					mPointPrefab.transform.parent = this.gameObject.transform;
					mPointPrefab.SetActive(false);
					continue;
				} else if(tObj.Key == "Level_Boss_Point") {
					mBossPointPrefab = mPathGos["Level_Boss_Point"];
					mBossPointPrefab.transform.parent = this.gameObject.transform;
					mBossPointPrefab.SetActive(false);
					continue;
				}
				tObj.Value.transform.parent = this.gameObject.transform;
				tObj.Value.SetActive(false);
			}

			mAreaData = Singleton<StageModule>.Ins.GetAllAreaList()[iAreaNum];

			// A closed area skips the sync. Its markers all show not-cleared and its HUDs are
			// collapsed.
			if(!iIsOpen) {
				InitPathPoint();
				SetAllPointStatus(iNeedDisplay);
			} else {
				// The loading overlay stays up until SyncSectionByArea calls back, and only then
				// are the points built with live clear states.
				Singleton<LoadingViewModule>.Ins.Loading(true);
				Singleton<StageModule>.Ins.SyncSectionByArea(mAreaData.areaID, delegate {
					Debug.Log("WaitPacket : " + mAreaData.areaID);

					Singleton<LoadingViewModule>.Ins.Loading(false);
					InitPathPoint(true);
					SetAllPointStatus(iNeedDisplay);
				});

			}
		});
	}

	private void InitPathPoint(bool iIsOpen = false) {

		// The order of this list decides which section lands on which anchor: section i goes to
		// slot i.
		mThisAreaSections = Singleton<StageModule>.Ins.GetSectionListByAreaID(mAreaData.areaID);

		mPathPointMember = new StageAreaPathMember[PathPoint.Length];

		for(int i = 0; i < PathPoint.Length; i++) {

			// With fewer sections than anchors the loop stops early. For example, 6 sections and 9
			// anchors fill slots 0 to 5 and leave 6 to 8 null.
			if(i >= mThisAreaSections.Count) {
				Debug.LogError("超過範圍請檢察~!!");
				break;
			}

			mPathPointMember[i] = new StageAreaPathMember();

			mPathPointMember[i].MainPoint = PathPoint[i];
			mPathPointMember[i].PointUI = GameObject.Instantiate(mPointPrefab);
			mPathPointMember[i].PointUI.SetActive(true);
			mPathPointMember[i].ClearGo = GetGO(mPathPointMember[i].PointUI.transform, "Ligth_Light");
			mPathPointMember[i].NotClearGo = GetGO(mPathPointMember[i].PointUI.transform, "Ligth_b");
			if(iIsOpen) {
				// A sectionState of 0 or more lights the cleared visual, and a negative state
				// shows not-cleared.
				mPathPointMember[i].SetSectionClear(mThisAreaSections[i].sectionState >= 0);
			} else {
				mPathPointMember[i].SetSectionClear(false);
			}
			mPathPointMember[i].Arrow = GetGO(mPathPointMember[i].PointUI.transform, "Arrow_Anima");
			if(mPathPointMember[i].Arrow != null) mPathPointMember[i].Arrow.SetActive(false);
			// The marker clone is attached under its anchor, so hiding the anchor hides the marker
			// too.
			Utility.AddChild(mPathPointMember[i].PointUI, mPathPointMember[i].MainPoint, false);

			GameObject tNumberRoot = GetGO(mPathPointMember[i].MainPoint.transform, "Number_Root");
			if(tNumberRoot != null) {
				// The number label for slot i comes from the template at the same index, so i = 0
				// clones Level_Num_1.
				GameObject tNumObj = GameObject.Instantiate(mPathGos[((ePathNum)i).ToString()]);
				tNumObj.SetActive(true);
				Utility.AddChild(tNumObj, tNumberRoot, false); 
			}

			// A HUD is built only when the anchor has a UI_Root child. The clone lives under the
			// UI view object but tracks UI_Root in screen space.
			GameObject tPointUIRoot = GetGO(mPathPointMember[i].MainPoint.transform, "UI_Root");
			if(tPointUIRoot != null) {
				GameObject tHUDPrefabClone = GameObject.Instantiate(mPathGos["Level_HUD_UI"]);
				Utility.AddChild(tHUDPrefabClone, mUIViewGo, false);
				mPathPointMember[i].HUDUI = tHUDPrefabClone.GetComponent<StageAreaPathUIHUD>();
				mPathPointMember[i].HUDUI.SetPointEvent(tPointUIRoot, mGameCamera, mThisAreaSections[i]);

				if(iIsOpen) {
					mPathPointMember[i].HUDUI.SetShowAllObj();
				} else {
					mPathPointMember[i].HUDUI.SetCloseAllObj();
				}

				// The arrow marks the point whose section matches StageModule's lastSection. Every
				// other point hides it.
				if (Singleton<StageModule>.Ins.lastSection.sectionID == mThisAreaSections[i].sectionID) {
					mPathPointMember[i].Arrow.SetActive(true);
				} else {
					mPathPointMember[i].Arrow.SetActive(false);
				}

				// 最後再設定 是否為最新的
				mPathPointMember[i].HUDUI.SetNewStatus(false);
				mPathPointMember[i].HUDUI.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Editor-only helpers reached from the component's context menu in the Inspector.
	/// </summary>
	[ContextMenu("CloseAllPoint")]
	private void ClossAllPoint() {
		SetAllPointStatus(false);
	}

	[ContextMenu("ShowAllPoint")]
	private void ShowAllPoint() {
		SetAllPointStatus(true);
	}

	/// <summary>
	/// Walks every slot and skips the ones InitPathPoint left empty.
	/// </summary>
	public void SetAllPointStatus(bool iStatus) {
		for(int i = 0; i < mPathPointMember.Length; i++) {
			if(mPathPointMember[i] == null) continue;
			// The marker and number label sit under the anchor and go with it. The HUD is under
			// the UI view, so it is toggled separately.
			if(mPathPointMember[i].MainPoint != null) mPathPointMember[i].MainPoint.SetActive(iStatus);
			if(mPathPointMember[i].HUDUI != null) mPathPointMember[i].HUDUI.gameObject.SetActive(iStatus);
		}
	}

	[ContextMenu("ShowDetail")]
	private void ShowDetailInfo() {
		// Passing false to SetShowAllObj gives the detailed layout: box, stars and item.
		for(int i = 0; i < mPathPointMember.Length; i++) {
			mPathPointMember[i].HUDUI.SetShowAllObj(false);
		}
	}

	[ContextMenu("ShowSimple")]
	private void DisableDetailInfo() {
		// Passing true gives the simple layout with stars only.
		for(int i = 0; i < mPathPointMember.Length; i++) {
			mPathPointMember[i].HUDUI.SetShowAllObj(true);
		}
	}

	/// <summary>
	/// Returns the enum's names in declaration order, leaving out None and Max in any letter case.
	/// For ePathPoint that gives nine names, Point_Root_1 to Point_Root_9.
	/// </summary>
	private string[] EnumToStringArray <T>() {
		List <string> tList = new List<string>();
		foreach (string tEnumName in System.Enum.GetNames(typeof(T))) {
			if(tEnumName == null)
				continue;
			string tLowerEnumName = tEnumName.ToString().ToLower();
			if (tLowerEnumName == "none" || tLowerEnumName == "max")
				continue;
			tList.Add(tEnumName.ToString());
		}
		return tList.ToArray();
	}

	#region Load prefab
	/// <summary>
	/// State for the sequential loader. Only one batch may run at a time, and the queue is consumed
	/// from the front.
	/// </summary>
	private List<string> mAssetIDs = new List<string>();
	private Dictionary<string, GameObject> mObjList = new Dictionary<string, GameObject>();
	private bool mIsOnBatchLoad = false;
	private Action<Dictionary<string, GameObject>> mBatchLoadCallBack;

	/// <summary>
	/// Loads the prefab for batch.
	/// </summary>
	/// <param name="iAssetIDs">I asset I ds.</param>
	/// <param name="iCallBack">I call back.</param>
	private void LoadPrefabForBatch(List<string> iAssetIDs, Action<Dictionary<string, GameObject>> iCallBack) {
		if(mIsOnBatchLoad) {
			Debug.LogError("正在家載中 請稍等在試~!!");
			return;
		}

		mAssetIDs = iAssetIDs;
		mObjList = new Dictionary<string, GameObject>();
		mBatchLoadCallBack = iCallBack;

		if(iAssetIDs == null)
			return;

		if(iAssetIDs.Count == 0)
			return;

		mIsOnBatchLoad = true;
		CheckNeedGoNext();
	}

	/// <summary>
	/// When the queue is empty, the busy flag clears and the collected dictionary goes to the
	/// callback. Otherwise the head ID is loaded, or skipped with a log if it was already loaded,
	/// and the next one is checked.
	/// </summary>
	private void CheckNeedGoNext() {
		if(mAssetIDs.Count == 0) {
			mIsOnBatchLoad = false;
			if(mBatchLoadCallBack != null) {
				mBatchLoadCallBack(mObjList);
			}
			return;
		}

		if(!mObjList.ContainsKey(mAssetIDs[0])) {
			LoadPrefab(mAssetIDs[0], LoadPrefabCallBack);
		} else {
			mAssetIDs.RemoveAt(0);
			CheckNeedGoNext();
			Debug.LogError("重複家載~!!");
		}
	}

	/// <summary>
	/// Loads the prefab.
	/// </summary>
	/// <param name="iAssetID">I asset I.</param>
	private void LoadPrefab(string iAssetID, Action<GameObject> iGoCallBack) {
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iGoCallBack, false);
	}

	/// <summary>
	/// The result is filed under the head ID because only one load is ever in flight. Popping the
	/// head before continuing keeps the queue and the results in step.
	/// </summary>
	private void LoadPrefabCallBack(GameObject iGo) {

		if(!mObjList.ContainsKey(mAssetIDs[0])) {
			mObjList.Add(mAssetIDs[0], iGo);
		}
		mAssetIDs.RemoveAt(0);

		CheckNeedGoNext();

	}

	#endregion
}
