/*
 * Drives the role transfer (quality-up) panel for the role selected in UIPreferecneModule. Awake
 * maps the layout objects, wires the preview and confirm buttons and the ability scroll, and calls
 * SetCurrentRole, which builds the enhancement data and works out the role to preview after
 * transfer. The layout itself is filled only by ReflashTransferView or
 * OnUpdate_ReviewTransferRole. Confirming checks the level, star and material requirements, sends
 * the transfer request and, on success, refreshes the parent view, the preview role and this
 * panel. Previewing creates a RoleGrowth_TransferReview once and then reuses it, passing it the
 * shared ReviewEnhanceData, while the nested GainSkillOnTransfer shows the skill the next quality
 * unlocks.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoleGrowth_Transfer : SubUIBase
{
    /// <summary>
    /// Objects found in Awake, indexed by eMain.
    /// </summary>
    GameObject[] m_layout_OnTransfer;
    LoadingViewModule m_loading;
    LoopVerticalScrollRect m_loopScroll_Ablity;

    ReviewEnhanceData m_enhanceData;
    RoleMain m_currentRole;
    RoleMain m_nextQualityReviewRole;
    ParticleSystem m_particle;
    List<ReviewEnhanceData.Ability_Enhance> m_list_EnhanceAbility;

    RoleGrowth_TransferReview m_mainUI_transferReview;
    /// <summary>
    /// Material check result refreshed by OnUpdate_MaterialAmount_AndBtnState; it stays true until
    /// that method first runs.
    /// </summary>
    bool m_isMaterialCanTransfer = true;

    #region UI Layout
    /// <summary>
    /// The order must match the names passed to GetGOs in Awake, since each value is an index into
    /// m_layout_OnTransfer; RootItem1 to RootItem3 must stay consecutive for the slot arithmetic in
    /// OnSettingMaterialItem.
    /// </summary>
    enum eMain
    {
        Group_ItemIcons, RootItem1, RootItem2, RootItem3,
        TxtReqLvOnTransfer, Txt_ReqStar, ClickObj_Preview, ClickObj_OnTransfer,
        Txt_CurrentHeroStep, Txt_NextHeroStep, Txt_CurrentHeroJob, Txt_NextHeroJob,
        Scroll_Ability, Element_Ability, 
        Group_GainNewSkill
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_layout_OnTransfer[(int)ieMain];
    }

    /// <summary>
    /// The Btnoff child is the overlay shown over a button while it cannot be used.
    /// </summary>
    private GameObject OffUI_ClickBtn(eMain ieMain)
    {
        return GetGO(Layout(ieMain).transform, "Btnoff");
    }

    private GameObject Txt_ClickBtn(eMain ieMain)
    {
        return GetGO(Layout(ieMain).transform, "Text");
    }
    #endregion

    /// <summary>
    /// Null when the owning main UI is not a RoleGrowth_UIView.
    /// </summary>
    RoleGrowth_UIView MainUI { get { return m_underWhichMainUI as RoleGrowth_UIView; } }

    void OnLoading()
    {
        m_loading.Loading(true);
    }

    void OffLoading()
    {
        m_loading.Loading(false);
    }

    private void Awake()
    {
        /* Gobj_OnTransfer */
        m_layout_OnTransfer = GetGOs(
        "Bclass_Icon_all", "Transfer_Icon01", "Transfer_Icon02", "Transfer_Icon03",
        "Transfer_LV_Text ", "Transfer_Star_Text", "Preview_Btn", "Transfer_Btn",
        "Text_CurrentHeroStep", "Text_NextHeroStep", "Text_CurrentHeroJob", "Text_NextHeroJob",
         "Mask", "Ablilty_copy", "Destiny_bg1");

        // The preview handler sits on the layout object itself, while the confirm handler sits on
        // its Btn child.
        var PreviewNextStepBtn = Layout(eMain.ClickObj_Preview).AddComponent<BtnClickEvent>();
        PreviewNextStepBtn.OnBtnClickCall = OnClick_IntoPreviewNextStep;
        PreviewNextStepBtn.InputID = "01_31";

        var OnTransferBtn = GetGO(Layout(eMain.ClickObj_OnTransfer).transform, "Btn").AddComponent<BtnClickEvent>();
        OnTransferBtn.OnBtnClickCall = OnClick_ConfirmTransfer;
        OnTransferBtn.InputID = "01_16";

        // Added here so SetSkillPreView can fetch it with GetComponent later.
        Layout(eMain.Group_GainNewSkill).AddComponent<GainSkillOnTransfer>();

        m_loading = Singleton<LoadingViewModule>.Ins;
        // The ability element is the template for the loop scroll; the template is hidden and each
        // recycled copy is activated in OnScrollUpdate_Element.
        m_loopScroll_Ablity = Layout(eMain.Scroll_Ability).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Element_Ability), OnScrollUpdate_Element);
        Layout(eMain.Element_Ability).SetActive(false);

        // Reads the selected role now so role state exists before any public call; the layout
        // stays unfilled until ReflashTransferView runs.
        SetCurrentRole();
    }

    private void Start()
    {
        GetGO("info_Text").SetText(eGameText.UIPhrase.CharacterGrowth.transfer_need_item);
        GetGO("Transfer_titleLV_Text").SetText(eGameText.UIPhrase.CharacterGrowth.transfer_need);
        GetGO("JobText").SetText(eGameText.UIPhrase.CharacterGrowth.role_quality);
        Txt_ClickBtn(eMain.ClickObj_OnTransfer).SetText(eGameText.UIPhrase.CharacterGrowth.role_transfer);
        Txt_ClickBtn(eMain.ClickObj_Preview).SetText(eGameText.UIPhrase.CharacterGrowth.review_transfer);
    }

    /// <summary>
    /// iIdx indexes m_list_EnhanceAbility. totalCount is set from that same list in
    /// OnSetting_TransferInfoLayout, which keeps the index in range.
    /// </summary>
    private void OnScrollUpdate_Element(Transform iElementTrans, int iIdx)
    {
        iElementTrans.gameObject.SetActive(true);
        OnSetting_TxtAbility(iElementTrans, m_list_EnhanceAbility[iIdx]);
    }

    public void SetCurrentRole()
    {
        // The enhancement data is built for this role before the next-quality role is set into it,
        // so these three steps must stay in this order.
        m_currentRole = Singleton<UIPreferecneModule>.Ins.getClickRoleMainData();
        m_enhanceData = CreateReviewTransferData();
        SetNextQualityReviewRole();
    }

    private void SetNextQualityReviewRole()
    {
        // When no next step exists, the current role itself is used as the preview, which makes
        // IsChangeRoleModuleAfterTransform false and hides the preview button.
        if (IsRoleCanTransfer())
        {
            m_nextQualityReviewRole = m_currentRole.GetNextStepRoleMain();
            // Battle values of the newly built next-step role are initialised before it is shown
            // or compared.
            BattleValueFormula.Ins.InitRoleInfo(m_nextQualityReviewRole, -1);
        }
        else
        {
            m_nextQualityReviewRole = m_currentRole;
        }
        m_enhanceData.SetEnhanceRole(m_nextQualityReviewRole);
    }

    public void SetVFX_forOnTransfer(ParticleSystem iParticle)
    {
        m_particle = iParticle;
    }

    public RoleMain GetRole_NextQualityforReview()
    {
        return m_nextQualityReviewRole;
    }

    public bool IsRoleCanTransfer()
    {
        return m_currentRole.IsExistNextStepModel();
    }

    public bool IsReviewRoleChange()
    {
        // Compares references, so it reports a change when another role has been selected since
        // SetCurrentRole.
        return m_currentRole != Singleton<UIPreferecneModule>.Ins.getClickRoleMainData();
    }

    public bool IsReviewModel_RoleTransfer()
    {
        // Relies on Unity's object-to-bool conversion: true only while the review UI has been
        // created and not destroyed.
        return m_mainUI_transferReview;
    }

    public void OnQuit_ReviewTransferRoleModel()
    {
        m_mainUI_transferReview.OnClick_Back();
    }

    public void OnUpdate_ReviewTransferRole()
    {
        // With the review open, the review is refreshed when the transfer would change the model
        // and closed otherwise; the panel is redrawn in both cases.
        if (IsReviewModel_RoleTransfer())
        {
            if (IsChangeRoleModuleAfterTransform())
            {
                OnIntoReviewTransferRole();
            }
            else
            {
                OnQuit_ReviewTransferRoleModel();
            }
        }

        ReflashTransferView();
    }

    public void OnUpdate_MaterialAmount_AndBtnState()
    {
        // The role's Transformer red-dot state is used as the material check.
        m_isMaterialCanTransfer = m_currentRole.InGrowth.IsRedDotBy(RoleMainInGrowth.eRedDotType.Transformer);
        OnSettingMaterialItem();
        OnUpdateClickState_OnTransfer();
    }

    public void ReflashTransferView()
    {
        // Role base info in the enhancement data is refreshed before the layout reads it.
        m_enhanceData.SetRoleBaseInfoInPhase();
        OnSetting_AllLayout();
    }
    #region Private
    private void OnSetting_AllLayout()
    {
        /* Static */
        Layout(eMain.TxtReqLvOnTransfer).SetText(eGameText.UIPhrase.Global.lv_text, m_currentRole.RoleDataSetting.miniLvQualityUp);
        Layout(eMain.Txt_ReqStar).SetText(eGameText.UIPhrase.CharacterGrowth.format_require_star, m_currentRole.RoleDataSetting.miniStarQualityUp);

        /* Dynamic */
        Layout(eMain.ClickObj_Preview).SetActive(IsChangeRoleModuleAfterTransform());
        // Fills the step, quality and ability rows from the current and preview roles; at maximum
        // quality both sides show the same role.
        OnSetting_TransferInfoLayout();
        // At maximum quality the level requirement shows the dashdash text, the items and skill
        // preview are hidden, and both buttons show their off overlay.
        if (!IsRoleCanTransfer())
        {
            Layout(eMain.TxtReqLvOnTransfer).SetText(eGameText.UIPhrase.Global.dashdash);
            Layout(eMain.Group_ItemIcons).SetActive(false);
            Layout(eMain.Group_GainNewSkill).SetActive(false);
            OffUI_ClickBtn(eMain.ClickObj_OnTransfer).SetActive(true);
            OffUI_ClickBtn(eMain.ClickObj_Preview).SetActive(true);
        }
        else
        {
            SetSkillPreView();
            // Materials and the confirm button state are updated only when the role has transfer
            // items; the Preview overlay is also cleared only in this branch.
            if (IsExistTransformItem())
            {
                OnUpdate_MaterialAmount_AndBtnState();
                Layout(eMain.Group_ItemIcons).SetActive(true);
                OffUI_ClickBtn(eMain.ClickObj_Preview).SetActive(false);
            }
        }
    }

    private void OnSettingMaterialItem()
    {
        RoleMainInGrowth.TransformItem[] SubMaterialItemList = GetTransformItem();

        /* Preview Item */
        CacheItemIcon_SubUI.SetCreateIconAmount(SubMaterialItemList.Length);

        // Fills up to three slots; e.g. with two items RootItem1 and RootItem2 are shown and
        // filled while RootItem3 is hidden, and items beyond the third get no slot.
        for (byte i = 0; i < 3; i++)
        {
            Layout((eMain)((byte)eMain.RootItem1 + i)).SetActive(i < SubMaterialItemList.Length);
            if (Layout((eMain)((byte)eMain.RootItem1 + i)).activeSelf)
            {
                SetTransMaterials(Layout((eMain)((byte)eMain.RootItem1 + i)), SubMaterialItemList[i]);
            }
        }
    }

    private void OnUpdateClickState_OnTransfer()
    {
        // The off overlay covers the confirm button unless the material, level and star checks all
        // pass.
        OffUI_ClickBtn(eMain.ClickObj_OnTransfer).SetActive(!IsRoleLv_Star_Mateiral_EnoughToTransformer());
    }

    private void OnSetting_TransferInfoLayout()
    {
        Layout(eMain.Txt_CurrentHeroStep).SetText(m_currentRole.Name_byQuality);
        Layout(eMain.Txt_CurrentHeroJob).SetText(eGameText.UIPhrase.CharacterGrowth.quality_text, m_currentRole.GetCurrentQuality());
        Layout(eMain.Txt_NextHeroStep).SetText(m_nextQualityReviewRole.Name_byQuality);
        Layout(eMain.Txt_NextHeroJob).SetText(eGameText.UIPhrase.CharacterGrowth.quality_text, m_nextQualityReviewRole.GetCurrentQuality());

        m_list_EnhanceAbility = m_enhanceData.GetList_AblityEnhance();
        // totalCount is set from the new list before RefillCells so the scroll's indices stay
        // within m_list_EnhanceAbility.
        m_loopScroll_Ablity.totalCount = m_list_EnhanceAbility.Count;
        m_loopScroll_Ablity.RefillCells();
    }

    private void OnSetting_TxtAbility(Transform iElementTrans, ReviewEnhanceData.Ability_Enhance iAbility)
    {
        iElementTrans.Find("NameColume").gameObject.SetText(iAbility.Name);
        iElementTrans.Find("ValueColume1").gameObject.SetText(iAbility.Current);
        iElementTrans.Find("ValueColume2").gameObject.SetText(iAbility.Enhance);
    }

    private bool IsChangeRoleModuleAfterTransform()
    {
        // Compares origin model IDs, so a transfer that keeps the same model offers no model
        // preview.
        return m_currentRole.ModelID_Origin != m_nextQualityReviewRole.ModelID_Origin;
    }

    private bool IsProcureToTransform_RoleLv()
    {
        return m_currentRole.IsProcureToTransform_Lv();
    }

    private bool IsProcureToTransform_RoleStar()
    {
        return m_currentRole.IsProcureToTransform_Star();
    }

    private bool IsRoleLv_Star_Mateiral_EnoughToTransformer()
    {
        // Uses the cached material flag, so the result reflects the last call to
        // OnUpdate_MaterialAmount_AndBtnState.
        return (m_isMaterialCanTransfer &&
        IsProcureToTransform_RoleLv() &&
        IsProcureToTransform_RoleStar());
    }

    private bool IsExistTransformItem()
    {
        return GetTransformItem().Length > 0;
    }

    private RoleMainInGrowth.TransformItem[] GetTransformItem()
    {
        return m_currentRole.InGrowth.ToTransformerItem();
    }

    private void OnClick_ConfirmTransfer()
    {
        PlaySE("01_ClickInto");

        if (IsRoleCanTransfer())
        {
            if (IsRoleLv_Star_Mateiral_EnoughToTransformer())
            {
                // Play UI vfx
                m_particle.Play();
                // The clone keeps the pre-transfer stats and power, because m_currentRole is read
                // again after the request to get the new power.
                RoleMain _oldTargetRole = m_currentRole.Clone();
                int _rolePower = _oldTargetRole.RolePower;

                // The callback runs only after the server accepts the transfer: the parent view
                // updates, the preview role is recomputed for the next step, and then the panel is
                // redrawn.
                Singleton<RoleGrowthNetWorkModule>.Ins.RequestRoleOnTransfer(m_currentRole, () =>
                {
                    PlaySE("15_JobPromotion");
                    MainUI.OnUpdate_RoleTransfer();
                    SetNextQualityReviewRole();

                    // While teaching is active, the quality-up frame and the power change hint are
                    // skipped.
                    if (Singleton<TeachingModule>.isSingletonExist() && Singleton<TeachingModule>.Ins.GetTeachingStatus())
                    {
                        //do nothing;
                    }
                    else
                    {
                        Singleton<GlobalUIModule>.Ins.RoleQualityUp_Frame(_oldTargetRole, () => { });
                        //播放UI動畫
                        Singleton<HintForceViewModule>.Ins.ShowFightingForce(_rolePower, m_currentRole.RolePower);
                    }

                    ReflashTransferView();

                });
            }
            else
            {
                // Only the first unmet requirement is reported, checked in the order level, star,
                // materials.
                if (!IsProcureToTransform_RoleLv())
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.hero_lv_not_enough));
                }
                else if (!IsProcureToTransform_RoleStar())
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure), GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_star)));
                }
                else if (!m_isMaterialCanTransfer)
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.trans_material_not_enough));
                }
            }
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.CharacterGrowth.reach_max_quality);
        }
    }

    private void OnClick_IntoPreviewNextStep()
    {
        PlaySE("01_ClickInto");

        if (IsRoleCanTransfer())
        {
            MainUI.CloseGroup_SwitchFuncBtn();

            // The review UI is created once and kept in m_mainUI_transferReview; later previews
            // only update it.
            if (!IsReviewModel_RoleTransfer())
            {
                OnLoading();
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<RoleGrowth_TransferReview>("Role1", (RoleGrowth_TransferReview iReviewUI) =>
                {
                    m_mainUI_transferReview = iReviewUI;
                    OnIntoReviewTransferRole();
                });
            }
            else
            {
                OnIntoReviewTransferRole();
            }
        }
    }

    private void OnIntoReviewTransferRole()
    {
        // The review UI shares this panel's ReviewEnhanceData, and the parent view shows the
        // preview role's model.
        m_mainUI_transferReview.SetReviewTransferData(m_enhanceData);
        m_mainUI_transferReview.OnSettingLayout();
        MainUI.ReviewNextRankRoleModel(GetRole_NextQualityforReview());
    }

    private void OnClick_TransferMaterial(Item iTransformItem)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        OnLoading();
        // Opens the material source UI for the clicked item's ID; the loading overlay stays up
        // until that UI is created.
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GetMaterial>("Global_GetMaterial", (Global_MainUI_GetMaterial iUIView_GetMaterial) =>
        {
            OffLoading();
        }, iTransformItem.itemID);
    }

    private ReviewEnhanceData CreateReviewTransferData()
    {
        return new ReviewEnhanceData(m_currentRole);
    }

    private void SetTransMaterials(GameObject _Obj, RoleMainInGrowth.TransformItem iTransformItem)
    {
        Item _item = iTransformItem.ToItem();
        GetGO(_Obj.transform, "Name_Text").SetText(_item.Name);

        // GetorAddComponent reuses the slot's icon component across refreshes instead of adding
        // another.
        CacheItemIcon_SubUI _itemIcon = GetGO(_Obj.transform, "root").GetorAddComponent<CacheItemIcon_SubUI>();
        _itemIcon.SetItemWithLoading(_item, (ItemIcon iItemIcon) =>
        {
            // Setting item's amount.
            iItemIcon.SetNum_need(_item.amount, iTransformItem.GetRequireAmount());
            // The click handler is attached only once per icon, so repeated refreshes do not stack
            // handlers; it reads the item from the cached icon at click time, so it follows the
            // slot's current item.
            if (!iItemIcon.GetComponent<BtnClickEvent>())
            {
                iItemIcon.gameObject.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(_itemIcon, (
                    bool iIsOn, CacheItemIcon_SubUI iCachIcon) =>
                    {
                        OnClick_TransferMaterial(iCachIcon.GetItem());
                    });
            }
        });
    }

    private void SetSkillPreView()
    {
        // The skill group is shown only when the next-quality role gains a new skill.
        Skill _newSkill = Singleton<RoleMainModule>.Ins.GetNewSkill(m_nextQualityReviewRole);
        Layout(eMain.Group_GainNewSkill).SetActive(_newSkill != null);
        if (Layout(eMain.Group_GainNewSkill).activeSelf)
        {
            GainSkillOnTransfer _comp = Layout(eMain.Group_GainNewSkill).GetComponent<GainSkillOnTransfer>();
            _comp.SetRoleAndSkill(m_nextQualityReviewRole, _newSkill);
            _comp.OnSettingLayout();
        }
    }
    #endregion

    /// <summary>
    /// Shows the skill gained on transfer; SetRoleAndSkill must be called before OnSettingLayout,
    /// which reads both fields.
    /// </summary>
    public class GainSkillOnTransfer : SubUIBase
    {
        GameObject m_root_SkillIcon, m_txt_SkillName, m_txt_Describe;
        TextHeightCut m_textHeightCut;

        RoleMain m_nextQualityRole;
        Skill m_newSkill;

        void Awake()
        {
            m_root_SkillIcon = GetGO("Root");
            m_txt_SkillName = GetGO("Skill_Name_Text");
            m_txt_Describe = GetGO("Skill_Comtent_Text");
            m_textHeightCut = m_txt_Describe.GetorAddComponent<TextHeightCut>();
            m_root_SkillIcon.AddComponent<CacheSkillIcon_SubUI>();
        }

        private void Start()
        {
            GetGO("AfterBefore_Text").SetText(eGameText.UIPhrase.CharacterGrowth.open_after_transfer);
        }

        void SetTextCut()
        {
            m_textHeightCut.eCurrentStatus = TextHeightCut.eStatus.countting_and_ChangeSmall;
        }

        public void SetRoleAndSkill(RoleMain iNextQualityRole, Skill iNewSkill)
        {
            m_nextQualityRole = iNextQualityRole;
            m_newSkill = iNewSkill;
        }

        public void OnSettingLayout()
        {
            // The cut mode is set before the new description is written.
            SetTextCut();
            m_root_SkillIcon.GetComponent<CacheSkillIcon_SubUI>().SetSkill(m_nextQualityRole, m_newSkill, (SkillIcon iIconGobj) =>
            {
            });
            m_txt_SkillName.SetText(m_newSkill.GetSkillNameWithType());
            string _des = m_newSkill.SkillData.N_Get_SkillDes(m_newSkill, m_nextQualityRole);
            // For awake-type skills the description comes from the role's awakeSub skill when one
            // exists, still formatted through the new skill's data.
            if (m_newSkill.IsAwakeType())
            {
                Skill _subSkill = m_nextQualityRole.GetSkill(SkillEnum.eSkillType.awakeSub);
                if (_subSkill != null)
                {
                    _des = m_newSkill.SkillData.N_Get_SkillDes(_subSkill, m_nextQualityRole);
                }
            }
            m_txt_Describe.SetText(_des);
        }
    }
}
