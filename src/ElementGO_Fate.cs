/*
 * Fills one fate entry in a role-growth screen: a fate's name, content text, active or locked
 * state and the icons of the roles or the equipment tied to that fate. Awake caches the child
 * objects in the order of eFate so that Layout can index them. OnSettingRoleDestiny is the entry
 * point and must run before OnSettingState, because every helper reads m_destiny. It chooses a
 * role layout or an equipment layout, and each layout reports how many fate slots it fills. That
 * count then opens or closes the second icon slot and shifts the content text to match.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ElementGO_Fate : SubUIBase {

	/// <summary>
	/// Each value is an index into m_layout_Fate, so the order here must match the order of the
	/// names passed to GetGOs in Awake.
	/// </summary>
	private enum eFate {
		Root_Fate1 = 0,
		Root_Fate2,
		RootRole,
		TxtName,
		TxtOpen,
		TxtContent,
		Lock,
		TxtFateType,
        Group_EqState,
	}

	/// <summary>
	/// Static, so every instance reports clicks to the same screen; the equipment callback skips
	/// its state texts and click hookup while this is unset.
	/// </summary>
	public static RoleGrowth_Fate SubUI;

    private GameObject[] m_layout_Fate;
	/// <summary>
	/// The content-text position used when only one fate icon is shown; Awake derives it from the
	/// open position.
	/// </summary>
	private Vector3 m_vector_closeIconFate2;
	private Vector3 m_vector_OpenIconFate2;

	private RoleDestiny m_destiny;

	private GameObject Layout(eFate ieFate) { return m_layout_Fate[(int)ieFate]; }
	/// <summary>
	/// Each layout slot has a child named "Root" that holds the icon object created for it.
	/// </summary>
	private GameObject RootIcon(eFate ieFate) { return GetGO(Layout(ieFate).transform, "Root"); }

	private void Awake() {
		m_layout_Fate = GetGOs(
			  "Icon_1"
			, "Icon_2"
			, "PlayerIconIcon"
			, "together_Name_Text"
			, "open_Text"
			, "together_Comtent_Text"
			, "together_Button_Lock"
			, "Txt_fate_type"
            , "Group_EqState"
		);
		// The lock starts hidden; OnSettingState later sets it from the fate's active flag.
		Layout(eFate.Lock).SetActive(false);

        // The editor-placed position of the content text is taken as the two-icon position.
        m_vector_OpenIconFate2 = Layout(eFate.TxtContent).transform.localPosition;
		// The one-icon position is 65 units further left on x, e.g. an open x of 100 gives a
		// closed x of 35.
		m_vector_closeIconFate2 = new Vector3(m_vector_OpenIconFate2.x - 65f, m_vector_OpenIconFate2.y, m_vector_OpenIconFate2.z);
	}

	#region 實現方法
	private void OnLoading() {
		// Only starts the loading view when one is not already showing, so a second click does not
		// restart it.
		if (!Singleton<LoadingViewModule>.Ins.isLoading)
			Singleton<LoadingViewModule>.Ins.Loading(true);
	}
	private void OffLoading() {
		Singleton<LoadingViewModule>.Ins.Loading(false);
	}

	private bool IsRoleDestinyType() {
		return m_destiny.IsFateType_Role();
	}
	private bool IsDataLengthBiggerThanZero(IList iList) {
		return iList.Count > 0;
	}

	private void OnClick_IntoFateEquipReview() {
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
		SubUI.OnClick_IntoFateEquipWindow(m_destiny);
	}

	/// <summary>
	/// A shard that can already summon is passed to the screen; otherwise the material-source UI
	/// opens for the promote item, with the loading view covering creation.
	/// </summary>
	private void OnClick_RoleShred(RoleMainWithShred iRoleWithShred) {
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

		if (iRoleWithShred.IsCanSummon()) 
			SubUI.OnClick_FateRoleShredIcon(iRoleWithShred);		
		else {
			OnLoading();
			Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GetMaterial>(
				"Global_GetMaterial",
				iUIView_GetMaterial => {
					// Runs once the material UI has been created, ending the loading view started
					// just before.
					OffLoading();
				}, iRoleWithShred.GetID_PromoteItem());
		}
	}

	/// <summary>
	/// An unowned role moves its slot to sibling index 2, which changes its order among its
	/// siblings. The icon arrives through a callback and replaces whatever sits under the slot's
	/// Root. Owned roles show a plain role icon; unowned ones show shard progress (owned against
	/// required promote items) and become clickable.
	/// </summary>
	private void OnSettingRoleIcon(eFate ieFate_RootGObj, RoleMainWithShred iRoleWithShred) {
		if (!iRoleWithShred.IsOwned()) Layout(ieFate_RootGObj).transform.SetSiblingIndex(2);

		Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(
			iRoleWithShred.InitialRole(),
			(iRole, iRoleIcon) => {

				Utility.AddChild_OnlyMe(iRoleIcon.gameObject, RootIcon(ieFate_RootGObj));
				if (iRoleWithShred.IsOwned()) 
					iRoleIcon.SetIconType_Role();
				else {
					iRoleIcon.SetIconType_Chip(iRoleWithShred.GetAmount_PromoteItem(), iRoleWithShred.GetAmount_ReqPromoteItem());
					iRoleIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
					OnClick_RoleShred(iRoleWithShred);
				}
			},false);		
	}

	private void OnSettingEquipIcon(Equip iPreviewEquip, Action<GameObject> iEquipIconCreateOverAction) {
		Singleton<GlobalIconModule>.Ins.GetEquipIcon(
			iPreviewEquip,
			(iEquip, iEquipIcon) => {

				Utility.AddChild_OnlyMe(iEquipIcon.gameObject, RootIcon(eFate.Root_Fate1));
				iEquipIcon.Set_OnlyIconPic();
				iEquipIconCreateOverAction.Invoke(iEquipIcon.gameObject);
			});
	}

	/// <summary>
	/// Reports the role count as the fate length. The first entry is read without a check, so the
	/// list must not be empty; only the first two entries are drawn.
	/// </summary>
	private void SetRoleDestinyLayout(out int iFateLength) {
		List<RoleMainWithShred> _list_fateRole = m_destiny.GetList_RoleWithShred();
		iFateLength = _list_fateRole.Count;

		OnSettingRoleIcon(eFate.Root_Fate1, _list_fateRole[0]);
		if (_list_fateRole.Count >= 2) {
			OnSettingRoleIcon(eFate.Root_Fate2, _list_fateRole[1]);
		}
		SetTxtFateBy(eGameText.UIPhrase.CharacterGrowth.fate_role);
	}
    /// <summary>
    /// Always reports a length of 1, so the second icon slot is closed even when several equipment
    /// items exist. The state texts are set inside the icon callback, after the icon exists.
    /// </summary>
    private void SetEquipDestinyLayout(out int iFateLength) {
        List<Equip> _list_toPreviewEquip = m_destiny.GetList_DestinyEquip();
        iFateLength = 1;

        Equip _fateEq = _list_toPreviewEquip[0];
        FateEquipState _fateEqState = new FateEquipState(m_destiny);
        OnSettingEquipIcon(_fateEq,
            iEqIconGO => {
                // Re-shows the state group that OnSettingState hid, then clears all three texts
                // before choosing one.
                Layout(eFate.Group_EqState).SetActive(true);          
                GetGO(Layout(eFate.Group_EqState).transform, "Text_More").SetActive(false);
                GetGO(Layout(eFate.Group_EqState).transform, "Text_BeEquipped").SetActive(false);
                GetGO(Layout(eFate.Group_EqState).transform, "Text_CanEquip").SetActive(false);

                if (SubUI) {
                    List<Equip> _list_OwnedEquip;
                    if (_fateEqState.IsOwnedFateEquip(_fateEq, out _list_OwnedEquip)) {
                        bool _isAllOwnedEquipped;
                        // An equipped owned copy shows "Text_BeEquipped"; otherwise
                        // "Text_CanEquip" appears only when _isAllOwnedEquipped comes back true;
                        // an unowned item instead moves its slot to sibling index 2.
                        if (_fateEqState.IsEquippedbyMasterRole(_list_OwnedEquip, out _isAllOwnedEquipped))
                            GetGO(Layout(eFate.Group_EqState).transform, "Text_BeEquipped").SetActive(true);
                        else if (_isAllOwnedEquipped)
                            GetGO(Layout(eFate.Group_EqState).transform, "Text_CanEquip").SetActive(true);


                    } else 
                        Layout(eFate.Root_Fate1).transform.SetSiblingIndex(2);

                    // With more than one candidate item, "Text_More" appears and the icon becomes
                    // a button that opens the equipment review.
                    if (_list_toPreviewEquip.Count > 1) {
                        GetGO(Layout(eFate.Group_EqState).transform, "Text_More").SetActive(true);

                        iEqIconGO.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                        OnClick_IntoFateEquipReview();
                    }
                }
                


            });
        SetTxtFateBy(eGameText.UIPhrase.CharacterGrowth.fate_eq);
    }

	/// <summary>
	/// With one icon, slot 2 is hidden and the content text slides left into the freed space.
	/// </summary>
	private void CloseFateIcon2() {
		Layout(eFate.Root_Fate2).SetActive(false);
		Layout(eFate.TxtContent).transform.localPosition = m_vector_closeIconFate2;
	}
	private void OpenFateIcon2() {
		Layout(eFate.Root_Fate2).SetActive(true);
		Layout(eFate.TxtContent).transform.localPosition = m_vector_OpenIconFate2;
	}

	private void SetTxtFateBy(eGameText.UIPhrase.CharacterGrowth ieGameTxt) {
        Layout(eFate.TxtFateType).SetText(ieGameTxt);
	}
	#endregion

	private RoleMain GetRole() { return m_destiny.GetRole_Master(); }

	#region 外界呼叫方法
	/// <summary>
	/// Stores the fate first, since every helper reads m_destiny. The master role's icon always
	/// goes in RootRole, wrapped so it shows as owned or as shards. OnSettingState runs before the
	/// type layout, so the equipment path can re-show Group_EqState afterwards. A fate length of 0
	/// or 1 closes the second slot, and 2 or more opens it.
	/// </summary>
	public void OnSettingRoleDestiny(RoleDestiny iDestiny) {
		m_destiny = iDestiny;

		OnSettingRoleIcon(eFate.RootRole, new RoleMainWithShred(GetRole()));
        Layout(eFate.TxtContent).SetText(m_destiny.GetTxt_DestinyContent());
        Layout(eFate.TxtName).SetText(m_destiny.Name);
		OnSettingState();

		int _fateLength;
		if (IsRoleDestinyType()) SetRoleDestinyLayout(out _fateLength);
		else SetEquipDestinyLayout(out _fateLength);

		if (_fateLength <= 1) {
			CloseFateIcon2();
		}
		else {
			OpenFateIcon2();
		}
	}
	/// <summary>
	/// Can be called again to refresh the lock state, but it also hides Group_EqState, so the
	/// equipment status stays hidden until the entry is set up again.
	/// </summary>
	public void OnSettingState() {
		bool _isActive = m_destiny.IsActive();
		Layout(eFate.Lock).SetActive(!_isActive);
		Layout(eFate.TxtOpen).SetActive(_isActive);
		Layout(eFate.Group_EqState).SetActive(false);
    }

	#endregion
}
