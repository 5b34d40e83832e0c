/*
 * Builds and drives an activity gacha screen with a front face (featured roles, a live 3D preview,
 * a cost badge and red dots) and a back face (once and N-draw buttons, their costs and bonuses).
 * Awake resolves every widget into a table indexed by eMain. The owner must call
 * OnSettingLayoutInfo, which stores the DrawMachine, before Start runs, because Start, Update and
 * the click setters all read that machine. Start then loads the role icons and an async
 * render-texture camera, and Change3DRoleModel places each chosen role model in front of it. The
 * cost, bonus and red-dot widgets are filled from the machine's answers and refreshed when the
 * screen returns to the main UI.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


public class ActivityDrawMachine : DrawMachineUI
{
    /// <summary>
    /// Each member's ordinal indexes m_layout_MainGOs, so its position must match the name at the
    /// same position in the GetGOs call in Awake; for example Click_TurnToBack is 0 and resolves to
    /// "FrontShow". Adding or reordering a member without changing that list shifts every later
    /// lookup.
    /// </summary>
    private enum eMain
    {
        Click_TurnToBack,
        Group_Cost_front,
        Root_MachineName_front,
        Group_RoleIconRoot,
        UI_RenderTexture,
        
        UI_RedDot_front,
        Txt_ImportantTip,
        Txt_Tip_Countdown_front,
        Txt_CountdownActivityTime,

        Click_TurnToFront,
        Click_IntoPreviewReward,
        Click_Once_Draw,
        Click_N_Draw,
        Root_MachineName_back,

        Group_Cost_OnceDraw,
        Group_Cost_N_Draw,
        Group_Bonus_OnceDraw,
        Group_Bonus_N_Draw,
        Group_Time_Activity,

        UI_Bg_GuaranteeGain,
        UI_RedDot_Single_back,
        UI_RedDot_N_Draw_back,
        Txt_DrawCouldGain,
        Txt_Flagship,

        Txt_Tip_OnceDraw,
        Txt_Tip_N_Draw,
    }


    private GameObject m_txt_countdownTime;
    private GameObject[] m_layout_MainGOs;
    private string m_formate_Countdown;
    private Animator m_anima_turnToBackOrFront;
    // front 3DRoleModule
    private SmoothCameraMove m_smoothCameraMove;
    private GameObject m_group_RTCamera;
    /// <summary>
    /// Taken from the temporary pool in OnSetting_Create3DModelAndIcon and handed back in
    /// OnDestroy; it stays null when there are no featured roles.
    /// </summary>
    private RenderTexture m_renderTxture_role3DModule;
    /// <summary>
    /// Holds the icon that currently shows as selected, so the next click can clear it; the first
    /// icon's load callback sets it.
    /// </summary>
    private RoleMainIcon m_lastClickRoleIcon;
    
    private DrawMachine m_drawMachine;
    /// <summary>
    /// Set once in OnSettingLayoutInfo; while false, Update does nothing.
    /// </summary>
    private bool m_isExistAcitivityTime;

    public override bool IsGenericLayout()
    {
        return false;
    }
    /// <summary>
    /// Sets the once-draw tip text again from the machine, the same text OnSettingLayoutInfo
    /// writes.
    /// </summary>
    public override void OnDrawResEvent ()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_OnceDraw), m_drawMachine.GetStr_GainItemWhenDraw_N_times());
    }
    /// <summary>
    /// Coming back from another view can change which draw items the player holds, so the cost
    /// badges and red dots are rebuilt.
    /// </summary>
    public override void OnReturnToMainUI()
    {
        OnSettingDrawUseItemIcon();
    }

    // -------------------------------------------------------
    private GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }
    private Transform LayoutTrans(eMain ieMain)
    {
        return Layout(ieMain).transform;
    }
    // -------------------------------------------------------

    private void Awake()
    {
        // The 26 names here line up one to one with the eMain members, in the same order.
        m_layout_MainGOs = GetGOs("FrontShow", "Group_DrawCost", "Root_Title_front", "Player_icon", "Screen_Charactor", "Global_RedPoint"
            , "Text_rule_front", "Text_TimeInfo", "Text_Time", "Btn_return", "Btn_Reward"
            , "Btn_one", "Btn_ten", "Root_Title_back", "Group_Single", "Group_Ten"
            , "OneDrawTip", "TenDrawTip", "Group_ActivityTime", "img_guarantee", "RedPoint_Single_back"
            , "RedPoint_Ten_back", "Text_DrawCouldGain", "Text_Flagship", "Text_OneDraw", "Text_ManyDraw");
        
        m_anima_turnToBackOrFront = GetComponent<Animator>();
        m_txt_countdownTime = GetGO("Text_Time");
        // A format string that Update fills with days, hours, minutes and seconds as arguments 0
        // to 3.
        m_formate_Countdown = GetGameText(eGameText.UIPhrase.DrawCardUI.countdownTime_format);

        SetClickComponent(eMain.Click_TurnToBack, OnClick_TurnToBack);
        SetClickComponent(eMain.Click_TurnToFront, OnClick_TurnToFront);
    }
    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_ImportantTip), eGameText.UIPhrase.DrawCardUI.get_activity_role);
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_Countdown_front), eGameText.UIPhrase.DrawCardUI.activity_over);
        ExtendFunction.SetText(GetGO(LayoutTrans(eMain.Click_IntoPreviewReward), "Text"), eGameText.UIPhrase.DrawCardUI.review);
        ExtendFunction.SetText(Layout(eMain.Txt_DrawCouldGain), eGameText.UIPhrase.DrawCardUI.probability_to_get);

        // Depends on m_drawMachine, so OnSettingLayoutInfo must already have run.
        OnSetting_Create3DModelAndIcon();
    }
    private void Update()
    {
        if (m_isExistAcitivityTime)
        {
            // For 1 day, 2:03:04 left, the format receives 1, 2, 3, 4; the text updates every
            // frame while the activity has an end time.
            TimeSpan dif_time = m_drawMachine.GetTimeSpane_Deadline();
            ExtendFunction.SetText(m_txt_countdownTime, string.Format(m_formate_Countdown, dif_time.Days, dif_time.Hours, dif_time.Minutes, dif_time.Seconds));
        }
    }
    private void OnDestroy()
    {
        // The camera group only exists once the CreateRTCamera callback has run.
        GameObject.Destroy(m_group_RTCamera);
        if (m_renderTxture_role3DModule != null)
        {
            // Hands the texture back to Unity's temporary pool instead of destroying it, matching
            // GetTemporary.
            RenderTexture.ReleaseTemporary(m_renderTxture_role3DModule);
            m_renderTxture_role3DModule = null;
        }
    }

    // --------------------------------------------------
    private BtnClickEvent GetClickBtn_AndSetInputId(eMain ieMain_ClickGo, string iInputId)
    {
        var clickBtn = ExtendFunction.GetorAddComponent<BtnClickEvent>(Layout(ieMain_ClickGo));
        // The id is only written when it differs, so a button that already carries it is left
        // untouched.
        if (clickBtn.InputID != iInputId)
        {
            clickBtn.InputID = iInputId;
        }
        return clickBtn;
    }
    private void SetClickComponent(eMain ieMain_ClickGo, Action iClickAction)
    {
        // Every button wired through here gets the input id "-1"; calling this again for the same
        // widget replaces its previous callback.
        var clickBtn = GetClickBtn_AndSetInputId(ieMain_ClickGo, "-1");
        clickBtn.OnBtnClickCall = iClickAction;
    }

    private void OnSetting_Create3DModelAndIcon()
    {
        var list_role = m_drawMachine.GetList_FeatureRoles();
        int role_count = list_role.Count;
        if (role_count > 0)
        {
            // Children are matched to roles by sibling index, so child i shows role i; children at
            // or beyond the role count are left as they are.
            foreach (Transform trans in LayoutTrans(eMain.Group_RoleIconRoot))
            {
                int child_idx = trans.GetSiblingIndex();
                if (child_idx < role_count)
                {
                    trans.gameObject.AddComponent<CacheRoleIcon_SubUI>().SetRole(list_role[child_idx], (iRoleIcon) =>
                    {
                        iRoleIcon.SetIconType_Role(true);
                        iRoleIcon.LongPressEnterLibary();
                        // Each icon's click passes its own icon and role, captured per child
                        // through child_idx.
                        iRoleIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = () => OnClick_ReviewRoleIcon(iRoleIcon, list_role[child_idx]);

                        // The first role starts out selected, matching the model that the camera
                        // callback loads for list_role[0].
                        if (child_idx == 0)
                        {
                            iRoleIcon.SetSelectStatus(true);
                            m_lastClickRoleIcon = iRoleIcon;
                        }
                    });
                }
            }

            // A 320x275 ARGB32 texture with a 24-bit depth buffer, shown on the Screen_Charactor
            // RawImage.
            RenderTexture _renderTxture_role3DModule = RenderTexture.GetTemporary(320, 275, 24, RenderTextureFormat.ARGB32);
            m_renderTxture_role3DModule = _renderTxture_role3DModule;
            GetGO("Screen_Charactor").GetComponent<RawImage>().texture = _renderTxture_role3DModule;

            // The camera arrives asynchronously, so the move controller, its target and the first
            // model are only set up inside this callback.
            Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Drawcard", (iRTCamera) =>
            {
                m_group_RTCamera = iRTCamera;
                Camera _roleModelCamera = GetGO(iRTCamera.transform, "RTCamera_Drawcard").GetComponent<Camera>();
                // Uses the local copy captured by the closure rather than the field.
                _roleModelCamera.targetTexture = _renderTxture_role3DModule;

                m_smoothCameraMove = _roleModelCamera.GetComponent<SmoothCameraMove>();
                m_smoothCameraMove.target = GetGO(iRTCamera.transform, "root_hero").transform;
                Change3DRoleModel(list_role[0]);
            });
        }
    }
    private void Change3DRoleModel(RoleMain iReviewRole)
    {
        // Loads the model asynchronously; the pose is worked out from the loaded model's own
        // height, not from the role data.
        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iReviewRole.RoleModelID, iReviewRole.StarLv, (i3DRoleModel) =>
        {
            // Parents the model under the camera's hero root, so m_smoothCameraMove must already
            // be assigned by the camera callback.
            Utility.AddChild_OnlyMe(i3DRoleModel, m_smoothCameraMove.target.gameObject);
            RoleModelSize m_modelSize = new RoleModelSize(i3DRoleModel);

            Vector3 rotate_angle;
            // RoleModelSize chooses the position and the rotation from the model's height band;
            // SetPosAndRotation then moves the camera controller to that pose.
            Vector3 rotate_position = m_modelSize.GetModelPos_OutRotate(out rotate_angle);
            m_smoothCameraMove.SetPosAndRotation(rotate_position, rotate_angle);
        }, false);
    }

    /// <summary>
    /// Shows the alternative draw item in place of the base cost icon: IconRoot_Cost2 gets the
    /// item's icon and the text shows the item's own formatted count.
    /// </summary>
    private void OnUseSecondItem(eMain ieMain_Group, DrawMachine.UseDrawItem iUseDrawItem)
    {
        var root_trans = LayoutTrans(ieMain_Group);
        GameObject resourceIcon_2 = GetGO(root_trans, "IconRoot_Cost2");
        ExtendFunction.GetorAddComponent<SimpleIcon>(resourceIcon_2).SetIcon(iUseDrawItem.ItemSetting.uiAssetID);
        resourceIcon_2.SetActive(true);
        GetGO(root_trans, "IconRoot_Cost1").SetActive(false);
        ExtendFunction.SetText(GetGO(root_trans, "Text_Cost"), iUseDrawItem.FormatCount);
    }
    /// <summary>
    /// Restores the base cost look: IconRoot_Cost1 is shown, the second icon is hidden and the text
    /// shows the plain cost number.
    /// </summary>
    private void OnUseFirstItem(eMain ieMain_Group, string iCostAmount)
    {
        var root_trans = LayoutTrans(ieMain_Group);
        GetGO(root_trans, "IconRoot_Cost1").SetActive(true);
        GetGO(root_trans, "IconRoot_Cost2").SetActive(false);
        ExtendFunction.SetText(GetGO(root_trans, "Text_Cost"), iCostAmount);
    }
    /// <summary>
    /// For each draw size, shows the alternative item when the machine reports it can be used, or
    /// the base cost otherwise. The front badge takes the once-draw item first, then the N-draw
    /// item, then falls back to the once-draw base cost. For example, once false and N true shows
    /// the N item on the front, turns on the front and N-draw red dots and turns off the single
    /// one.
    /// </summary>
    private void OnSettingDrawUseItemIcon()
    {
        DrawMachine.UseDrawItem costItem1;
        bool isCanDraw_OnceDraw = m_drawMachine.IsCanDrawUseRoll_OnceDraw(out costItem1);
        if (isCanDraw_OnceDraw)
        {
            OnUseSecondItem(eMain.Group_Cost_OnceDraw, costItem1);
        }
        else
        {
            OnUseFirstItem(eMain.Group_Cost_OnceDraw, m_drawMachine.GetCost_OnceDraw().ToString());
        }


        DrawMachine.UseDrawItem costItem2;
        bool isCanDraw_N_Draw = m_drawMachine.IsCanDrawUseRoll_N_Draw(out costItem2);
        if (isCanDraw_N_Draw)
        {
            OnUseSecondItem(eMain.Group_Cost_N_Draw, costItem2);
        }
        else
        {
            OnUseFirstItem(eMain.Group_Cost_N_Draw, m_drawMachine.GetCost_N_Draw().ToString());
        }


        // Part of show on "UI_RedDot_Single_back"  && "UI_RedDot_N_Draw_back" 
        // && "UI_RedDot_front"
        if (isCanDraw_OnceDraw)
        {
            OnUseSecondItem(eMain.Group_Cost_front, costItem1);
        }
        else if (isCanDraw_N_Draw)
        {
            OnUseSecondItem(eMain.Group_Cost_front, costItem2);
        }
        else
        {
            OnUseFirstItem(eMain.Group_Cost_front, m_drawMachine.GetCost_OnceDraw().ToString());
        }


        bool is_ExistSecondItem = isCanDraw_OnceDraw || isCanDraw_N_Draw;
        Layout(eMain.UI_RedDot_front).SetActive(is_ExistSecondItem);
        Layout(eMain.UI_RedDot_Single_back).SetActive(isCanDraw_OnceDraw);
        Layout(eMain.UI_RedDot_N_Draw_back).SetActive(isCanDraw_N_Draw);
    }

    private void OnSettingBonusIconAndTxt()
    {
        // Both bonus groups are shown or hidden together; their contents are only built when a
        // bonus exists.
        bool isExist_BonusReward = m_drawMachine.IsExistDrawBonusReward();
        Layout(eMain.Group_Bonus_OnceDraw).SetActive(isExist_BonusReward);
        Layout(eMain.Group_Bonus_N_Draw).SetActive(isExist_BonusReward);
        if (isExist_BonusReward)
        {
            OnCreateBonusInfo(eMain.Group_Bonus_OnceDraw, m_drawMachine.GetBonusAmount_OnceDraw());
            OnCreateBonusInfo(eMain.Group_Bonus_N_Draw, m_drawMachine.GetBonusAmount_N_Draw());
        }
    }
    private void OnCreateDrawItemBaseIcon(eMain ieMain, string iResourceIcon)
    {
        OnCreateSimpleIcon(GetGO(LayoutTrans(ieMain), "IconRoot_Cost1"), iResourceIcon);
    }
    private void OnCreateSimpleIcon(eMain ieMain, string iResourceName)
    {
        OnCreateSimpleIcon(Layout(ieMain), iResourceName);
    }
    private void OnCreateSimpleIcon(GameObject iGO, string iResourceName)
    {
        ExtendFunction.GetorAddComponent<SimpleIcon>(iGO).SetIcon(iResourceName);
    }
    /// <summary>
    /// The front badge uses the once-draw base icon, and each draw button gets its own size's base
    /// icon under its IconRoot_Cost1.
    /// </summary>
    private void OnCreateBaseDrawItemIcon()
    {
        OnCreateDrawItemBaseIcon(eMain.Group_Cost_front, m_drawMachine.GetUIRes_BaseItemIcon_OnceDraw());
        OnCreateDrawItemBaseIcon(eMain.Click_Once_Draw, m_drawMachine.GetUIRes_BaseItemIcon_OnceDraw());
        OnCreateDrawItemBaseIcon(eMain.Click_N_Draw, m_drawMachine.GetUIRes_BaseItemIcon_N_Draw());
    }
    private void OnCreateBonusInfo(eMain ieMain, int iGainBonusAmount)
    {
        Transform parent_trans = LayoutTrans(ieMain);
        GameObject go_bonus_drawcard = GetGO(parent_trans, "Root_SpecificCoin");
        go_bonus_drawcard.AddComponent<SimpleIcon>().SetIcon(m_drawMachine.GetUIRes_BonusIcon());
        // The machine's gain string is used as a format with the bonus amount as argument 0.
        ExtendFunction.SetText(GetGO(parent_trans, "Text_DrawBonusTip"), string.Format(m_drawMachine.GetStr_GainItem(), iGainBonusAmount));
    }
    
    // --------------------------------------------------
    private void OnClick_ReviewRoleIcon(RoleMainIcon iRoleIcon, RoleMain iReviewRole)
    {
        // Clicking the icon that is already selected does nothing, so the same model is not
        // reloaded.
        if (m_lastClickRoleIcon != iRoleIcon)
        {
            iRoleIcon.SetSelectStatus(true);
            m_lastClickRoleIcon.SetSelectStatus(false);
            m_lastClickRoleIcon = iRoleIcon;
            Change3DRoleModel(iReviewRole);
        }
    }
    private void OnClick_TurnToBack()
    {
        PlaySE("03_SwitchPage");
        // The back face is reached by the Turnon animation state and the front face by Turnoff.
        m_anima_turnToBackOrFront.Play("Animation_Drawcard_Turnon");
    }
    private void OnClick_TurnToFront()
    {
        PlaySE("03_SwitchPage");
        m_anima_turnToBackOrFront.Play("Animation_Drawcard_Turnoff");
    }

    /* Public Methods --------------------------------------- */
    private BtnClickEvent GetClickEvent(GameObject iClickGobj)
    {
        return ExtendFunction.GetorAddComponent<BtnClickEvent>(iClickGobj);
    }

    /// <summary>
    /// Must run before Start and before any click setter, since it is where m_drawMachine is
    /// assigned and the activity-time flag is set. It fills the static texts, icons, bonus info and
    /// cost badges from the machine.
    /// </summary>
    public void OnSettingLayoutInfo()
    {
        m_drawMachine = GetDrawMachine();
        m_isExistAcitivityTime = m_drawMachine.IsExistEndTime();
        Layout(eMain.Group_Time_Activity).SetActive(m_isExistAcitivityTime);
        Layout(eMain.UI_Bg_GuaranteeGain).SetActive(m_drawMachine.IsExistGuaranteeCount());
        // Fills the button label template with the number of draws for that button.
        ExtendFunction.SetText(GetGO(LayoutTrans(eMain.Click_Once_Draw), "Text_one"), eGameText.UIPhrase.DrawCardUI.drawbuy, m_drawMachine.GetDrawTimes_OnceDraw());
        ExtendFunction.SetText(GetGO(LayoutTrans(eMain.Click_N_Draw), "Text_ten"), eGameText.UIPhrase.DrawCardUI.drawbuy, m_drawMachine.GetDrawTimes_N_Draw());
        ExtendFunction.SetText(Layout(eMain.Txt_Flagship), m_drawMachine.GetStr_FlagshipObj());
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_OnceDraw), m_drawMachine.GetStr_GainItemWhenDraw_N_times());
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_N_Draw), m_drawMachine.GetStr_GainItemWhenTenDraw());

        OnCreateSimpleIcon(eMain.Root_MachineName_front, m_drawMachine.GetUIRes_MachineName());
        OnCreateSimpleIcon(eMain.Root_MachineName_back, m_drawMachine.GetUIRes_MachineName());
        OnCreateBaseDrawItemIcon();

        OnSettingBonusIconAndTxt();
        OnSettingDrawUseItemIcon();
    }
    public void SetClickEvent_IntoPreviewReward(Action<DrawMachine> iClickAction)
    {
        // The lambda reads m_drawMachine when clicked, so it passes whichever machine is stored at
        // that moment.
        GetClickEvent(Layout(eMain.Click_IntoPreviewReward)).OnBtnClickCall = () => iClickAction(m_drawMachine);
    }
    
    public void SetClickEvent_Once_Draw(Action<DrawExpense> iClickAction)
    {        
        // The expense object is built once here and the same instance is passed to every click, so
        // m_drawMachine must be set beforehand.
        DrawExpense _drawExpense = DrawMachineUI.Create_OnceDrawExpense(m_drawMachine, this);
        SetClickComponent(eMain.Click_Once_Draw, () => iClickAction(_drawExpense));
    }
    public void SetClickEvent_N_Draw(Action<DrawExpense> iClickAction)
    {
        DrawExpense _drawExpense = DrawMachineUI.Create_N_DrawExpense(m_drawMachine, this);
        SetClickComponent(eMain.Click_N_Draw, () => iClickAction(_drawExpense));
    }
}
