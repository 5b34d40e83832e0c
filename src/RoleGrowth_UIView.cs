using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The role growth window ("Role_Main") for the role picked before it opens
/// (UIPreferecneModule.getClickRoleMainData). Its tabs host the Equip, Skill, Transfer and Fate
/// sub views, which call back here to refresh red dots, fighting power and the role model; its
/// buttons open the ability detail panel and, in the "Role1" window above it, the exp book and the
/// star-up, which send their updates back here when they close.
/// </summary>
public class RoleGrowth_UIView : MainUIBase
{
    public enum eCharacterUIMessage
    {
        OnUpdateUI,
    }

    /// <summary>
    /// The ascending/descending switch of a role list. The listener runs on click; the owner then
    /// calls OnSwitchState, which flips the direction and hands it back.
    /// </summary>
    public class SortUpOrDown : SubUIBase
    {
        private bool m_isUp;
        private GameObject m_img_Up;
        private GameObject m_img_Down;

        void Awake()
        {
            m_img_Up = GetGO("Up");
            m_img_Down = GetGO("Down");
            SetImage();
        }

        public void SetBtnClickListener(Action iClickListener)
        {
            gameObject.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = iClickListener;
        }

        public void OnSwitchState(ref bool ioIsUp)
        {
            m_isUp = !m_isUp;
            ioIsUp = m_isUp;
            SetImage();
        }

        private void SetImage()
        {
            if (m_img_Up) m_img_Up.SetActive(m_isUp);
            if (m_img_Down) m_img_Down.SetActive(!m_isUp);
        }
    }

    /// <summary>
    /// Child names. The four groups and their tab buttons are in the same order.
    /// </summary>
    private enum eMain
    {
        Page_Equip,
        Page_Skill,
        Page_Transfer,
        Page_Fate,
        Click_Equip,
        Click_Skill,
        Click_Transfer,
        Click_Fate,
        Root_HeroScroll,
        Group_SwitchFuncBtn,
        Root_RoleModel,
        Txt_FightingPower,
        Btn_Return,
        Group_AbilityDetail,
        Click_AbilityDetail,
        Click_ExpBook,
        Click_PromoteStar,
        Vfx_Growth,
    }

    private const int TAB_COUNT = 4;

    private GameObject[] m_layout_MainGO;
    private RoleGrowth_Equip m_equipUI;
    private RoleGrowth_Skill m_skillUI;
    private RoleGrowth_Transfer m_transferUI;
    private RoleGrowth_Fate m_fateUI;
    private RoleGrowth_AbilityDetail m_abilityDetailUI;
    private ParticleSystem m_vfx;
    private int m_nowTab;
    private GameObject m_roleModel;

    private RoleMain ReviewRole
    {
        get { return Singleton<UIPreferecneModule>.Ins.getClickRoleMainData(); }
    }

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        OnUpdateLayout();
    }

    public override void OnEscKeyCalled()
    {
        PlaySE("02_ClickBack");
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy, RPSUtility.Logic.GetMainUI_FrontOf(this));
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// OnUpdateUI comes from the growth windows opened above this one (exp book, star, transfer
    /// review) when they close.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        switch ((eCharacterUIMessage)iObject[0])
        {
            case eCharacterUIMessage.OnUpdateUI:
                OnUpdateLayout();
                break;
        }
    }

    private void Awake()
    {
        m_layout_MainGO = GetGOs(this.transform, Enum.GetNames(typeof(eMain)));

        m_equipUI = AddSubUI<RoleGrowth_Equip>(eMain.Page_Equip);
        m_skillUI = AddSubUI<RoleGrowth_Skill>(eMain.Page_Skill);
        m_transferUI = AddSubUI<RoleGrowth_Transfer>(eMain.Page_Transfer);
        m_fateUI = AddSubUI<RoleGrowth_Fate>(eMain.Page_Fate);
        m_abilityDetailUI = AddSubUI<RoleGrowth_AbilityDetail>(eMain.Group_AbilityDetail);
        m_vfx = Layout(eMain.Vfx_Growth).GetComponent<ParticleSystem>();
        m_skillUI.SetVFX_forImproveSkill(m_vfx);
        m_transferUI.SetVFX_forOnTransfer(m_vfx);

        for (int i = 0; i < TAB_COUNT; i++)
        {
            Layout(eMain.Click_Equip + i).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, (iBtnStatus, iTab) =>
            {
                PlaySE("05_ClickToUse2");
                ShowTab(iTab);
            });
        }
        Layout(eMain.Btn_Return).AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        Layout(eMain.Click_AbilityDetail).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_AbilityDetail;
        Layout(eMain.Click_ExpBook).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ExpBook;
        Layout(eMain.Click_PromoteStar).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_PromoteStar;
    }

    private void Start()
    {
        Layout(eMain.Group_AbilityDetail).SetActive(false);
        OnSettingRoleFightingPower();
        OnRedDotUpdate_CurrentRoleIcon();
        ReviewNextRankRoleModel(ReviewRole);
        UIInitEnd();
    }

    /// <summary>
    /// Opens the tab last shown (Equip at first).
    /// </summary>
    public void GoToTargetSubUI()
    {
        ShowTab(m_nowTab);
    }

    /// <summary>
    /// A role shred in the fate tab switches the window to that role.
    /// </summary>
    public void OnClick_FateRoleShredIcon(RoleMain iRole)
    {
        Singleton<UIPreferecneModule>.Ins.setClickRoleMainData(iRole);
        ReviewNextRankRoleModel(iRole);
        ShowTab(0);
        OnUpdateLayout();
    }

    public void OnRedDotUpdate_EquipLable()
    {
        SetTabRedDot(eMain.Click_Equip, ReviewRole.InGrowth.IsRedDotBy(RoleMainInGrowth.eRedDotType.Equipment));
    }

    public void OnRedDotUpdate_SkillLable()
    {
        SetTabRedDot(eMain.Click_Skill, ReviewRole.InGrowth.IsRedDotBy(RoleMainInGrowth.eRedDotType.SkillUpgrade));
    }

    public void OnRedDotUpdate_FateLable()
    {
        SetTabRedDot(eMain.Click_Fate, ReviewRole.InGrowth.IsRedDotBy(RoleMainInGrowth.eRedDotType.Fate));
    }

    /// <summary>
    /// The role's own red dot, and with it every tab's.
    /// </summary>
    public void OnRedDotUpdate_CurrentRoleIcon()
    {
        OnRedDotUpdate_EquipLable();
        OnRedDotUpdate_SkillLable();
        OnRedDotUpdate_FateLable();
        SetTabRedDot(eMain.Click_Transfer, ReviewRole.InGrowth.IsRedDotBy(RoleMainInGrowth.eRedDotType.Transformer));
    }

    public void OnRedDotUpdate_ScrollIcon()
    {
        OnRedDotUpdate_CurrentRoleIcon();
    }

    public void OnSettingRoleFightingPower()
    {
        ReviewRole.CheckRolePower();
        Layout(eMain.Txt_FightingPower).SetText(ReviewRole.RolePower.ToString());
    }

    /// <summary>
    /// After a transfer the role changes rank: model, power, red dots and the transfer view follow.
    /// </summary>
    public void OnUpdate_RoleTransfer()
    {
        ReviewNextRankRoleModel(ReviewRole);
        OnUpdateLayout();
    }

    public void CloseGroup_SwitchFuncBtn()
    {
        Layout(eMain.Group_SwitchFuncBtn).SetActive(false);
    }

    /// <summary>
    /// Shows iRole's model in place of the current one.
    /// </summary>
    public void ReviewNextRankRoleModel(RoleMain iRole)
    {
        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iRole.RoleModelID, iRole.StarLv, (GameObject iModel) =>
        {
            if (m_roleModel != null)
            {
                Destroy(m_roleModel);
            }
            m_roleModel = iModel;
            Utility.AddChild(iModel, Layout(eMain.Root_RoleModel), false);
        });
    }

    /// <summary>
    /// Moves a sub view's window right after the hero scroll, so it draws over the scroll but under
    /// what follows it.
    /// </summary>
    public void SetChildUILayoutAfterHeroScroll(Transform iChildUI)
    {
        Transform _heroScroll = Layout(eMain.Root_HeroScroll).transform;
        iChildUI.SetParent(_heroScroll.parent, false);
        iChildUI.SetSiblingIndex(_heroScroll.GetSiblingIndex() + 1);
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGO[(int)ieMain];
    }

    private T AddSubUI<T>(eMain ieMain) where T : SubUIBase
    {
        T _subUI = Layout(ieMain).AddComponent<T>();
        _subUI.SetUnderWhichMainUI(this);
        return _subUI;
    }

    /// <summary>
    /// The equip view hides itself once its list is built, so it is shown through OnActiveUIView;
    /// the skill list and the transfer view are filled for the role each time their tab opens.
    /// </summary>
    private void ShowTab(int iTab)
    {
        m_nowTab = iTab;
        for (int i = 0; i < TAB_COUNT; i++)
        {
            Layout(eMain.Page_Equip + i).SetActive(i == iTab);
        }
        if (iTab == 0) m_equipUI.OnActiveUIView();
        if (iTab == 1) m_skillUI.OnSkillReviewPage();
        if (iTab == 2) m_transferUI.ReflashTransferView();
        Layout(eMain.Group_SwitchFuncBtn).SetActive(true);
    }

    /// <summary>
    /// The panel reads the role's battle values, worked out here for its present growth.
    /// </summary>
    private void OnClick_AbilityDetail()
    {
        PlaySE("01_ClickInto");
        BattleValueFormula.Ins.InitRoleInfo(ReviewRole, -1, false);
        Layout(eMain.Group_AbilityDetail).SetActive(true);
        m_abilityDetailUI.SetReviewRoleAbilityDetail(ReviewRole);
    }

    private void OnClick_ExpBook()
    {
        PlaySE("01_ClickInto");
        OpenGrowthWindow<RoleGrowth_ExpBook>(iExpBook =>
        {
            iExpBook.SetVFX_forUseExpBook(m_vfx);
            iExpBook.OnRoleImproveLevelEvent(OnUpdateLayout);
            iExpBook.OnInitialSetting();
        });
    }

    /// <summary>
    /// The star-up window leaves the request to its owner: the role's star rises on the server's
    /// answer (its refusals show their own messages), and the window shows the next star.
    /// </summary>
    private void OnClick_PromoteStar()
    {
        PlaySE("01_ClickInto");
        OpenGrowthWindow<RoleGrowth_PromoteStar>(iPromoteStar =>
        {
            iPromoteStar.OnSettingLayout(new RoleMainWithShred(ReviewRole));
            iPromoteStar.SetOnClickPromoteStarEvent(() =>
            {
                int _rolePower = ReviewRole.RolePower;
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<RoleGrowthNetWorkModule>.Ins.RequestPromoteRoleStar(ReviewRole.serialID, () =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                    iPromoteStar.OnSettingLayout(new RoleMainWithShred(ReviewRole));
                    OnUpdateLayout();
                    Singleton<GlobalUIModule>.Ins.RoleStarUp_Frame(ReviewRole, () => { });
                    Singleton<HintForceViewModule>.Ins.ShowFightingForce(_rolePower, ReviewRole.RolePower);
                });
            });
        });
    }

    private void OpenGrowthWindow<T>(Action<T> iOnOpen) where T : MainUIBase
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<T>("Role1", iWindow =>
        {
            iOnOpen(iWindow);
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    private void SetTabRedDot(eMain ieClick, bool iIsShow)
    {
        GetGO(Layout(ieClick).transform, "Global_RedPoint").SetActive(iIsShow);
    }

    private void OnUpdateLayout()
    {
        OnSettingRoleFightingPower();
        OnRedDotUpdate_CurrentRoleIcon();
        m_transferUI.ReflashTransferView();
        m_fateUI.ResetFateLayout();
        m_equipUI.RefreshTransferView();
    }
}
