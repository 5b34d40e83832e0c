/*
 * Shows a read-only preview of a role and every stage of its promotion chain: base info, stars,
 * shards, skills, ability radar, fate entries, a rotatable 3D model drawn through a render-texture
 * camera, and optional CG artwork. Awake binds named children to eMain slots and wires the
 * buttons, and Start creates the render camera asynchronously. LongPressReviewRole builds the
 * chain list, picks the starting index and fills every panel. The arrow buttons then move the
 * index and refresh only the stage-dependent parts. The nested ElementGO_Fate fills one fate entry
 * and calls back into the screen through a static reference.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 帮助界面(预览)
/// </summary>
public class Global_MainUI_LongPress_Tip_Role : MainUIBase
{
    /// <summary>
    /// Slot indices into m_layout_main. Layout casts a member to an int index, so the member order
    /// must match the names passed to GetGOs in Awake one for one. Adding a member means adding its
    /// child name at the same position.
    /// </summary>
    private enum eMain
    {
        Click_Close = 0,
        Click_RoleDragPlane,
        Click_GainWay,
        Click_Interaction,
        Click_ReviewNextModel,
        Click_ReviewPreviousModel,

        Group_RoleBase,
        Group_RoleAbility,
        Group_Fate,
        Group_Story,
        Group_InteractionWithRole,

        Root_FateEquipWindow,
        
        IconRoot_SkillFeature,
        Group_Star,
        UI_RendenTexture_Role,
        Txt_Title,
        Txt_Tip_ClickChangeModel,
        Txt_Name_CV,
        Root_CgRoot,
        Group_CGandModel,
        Click_3DBtn,
        Click_CGBtn,
        UI_MagicCircle,
    }

    private GameObject[] m_layout_main;

    /// <summary>
    /// Controllers that fill the skill list and the fate list from data lists. Each one gets a
    /// container, an element template and a per-element callback, all set in Awake.
    /// </summary>
    private LayoutElmtCtrler<Skill> m_skillElmtCtrler;
    private LayoutElmtCtrler<RoleDestiny> m_fateElmtCtrler;

    private GameObject m_RTCameraGroup;

    private SmoothCameraMove m_RTCameraComp;

    /// <summary>
    /// Index into m_list_RoleWithShred of the stage on display. It stays -1 until
    /// LongPressReviewRole sets it, and GetRoleWithShred indexes the list with it directly.
    /// </summary>
    private int m_idx_reviewRole = -1;
    /// <summary>
    /// Model ID of the stage shown before the last index change. ChangeRoleModel_CG compares
    /// against it to decide whether a new 3D model must be built.
    /// </summary>
    private string m_tempRoleModelID;

    /// <summary>
    /// The 3D or CG toggle button clicked last, which stays hidden while the other one shows. It
    /// starts as the 3D button, and ChangeRoleCG reads it to decide whether newly created CG starts
    /// visible.
    /// </summary>
    private GameObject m_clickGO_LastSwitch;
    private RoleMain m_currentQualityRole;
    private List<RoleMainWithShred> m_list_RoleWithShred;
    private int m_starLv;

    /// <summary>
    /// Latest 3D model and latest CG root created. The switch handler toggles both, so both must
    /// exist before it runs.
    /// </summary>
    private GameObject m_cacheRole3DModel;
    private GameObject m_cache_CG;


    public override void OnCreateUISend(params object[] iObject) { }
    #region Unity Callback

    /// <summary>
    /// Destroys the render camera group created in Start as well as the screen. Both close paths
    /// run OnCloseSetting first.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// When the fate equip window is open and has its component, only that window closes. Otherwise
    /// the whole screen closes. The close button is wired to this handler too, so it behaves the
    /// same way.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        if (this.Layout(eMain.Root_FateEquipWindow).activeSelf && this.Layout(eMain.Root_FateEquipWindow).GetComponent<FateEquipWindow>())
        {
            this.Layout(eMain.Root_FateEquipWindow).GetComponent<FateEquipWindow>().OffActive();
        }
        else
        {
            OnCloseSetting();
            DesrtoyUIView_MySelf();
        }
    }

    public override void OnUIMessage(params object[] iObject) { }
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject) { }
    #endregion

    private void OnCloseSetting()
    {
        Destroy(m_RTCameraGroup);
    }

    /// <summary>
    /// Returns the child bound to the given slot. This is valid only after Awake has filled
    /// m_layout_main.
    /// </summary>
    private GameObject Layout(eMain ieLayout)
    {
        return m_layout_main[(int)ieLayout];
    }

    /// <summary>
    /// Finds a named child under the base info group. GetGO searches within the given transform.
    /// </summary>
    private GameObject Layout_RoleBase(string iUIName)
    {
        return GetGO(Layout(eMain.Group_RoleBase).transform, iUIName);
    }

    private GameObject Layout_RoleAbility(string iUIName)
    {
        return GetGO(Layout(eMain.Group_RoleAbility).transform, iUIName);
    }

    private GameObject Layout_Fate(string iUIName)
    {
        return GetGO(Layout(eMain.Group_Fate).transform, iUIName);
    }

    /// <summary>
    /// Shows the loading overlay. Each call here is paired with OffLoading in the matching
    /// completion callback.
    /// </summary>
    private void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
    }

    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }

    private void Awake()
    {
        // Names are bound in eMain order. For example, the ninth name, "content", becomes
        // Group_Fate, and "Equip_window_Root" becomes Root_FateEquipWindow.
        m_layout_main = base.GetGOs(
        "Close_Btn",
        "RoleDragPlane",
        "Get_Btn",
        "Talk_Btn",
        "Arrow_Right_Btn",
        "Arrow_Left_Btn",
        "Role_Base",
        "Role_Ability",
        "content",
        "Story",
        "Talk",
        "Equip_window_Root",
        "IconRoot_SkillFeature",
        "SoulShard_StarAll",
        "Screen",
        "TitleText",
        "Text_clickChangeModel",
        "CV_NameText",
        "CgRoot",
        "ChangeBtn",
        "3DBtn",
        "CGBtn",
        "Image_MgCircle" );

        // The close button shares the Esc handler, so it also closes the equip window first when
        // that window is open.
        Layout(eMain.Click_ReviewNextModel).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_NextStepModel;
        Layout(eMain.Click_ReviewPreviousModel).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_PreviousStepModel;
        Layout(eMain.Click_Close).AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        Layout(eMain.Click_Interaction).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_InteractionWithRole;
        Layout(eMain.Click_GainWay).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoGetRoleShred;

        // Both toggles call one handler and pass the button itself. The handler tells 3D mode from
        // CG mode by comparing that button with the 3D button.
        Layout(eMain.Click_3DBtn).AddComponent<BtnClickEvent>().OnBtnClickCall = () => OnClick_Switch_3D_CG(Layout(eMain.Click_3DBtn));
        Layout(eMain.Click_CGBtn).AddComponent<BtnClickEvent>().OnBtnClickCall = () => OnClick_Switch_3D_CG(Layout(eMain.Click_CGBtn));

        // The drag plane gets drag and rotation components. ChangeRoleModel_CG later hands each
        // new model to this ModelRotateComponent.
        Layout(eMain.Click_RoleDragPlane).AddComponent<DragEvent>();
        Layout(eMain.Click_RoleDragPlane).AddComponent<ModelRotateComponent>();

        Layout_RoleBase("SexBg").AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoElementEffect;

        // The fate template is hidden and given ElementGO_Fate, whose Awake binds its children.
        // OnElementUpdate_RoleFate shows each element and looks up this component on it.
        Layout_Fate("together").SetActive(false);
        Layout_Fate("together").AddComponent<ElementGO_Fate>();

        // The skill template's IconRoot gets CacheSkillIcon_SubUI. OnElementUpdate_RoleSkillState
        // reads that component from the first child of each element.
        GetGO(Layout_RoleAbility("skill_content_copy").transform, "IconRoot").AddComponent<CacheSkillIcon_SubUI>();

        m_skillElmtCtrler = new LayoutElmtCtrler<Skill>(Layout_RoleAbility("skill_content"), Layout_RoleAbility("skill_content_copy"), OnElementUpdate_RoleSkillState);
        m_fateElmtCtrler = new LayoutElmtCtrler<RoleDestiny>(Layout_Fate("root"), Layout_Fate("together"), OnElementUpdate_RoleFate);

        // Static link that every ElementGO_Fate uses to open the equip window. It points at the
        // most recently awakened screen.
        ElementGO_Fate.MainUI = this;

        // Starts in 3D mode, with the 3D button recorded as the last one switched.
        m_clickGO_LastSwitch = Layout(eMain.Click_3DBtn);
    }

    private void Start()
    {
        // The CG and model toggle group stays hidden until ChangeRoleCG decides whether the role
        // has CG.
        Layout(eMain.Group_CGandModel).SetActive(false);
        Layout(eMain.Group_Story).SetActive(false);

        ExtendFunction.SetText(Layout(eMain.Txt_Title), eGameText.UIPhrase.RoleLibraryUI.title);
        ExtendFunction.SetText(Layout_RoleAbility("Power_Title"), eGameText.UIPhrase.Ranking.battle_force);
        ExtendFunction.SetText(Layout_RoleAbility("Rarity_Title"), eGameText.UIPhrase.CharacterGrowth.rarity);
        ExtendFunction.SetText(Layout_RoleBase("Quality_Text"), eGameText.UIPhrase.CharacterGrowth.rank);

        // The render camera arrives asynchronously. Its callback feeds the camera's target texture
        // to the RawImage, aims the smoothing camera at root_Model, then calls UIInitEnd.
        // ChangeRoleModel_CG uses m_RTCameraComp and m_RTCameraGroup, so a preview must not load
        // its model before this callback has run.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_LongPress_Role", (iRTCamera) =>
        {
            m_RTCameraGroup = iRTCamera;
            var _RTCamera = GetGO(m_RTCameraGroup.transform, "RTCamera");
            Layout(eMain.UI_RendenTexture_Role).GetComponent<RawImage>().texture = _RTCamera.GetComponent<Camera>().targetTexture;
            m_RTCameraComp = _RTCamera.GetComponent<SmoothCameraMove>();
            m_RTCameraComp.target = GetGO(m_RTCameraGroup.transform, "root_Model").transform;

            UIInitEnd();
        });

        // The gain-way button is hidden here even though Awake wired its handler.
        Layout(eMain.Click_GainWay).SetActive(false);
    }

    /// <summary>
    /// On a stage change this must run before SetCurrentQualityRole, so the stored ID belongs to
    /// the stage being left.
    /// </summary>
    private void CacheTempRoleModelID()
    {
        m_tempRoleModelID = GetRole().ModelID_Origin;
    }

    /// <summary>
    /// True when the current stage's model ID differs from the stored one. On the first preview the
    /// stored ID is still null, so any non-null ID counts as a change and a model is built.
    /// </summary>
    private bool IsRoleModeIDChange()
    {
        bool isModel3dChange = !GetRole().ModelID_Origin.Equals(m_tempRoleModelID);
        
        return isModel3dChange;
    }

    /// <summary>
    /// The clicked button hides and the previously clicked one returns, so one toggle shows at a
    /// time. The 3D model shows only when the 3D button was clicked, and the CG shows otherwise.
    /// The magic circle follows the model.
    /// </summary>
    private void OnClick_Switch_3D_CG(GameObject iClickGO)
    {
        PlaySE("03_SwitchPage");
        iClickGO.SetActive(false);
        m_clickGO_LastSwitch.SetActive(true);
        m_clickGO_LastSwitch = iClickGO;

        m_cacheRole3DModel.SetActive(iClickGO == Layout(eMain.Click_3DBtn));
        m_cache_CG.SetActive(!m_cacheRole3DModel.activeSelf);
        Layout(eMain.UI_MagicCircle).SetActive(m_cacheRole3DModel.activeSelf);
    }

    /// <summary>
    /// The previous arrow is shown because moving forward from index 0 makes going back possible.
    /// The old model ID is cached before the role changes, then the new stage is displayed, and the
    /// next arrow hides at the last index. There is no bounds check here; hiding the arrows at the
    /// ends keeps the index inside the list.
    /// </summary>
    private void OnClick_NextStepModel()
    {
        if (!Layout(eMain.Click_ReviewPreviousModel).activeSelf)
        {
            Layout(eMain.Click_ReviewPreviousModel).SetActive(true);
        }

        m_idx_reviewRole++;

        CacheTempRoleModelID();
        SetCurrentQualityRole();
        ChangeRoleModel_CG();
        CheckAndCloseArrow_ReviewNextModel();
    }

    /// <summary>
    /// Mirror of the next-step handler. Moving back re-enables the next arrow, and the previous
    /// arrow hides once index 0 is reached.
    /// </summary>
    private void OnClick_PreviousStepModel()
    {
        if (!Layout(eMain.Click_ReviewNextModel).activeSelf)
        {
            Layout(eMain.Click_ReviewNextModel).SetActive(true);
        }

        m_idx_reviewRole--;

        CacheTempRoleModelID();
        SetCurrentQualityRole();
        ChangeRoleModel_CG();
        CheckAndCloseArrow_ReviewPreivousModel();
    }

    /// <summary>
    /// Plays the role interaction on the cached 3D model. It uses the InteractionWithRole component
    /// that OnSettingRoleInteraction set up with the current role.
    /// </summary>
    private void OnClick_InteractionWithRole()
    {
        var _interaction = ExtendFunction.GetorAddComponent<InteractionWithRole>(Layout(eMain.Group_InteractionWithRole));
        _interaction.Interaction(m_cacheRole3DModel);
    }

    /// <summary>
    /// Pushes the material screen for the role's shard item. The loading overlay is turned off once
    /// that screen has been created.
    /// </summary>
    private void OnClick_IntoGetRoleShred()
    {
        OnLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GetMaterial>("Global_GetMaterial", (iUIView_GetMaterial) =>
        {
            OffLoading();
        }, GetRole().InfoSetting.roleShred);
    }

    private void OnClick_IntoElementEffect()
    {
        PlaySE("01_ClickInto");
        OnLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<RoleGrowth_ElementEffect>(
            "Role1", (iUIView) =>
            {
                OffLoading();
            });
    }

    /// <summary>
    /// Public so ElementGO_Fate can open the equip window for its destiny. The window component is
    /// added on first use.
    /// </summary>
    public void OnClick_IntoFateEquipWindow(RoleDestiny iDestiny)
    {
        ExtendFunction.GetorAddComponent<FateEquipWindow>(Layout(eMain.Root_FateEquipWindow)).OpenWindow(iDestiny);
    }

    /// <summary>
    /// Refreshes everything that differs between stages: name, title (hidden when empty), quality
    /// number, power, rarity icon, the change-model hint with the quality, and the skill list. It
    /// runs on every stage change through ChangeRoleModel_CG, unlike the base info and radar
    /// panels.
    /// </summary>
    private void OnSettingRoleQualityChange()
    {
        ExtendFunction.SetText(Layout_RoleBase("Hero_NameText"), GetRole().Name_byQuality);
        Layout_RoleBase("Hero_JobText").SetActive(!string.IsNullOrEmpty(GetRole().Title));
        ExtendFunction.SetText(Layout_RoleBase("Hero_JobText"), GetRole().Title);

        var _curQuality = GetRole().GetCurrentQuality();
        ExtendFunction.SetText(Layout_RoleBase("CurrentQualityLv_Text"), _curQuality.ToString());

        ExtendFunction.SetText(Layout_RoleAbility("Power_Text"),BattleValueInterFace.GetRolesPower(GetRole()).ToString());
        ExtendFunction.GetorAddComponent<SimpleIcon>(Layout_RoleAbility("Rarity")).SetIcon(GetRole().QualificationSetting.ui_AssetId);
        
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_ClickChangeModel), eGameText.UIPhrase.RoleLibraryUI.dress_vocation, _curQuality);

        m_skillElmtCtrler.SetDateToElement(new List<Skill>(GetRole().GetUpgardeSkills()));

    }

    /// <summary>
    /// A skill is locked when its required quality is above the role's quality. For example,
    /// required 3 against quality 2 is locked, while 2 against 2 is open. Level and level state
    /// show only for owned roles, and the lock flag is computed before the icon callback runs.
    /// </summary>
    private void OnElementUpdate_RoleSkillState(GameObject iSkillContentCopy, Skill iSkill)
    {
        var _role = GetRole();
        var _isSkillLock = (iSkill.ReqRoleQuality > _role.RoleDataSetting.quality);

        iSkillContentCopy.SetActive(true);

        var _SkillIcon = iSkillContentCopy.transform.GetChild(0).GetComponent<CacheSkillIcon_SubUI>();
        _SkillIcon.SetSkill(_role, iSkill , (iSkillIcon) =>
        {
            iSkillIcon.SetLockStatus(_isSkillLock);

            if (GetRoleWithShred().IsOwned())
            {
                iSkillIcon.SetLvStatus(!_isSkillLock);
                iSkillIcon.SetLv(iSkill.Level);
            }
        });
    }

    private void OnElementUpdate_RoleFate(GameObject iElementGobj, RoleDestiny iDestiny)
    {
        // Elements come from the hidden template, so each one is activated before its destiny is
        // set.
        if (!iElementGobj.activeSelf)
        {
            iElementGobj.SetActive(true);
        }
        var _fate = iElementGobj.GetComponent<ElementGO_Fate>();
        _fate.OnSettingRoleDestiny(iDestiny);
    }

    /// <summary>
    /// Fills the panels that are set once per preview from the role at open time: race, special
    /// battle type, icons, long-press tips, skill feature icon, CV name, shard progress and stars.
    /// The arrow buttons don't call this.
    /// </summary>
    private void OnSettingRoleBaseInfo()
    {
        var _infoSetting = GetRole().InfoSetting;

        ExtendFunction.SetText(Layout_RoleBase("Race_Text"),_infoSetting.race);
        ExtendFunction.SetText(Layout_RoleBase("Strong_Text"), GetRole().SpecialBattleType);
        ExtendFunction.SetText(Layout_RoleBase("Hero_SmallNameText"), _infoSetting.qualityState);

        Layout_RoleBase("IconRoot_attackType").AddComponent<SimpleIcon>().SetIcon(_infoSetting.GetAtkIconID());
        Layout_RoleBase("IconRoot_Sex").AddComponent<SimpleIcon>().SetIcon(RPSUtility.Convert.ToElementTypeAsset( GetRole()));
        Layout_RoleBase("IconRoot_Job").AddComponent<SimpleIcon>().SetIcon(RPSUtility.Convert.ToSingleJobBadgeAsset(GetRole()));

        Layout_RoleBase("attribute_Icon").AddComponent<SimpleIcon>().SetIcon(Utility.GetJobBadgeAssetID(GetRole()));

        Layout_RoleBase("attackTypeBg").AddComponent<Global_MainUI_LongPress_Tip>().SetData_ForTextTipOnly(GetGameText(eGameText.UIPhrase.CharacterGrowth.format_role_type, _infoSetting.Name_Attribute()));
        Layout_RoleBase("JobBg").AddComponent<Global_MainUI_LongPress_Tip>().SetData_ForTextTipOnly(GetGameText(eGameText.UIPhrase.CharacterGrowth.format_job_type, _infoSetting.Name_Job()));
                
        // If the attack type prefab callback receives no icon, the skill feature root is hidden.
        Layout(eMain.IconRoot_SkillFeature).AddComponent<AttackTypeController>().AddAttackPrefab(GetRole().GetSkill(SkillEnum.eSkillType.active), (iIcon) =>
        {
            if (!iIcon)
            {
                Layout(eMain.IconRoot_SkillFeature).SetActive(false);
            }
        });

        // The CV line shows only when the configured value isn't the null-data marker.
        Layout(eMain.Txt_Name_CV).SetActive(!_infoSetting.cvState.Equals(RPS_Const.NullDataOnSetting.ToString()));
        if (Layout(eMain.Txt_Name_CV).activeSelf)
        {
            ExtendFunction.SetText(Layout(eMain.Txt_Name_CV), eGameText.UIPhrase.CharacterGrowth.cv, _infoSetting.cvState);
        }
        
        var _role = GetRoleWithShred();
        var _current = _role.GetAmount_PromoteItem();
        var _completion = _role.GetAmount_ReqPromoteItem();
        var _isOwnedRole = Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(_role.GetRoleInfoID());
        // A negative required amount selects the max text. Otherwise, current and required amounts
        // fill the fraction template for owned roles or the not-owned template. For example, 12 of
        // 30 on an owned role uses the fraction template with 12 and 30.
        var _promateMaterial = (_completion < 0) ? GetGameText(eGameText.UIPhrase.Global.max_text) : string.Format(_isOwnedRole ? GetGameText(eGameText.UIPhrase.Global.fraction) : GetGameText(eGameText.UIPhrase.RoleLibraryUI.role_shred_not_owned), _current, _completion);
        // Bar width is current over required as a float. For example, 12 of 30 gives 0.4.
        Layout_RoleAbility("SoulShard_Exp").AddComponent<ImgBarContorller>().SetWidthBy((float)_current / _completion);
        ExtendFunction.SetText(Layout_RoleAbility("SoulShardNum_Text"), _promateMaterial);

        // Owned roles show their star level and unowned roles show the initial star from settings.
        // The Star under child i shows when the level is above i. For example, level 3 turns on
        // the stars under children 1 and 2.
        var _starLv = _isOwnedRole ? GetRole().StarLv : _infoSetting.initialStar;
        var _nor_childCount = Layout(eMain.Group_Star).transform.childCount;
        for (int i = _nor_childCount - 1; i > 0; i--)
        {
            GetGO(Layout(eMain.Group_Star).transform.GetChild(i).transform, "Star").SetActive(_starLv > i);
        }
    }

    /// <summary>
    /// The outline color comes from the job's hex color. The radar gets five values in top,
    /// right-up, left-up, left-down, right-down order. Each property label is written to both its
    /// R-text and its title, and each score root gets a color icon from the matching ability
    /// quality.
    /// </summary>
    private void OnSettingHeroAbilityRadar()
    {
        var _jobData = GetRole().InfoSetting.jobType;
        var _outlineColor =(Color32)( HexToColor(_jobData.jobFeatureColor));
        var _outline = Layout_RoleAbility("RadarImg").GetComponent<Outline>();
        _outline.effectColor = _outlineColor;

        var _radarImg = Layout_RoleAbility("RadarImg").GetComponent<RadarImage>();
        var _abilityQuality = GetRole().GetRadarValue();
        _radarImg.Set5Value(_abilityQuality.Top, _abilityQuality.RightUp, _abilityQuality.LeftUp, _abilityQuality.LeftDown, _abilityQuality.RightDown);

        ExtendFunction.SetText(Layout_RoleAbility("HP_Rtext"), _jobData.jobFeatureProperty1);
        ExtendFunction.SetText(Layout_RoleAbility("HP_Title"), _jobData.jobFeatureProperty1);
        ExtendFunction.SetText(Layout_RoleAbility("DMG_Rtext"), _jobData.jobFeatureProperty2);
        ExtendFunction.SetText(Layout_RoleAbility("DMG_Title"), _jobData.jobFeatureProperty2);
        ExtendFunction.SetText(Layout_RoleAbility("PDEF_Rtext"), _jobData.jobFeatureProperty3);
        ExtendFunction.SetText(Layout_RoleAbility("pDef_Title"), _jobData.jobFeatureProperty3);
        ExtendFunction.SetText(Layout_RoleAbility("MDEF_Rtext"), _jobData.jobFeatureProperty4);
        ExtendFunction.SetText(Layout_RoleAbility("mDef_Title"), _jobData.jobFeatureProperty4);
        ExtendFunction.SetText(Layout_RoleAbility("ATK_Rtext"), _jobData.jobFeatureProperty5);
        ExtendFunction.SetText(Layout_RoleAbility("ATK_Title"), _jobData.jobFeatureProperty5);

        InstantiateScroeObjFor("HP", _abilityQuality.AbQuality_1);
        InstantiateScroeObjFor("DMG", _abilityQuality.AbQuality_2);
        InstantiateScroeObjFor("pDef", _abilityQuality.AbQuality_3);
        InstantiateScroeObjFor("mDef", _abilityQuality.AbQuality_4);
        InstantiateScroeObjFor("ATK", _abilityQuality.AbQuality_5);

    }

    private void OnSettingRoleFate()
    {
        m_fateElmtCtrler.SetDateToElement(GetRole().GetAllRoleDestiny());
    }

    /// <summary>
    /// The interaction button shows only when the role has a dialog to play.
    /// </summary>
    private void OnSettingRoleInteraction()
    {
        var _interaction = ExtendFunction.GetorAddComponent<InteractionWithRole>(Layout(eMain.Group_InteractionWithRole));
        _interaction.SetRole(this.GetRole());

        Layout(eMain.Click_Interaction).SetActive(_interaction.IsExistDialog());
    }

    /// <summary>
    /// hex 轉 Color
    /// </summary>
    /// <param name="hex"></param>
    /// <returns></returns>
    private Color HexToColor(string hex)
    {
        //   取得rgb顏色
        byte br = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
        byte bg = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
        byte bb = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
        // Reads the first six hex characters as RRGGBB, with alpha fixed at 255. For example,
        // "FF8000" gives (255,128,0,255). Fewer than six characters makes Substring throw, and
        // extra characters are ignored.
        return new Color32(br, bg, bb, 255);
    }

    /// <summary>
    /// 初始化生成素质等级图标
    /// </summary>
    private void InstantiateScroeObjFor(string iUIName, int iRadarSettingValue)
    {
        // The icon goes on the Score_root under the named ability child, for example "HP".
        var _scoreRoot = GetGO(Layout_RoleAbility(iUIName).transform, "Score_root");
        ExtendFunction.GetorAddComponent<SimpleIcon>(_scoreRoot).SetIcon(RPSUtility.Convert.ToAbilityQualityColor(iRadarSettingValue));
    }

    /// <summary>
    /// 取得當前選單的角色
    /// </summary>
    /// <returns></returns>
    private RoleMain GetRole()
    {
        // Set only by SetCurrentQualityRole, so it is null until a preview starts.
        return m_currentQualityRole;
    }

    /// <summary>
    /// 設定目前選單角色
    /// </summary>
    private void SetCurrentQualityRole()
    {
        // Takes the role of the chain entry at the current index.
        m_currentQualityRole = GetRoleWithShred().GetRole();
    }

    /// <summary>
    /// 取得當前選單的角色帶碎片
    /// </summary>
    /// <returns></returns>
    private RoleMainWithShred GetRoleWithShred()
    {
        // There is no bounds check, so the index must already lie within the list.
        return m_list_RoleWithShred[m_idx_reviewRole];
    }

    /// <summary>
    /// 是否為最大下一個
    /// </summary>
    private bool IsMax_ReviewIdx()
    {
        // In a single-stage chain, index 0 is both the last and the first index, so both arrows
        // hide.
        return m_idx_reviewRole == m_list_RoleWithShred.Count - 1;
    }

    private bool IsMin_ReviewIdx()
    {
        return m_idx_reviewRole == 0;
    }

    /// <summary>
    /// 預覽角色
    /// </summary>
    /// <param name="iRole"></param>
    public void LongPressReviewRole(RoleMain iRole)
    {
        // The role's quality value is used directly as its index in the chain. Quality values must
        // therefore number the stages from 0 in chain order, or the index falls outside the list.
        m_idx_reviewRole = (int)iRole.eQuality;
        m_list_RoleWithShred = new List<RoleMainWithShred>(8);
        // Walks the chain from the initial stage forward, so m_list_RoleWithShred holds every stage
        // in ascending order. Index 0 is the first stage and the last index has no next stage.
        Check_CacheRoleStep(RoleMain.GetInitialRole(iRole));

        // The arrow checks run before the hint check, because the hint hides only when both arrows
        // have already been hidden.
        SetCurrentQualityRole();
        CheckAndCloseArrow_ReviewNextModel();
        CheckAndCloseArrow_ReviewPreivousModel();
        CheckAndCloseTxt_ClickToChangeModel();

        // The model is displayed before the ID is cached, so the first comparison triggers a
        // build. The panels that follow reflect the opened role and aren't refreshed by the
        // arrows.
        ChangeRoleModel_CG();
        CacheTempRoleModelID();
        OnSettingRoleBaseInfo();
        OnSettingHeroAbilityRadar();
        OnSettingRoleFate();
        OnSettingRoleInteraction();
    }

    /// <summary>
    /// Appends this role, then recurses into each following stage until none remains. Battle base
    /// values are initialized for any stage not yet calculated, so power and radar have data.
    /// Recursion depth equals the chain length.
    /// </summary>
    private void Check_CacheRoleStep(RoleMain iRole)
    {
        if (!iRole.IsBattleBaseBeCalculate())
        {
            BattleValueFormula.Ins.InitRoleInfo(iRole, -1, false);
        }
        m_list_RoleWithShred.Add(new RoleMainWithShred(iRole));
        if (iRole.IsExistNextStepModel())
        {
            Check_CacheRoleStep(iRole.GetNextStepRoleMain());
        }
    }

    /// <summary>
    /// 改變角色模式、立繪
    /// </summary>
    private void ChangeRoleModel_CG()
    {
        OnSettingRoleQualityChange(); //一獨立出來的原因，不想變化造成頻繁建立模組
        // Only a different model ID triggers a rebuild. When consecutive stages share a model,
        // neither the 3D model nor the CG is recreated.
        if (IsRoleModeIDChange())
        {
            OnLoading();

            // The catch covers exceptions thrown by the Create3DModel call itself and turns the
            // loading overlay off. On success, ChangeRoleCG turns it off after the CG is ready.
            try
            {
                Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(GetRole().ModelID_Origin, (iRole3DModel) =>
                {
                    m_cacheRole3DModel = iRole3DModel;
                    // The new model becomes the rotation target at speed 10. The camera is then
                    // positioned from the model's measured size and root offset.
                    Layout(eMain.Click_RoleDragPlane).GetComponent<ModelRotateComponent>().SetRotateModel(iRole3DModel, 10f);

                    var _roleModelSize = new RoleModelSize(iRole3DModel);
                    Vector3 _root_localOffset;
                    var _putModelPos = _roleModelSize.GetModelPos_OutRotate(out _root_localOffset);
                    m_RTCameraComp.SetPosAndRotation(_putModelPos, _root_localOffset);

                    // The model is parented under the camera group's root_Model, which Start made
                    // the camera target.
                    Utility.AddChild_OnlyMe(iRole3DModel, GetGO(m_RTCameraGroup.transform, "root_Model"));
                    ChangeRoleCG(OffLoading);
                });
            }
            catch
            {
                OffLoading();
            }
        }
    }

    private void ChangeRoleCG(Action iCreateOverEvent)
    {
        // CG is used only when the cgRoot asset ID isn't the null-data marker. Otherwise the CG
        // group and root are hidden and the completion callback fires at once.
        Layout(eMain.Group_CGandModel).SetActive(GetRole().InfoSetting.cgRoot_AssetId != RPS_Const.NullDataOnSetting.ToString());
        Layout(eMain.Root_CgRoot).SetActive(Layout(eMain.Group_CGandModel).activeSelf);
        if (Layout(eMain.Root_CgRoot).activeSelf)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(GetRole().InfoSetting.cgRoot_AssetId, (iCgRoot) =>
            {
                // The new CG root starts visible only if CG mode is selected. It is parented under
                // the CG root, and then the previous CG is destroyed and replaced.
                iCgRoot.SetActive(m_clickGO_LastSwitch == Layout(eMain.Click_CGBtn));
                Utility.AddChild(iCgRoot, Layout(eMain.Root_CgRoot));

                if (m_cache_CG)
                {
                    Destroy(m_cache_CG);
                }
                m_cache_CG = iCgRoot;
                var _root_HeroCG = iCgRoot.transform.Find("Hero");
                // The inner artwork is added only when the Hero node exists and is still empty.
                // The completion callback, which turns off loading, fires on either path.
                if (_root_HeroCG && _root_HeroCG.childCount == 0)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(GetRole().InfoSetting.cg_assetId, (iCg) =>
                    {
                        Utility.AddChild(iCg, _root_HeroCG.gameObject);
                        iCreateOverEvent();
                    });
                }
                else
                {
                    iCreateOverEvent();
                }
            });
        }
        else
        {
            iCreateOverEvent();
        }
    }

    /// <summary>
    /// Hides the next arrow at the last index. Only OnClick_PreviousStepModel shows it again.
    /// </summary>
    private void CheckAndCloseArrow_ReviewNextModel()
    {
        if (IsMax_ReviewIdx())
        {
            Layout(eMain.Click_ReviewNextModel).SetActive(false);
        }
    }

    private void CheckAndCloseArrow_ReviewPreivousModel()
    {
        if (IsMin_ReviewIdx())
        {
            Layout(eMain.Click_ReviewPreviousModel).SetActive(false);
        }
    }

    /// <summary>
    /// The hint hides only when both arrows are hidden, as happens in a single-stage chain. It must
    /// therefore run after both arrow checks.
    /// </summary>
    private void CheckAndCloseTxt_ClickToChangeModel()
    {
        if (!Layout(eMain.Click_ReviewNextModel).activeSelf &&
            !Layout(eMain.Click_ReviewPreviousModel).activeSelf)
        {
            Layout(eMain.Txt_Tip_ClickChangeModel).SetActive(false);
        }
    }

    /// <summary>
    /// Fills one fate entry: master role icon, name, content, active or locked state, and either
    /// partner role icons or a fate equipment icon with its equip state.
    /// </summary>
    public class ElementGO_Fate : SubUIBase
    {
        /// <summary>
        /// Slot indices into m_layout_Fate, in the same order as the names passed to GetGOs in
        /// Awake.
        /// </summary>
        private enum eFate
        {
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
        /// Set by the screen's Awake. Used to open the equip window from an equipment icon click.
        /// </summary>
        public static Global_MainUI_LongPress_Tip_Role MainUI;

        private GameObject[] m_layout_Fate;
        private RoleDestiny m_destiny;

        private GameObject Layout(eFate ieFate)
        {
            return m_layout_Fate[(int)ieFate];
        }

        /// <summary>
        /// Icons are placed under the child named Root inside each icon slot.
        /// </summary>
        private GameObject RootIcon(eFate ieFate)
        {
            return GetGO(Layout(ieFate).transform, "Root");
        }

        #region Unity Callback
        private void Awake()
        {
            m_layout_Fate = GetGOs(
            "Icon_1",
            "Icon_2",
            "PlayerIconIcon",
            "together_Name_Text",
            "open_Text",
            "together_Comtent_Text",
            "together_Button_Lock",
            "Txt_fate_type",
            "Group_EqState");

            // The lock stays hidden until OnSettingState decides it from the destiny's active
            // flag.
            Layout(eFate.Lock).SetActive(false);
        }

        private void Start()
        {
            ExtendFunction.SetText(GetGO(Layout(eFate.Lock).transform, "close_Text"), eGameText.UIPhrase.CharacterGrowth.not_open);

            //裝備狀態
            ExtendFunction.SetText(GetGO(Layout(eFate.Group_EqState).transform, "Text_BeEquipped"), eGameText.UIPhrase.CharacterGrowth.equiping);
            ExtendFunction.SetText(GetGO(Layout(eFate.Group_EqState).transform, "Text_CanEquip"), eGameText.UIPhrase.CharacterGrowth.can_eq);
            ExtendFunction.SetText(GetGO(Layout(eFate.Group_EqState).transform, "Text_More"), eGameText.UIPhrase.CharacterGrowth.more);
        }

        #endregion
        private bool IsRoleDestinyType()
        {
            return m_destiny.IsFateType_Role();
        }

        private bool IsDataLengthBiggerThanZero(IList iList)
        {
            return iList.Count > 0;
        }

        private void OnClick_IntoFateEquipReview()
        {
            MainUI.OnClick_IntoFateEquipWindow(m_destiny);
        }


        /// <summary>
        /// 用此setting function，并且需要刷新的Layout集合中， Prompt需求 【不可删】
        /// </summary>
        private void OnSettingRoleIcon(eFate ieFate_RootGObj, RoleMainWithShred iRoleWithShred)
        {
            // An unowned role's icon slot is moved to sibling index 2, which changes its place in
            // the layout order. The icon shows as a role icon when owned, and otherwise as a chip
            // icon with current and required shard amounts.
            if (!iRoleWithShred.IsOwned())
            {
                Layout(ieFate_RootGObj).transform.SetSiblingIndex(2);
            }

            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRoleWithShred.InitialRole(), (iRole, iRoleIcon) =>
            {
                Utility.AddChild_OnlyMe(iRoleIcon.gameObject, RootIcon(ieFate_RootGObj));

                if (iRoleWithShred.IsOwned())
                {
                    iRoleIcon.SetIconType_Role(true);
                }
                else
                {
                    iRoleIcon.SetIconType_Chip(iRoleWithShred.GetAmount_PromoteItem(), iRoleWithShred.GetAmount_ReqPromoteItem());
                }
            });
        }

        private void OnSettingEquipIcon(Equip iPreviewEquip, Action<GameObject> iEquipIconCreateOverAction)
        {
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(iPreviewEquip, (iEquip, iEquipIcon) =>
            {
                // The equipment icon always goes into the first slot. The created icon object is
                // passed to the callback so it can be made clickable.
                Utility.AddChild_OnlyMe(iEquipIcon.gameObject, RootIcon(eFate.Root_Fate1));
                iEquipIcon.Set_OnlyIconPic();
                iEquipIconCreateOverAction(iEquipIcon.gameObject);
            });
        }

        /// <summary>
        /// 角色【命运的邂逅】设定
        /// </summary>
        private void SetRoleDestinyLayout(out int iFateLength)
        {
            // Shows the first partner role and, when exactly two are listed, the second. The count
            // is reported as the fate length, so one partner later closes the second slot. Index 0
            // is read without a check, so the list must not be empty.
            var _list_RoleWithShred = m_destiny.GetList_RoleWithShred();
            iFateLength = _list_RoleWithShred.Count;
            OnSettingRoleIcon(eFate.Root_Fate1, _list_RoleWithShred[0]);

            if (_list_RoleWithShred.Count == 2)
            {
                OnSettingRoleIcon(eFate.Root_Fate2, _list_RoleWithShred[1]);
            }

            SetTxtFateBy(eGameText.UIPhrase.CharacterGrowth.fate_role);
        }

        /// <summary>
        /// 角色【命运的宿命】设定
        /// </summary>
        private void SetEquipDestinyLayout(out int iFateLength)
        {
            // Always reports a length of 1, so the second slot always closes, and only the first
            // equipment in the list is shown.
            var _list_toPreviewEquip = m_destiny.GetList_DestinyEquip();
            iFateLength = 1;
            var _fateEq = _list_toPreviewEquip[0];

            //有无装备，是否装备
            var _fateEqState = new FateEquipState(m_destiny);
            OnSettingEquipIcon(_fateEq, (iEqIconGO) =>
            {
                List<Equip> _list;
                // For owned equipment, "equipped" shows when the master role wears it. "Can equip"
                // shows when it isn't worn by the master but the list contains the master. Unowned
                // equipment moves the first slot to sibling index 2 instead.
                if (_fateEqState.IsOwnedFateEquip(_fateEq, out _list))
                {
                    bool _containsMaster;
                    if (_fateEqState.IsEquippedbyMasterRole(_list, out _containsMaster))
                    {
                        GetGO(Layout(eFate.Group_EqState).transform, "Text_BeEquipped").SetActive(true);
                    }
                    else if (_containsMaster)
                    {
                        GetGO(Layout(eFate.Group_EqState).transform, "Text_CanEquip").SetActive(true);
                    }

                }
                else
                {
                    Layout(eFate.Root_Fate1).transform.SetSiblingIndex(2);
                }

                // With more than one fate equipment, the "more" text shows and the icon opens the
                // equip window through the static screen link.
                if (_list_toPreviewEquip.Count > 1)
                {
                    GetGO(Layout(eFate.Group_EqState).transform, "Text_More").SetActive(true);
                    iEqIconGO.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoFateEquipReview;
                }
            });

            SetTxtFateBy(eGameText.UIPhrase.CharacterGrowth.fate_eq);
        }

        /// <summary>
        /// Hides the second icon slot and shifts the content text 72 units left into the freed
        /// space. For example, x 100 becomes 28.
        /// </summary>
        private void CloseFateIcon2()
        {
            Layout(eFate.Root_Fate2).SetActive(false);
            var _lp = Layout(eFate.TxtContent).transform.localPosition;
            _lp.x -= 72f;
            Layout(eFate.TxtContent).transform.localPosition = _lp;
        }

        private void SetTxtFateBy(eGameText.UIPhrase.CharacterGrowth ieGameTxt)
        {
            ExtendFunction.SetText(Layout(eFate.TxtFateType), ieGameTxt);
        }

        private RoleMain GetRole()
        {
            return m_destiny.GetRole_Master();
        }

        public void OnSettingRoleDestiny(RoleDestiny iDestiny)
        {
            // Stored first, because GetRole, IsRoleDestinyType, the layout helpers and
            // OnSettingState all read m_destiny.
            m_destiny = iDestiny;

            OnSettingRoleIcon(eFate.RootRole, new RoleMainWithShred(GetRole()));
            ExtendFunction.SetText(Layout(eFate.TxtContent), m_destiny.GetTxt_DestinyContent());
            ExtendFunction.SetText(Layout(eFate.TxtName), m_destiny.Name);
            OnSettingState();

            int _fateLength = 0;
            if (IsRoleDestinyType())
            {
                SetRoleDestinyLayout(out _fateLength);
            }
            else
            {
                SetEquipDestinyLayout(out _fateLength);
            }

            if (_fateLength <= 1)
            {
                CloseFateIcon2();
            }
        }

        /// <summary>
        /// The lock shows when the destiny is inactive, and the open text shows when it is active.
        /// </summary>
        public void OnSettingState()
        {
            var _isActive = m_destiny.IsActive();
            Layout(eFate.Lock).SetActive(!_isActive);
            Layout(eFate.TxtOpen).SetActive(_isActive);
        }
    }
}
