/*
 * Shows a scrollable list of roles the player can pick from, ordered by a sort filter. Awake binds
 * the layout objects, hides the cell template and attaches the looping scroll. OnCreateUISend then
 * picks the sort key and title from the view passed as the first argument. OnSettingSelectRole
 * supplies the list and the click callback, and ToRefillScroll sorts that list and redraws the
 * visible cells. Each cell reads its role from the sorted list by index. The click callback is
 * held in a static field of the nested element class, so every cell reports through the callback
 * registered last.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class Global_MainUI_SelectRole : MainUIBase
{
	enum eMain
	{
		Click_back,
		Tilte_Text,
		Mask,
		Elmt_RoleUI,
		Click_QuickSort,
		Click_SortUpOrDown,
		Group_QuickSort,
    }

    private GameObject[] m_layout_MainGOs;
    private LoopVerticalScrollRect m_loop_RoleUIScroll;
    private RoleFilter m_roleFilter;
    private int m_tutorialRoleInfoID;

    public override void OnCreateUISend(params object[] iObject)
    {
        // Both stay null when no caller view is passed or it matches neither known view; the title
        // is then left unchanged.
        string _eSortType = null;
        object _sortLabel = null;

        if (iObject.Length > 0)
        {
            var _obj = iObject[0];
            if ((_obj as TrainingMain_UIView))
            {
                _eSortType = "Training.eSortType";
                _sortLabel = eGameText.UIPhrase.SpecialWord.train_choose;
            }
            else if ((_obj as AccountInfo_UIView))
            {
                _eSortType = "AccountInfo.eSortType";
                _sortLabel = eGameText.UIPhrase.SelectBadgeUI.choice_behalf_role;
                // Hiding the group here means the quick-sort setup below is skipped for this
                // caller, so the filter keeps its default norm.
                Layout(eMain.Group_QuickSort).SetActive(false);
            }
        }

        Singleton<RoleMainModule>.Ins.SetRoleInTeamState();

        if (Layout(eMain.Group_QuickSort).activeSelf)
        {
			  // Quick sort is wired only while its group is active, and its first norm is read
			  // through the caller-specific key chosen above.
			  var _quickSort = Layout(eMain.Click_QuickSort).AddComponent<QuickSortLayout>();
              _quickSort.SetOnQuickSortClickListener(new Action<eRoleNorm>(OnClick_QuickSortChange));
              m_roleFilter.SetNorm(_quickSort.GetValue_ByLocalKEY(_eSortType));
        }
        
        if (_sortLabel != null)
        {
            ExtendFunction.SetText(Layout(eMain.Tilte_Text), _sortLabel);
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        PlaySE("02_ClickBack");
        DesrtoyUIView_MySelf();	
    }
    
    public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
	{
	}
    
    /// <summary>
    /// Casts the enum to an index, so the order of eMain must match the order of the names passed
    /// to GetGOs in Awake.
    /// </summary>
    GameObject Layout(eMain ieLayout)
    {
        return m_layout_MainGOs[(int)ieLayout];
    }

	void Awake()
	{
        // The seven names pair by position with the seven eMain values; for example, "mask" is
        // Mask at index 2.
        m_layout_MainGOs = GetGOs("Btn_back", "Tilte_Text", "mask", "Club_CharacterInfo_copy", "Soring_Condition", "Soring_Order", "Group_Layout");
        m_roleFilter = new RoleFilter();

        // The template stays hidden; each cell is switched on later by
        // RoleUIElement_SubUI.OnActive.
        Layout(eMain.Elmt_RoleUI).SetActive(false);
        Layout(eMain.Elmt_RoleUI).AddComponent<RoleUIElement_SubUI>();
        Layout(eMain.Click_back).AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
		Layout(eMain.Click_SortUpOrDown).AddComponent<RoleGrowth_UIView.SortUpOrDown>().SetBtnClickListener(OnClick_SortUpAndDown);
        // Cells are cloned from the template, and OnElementUpdate_RoleInfo fills each one with the
        // role at its index.
        m_loop_RoleUIScroll = Layout(eMain.Mask).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_RoleUI), OnElementUpdate_RoleInfo);
    }
	
	//Initialization UI
	void Start()
	{
        m_tutorialRoleInfoID = GetOtherSettingValue(eOtherSettings.Tutorial_Use_Role_2);
        
        UIInitEnd();
	}

    void ToRefillScroll()
    {
        // Sorts the same list that OnElementUpdate_RoleInfo indexes, so the redraw shows the new
        // order.
        m_roleFilter.ToSort(m_list_SelectRole);
        m_loop_RoleUIScroll.RefillCells_Current();
    }

    void OnClick_SortUpAndDown()
	{
        PlaySE("05_ClickToUse2");

        bool _isUp = false;
		// OnSwitchState writes the new direction into _isUp through the ref argument.
		Layout(eMain.Click_SortUpOrDown).GetComponent<RoleGrowth_UIView.SortUpOrDown>().OnSwitchState(ref _isUp);

        m_roleFilter.SetOrder(_isUp);
        ToRefillScroll();
    }

    void OnClick_QuickSortChange(eRoleNorm ieRoleNorm)
    {
        m_roleFilter.SetNorm(ieRoleNorm);
        ToRefillScroll();
    }

    void OnElementUpdate_RoleInfo(Transform iElmtTrans, int iIdx)
    {
        // The index refers to the list as it stands after the last sort.
        var _roleMain = m_list_SelectRole[iIdx];
        var _roleUISub = iElmtTrans.GetComponent<RoleUIElement_SubUI>();
        _roleUISub.SetRoleMain(_roleMain);
        _roleUISub.OnActive();
        //第三章教學_點選選擇角色選單中出現的「初始使用絕對防衛職角色」之角色圖示，本教學引導就會完成，可以進行下個教學步驟。
        if(_roleMain.RoleInfoID==m_tutorialRoleInfoID)
        {
            var _btn= iElmtTrans.GetComponent<BtnClickEvent>();
            if(_btn)
            {
                _btn.InputID = "15_11";
            }
        }
    }

    List<RoleMain> m_list_SelectRole;
    public void OnSettingSelectRole(List<RoleMain> iList_SelectRole, Action<RoleMain> iOnSelectRoleClick)
    {
        // An empty list is logged and rejected, and the previous list, count and callback stay in
        // place.
        if (iList_SelectRole.Count < 1)
        {
            Debug.LogError("角色列表總量不得少於1位!");
            return;
        }
        m_list_SelectRole = iList_SelectRole;
        // Sets the cell count before the refill so the scroll never asks for an index past the end
        // of the list.
        m_loop_RoleUIScroll.totalCount = m_list_SelectRole.Count;
        // The callback is static, so registering it again replaces it for all cells.
        RoleUIElement_SubUI.RegisterClickActon(iOnSelectRoleClick);

        ToRefillScroll();
	}

	/// <summary>
	/// One instance lives on each pooled cell; SetRoleMain binds a role and OnActive shows the cell
	/// and redraws it.
	/// </summary>
	class RoleUIElement_SubUI : SubUIBase
    {
		enum eMain
		{
			Img_Bg,
			Hero_Icon_Root,
			Txt_HeroName,
			Txt_AbilityNumber,
		}

        GameObject[] m_ary_rootGameObjs;
        RoleMain m_roleMain;
        private static Action<RoleMain> m_stc_clickAction;

        GameObject Layout(eMain ieLayout)
        {
            return m_ary_rootGameObjs[(int)ieLayout];
        }

        void Awake()
        {
            // These names pair by position with the nested eMain, so "Text_HeroName" fills
            // Txt_HeroName.
            m_ary_rootGameObjs = GetGOs(transform, new string[] { "Img_Bg", "Hero_Icon_Root", "Text_HeroName", "Text_AbilityNumber" });
            ExtendFunction.SetText(GetGO(transform, "Text_Ability"), eGameText.UIPhrase.CharacterGrowth.sort_type_fighting);
			// Makes the whole cell clickable; OnInitialSetting also gives the icon its own
			// handler.
			OnSettingBtnClickAction(gameObject);
        }

        void OnInitialSetting()
        {
            // GetorAddComponent reuses the icon component when a pooled cell is redrawn for
            // another role.
            ExtendFunction.GetorAddComponent<CacheRoleIcon_SubUI>(Layout(eMain.Hero_Icon_Root)).SetRole(m_roleMain, _ri =>
            {
				_ri.SetIconType_Role(false);
				_ri.LongPressEnterLibary();
                _ri.GetComponent<Button>().enabled = true;
                _ri.GetComponent<Animator>().enabled = true;
                // The icon's button reports the same role as the cell, so a click on the icon
                // selects it too.
                OnSettingBtnClickAction(_ri.gameObject);
                _ri.SetInTeamStatus(m_roleMain.InGrowth.IsInTeam);
            });

            ExtendFunction.SetText(Layout(eMain.Txt_HeroName), m_roleMain.Name_byQuality);
			ExtendFunction.SetText(Layout(eMain.Txt_AbilityNumber), BattleValueInterFace.GetRolesPower(m_roleMain).ToString());
		}

		void OnSettingBtnClickAction(GameObject iClickGobj)
		{
			var _c2rClickEvent = ExtendFunction.GetorAddComponent<BtnClickEvent>(iClickGobj);
			// The lambda reads m_roleMain when the click happens, so a reused cell reports the
			// role it currently shows.
			_c2rClickEvent.OnBtnClickCall = () => {
				m_stc_clickAction(m_roleMain);
			};
		}

        public void SetRoleMain(RoleMain iRoleMain)
        {
            m_roleMain = iRoleMain;
        }

        public void OnActive()
        {
			gameObject.SetActive(true);
			OnInitialSetting();
        }

        public RoleMain CacheRole()
        {
            return m_roleMain;
        }

        public static void RegisterClickActon(Action<RoleMain> iClickAction)
        {
            m_stc_clickAction = iClickAction;
        }
    }
}
