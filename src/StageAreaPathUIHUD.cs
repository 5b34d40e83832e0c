/*
 * Drives the small HUD panel above one section point. SetPointEvent has to run first: it finds the
 * child objects named after eSectionGo and binds UIFollowTarget so the panel tracks a scene object
 * through the 2D UI camera. It then fills in stars, chest state and the special drop icon from the
 * section data. The visibility methods that follow toggle the groups and depend on mSectionGos
 * having been filled.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageAreaPathUIHUD : MainUIBase {

	/// <summary>
	/// These names are the child object names looked up by GetGOs. With None dropped, each enum
	/// value equals its array index, for example Box is 0 and Star_1_Light is 7.
	/// </summary>
	private enum eSectionGo {
		None = -1,
		Box,
		New,
		StarRoot,
		Item,
		Chest_lock,
		Chest_open_all,
		Chest_empty,
		Star_1_Light,
		Star_2_Light,
		Star_3_Light,
		Level_Item,
		Max,
	}

	private GameObject[] mSectionGos;
	private UIFollowTarget mHud;
	private StageSectionData mSectionData;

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

	private string[] EnumToStringArray <T>() {
		List <string> tList = new List<string>();
		foreach (string tEnumName in System.Enum.GetNames(typeof(T))) {
			if (tEnumName == null)
				continue;
			string tLowerEnumName = tEnumName.ToString().ToLower();
			if (tLowerEnumName == "none" || tLowerEnumName == "max")
				continue;
			tList.Add(tEnumName.ToString());
		}
		return tList.ToArray();
	}

	public void SetPointEvent(GameObject iTarget, Camera iGameCamera, StageSectionData iSection) {
		mSectionGos = GetGOs(this.transform, this.EnumToStringArray<eSectionGo>());
		mHud = this.GetComponent <UIFollowTarget>();
		mSectionData = iSection;

		// Without a UIFollowTarget the panel stays where it is, but its contents are still filled
		// in.
		if (mHud != null) {
			mHud.target = iTarget.transform;
			mHud.uiCamera = Singleton<CameraModule>.Ins.Camera2D;
			mHud.gameCamera = iGameCamera;

			mHud.enabled = true;
		}

		SetStarStatus(mSectionData.starCount);
		SetChestBoxStatus((StageModule.eMapRewardType)mSectionData.mapBonusState);
		SetSpecialDropItem(mSectionData.chgToObjID);

	}
	/// <summary>
	/// Hides the four top-level groups. Stars, chests and the item icon under them keep their own
	/// states.
	/// </summary>
	public void SetCloseAllObj() {
		mSectionGos[(int)eSectionGo.Box].SetActive(false);
		mSectionGos[(int)eSectionGo.New].SetActive(false);
		mSectionGos[(int)eSectionGo.StarRoot].SetActive(false);
		mSectionGos[(int)eSectionGo.Item].SetActive(false);
	}

	/// <summary>
	/// Everything is hidden first, so the New badge always ends up hidden. Simple mode shows the
	/// stars only, and detailed mode adds the box and item groups.
	/// </summary>
	public void SetShowAllObj(bool iIsSimple = true) {
		SetCloseAllObj();

		if(iIsSimple) {
			mSectionGos[(int)eSectionGo.StarRoot].SetActive(true);
		} else {
			mSectionGos[(int)eSectionGo.Box].SetActive(true);
			mSectionGos[(int)eSectionGo.StarRoot].SetActive(true);
			mSectionGos[(int)eSectionGo.Item].SetActive(true);
		}
	}

	public void SetNewStatus(bool iStatus) {
		mSectionGos[(int)eSectionGo.New].SetActive(iStatus);	
	}

	/// <summary>
	/// Entries map to star lights in order, and a positive value lights its star. For example,
	/// [1,0,1] lights stars 1 and 3.
	/// </summary>
	private void SetStarStatus(List <int> iStarStatus) {
		for(int i = 0; i < iStarStatus.Count; i++) {
			mSectionGos[(int)eSectionGo.Star_1_Light + i].SetActive(iStarStatus[i] > 0);
		}
	}

	/// <summary>
	/// All three chest visuals are switched off first, so at most one is on afterward. Any reward
	/// type other than these three leaves them all off.
	/// </summary>
	private void SetChestBoxStatus(StageModule.eMapRewardType iRewardType) {
		mSectionGos[(int)eSectionGo.Chest_empty].SetActive(false);
		mSectionGos[(int)eSectionGo.Chest_lock].SetActive(false);
		mSectionGos[(int)eSectionGo.Chest_open_all].SetActive(false);

		if(iRewardType == StageModule.eMapRewardType.Lock) {
			mSectionGos[(int)eSectionGo.Chest_lock].SetActive(true);
		} else if(iRewardType == StageModule.eMapRewardType.CanReceive) {
			mSectionGos[(int)eSectionGo.Chest_open_all].SetActive(true);
		} else if(iRewardType == StageModule.eMapRewardType.EndReceive) {
			mSectionGos[(int)eSectionGo.Chest_empty].SetActive(true);
		} else {
			Debug.Log("沒有寶箱喔~!!");
		}
	}

	/// <summary>
	/// Old icons are destroyed first. Unity defers Destroy to the end of the frame, so childCount
	/// and the child indices stay stable during the loop. The new icon is attached later, when
	/// GlobalIconModule calls back.
	/// </summary>
	private void SetSpecialDropItem(int iID) {
		if(mSectionGos[(int)eSectionGo.Level_Item].transform.childCount > 0) {
			for(int i = 0; i < mSectionGos[(int)eSectionGo.Level_Item].transform.childCount; i++) {
				Destroy(mSectionGos[(int)eSectionGo.Level_Item].transform.GetChild(i).gameObject);
			}
		}

		// Categories are tested in this order and the first match wins. A gem ID adds no icon, and
		// an unknown ID only logs a warning.
		if(ExtendFunction.IsItem(iID)) {
			Item tItem = new Item(iID, 0);
			Singleton<GlobalIconModule>.Ins.GetItemIcon(tItem, (iItem, iItemIcon) => {
				Utility.AddChild(iItemIcon.gameObject, mSectionGos[(int)eSectionGo.Level_Item], false);
			});
		} else if(ExtendFunction.IsEquip(iID)) {
			Equip tEquip = new Equip(iID, 1);
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(tEquip, (iEquip, iEquipIcon) => {
				Utility.AddChild(iEquipIcon.gameObject, mSectionGos[(int)eSectionGo.Level_Item], false);
			});
		} else if(ExtendFunction.IsGem(iID)) {
		} else if(ExtendFunction.IsRoleMain(iID)) {
			RoleMain tRoleMain = new RoleMain(iID);
			Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(tRoleMain, (iRoleMain, iRoleMainIcon) => {
				iRoleMainIcon.SetIconType_Role(false);
				Utility.AddChild(iRoleMainIcon.gameObject, mSectionGos[(int)eSectionGo.Level_Item], false);
			}, false, true);

		} else if(ExtendFunction.IsCostumes(iID)) {
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(new Costume(iID, 0, eCostumeState.have), (iCostume, iCostumeIcon) => {
				Utility.AddChild(iCostumeIcon.gameObject, mSectionGos[(int)eSectionGo.Level_Item], false);
			});
			return;
		} else {
			Debug.LogWarning("It cant handle for setting id : " + iID);
		}
	}
}
