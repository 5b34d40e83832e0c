/*
 * Drives a gacha screen. It lists draw machines in a looping scroll, shows the selected machine's
 * featured roles, equipment or items, its banner, and the one-draw and N-draw buttons with costs.
 * When the player draws, it checks the bags and the currency, loads the 3D goddess scene, and lets
 * the player drag down to pull a chain. It then plays the reveal animations and role showcases,
 * shows the result dialog and restores the main UI. The selected machine (mDrawMachineData) and
 * the in-progress draw (m_nowDrawExpense, m_nowUseDrawMachine, m_unknowBox) are shared across all
 * steps. The order is: Awake caches layout, Start requests machine data, the callback picks the
 * first machine, and Update refreshes the list once a second and rotates featured objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UI = UnityEngine.UI;
using UISpace;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;


public class DrawCard_New2UIView : MainUIBase {
    #region 定義
    /// <summary>
    /// Names of this enum become child object names through EnumToStringArray, which drops Null and
    /// Max. The resulting GetGOs array is indexed by each value's int, so Go_3DPlane is element 0.
    /// Adding an entry needs a child with exactly that name, placed so value order still matches.
    /// </summary>
    public enum eMain {
        Null = -1,
        Go_3DPlane,
        Go_2DPlane,
        Go_2DBanner,
        Btn_2DBannerDetail,
        Go_RoleInfo,
        Go_EquipInfo,
        Btn_OneDraw,
        Txt_OneDrawCount,
        Go_OneDrawRed,
        Icon_OneDraw,
        Txt_OneDrawCost,
        Txt_OneDrawDesc,
        Txt_OneDrawOtherDesc,
        Icon_OneDrawOther,
        Btn_TenDraw,
        Txt_N_DrawCount,
        Go_TenDrawRed,
        Icon_TenDraw,
        Txt_TenDrawCost,
        Txt_TenDrawDesc,
        Txt_TenDrawOtherDesc,
        Icon_TenDrawOther,
        Btn_ShowAll,
        Go_DrawList,
        Btn_SummonerStore,
        Txt_FreeTip,
        Max,
    }
    /// <summary>
    /// These values index m_layout_MainUI, which Awake builds from the literal names "screen",
    /// "Bg_MainL" and "DrawcardMachine". The order here must follow that array, not these enum
    /// names.
    /// </summary>
    enum eDrawCard {
        Draw3DPlane,
        BgL,
        DrawMachines,
    }

    enum eReward {
        btn_Item,
        btn_Equip,
        btn_Hero,
        Scroll_Reward,
        Elmt_RewardUI,
        closeBtn,
        GroupObj_SwitchPage,
    }
    enum eRewardType {
        RoleReward,
        EquipReward,
        ItemReward,
        None,
    }
    #region 角色/裝備資訊
    /// <summary>
    /// Fills the featured-role panel. SetMainGO must be called before SetInfo, because Layout
    /// indexes m_arr_RoleInfo by this class's eMain value with Null and Max excluded.
    /// </summary>
    public class RoleInfoMember {
        public enum eMain {
            Null = -1,
            Go_JobIcon,
            Txt_Name,
            Btn_Detail,
            Txt_SpecialType,
            Rarity_Root,
            Go_SkillRoot1,
            Go_SkillRoot2,
            Go_SkillRoot3,
            Go_SkillRoot4,
            Go_SkillRoot5,
            Max,
        }

        GameObject[] m_arr_RoleInfo;
        public RoleInfoMember() {
        }
        /// <summary>
        /// Index equals the enum's int value, which lines up with the name array Awake produced
        /// from this enum.
        /// </summary>
        GameObject Layout(eMain ieMain) {
            return m_arr_RoleInfo[(int)ieMain];
        }
        public void SetMainGO(GameObject[] iArr_RoleInfo) {
            m_arr_RoleInfo = iArr_RoleInfo;
        }
        /// <summary>
        /// A null role returns at once and leaves whatever the panel showed before. Badge, rarity
        /// frame and skill icons arrive through asynchronous callbacks, and each one replaces the
        /// child of its target root through AddChild_OnlyMe.
        /// </summary>
        public void SetInfo(RoleMain iRoleMain) {
            if (iRoleMain == null) {
                return;
            }
            ExtendFunction.SetText(Layout(eMain.Txt_Name), iRoleMain.Name);
            string tmpJobBadgeAssetID = Utility.GetJobBadgeAssetID(iRoleMain);
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
                tmpJobBadgeAssetID,
                (iGo) => {
                    if (iGo != null) {
                        Utility.AddChild_OnlyMe(iGo, Layout(eMain.Go_JobIcon));
                    }
                },
                false
            );
            string tmpLevelBgAssetID = iRoleMain.QualificationSetting.ui_AssetId;
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
                tmpLevelBgAssetID,
                (iGo) => {
                    if (iGo != null) {
                        Utility.AddChild_OnlyMe(iGo, Layout(eMain.Rarity_Root));
                    }
                },
                false
            );
            string tmpSpecilaBattleType = iRoleMain.SpecialBattleType;
            ExtendFunction.SetText(Layout(eMain.Txt_SpecialType), tmpSpecilaBattleType);
            // Five slots map by index: 0 active, 1 loop, 2 awake, 3 passive1, 4 passive2. Slot i
            // uses Go_SkillRoot1 + i, so Go_SkillRoot1 to Go_SkillRoot5 must stay consecutive in
            // eMain.
            int tmpSkilDisplayCount = 5;
            for (int i = 0; i < tmpSkilDisplayCount; ++i) {
                SkillEnum.eSkillType tmpSkilType = SkillEnum.eSkillType.none;
                if (i == 0) {
                    tmpSkilType = SkillEnum.eSkillType.active;
                }
                else if (i == 1) {
                    tmpSkilType = SkillEnum.eSkillType.loop;
                }
                else if (i == 2) {
                    tmpSkilType = SkillEnum.eSkillType.awake;
                }
                else if (i == 3) {
                    tmpSkilType = SkillEnum.eSkillType.passive1;
                }
                else if (i == 4) {
                    tmpSkilType = SkillEnum.eSkillType.passive2;
                }

                if (tmpSkilType == SkillEnum.eSkillType.none) {
                    Layout(eMain.Go_SkillRoot1 + i).SetActive(false);
                    continue;
                }
                // A role without the skill of this slot gets the slot hidden instead of showing a
                // stale icon from a previously shown role.
                Skill tmpSkil = iRoleMain.GetSkill(tmpSkilType);
                if (tmpSkil == null) {
                    Layout(eMain.Go_SkillRoot1 + i).SetActive(false);
                    continue;
                }
                // A C# for loop shares one variable across iterations, so the callback needs this
                // per-iteration copy. Capturing i directly would make every late callback use 5.
                int tmpInt = i;
                Singleton<GlobalIconModule>.Ins.GetSkillIcon(
                    tmpSkil,
                    iRoleMain,
                    (iSkill, iSKillIcon) => {
                        if (iSKillIcon != null) {
                            Utility.AddChild_OnlyMe(iSKillIcon.gameObject, Layout(eMain.Go_SkillRoot1 + tmpInt));
                            Layout(eMain.Go_SkillRoot1 + tmpInt).SetActive(true);
                        }
                        else {
                            Layout(eMain.Go_SkillRoot1 + tmpInt).SetActive(false);
                        }
                    },
                    true
                );
            }

            // Assigning OnBtnClickCall replaces the handler, so repeated SetInfo calls during
            // rotation never stack handlers. The loading overlay stays up until the role tip UI
            // has been created.
            ExtendFunction.GetorAddComponent<BtnClickEvent>(Layout(eMain.Btn_Detail)).OnBtnClickCall = () => {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Role>(
                    "Role1_HeroTip",
                    (iRoleIllustrationUI) => {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        iRoleIllustrationUI.LongPressReviewRole(iRoleMain);
                    }
                );
            };
        }
    }
    /// <summary>
    /// Shared panel for featured equipment and featured items. Awake assigns EquipInfoArr directly,
    /// indexed by this class's eMain without Null and Max.
    /// </summary>
    public class EquipInfoMember {
        public enum eMain {
            Null = -1,
            Go_TypeIcon,
            Txt_Name,
            Btn_Detail,
            Txt_Desc,
            Max,
        }
        public GameObject[] EquipInfoArr;
        public EquipInfoMember() {}
        GameObject Layout(eMain ieMain) {
            return EquipInfoArr[(int)ieMain];
        }
        /// <summary>
        /// Null returns without touching the panel. The type icon is shown only once its prefab
        /// loads, and the detail button opens the equipment tip for this equip.
        /// </summary>
        public void SetInfo(Equip iEquip) {
            if (iEquip == null) {
                return;
            }

            ExtendFunction.SetText(Layout(eMain.Txt_Name), iEquip.Name);
            ExtendFunction.SetText(Layout(eMain.Txt_Desc), iEquip.Description);
            string tmpEquipTypeAssetID = iEquip.EquipDataSetting.GetAttributeIcon();
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
                tmpEquipTypeAssetID,
                (iGo) => {
                    if (iGo != null) {
                        Utility.AddChild_OnlyMe(iGo, Layout(eMain.Go_TypeIcon));
                        Layout(eMain.Go_TypeIcon).SetActive(true);
                    }
                },
                false
            );

            ExtendFunction.GetorAddComponent<BtnClickEvent>(Layout(eMain.Btn_Detail)).OnBtnClickCall = () => {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Equip>(
                    "ClickTip",
                    (iEqIllustrationUI) => {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        if (iEqIllustrationUI != null) {
                            iEqIllustrationUI.LongPressReview(iEquip);
                        }
                    }
                );
            };
        }

        /// <summary>
        /// Items never show a type icon. Only useType 5 or 6 gets the detail button. Value 5 opens
        /// the equipment tip with the item, and 6 converts the item to role info, looks up that
        /// role by roleID and opens the role tip. Every other value hides the button.
        /// </summary>
        public void SetInfo(Item iItem) {
            if (iItem == null) {
                return;
            }

            ExtendFunction.SetText(Layout(eMain.Txt_Name), iItem.Name);
            ExtendFunction.SetText(Layout(eMain.Txt_Desc), RPSUtility.Logic.GetItemDescription(iItem));
            Layout(eMain.Go_TypeIcon).SetActive(false);
            if (iItem.ItemDataSetting.useType == 5 || iItem.ItemDataSetting.useType == 6) {
                Layout(eMain.Btn_Detail).SetActive(true);
                ExtendFunction.GetorAddComponent<BtnClickEvent>(Layout(eMain.Btn_Detail)).OnBtnClickCall = () => {
                    if (iItem.ItemDataSetting.useType == 5) {
                        Singleton<LoadingViewModule>.Ins.Loading(true, false);
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Equip>(
                            "ClickTip",
                            (iEqIllustrationUI) => {
                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                if (iEqIllustrationUI != null) {
                                    iEqIllustrationUI.LongPressReview(iItem);
                                }
                            }
                        );
                    }
                    else if (iItem.ItemDataSetting.useType == 6) {
                        RoleInfoData tmpRoleInfo = iItem.ToRoleInfo();
                        RoleMain tmpBringIdleRole = Singleton<RoleMainModule>.Ins.GetRoleByInfoID(tmpRoleInfo.roleID);
                        OpenReviewRoleLibraryUIView(tmpBringIdleRole, () => { });
                    }
                };
            }
            else {
                Layout(eMain.Btn_Detail).SetActive(false);
            }
        }

        /// <summary>
        /// Opens the role tip only when neither a role tip nor a battle result view is already on
        /// the UI stack. Otherwise it runs the fallback callback, which the caller here passes as
        /// an empty action.
        /// </summary>
        void OpenReviewRoleLibraryUIView(RoleMain iReviewRole, Action iDontEnterLibraryCallBack = null) {
            if (!Singleton<UIViewStackModule>.Ins.isExistThisUiType(new Type[] { typeof(Global_MainUI_LongPress_Tip_Role), typeof(BattleResult_UIView) })) {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_LongPress_Tip_Role>(
                    "Role1_HeroTip",
                    (iRoleIllustrationUI) => {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                        iRoleIllustrationUI.LongPressReviewRole(iReviewRole);
                    }
                );
            }
            else if (iDontEnterLibraryCallBack != null) {
                iDontEnterLibraryCallBack();
            }
        }
    }
    #region 主要獎勵
    /// <summary>
    /// Reward cell. Awake caches "Text_name" and adds a CacheIcon_SubUI under "Item_root", so
    /// SetDrawReward must run after Awake.
    /// </summary>
    public class DrawRewardElement : SubUIBase {
        CacheIcon_SubUI m_cacheIcon_SubUI;
        GameObject m_txt_Name;
        public DrawRewardElement() {
        }

        void Awake() {
            m_txt_Name = GetGO("Text_name");
            m_cacheIcon_SubUI = this.GetGO("Item_root").AddComponent<CacheIcon_SubUI>();
        }

        /// <summary>
        /// Once the icon is ready, role icons get long-press enabled. The name text comes from the
        /// reward's ToString.
        /// </summary>
        public void SetDrawReward(PreviewModule.PreviewBase iDrawReward) {
            m_cacheIcon_SubUI.SetIcon(iDrawReward, (iIconBase) => {

                if (iIconBase is RoleMainIcon) {
                    (iIconBase as RoleMainIcon).LongPressEnterLibary();
                }
                ExtendFunction.SetText(m_txt_Name, iDrawReward.ToString());
            });
        }
    }
    #endregion
    #endregion
    #region 動畫
    /// <summary>
    /// Each value's int indexes m_tarAniNames and is also compared with the play-list index that
    /// DoOverAction reports. GetBestWalkOutAnima compares values with CompareTo, so walkout_lv1 to
    /// walkout_lv6 must stay in rising order.
    /// </summary>
    enum eDrawAnima { //動畫可播放項目
        interactive, //player 玩家捏扭蛋時的動畫
        Open_One,
        Open_Ten,
        Out_One,
        Out_Ten,
        walkout_lv1,
        walkout_lv2,
        walkout_lv3,
        walkout_lv4,
        walkout_lv5,
        walkout_lv6,
        close_lv1,
    }
    #endregion
    #endregion


    #region 物件
    /// <summary>
    /// Scene objects found from eMain names; index with Layout(eMain).
    /// </summary>
    GameObject[] mDrawMainUIs;
    UI.LoopVerticalScrollRect mDrawMachineList;
    /// <summary>
    /// The machine currently selected on screen. It stays null until OnSettingDrawMachineData picks
    /// one, and most display methods return early while it is null.
    /// </summary>
    DrawMachine mDrawMachineData;
    GameObject[] m_layout_MainUI;

    DrawCardModule m_drawCardModule;

    GameObject m_click_ReturnBack;
    GameObject m_click_ReturnHomepage;

    /// <summary>
    /// Machine group requested by OnCreateUISend. Only values above 0 are used, and
    /// OnSettingDrawMachineData resets it to -1 after the first selection.
    /// </summary>
    int mDefMachineGroup = -1;

    RoleInfoMember mRoleInfoMember = new RoleInfoMember();
    EquipInfoMember mEquipMember = new EquipInfoMember();
    /// <summary>
    /// Seconds between featured-object rotations. Awake never lets it fall below 1.
    /// </summary>
    float mShowGapTime = 1.0f;
    /// <summary>
    /// Position in the current machine's featured list. It wraps to 0 in SetFeatureObjs when it
    /// passes the end.
    /// </summary>
    int mNowShowObjNum;
    /// <summary>
    /// Time.time at which UpdateFreeTip next advances the featured rotation.
    /// </summary>
    float mNextShowRoleTime;
    /// <summary>
    /// Id of the featured object shown last, used to skip reloading the same model or icon. Role
    /// info ids, equip ids and item ids all share this field, and each machine change resets it to
    /// -1.
    /// </summary>
    int mLastShowObjID = -1;

    SmoothCameraMove m_smoothCameraMove;
    GameObject m_group_RTCamera;
    /// <summary>
    /// Expense of the draw in progress, set in Request_DrawReward. It also supplies the result box
    /// (UnknowBox), the reset counter and the view (NewMachineUI).
    /// </summary>
    DrawExpense m_nowDrawExpense;
    /// <summary>
    /// Set by OnDrawRes to accept the chain-pull drag in Update. Cleared as soon as a pull
    /// completes.
    /// </summary>
    bool m_isTreasureOpen = false;
    GoddessCardsController m_cardsController;
    GameObject m_sceneObj_Goddess;
    Animator m_goddessAnimator;
    /// <summary>
    /// Wraps m_goddessAnimator with m_tarAniNames as its play list.
    /// </summary>
    AnimatorController m_goddessAnimaCtrller;
    AudioSource m_audioSource_DrawEnergy;

    /// <summary>
    /// 此flag 訊號有兩點
    /// 1.注視角色是否表演完畢 勝利式 才能進行下個角色的表演
    /// 2.這個flag 跑完畢 會進行後續的表顯流程(關掉大特寫 顯示暑光卡片)
    /// </summary>
    bool m_isRolePlayVictoryAnimationOver = false;

    DrawEff_CG_MainUI m_drawEff_CG_MainUI;
    /// <summary>
    /// Machine used by the current draw. RealConfirmResult fetches it again from the module after
    /// the draw.
    /// </summary>
    DrawMachine m_nowUseDrawMachine;
    /// <summary>
    /// Per-card backgrounds taken from the result box, used for card qualities and the final
    /// walk-out animation.
    /// </summary>
    List<BackGround> m_list_CardBackground;
    GetObjClass m_getDrawResultObj;
    UnknowBoxGetNewRole m_unknowBox;
    UI.LoopVerticalScrollRect m_scroll_Reward;
    PreviewModule.PreviewObjData m_drawReward;

    /// <summary>
    /// Animator state names indexed by eDrawAnima. These strings, not the enum names, are what gets
    /// played, so walkout_lv1 plays "walkout_Lv1".
    /// </summary>
    string[] m_tarAniNames = new string[] { //stateName有幾種player使用到
        "interactive",
        "Open_One",
        "Open_Ten",
        "Out_One",
        "Out_Ten",
        "walkout_Lv1",
        "walkout_Lv2",
        "walkout_Lv3",
        "walkout_Lv4",
        "walkout_Lv5",
        "walkout_Lv6",
        "close_Lv1",
    };
    /// <summary>
    /// Rising pull thresholds for the chain sound. Six entries give m_counter_pullStep a range of 0
    /// to 6.
    /// </summary>
    List<float> m_chain_Sound_Float = new List<float>() { 0.01f, 0.2f, 0.4f, 0.6f, 0.8f, 1.0f, };

    /// <summary>
    /// Countdown format text, read from game text on first use in UpdateDrawList and reused
    /// afterwards.
    /// </summary>
    string m_formate_Countdown = string.Empty;
    #endregion

    #region StartUp
    public DrawCard_New2UIView() { }
    /// <summary>
    /// Only an int first argument is used, as the default machine group. Empty arguments or other
    /// types leave it at -1.
    /// </summary>
    public override void OnCreateUISend(params System.Object[] iObject) {
        if (iObject.Length > 0) {
            if (iObject[0] is int) {
                mDefMachineGroup = (int)(iObject[0]);
            }
        }
    }
    #endregion

    #region Override
    /// <summary>
    /// Shared by both close paths. It closes the role showcase and CG UIs if they exist, resets
    /// global settings, deletes the goddess scene and destroys the render-texture camera group.
    /// </summary>
    void OnCloseSetting() {
        if (m_showRoleUIView) {
            m_showRoleUIView.OnDirectlyCloseThisUI();
        }
        if (m_drawEff_CG_MainUI) {
            m_drawEff_CG_MainUI.OnDirectlyCloseThisUI();
        }
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, new System.Object[] { eSettingState.OnDestroy, RPSUtility.Logic.GetMainUI_FrontOf(this) });
        Singleton<SceneModule>.Ins.DeleteSceneObj("Goddess_3D");

        if (m_group_RTCamera != null) {
            DestroyImmediate(m_group_RTCamera);
            m_group_RTCamera = null;
        }
    }
    /// <summary>
    /// Plays the dismiss transition before destroying. OnDirectlyCloseThisUI destroys immediately
    /// instead.
    /// </summary>
    public override void OnEscKeyCalled() {
        OnCloseSetting();
        OnUIDismiss(() => {
            DesrtoyUIView_MySelf();
        });
    }
    public override void OnDirectlyCloseThisUI() {
        OnCloseSetting();
        Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject) {
    }
    /// <summary>
    /// Global settings are refreshed unless the view that closed is the draw result dialog. Machine
    /// state is checked again in both cases.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) {
        if (iDestroyUIClassType != typeof(Global_CongratulationGet_UIView)) {
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, new System.Object[] { eSettingState.OnUpdate });
        }
        UpdateAllMachine();
    }
    /// <summary>
    /// Returns names in value order, because Enum.GetNames sorts by value, skipping any named none,
    /// max or null in any case. For eMain this gives 26 names, from "Go_3DPlane" to "Txt_FreeTip",
    /// so position i holds the name whose value is i.
    /// </summary>
    string[] EnumToStringArray<T>() {
        List<string> list_str = new List<string>();
        foreach (string tmpTypeStr in System.Enum.GetNames(typeof(T))) {
            if (tmpTypeStr != null) {
                string tmpStr = tmpTypeStr.ToString().ToLower();
                if (tmpStr != "none" && tmpStr != "max" && tmpStr != "null") { //一鍵遍歷enum index
                    list_str.Add(tmpTypeStr.ToString());
                }
            }
        }
        return list_str.ToArray();
    }
    GameObject Layout(eMain ieMain) {
        return mDrawMainUIs[(int)ieMain];
    }
    void GeneralLoading() {
        Singleton<LoadingViewModule>.Ins.Loading();
    }
    void Tiploading() {
        Singleton<LoadingViewModule>.Ins.TipLoading();
    }
    void Closeloading() {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }
    /// <summary>
    /// Update reads this to ignore drag input while a loading screen is up.
    /// </summary>
    private bool IsLoading() {
        return Singleton<LoadingViewModule>.Ins.isLoading;
    }
    #endregion
    #region Awake/Start
    GameObject Layout(eDrawCard ieDrawCard) {
        return m_layout_MainUI[(int)ieDrawCard];
    }
    /// <summary>
    /// The order matters here. The home and return buttons must exist before the final
    /// SetDrawOpenOrClose(true), and mDrawMainUIs must be filled before any Layout(eMain) call.
    /// </summary>
    void Awake() {
        m_layout_MainUI = GetGOs(new string[] { "screen", "Bg_MainL", "DrawcardMachine" });
        m_drawCardModule = Singleton<DrawCardModule>.Ins;
        m_click_ReturnHomepage = this.CreateHomeButton_AndAutoAddParent();
        m_click_ReturnHomepage.GetComponent<BtnClickEvent>().InputID = "05_10"; //是否有教學觸發

        m_click_ReturnBack = this.CreateReturnButton_AndAutoAddParent();
        ReturnBtnScript tmpReturnBtnScript = m_click_ReturnBack.AddComponent<ReturnBtnScript>();
        tmpReturnBtnScript.SetReturnBtnTitleName(eSystemIDData.DrawCard);
        tmpReturnBtnScript.AddReturnBtnCloseEvent(OnClick_LeaveDrawCard,"05_06");

        // Must be assigned before any Layout(eMain) call below.
        mDrawMainUIs = GetGOs(EnumToStringArray<eMain>());
        if (Layout(eMain.Go_RoleInfo) != null) {
            mRoleInfoMember = new RoleInfoMember();
            mRoleInfoMember.SetMainGO(GetGOs(Layout(eMain.Go_RoleInfo).transform, EnumToStringArray<RoleInfoMember.eMain>()));
        }
        if (Layout(eMain.Go_EquipInfo) != null) {
            mEquipMember = new EquipInfoMember();
            mEquipMember.EquipInfoArr = GetGOs(Layout(eMain.Go_EquipInfo).transform, EnumToStringArray<EquipInfoMember.eMain>());
        }

        // The scroll list clones the hidden "contentCopy" template for each row and calls
        // OnUpdateMachineList to fill it.
        mDrawMachineList = Layout(eMain.Go_DrawList).GetorAddComponent<UI.LoopVerticalScrollRect>();
        if (mDrawMachineList != null) {
            GameObject tmpTempclone = GetGO(mDrawMachineList.gameObject.transform, "contentCopy");
            tmpTempclone.SetActive(false);
            mDrawMachineList.InitLoopScrollRect(tmpTempclone, OnUpdateMachineList);
        }
        // Only these four buttons are routed to OnBtnClick, each carrying its own eMain value.
        for (int i = 0; i < mDrawMainUIs.Length; ++i) {
            eMain tmpType = (eMain)i;
            if (tmpType == eMain.Btn_OneDraw ||
                tmpType == eMain.Btn_TenDraw ||
                tmpType == eMain.Btn_SummonerStore ||
                tmpType == eMain.Btn_ShowAll) {
                Layout(tmpType).GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eMain>(tmpType, OnBtnClick);
            }
        }
        Layout(eMain.Btn_OneDraw).GetorAddComponent<BtnClickEvent>().InputID = "05_05"; //是否有教學觸發

        // The 3D plane stays hidden until a featured role model is ready.
        if (Layout(eMain.Go_3DPlane) != null) {
            Layout(eMain.Go_3DPlane).SetActive(false);
            Layout(eMain.Go_3DPlane).GetorAddComponent<ModelRotateComponent>();
        }


        mNowShowObjNum = 0;
        mNextShowRoleTime = -1;
        mLastShowObjID = -1;


        // The setting is divided by 1000. For example, 2500 becomes 2.5, while 800 becomes 0.8 and
        // is then raised to 1.
        mShowGapTime = this.GetOtherSettingValue(eOtherSettings.DrawMachineShowGapTime) / 1000f;
        if (mShowGapTime <= 1f) {
            mShowGapTime = 1f;
        }

        this.SetDrawOpenOrClose(true);
    }
    /// <summary>
    /// The machine data request's callback, OnSettingDrawMachineData, makes the first selection and
    /// ends UI init.
    /// </summary>
    void Start() {
        ExtendFunction.SetText(this.GetGO(Layout(eMain.Btn_ShowAll).transform, "Text_ten"), eGameText.UIPhrase.DrawCardUI.review);
        m_drawCardModule.RequestDrawMachineData(OnSettingDrawMachineData);
    }
    /// <summary>
    /// Fills one recycled row for data index iNum. ContentUIs are looked up once per row object.
    /// Rows for missing, closed or no-special-item machines are hidden. The red dot shows when
    /// either draw mode can be paid with a roll item.
    /// </summary>
    void OnUpdateMachineList(Transform iTrans, int iNum) {
        if (iTrans != null) {
            DC_NewListContent tmpContent = iTrans.gameObject.GetorAddComponent<DC_NewListContent>();
            if (tmpContent != null) {
                if (!tmpContent.IsInit) {
                    tmpContent.ContentUIs = GetGOs(iTrans, EnumToStringArray<DC_NewListContent.eUIs>());
                }

                DrawMachine tmpDrawMachine = m_drawCardModule.GetDrawMachineByNum(iNum);
                if (tmpDrawMachine != null) {
                    if (!tmpDrawMachine.IsOpen || !tmpDrawMachine.IsHasSpecialItem) {
                        iTrans.gameObject.SetActive(false);
                        return;
                    }
                    iTrans.gameObject.SetActive(true);
                    tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Name].GetComponent<Text>().text = tmpDrawMachine.GetStr_MachineName();
                    
                    if (string.IsNullOrEmpty(tmpDrawMachine.Str_DrawMachingTip)) {
                        tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Tip].transform.parent.gameObject.SetActive(false);
                    }
                    else {
                        ExtendFunction.SetText(tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Tip], tmpDrawMachine.Str_DrawMachingTip);
                        tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Tip].transform.parent.gameObject.SetActive(true);
                    }
                    if (mDrawMachineData != null) {
                        // ContentUIs[0] marks the selected row and is lit only when this row's
                        // machine id equals the selected machine's id.
                        tmpContent.ContentUIs[0].gameObject.SetActive(mDrawMachineData.MachineID == tmpDrawMachine.MachineID);
                    }
                    else {
                        tmpContent.ContentUIs[0].gameObject.SetActive(false);
                    }
                    var tmpSimpleIcon = tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Img_CurrencyType].GetorAddComponent<SimpleIcon>();
                    // The group icon is set only when present and not "-1". Otherwise the recycled
                    // row's SimpleIcon is left as it was.
                    if (tmpSimpleIcon != null && tmpDrawMachine.SettingData != null
                        && tmpDrawMachine.SettingData.drawMachineGroupID != null
                        && !string.IsNullOrEmpty(tmpDrawMachine.SettingData.drawMachineGroupID.groupIcon)
                        && !string.Equals(tmpDrawMachine.SettingData.drawMachineGroupID.groupIcon,"-1")) {
                        tmpSimpleIcon.SetIcon(tmpDrawMachine.SettingData.drawMachineGroupID.groupIcon);
                    }

                    tmpContent.DrawMachine = tmpDrawMachine;
                    // Rows are reused for different machines, so the click handler is bound again
                    // with this row's machine id on every fill.
                    iTrans.gameObject.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(tmpContent.DrawMachine.MachineID, OnDrawMachineClick);
                    if (tmpDrawMachine.IsTeachingUse()) { //是否教學
                        iTrans.gameObject.GetorAddComponent<BtnClickEvent>().InputID = "05_04";
                    }

                    bool isShow_OneDrawMachine = GetIsShowOneDrawMachine(tmpDrawMachine);
                    bool isShow_N_DrawMachine = GetIsShow_N_DrawMachine(tmpDrawMachine);

                    bool isCanDrawUseRoll_OneDarw = false;
                    bool isCanDrawUseRoll_N_Darw = false;
                    if (isShow_OneDrawMachine) {
                        DrawMachine.UseDrawItem tmpUseDrawItem;
                        isCanDrawUseRoll_OneDarw = tmpContent.DrawMachine.IsCanDrawUseRoll_OnceDraw(out tmpUseDrawItem);
                    }
                    if (isShow_N_DrawMachine) {
                        DrawMachine.UseDrawItem tmpUseDrawItem;
                        isCanDrawUseRoll_N_Darw = tmpContent.DrawMachine.IsCanDrawUseRoll_N_Draw(out tmpUseDrawItem);
                    }
                    tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Go_Red].SetActive(isCanDrawUseRoll_OneDarw || isCanDrawUseRoll_N_Darw);
                }
                else {
                    iTrans.gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Touches only rows currently on screen. It hides rows whose machine closed or lost its
    /// special item and moves the selection mark to the selected machine.
    /// </summary>
    public void UpdateNowSelectMachine() {
        if (mDrawMachineList != null) {
            List<ScrollObjectOnScreen> tmpScrollObjectOutputs = mDrawMachineList.GetScrollObjectsOnScreen();
            if (tmpScrollObjectOutputs != null) {
                foreach (ScrollObjectOnScreen tmpScrollObjectOnScreen in tmpScrollObjectOutputs) {
                    if (tmpScrollObjectOnScreen != null && tmpScrollObjectOnScreen.objectTransform != null) {
                        DC_NewListContent tmpContent = tmpScrollObjectOnScreen.objectTransform.gameObject.GetorAddComponent<DC_NewListContent>();
                        if (tmpContent.DrawMachine == null || mDrawMachineData == null) {
                            tmpContent.ContentUIs[0].SetActive(false);
                        }
                        else {
                            if (!tmpContent.DrawMachine.IsOpen || !tmpContent.DrawMachine.IsHasSpecialItem) {
                                tmpScrollObjectOnScreen.objectTransform.gameObject.SetActive(false);
                                continue;
                            }
                            else {
                                tmpScrollObjectOnScreen.objectTransform.gameObject.SetActive(true);
                                tmpContent.ContentUIs[0].SetActive(tmpContent.DrawMachine.MachineID == mDrawMachineData.MachineID);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    #region 驅動運作
    /// <summary>
    /// An unknown id logs and returns. Selecting the same machine again returns early unless
    /// IsChange is set, and clearing IsChange here makes the next identical call skip the rebuild.
    /// </summary>
    public void ShowDrawMachineData(int iMachineID) {
        DrawMachine tmpDrawMachineData = Singleton<DrawCardModule>.Ins.GetDrawMachine(iMachineID);
        if (tmpDrawMachineData == null) {
            Debug.LogError(iMachineID + " 的扭蛋機台為空請檢察~!!");
            return;
        }
        if (mDrawMachineData == null) {
            mDrawMachineData = tmpDrawMachineData;
        }
        else if (mDrawMachineData.MachineID == tmpDrawMachineData.MachineID && !tmpDrawMachineData.IsChange) {
            return;
        }

        mDrawMachineData = tmpDrawMachineData;
        mDrawMachineData.SetIsChange(false);
        ShowDrawMachineData();
    }
    /// <summary>
    /// Restarts the featured rotation from index 0 with a full gap before the next step, then
    /// rebuilds the featured objects, banner and draw buttons.
    /// </summary>
    void ShowDrawMachineData() {
        if (mDrawMachineData == null) {
            return;
        }
        mNowShowObjNum = 0; //每次接觸 記得  NowShow归0
        mLastShowObjID = -1;
        mNextShowRoleTime = Time.time + mShowGapTime; //每次接觸 記得 ShowGapTime  加上當前時間
        SetFeatureObjs();
        LoadBanner();
        ShowDrawCardBtn();
    }
    #endregion

    #region 設定主類
    #region 第一主類
    /// <summary>
    /// Banner and detail button stay hidden until the sprite download returns. A null sprite leaves
    /// both hidden. The detail button and banner click are enabled only when BigBanner is not "-1".
    /// </summary>
    public void LoadBanner() {
        Layout(eMain.Btn_2DBannerDetail).SetActive(false);
        var tmpAssetID = mDrawMachineData.SmallBanner;

        Layout(eMain.Go_2DBanner).SetActive(false);

        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(tmpAssetID, (Sprite iSpri) => {
            if (Layout(eMain.Go_2DBanner) != null && iSpri != null) {
                Image iImg = this.GetGO(Layout(eMain.Go_2DBanner).transform, "Image").GetComponent<Image>();
            
                if (iImg != null) {
                    if (iSpri != null) {
                        iImg.sprite = iSpri;
                    } else {
                        Debug.LogError("檔案下載錯誤~!!請檢察");
                    }
                }
                Layout(eMain.Go_2DBanner).SetActive(true);
                if (mDrawMachineData == null || mDrawMachineData.BigBanner.Equals("-1")) {
                    Layout(eMain.Btn_2DBannerDetail).SetActive(false);
                    // Removes a banner click handler left over from a previously selected machine
                    // that had a big banner.
                    Destroy(Layout(eMain.Go_2DBanner).GetComponent<BtnClickEvent>());
                } else {
                    Layout(eMain.Btn_2DBannerDetail).SetActive(true);
                    Layout(eMain.Btn_2DBannerDetail).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ClickBannerEvent;
                    Layout(eMain.Go_2DBanner).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ClickBannerEvent;
                }
            }
        });
    }
    /// <summary>
    /// Opens the placard UI with the machine's BigBanner asset id, keeping an alpha loading overlay
    /// until it is created.
    /// </summary>
    void ClickBannerEvent() {
        if (mDrawMachineData == null) {
            return;
        }
        var tmpAssetID = mDrawMachineData.BigBanner;
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WebPlacard_MainUI>("Placard_MainUI",
            iWebPlacard => { Singleton<LoadingViewModule>.Ins.AlphaLoading(false); }, tmpAssetID);
    }


    private bool GetIsShowOneDrawMachine(DrawMachine iMachine) {
        if (iMachine == null) {
            return false;
        }
        return iMachine.IsOpen_Single_Draw();
    }
    private bool GetIsShow_N_DrawMachine(DrawMachine iMachine) {
        if (iMachine == null) {
            return false;
        }
        return iMachine.IsOpen_N_Draw();
    }
    #endregion
    /// <summary>
    /// When the selected machine has closed or changed, it shows a closing hint only for the closed
    /// case, with different text for loop machines. It then refreshes visible rows with fresh
    /// machine data and fetches the selected machine again. The open check and button refresh
    /// always run.
    /// </summary>
    public void UpdateAllMachine() {
        if (mDrawMachineData != null) {
            if (!mDrawMachineData.IsOpen || mDrawMachineData.IsChange) {
                if (!mDrawMachineData.IsOpen) {
                    if (mDrawMachineData.IsLoopDrawMachine) {
                        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.DrawCardUI.drawmachineover));
                    } else {
                        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.DrawCardUI.drawmachineover_special));
                    }
                }
                UpdateDrawList(true);
                mDrawMachineData = m_drawCardModule.GetDrawMachine(mDrawMachineData.MachineID);
            }

        }
        CheckNowMachineIsOpen();
        ShowDrawCardBtn();
    }

    /// <summary>
    /// Fetches the selected machine again by id. If it is gone, closed or has no special item, the
    /// first open machine with a special item in module list order becomes selected. If none
    /// qualifies, the field keeps the refetched value, which may be null. A changed but still open
    /// machine is reselected to rebuild its display.
    /// </summary>
    public void CheckNowMachineIsOpen() {
        if (mDrawMachineData == null) { //如果沒排好會有 null
            return;
        }
        mDrawMachineData = m_drawCardModule.GetDrawMachine(mDrawMachineData.MachineID);
        if (mDrawMachineData == null || !mDrawMachineData.IsOpen || !mDrawMachineData.IsHasSpecialItem ) {
            for (int i = 0; i < m_drawCardModule.DrawMachineList.Count; i++) {
                if (m_drawCardModule.DrawMachineList[i]!= null&& m_drawCardModule.DrawMachineList[i].IsOpen && m_drawCardModule.DrawMachineList[i].IsHasSpecialItem) {
                    mDrawMachineData = m_drawCardModule.DrawMachineList[i];
                    mNowShowObjNum = i;
                    OnDrawMachineClick(true, mDrawMachineData.MachineID);
                    break;
                }
            }
        }
        else if ( mDrawMachineData.IsChange == true) {
            OnDrawMachineClick(true, mDrawMachineData.MachineID);
        }
    }
    /// <summary>
    /// Each half is hidden when its mode is not open. For the one-draw half, a free draw takes
    /// precedence over a roll item, which takes precedence over the normal cost. The N-draw half
    /// has no free option. Tip and bonus texts are hidden when empty or equal to the null marker
    /// ("-1" or RPS_Const.NullDataOnSetting).
    /// </summary>
    public void ShowDrawCardBtn() {
        if (mDrawMachineData == null || mDrawMachineData.SettingData == null) {
            return;
        }
        bool isShow_OneDrawMachine = GetIsShowOneDrawMachine(mDrawMachineData);
        bool isShow_N_DrawMachine = GetIsShow_N_DrawMachine(mDrawMachineData);
        
        // The cost text and icon variables are reused by both halves, so the N-draw half reads
        // whatever the one-draw half left when it sets neither.
        string tmpStr_Cost = string.Empty;
        string tmpIconAssetID = string.Empty;
        if (!isShow_OneDrawMachine) {
            Layout(eMain.Btn_OneDraw).transform.parent.gameObject.SetActive(false);
            Layout(eMain.Go_OneDrawRed).transform.gameObject.SetActive(false);
            Layout(eMain.Txt_OneDrawDesc).transform.parent.gameObject.SetActive(false);
            Layout(eMain.Txt_OneDrawOtherDesc).transform.parent.gameObject.SetActive(false);
        }
        else {
            Layout(eMain.Btn_OneDraw).transform.parent.gameObject.SetActive(true);
            if (string.IsNullOrEmpty(mDrawMachineData.Str_OneDrawTip) || mDrawMachineData.Str_OneDrawTip.Length == 0 || mDrawMachineData.Str_OneDrawTip.Equals("-1")) {
                Layout(eMain.Txt_OneDrawDesc).transform.parent.gameObject.SetActive(false);
            }
            else {
                Layout(eMain.Txt_OneDrawDesc).transform.parent.gameObject.SetActive(true);
                Layout(eMain.Txt_OneDrawDesc).GetComponent<Text>().text = Utility.GetTextByNewLineSymbol(mDrawMachineData.Str_OneDrawTip);
            }
            if(string.IsNullOrEmpty(mDrawMachineData.Str_OneDrawGetOtherItemName) || mDrawMachineData.Str_OneDrawGetOtherItemName.Length == 0 || mDrawMachineData.Str_OneDrawGetOtherItemName.Equals("-1")) {
                Layout(eMain.Txt_OneDrawOtherDesc).transform.parent.gameObject.SetActive(false);
            }
            else {
                Layout(eMain.Txt_OneDrawOtherDesc).transform.parent.gameObject.SetActive(true);
                Layout(eMain.Txt_OneDrawOtherDesc).GetComponent<Text>().text = mDrawMachineData.Str_OneDrawGetOtherItemName;
                if (mDrawMachineData.OneDrawGetOtherItemID <= 0) {
                    Layout(eMain.Icon_OneDrawOther).transform.gameObject.SetActive(false);
                }
                else {
                    Item TmpItem = new Item(mDrawMachineData.OneDrawGetOtherItemID, 1);
                    if(TmpItem != null) {
                        Layout(eMain.Icon_OneDrawOther).GetorAddComponent<SimpleIcon>().SetIcon(TmpItem.ItemDataSetting.uiAssetID.ToString());
                        Layout(eMain.Icon_OneDrawOther).transform.gameObject.SetActive(true);
                    }
                    else {
                        Layout(eMain.Icon_OneDrawOther).transform.gameObject.SetActive(false);
                    }
                }
            }

            bool isCanDrawUseRoll = false;
            bool isFreePlane = false;

            if (mDrawMachineData.IsCanFreeDraw()) {
                tmpStr_Cost = GetGameText(eGameText.UIPhrase.Global.free);
                if (mDrawMachineData.GetCostItem_OnceDraw() != null) {
                    tmpIconAssetID = mDrawMachineData.GetCostItem_OnceDraw().uiAssetID;
                }
                isFreePlane = true;
            }
            else {
                DrawMachine.UseDrawItem tmpUseDrawItem;
                isCanDrawUseRoll = mDrawMachineData.IsCanDrawUseRoll_OnceDraw(out tmpUseDrawItem);
                if (isCanDrawUseRoll) {
                    tmpStr_Cost = tmpUseDrawItem.FormatCount;
                    if (tmpUseDrawItem.ItemSetting != null) {
                        tmpIconAssetID = tmpUseDrawItem.ItemSetting.uiAssetID;
                    }
                }
                else {
                    tmpStr_Cost = mDrawMachineData.GetStr_DrawCost(eDrawPlane.SingleDraw);
                    if (mDrawMachineData.GetCostItem_OnceDraw() != null) {
                        tmpIconAssetID = mDrawMachineData.GetCostItem_OnceDraw().uiAssetID;
                    }
                }
            }
            Layout(eMain.Txt_OneDrawCost).GetComponent<Text>().text = tmpStr_Cost;
            // Count text uses the drawbuy format with the number of draws this mode gives.
            ExtendFunction.SetText(Layout(eMain.Txt_OneDrawCount), eGameText.UIPhrase.DrawCardUI.drawbuy, new object[] {
                    mDrawMachineData.GetDrawTimes_OnceDraw()
            });

            if (!string.IsNullOrEmpty(tmpIconAssetID)) {
                Layout(eMain.Icon_OneDraw).GetorAddComponent<SimpleIcon>().SetIcon(tmpIconAssetID);
            }
            // Red dot for the one-draw button lights when the draw is free or a roll item can pay.
            Layout(eMain.Go_OneDrawRed).transform.gameObject.SetActive((isFreePlane || isCanDrawUseRoll));
        }

        if (!isShow_N_DrawMachine) {
            Layout(eMain.Btn_TenDraw).transform.parent.gameObject.SetActive(false);
            Layout(eMain.Go_TenDrawRed).transform.gameObject.SetActive(false);
            Layout(eMain.Txt_TenDrawDesc).transform.parent.gameObject.SetActive(false);
            Layout(eMain.Txt_TenDrawOtherDesc).transform.parent.gameObject.SetActive(false);
        }
        else {
            Layout(eMain.Btn_TenDraw).transform.parent.gameObject.SetActive(true);
            bool Is_N_DrawTipInfomationUseID = !(string.IsNullOrEmpty(mDrawMachineData.Str_N_DrawTip) || mDrawMachineData.Str_N_DrawTip.Length == 0 || mDrawMachineData.Str_N_DrawTip.Equals(RPS_Const.NullDataOnSetting.ToString()));
            Layout(eMain.Txt_TenDrawDesc).transform.parent.gameObject.SetActive(Is_N_DrawTipInfomationUseID);
            if(Is_N_DrawTipInfomationUseID) {
                ExtendFunction.SetText(Layout(eMain.Txt_TenDrawDesc), Utility.GetTextByNewLineSymbol(mDrawMachineData.Str_N_DrawTip));
            }

            bool Is_N_GetOtherItemInfomationUse = !(string.IsNullOrEmpty(mDrawMachineData.Str_N_DrawGetOtherItemName) || mDrawMachineData.Str_N_DrawGetOtherItemName.Length == 0 || mDrawMachineData.Str_N_DrawGetOtherItemName.Equals(RPS_Const.NullDataOnSetting.ToString()));
            Layout(eMain.Txt_TenDrawOtherDesc).transform.parent.gameObject.SetActive(Is_N_GetOtherItemInfomationUse);
            if(Is_N_GetOtherItemInfomationUse) {
                ExtendFunction.SetText(Layout(eMain.Txt_TenDrawOtherDesc), mDrawMachineData.Str_N_DrawGetOtherItemName);
                if (mDrawMachineData.N_DrawGetOtherItemID <= 0) {
                    Layout(eMain.Icon_TenDrawOther).transform.gameObject.SetActive(false);
                }
                else {
                    Item TmpItem = new Item(mDrawMachineData.N_DrawGetOtherItemID, 1);
                    if (TmpItem != null) {
                        Layout(eMain.Icon_TenDrawOther).GetorAddComponent<SimpleIcon>().SetIcon(TmpItem.ItemDataSetting.uiAssetID.ToString());
                        Layout(eMain.Icon_TenDrawOther).transform.gameObject.SetActive(true);
                    }
                    else {
                        Layout(eMain.Icon_TenDrawOther).transform.gameObject.SetActive(false);
                    }
                }
            }


            bool isCanDrawUseRoll = false;
            DrawMachine.UseDrawItem tmpUseDrawItem;
            isCanDrawUseRoll = mDrawMachineData.IsCanDrawUseRoll_N_Draw(out tmpUseDrawItem);
            if (isCanDrawUseRoll) {
                tmpStr_Cost = tmpUseDrawItem.FormatCount;
                if (tmpUseDrawItem.ItemSetting != null) {
                    tmpIconAssetID = tmpUseDrawItem.ItemSetting.uiAssetID;
                }
            }
            else {
                tmpStr_Cost = mDrawMachineData.GetStr_DrawCost(eDrawPlane.N_Draw);
                if (mDrawMachineData.GetCostItem_N_Draw() != null) {
                    tmpIconAssetID = mDrawMachineData.GetCostItem_N_Draw().uiAssetID;
                }
            }
            Layout(eMain.Txt_TenDrawCost).GetComponent<Text>().text = tmpStr_Cost;
            ExtendFunction.SetText(Layout(eMain.Txt_N_DrawCount), eGameText.UIPhrase.DrawCardUI.drawbuy, new object[] {
                    mDrawMachineData.GetDrawTimes_N_Draw()
            });

            if (!string.IsNullOrEmpty(tmpIconAssetID)) {
                Layout(eMain.Icon_TenDraw).GetorAddComponent<SimpleIcon>().SetIcon(tmpIconAssetID);
            }
            // The N-draw red dot depends only on the roll item, since this mode has no free draw.
            Layout(eMain.Go_TenDrawRed).transform.gameObject.SetActive(isCanDrawUseRoll);

        }

    }
    #endregion
    #region 委派function
    /// <summary>
    /// Preview opens the reward list for the selected machine. One and N draws build an expense
    /// through DrawMachineUI and go through OnClick_RequestDraw. The store opens the draw-card
    /// store page.
    /// </summary>
    void OnBtnClick(bool iStatus, eMain iType) {
        switch (iType) {
            case eMain.Btn_ShowAll: //ShowAllDrawReward  //BtnClickEvent
                PlaySE("01_ClickInto");
                if (mDrawMachineData == null) {
                    return;
                }

                Singleton<LoadingViewModule>.Ins.Loading();
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCardReward_UIView>(
                    "Drawcard_Rewards",
                    (iDrawReward) => {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                        if (iDrawReward != null) {
                            iDrawReward.InitReviewObject(mDrawMachineData);
                        }
                    }
                );
                break;
            case eMain.Btn_OneDraw:
                PlaySE("01_ClickInto");
                DrawExpense tmpOnceDrawExpense = DrawMachineUI.Create_OnceDrawExpense(mDrawMachineData, this);
                OnClick_RequestDraw(tmpOnceDrawExpense);
                break;
            case eMain.Btn_TenDraw:
                PlaySE("01_ClickInto");
                DrawExpense tmpN_DrawExpense = DrawMachineUI.Create_N_DrawExpense(mDrawMachineData, this);
                OnClick_RequestDraw(tmpN_DrawExpense);
                break;
            case eMain.Btn_SummonerStore:
                GeneralLoading();
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>(
                    "Store_Main",
                    (iUIView) => {
                        Closeloading();
                    },
                    eStoreSettingsData.DrawcardStore
                );
                break;
        }
    }
    public void OnDrawResEvent() {
    }
    /// <summary>
    /// Called on the view stored in the expense once the draw result is confirmed, so the machine
    /// state is checked again after the draw.
    /// </summary>
    public void OnReturnToMainUI() {
        UpdateAllMachine();
    }
    /// <summary>
    /// Setting mNeedForceUpdate makes the next Update refresh the visible rows immediately instead
    /// of waiting for the one-second tick.
    /// </summary>
    void OnDrawMachineClick(bool iStatus, int iMachineID) {
        mNeedForceUpdate = true;
        ShowDrawMachineData(iMachineID);
        UpdateNowSelectMachine();
    }
    #endregion
    #region 功能
    /// <summary>
    /// Shows the selected machine's featured object at mNowShowObjNum. Roles use the 3D
    /// render-texture camera, while equipment and items use an icon on the 2D plane plus the shared
    /// equip panel. A null machine, a Null feature type or an empty featured list hides the related
    /// parts and stops.
    /// </summary>
    void SetFeatureObjs() {
        if (mDrawMachineData == null) {
            if (Layout(eMain.Go_3DPlane) != null) {
                Layout(eMain.Go_3DPlane).SetActive(false);
            }
            if (m_group_RTCamera != null) {
                m_group_RTCamera.SetActive(false);
            }
            return;
        }

        DrawMachine.eDrawMahcineFeatureType tmpFeatureType = mDrawMachineData.Get_FeatureType();
        if (tmpFeatureType == DrawMachine.eDrawMahcineFeatureType.Null) {
            if (Layout(eMain.Go_3DPlane) != null) {
                Layout(eMain.Go_3DPlane).SetActive(false);
            }
            if (m_group_RTCamera != null) {
                m_group_RTCamera.SetActive(false);
            }
            if (Layout(eMain.Go_RoleInfo) != null) {
                Layout(eMain.Go_RoleInfo).SetActive(false);
            }
            if (Layout(eMain.Go_EquipInfo) != null) {
                Layout(eMain.Go_EquipInfo).SetActive(false);
            }
            if (Layout(eMain.Go_2DPlane) != null) {
                Layout(eMain.Go_2DPlane).SetActive(false);
            }
            return;
        }

        if (tmpFeatureType == DrawMachine.eDrawMahcineFeatureType.Role) {
            if (Layout(eMain.Go_EquipInfo) != null) {
                Layout(eMain.Go_EquipInfo).SetActive(false);
            }
            if (Layout(eMain.Go_2DPlane) != null) {
                Layout(eMain.Go_2DPlane).SetActive(false);
            }

            var tmpFeatureRoles = mDrawMachineData.GetList_FeatureRoles();
            if (tmpFeatureRoles == null || tmpFeatureRoles.Count == 0) {
                if (Layout(eMain.Go_3DPlane) != null) {
                    Layout(eMain.Go_3DPlane).SetActive(false);
                }
                if (m_group_RTCamera != null) {
                    m_group_RTCamera.SetActive(false);
                }
                return;
            }
            int tmpFeatureCount = tmpFeatureRoles.Count;
            // Wraps the rotation; with 3 featured roles, index 3 becomes 0.
            if (mNowShowObjNum >= tmpFeatureCount) {
                mNowShowObjNum = 0;
            }
            if (tmpFeatureCount > 0) {
                // With the camera already built, both parts are hidden and Change3DRoleModel shows
                // them again once the model is in place.
                if (m_group_RTCamera != null) {
                    m_group_RTCamera.SetActive(false);
                    if (Layout(eMain.Go_3DPlane) != null) {
                        Layout(eMain.Go_3DPlane).SetActive(false);
                    }
                    Change3DRoleModel(tmpFeatureRoles[mNowShowObjNum]);

                }
                else {
                    // First use builds the render-texture camera group. Its texture feeds the 3D
                    // plane's RawImage, and its smooth camera targets "root_hero", which must be
                    // set before Change3DRoleModel attaches a model there.
                    Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera(
                        "RTCamera_Drawcard",
                        (iRTCamera) => {
                            m_group_RTCamera = iRTCamera;
                            Camera tmpCam = this.GetGO(iRTCamera.transform, "RTCamera_Drawcard").GetComponent<Camera>();
                            Layout(eMain.Go_3DPlane).GetComponent<RawImage>().texture = tmpCam.targetTexture;
                            m_smoothCameraMove = tmpCam.GetComponent<SmoothCameraMove>();
                            m_smoothCameraMove.target = this.GetGO(iRTCamera.transform, "root_hero").transform;
                            Change3DRoleModel(tmpFeatureRoles[mNowShowObjNum]);
                            m_group_RTCamera.SetActive(false);
                            if (Layout(eMain.Go_3DPlane) != null) {
                                Layout(eMain.Go_3DPlane).SetActive(false);
                            }
                    });
                }

                if (Layout(eMain.Go_RoleInfo) != null) {
                    Layout(eMain.Go_RoleInfo).SetActive(true);
                }
                // Role text and skills are refreshed on every rotation step, even when the model
                // id is unchanged.
                mRoleInfoMember.SetInfo(tmpFeatureRoles[mNowShowObjNum]);

            }
        }
        else if (tmpFeatureType == DrawMachine.eDrawMahcineFeatureType.Equip) {
            if (Layout(eMain.Go_3DPlane) != null) {
                Layout(eMain.Go_3DPlane).SetActive(false);
            }
            if (m_group_RTCamera != null) {
                m_group_RTCamera.SetActive(false);
            }
            if (Layout(eMain.Go_RoleInfo) != null) {
                Layout(eMain.Go_RoleInfo).SetActive(false);
            }
            if (Layout(eMain.Go_EquipInfo) != null) {
                Layout(eMain.Go_EquipInfo).SetActive(true);
            }

            var tmpFeatureEquips = mDrawMachineData.GetList_FeatureEquips();
            if (tmpFeatureEquips == null || tmpFeatureEquips.Count == 0) {
                if (Layout(eMain.Go_2DPlane) != null) {
                    Layout(eMain.Go_2DPlane).SetActive(false);
                }
                return;
            }
            if (mNowShowObjNum >= tmpFeatureEquips.Count) {
                mNowShowObjNum = 0;
            }
            // The icon and panel reload only when the featured id differs from the last one shown,
            // so a list with one equip loads once and later rotation steps change nothing.
            if (tmpFeatureEquips[mNowShowObjNum].equipID != mLastShowObjID) {
                Singleton<GlobalIconModule>.Ins.GetEquipIcon(
                    tmpFeatureEquips[mNowShowObjNum],
                    (iEquip, iEquipIcon) => {
                        if (iEquipIcon != null) {
                            Utility.AddChild_OnlyMe(iEquipIcon.gameObject, Layout(eMain.Go_2DPlane));
                        }
                        if (Layout(eMain.Go_2DPlane) != null) {
                            Layout(eMain.Go_2DPlane).SetActive(true);
                        }
                    }
                );
                mEquipMember.SetInfo(tmpFeatureEquips[mNowShowObjNum]);
            }
            mLastShowObjID = tmpFeatureEquips[mNowShowObjNum].equipID;
        }
        else if (tmpFeatureType == DrawMachine.eDrawMahcineFeatureType.Item) {
            if (Layout(eMain.Go_3DPlane) != null) {
                Layout(eMain.Go_3DPlane).SetActive(false);
            }
            if (m_group_RTCamera != null) {
                m_group_RTCamera.SetActive(false);
            }
            if (Layout(eMain.Go_RoleInfo) != null) {
                Layout(eMain.Go_RoleInfo).SetActive(false);
            }
            if (Layout(eMain.Go_EquipInfo) != null) {
                Layout(eMain.Go_EquipInfo).SetActive(true);
            }

            var tmpFeatureItems = mDrawMachineData.GetList_FeatureItems();
            if (tmpFeatureItems == null || tmpFeatureItems.Count == 0) {
                if (Layout(eMain.Go_2DPlane) != null) {
                    Layout(eMain.Go_2DPlane).SetActive(false);
                }
                return;
            }
            if (mNowShowObjNum >= tmpFeatureItems.Count) {
                mNowShowObjNum = 0;
            }

            // Same rule as equipment, keyed by itemID.
            if (tmpFeatureItems[mNowShowObjNum].itemID != mLastShowObjID) {
                Singleton<GlobalIconModule>.Ins.GetItemIcon(
                    tmpFeatureItems[mNowShowObjNum],
                    (iItem, iItemIcon) => {
                        if (iItemIcon != null) {
                            Utility.AddChild_OnlyMe(iItemIcon.gameObject, Layout(eMain.Go_2DPlane));
                        }
                        if (Layout(eMain.Go_2DPlane) != null) {
                            Layout(eMain.Go_2DPlane).SetActive(true);
                        }
                    }
                );
                mEquipMember.SetInfo(tmpFeatureItems[mNowShowObjNum]);
            }
            mLastShowObjID = tmpFeatureItems[mNowShowObjNum].itemID;
        }
    }
    /// <summary>
    /// The same role info id only shows the existing camera and plane again. Otherwise it loads the
    /// model by RoleModelID and StarLv, replaces the child under the camera target, positions the
    /// camera from the model's size, and lets the plane rotate the model at 10. It requires the
    /// camera group built in SetFeatureObjs.
    /// </summary>
    void Change3DRoleModel(RoleMain iReviewRole) {
        if (mLastShowObjID == iReviewRole.RoleInfoID) {
            m_group_RTCamera.SetActive(true);
            if (Layout(eMain.Go_3DPlane) != null) {
                Layout(eMain.Go_3DPlane).SetActive(true);
            }
            return;
        }
        mLastShowObjID = iReviewRole.RoleInfoID;
        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(
            iReviewRole.RoleModelID,
            iReviewRole.StarLv,
            (i3DRoleModel) => {
                Utility.AddChild_OnlyMe(i3DRoleModel, m_smoothCameraMove.target.gameObject);
                RoleModelSize tmpModleSize = new RoleModelSize(i3DRoleModel);
                Vector3 tmpRotate;
                Vector3 tmpPos = tmpModleSize.GetModelPos_OutRotate(out tmpRotate);
                m_smoothCameraMove.SetPosAndRotation(tmpPos, tmpRotate);
                m_group_RTCamera.SetActive(true);
                if (Layout(eMain.Go_3DPlane) != null) {
                    Layout(eMain.Go_3DPlane).SetActive(true);
                    Layout(eMain.Go_3DPlane).GetorAddComponent<ModelRotateComponent>().SetRotateModel(i3DRoleModel, 10.0f);
                }
            },
            false
        );
    }

    /// <summary>
    /// Updates m_nowDrawExpense in place with the machine's current cost item and cost for its draw
    /// type, then clones it. The clone switches to the roll item and its required amount when
    /// m_nowUseDrawMachine allows paying with one, and is flagged as a draw-again.
    /// </summary>
    private DrawExpense DrawAgain_DrawClz() {
        DrawMachine tmpDrawMachine = Singleton<DrawCardModule>.Ins.GetDrawMachine(m_nowDrawExpense.DrawMachineId);
        if (m_nowDrawExpense.DrawMachineId != tmpDrawMachine.MachineID) {
            m_nowDrawExpense.DrawMachineId = tmpDrawMachine.MachineID;
        }
        if (m_nowDrawExpense.eDrawType == eDrawPlane.SingleDraw) {
            m_nowDrawExpense.CostItem = tmpDrawMachine.GetCostItem_OnceDraw();
            m_nowDrawExpense.DrawCost = tmpDrawMachine.GetCost_OnceDraw();
        }
        else {
            m_nowDrawExpense.CostItem = tmpDrawMachine.GetCostItem_N_Draw();
            m_nowDrawExpense.DrawCost = tmpDrawMachine.GetCost_N_Draw();
        }
        DrawExpense tmpRetNewDrawExpense = m_nowDrawExpense.ToClone();
        DrawMachine.UseDrawItem tmpUseDrawItem;
        bool isCanUseItemToDarw = m_nowUseDrawMachine.IsCanDrawUseRollBy(tmpRetNewDrawExpense.eDrawType, out tmpUseDrawItem);
        if (isCanUseItemToDarw) {
            tmpRetNewDrawExpense.CostItem = tmpUseDrawItem.ItemSetting;
            tmpRetNewDrawExpense.DrawCost = tmpUseDrawItem.RequireAmount;
        }
        tmpRetNewDrawExpense.IsDrawAgain = true;
        return tmpRetNewDrawExpense;
    }
    #endregion
    #region 轉蛋成功流程
    /// <summary>
    /// Reads the module's list rather than the callback argument. An empty list logs and ends UI
    /// init. A default group above 0 is tried first, and machine 0 otherwise. The scroll is sized
    /// and refilled, and mDrawMachineData is cleared so the first selection cannot hit the same-id
    /// early return.
    /// </summary>
    void OnSettingDrawMachineData(List<DrawMachine> iList_DrawMachine) {

        if (m_drawCardModule.DrawMachineList == null || m_drawCardModule.DrawMachineList.Count == 0) {
            Debug.LogError("當前沒有任何轉蛋機 請檢查~!!");
            UIInitEnd();
            return;
        }
        DrawMachine tmpFirstDrawMachine = null;
        if (mDefMachineGroup > 0) {
            tmpFirstDrawMachine = m_drawCardModule.GetDrawMachineByGroup(mDefMachineGroup);
        }
        mDefMachineGroup = -1;
        if(tmpFirstDrawMachine == null) {
            tmpFirstDrawMachine = m_drawCardModule.GetDrawMachineByNum(0);
        }
        int tmpCount = m_drawCardModule.DrawMachineList.Count;
        if (mDrawMachineList != null) {
            mDrawMachineList.totalCount = tmpCount;
            mDrawMachineList.RefillCells();
        }
        
        mDrawMachineData = null;
        OnDrawMachineClick(true, tmpFirstDrawMachine.MachineID);
        UIInitEnd();
    }
    /// <summary>
    /// Loop machines ask for confirmation first. The current expense's reset counter is raised
    /// before the new request, and IsResetDraw later reads that counter.
    /// </summary>
    void OnClick_DrawAgainFromGlobalUI(DrawExpense iDrawExpense) {
        if (m_nowUseDrawMachine.IsLoopDrawMachine) {
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.DialogSentence.message_draw_result_again),
                () => {
                    m_nowDrawExpense.ResetTimes++;
                    OnClick_RequestDraw(iDrawExpense);
                }
            );
        } else {
            m_nowDrawExpense.ResetTimes++;
            OnClick_RequestDraw(iDrawExpense);
        }
    }

    /// <summary>
    /// Full equipment or item bags stop the draw with a dialog. The player lacks currency when
    /// GetItem returns null, or when a paid draw (one draw without a free chance, or any multi
    /// draw) has no roll item and costs more than owned. For example, 10 draws costing 300 with 200
    /// owned is a shortage. A free single draw or a roll item requests at once, and any other case
    /// goes through the diamond confirmation window.
    /// </summary>
    void OnClick_RequestDraw(DrawExpense iDrawExpense) {
        PlaySE("01_ClickInto");
        if (Singleton<EquipModule>.Ins.IsEquipBagFull()) {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.message_equip_bag_full),
                GetGameText(eGameText.DialogSentence.message_equip_bag_full)
            );
            return;
        }
        if (Singleton<ItemModule>.Ins.isItemBagFull()) {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.message_item_bag_full),
                GetGameText(eGameText.DialogSentence.message_item_bag_full)
            );
            return;
        }

        var tmpDrawMachine = m_drawCardModule.GetDrawMachine(iDrawExpense.DrawMachineId);
        int tmpDrawCurTimes = tmpDrawMachine.GetDrawTimes(iDrawExpense.eDrawType);

        Item tmpCostItem = null;
        if (iDrawExpense.CostItem != null) {
            tmpCostItem = Singleton<ItemModule>.Ins.GetItem(iDrawExpense.CostItem.itemID);
        }

        bool IsGachaUseCoinItem = tmpDrawMachine.IsCanDrawUseRollBy(iDrawExpense.eDrawType); //是否為特殊扭蛋物

        if ( tmpCostItem == null 
            || ( ( tmpDrawCurTimes == 1 && !tmpDrawMachine.IsCanFreeDraw( ) || tmpDrawCurTimes > 1 ) && (IsGachaUseCoinItem == false && iDrawExpense.DrawCost > tmpCostItem.amount) ) ) {
            var iCostItemData = iDrawExpense.CostItem;
            if (iCostItemData == null) {
                HintViewMessge(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure, string.Empty));
            }
            else if (iCostItemData.IsDiamond()) {
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
            }
            else if (iCostItemData.IsCoin()) {
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
            }
            else {
                HintViewMessge(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure, iDrawExpense.CostItem.name));
            }
        }
        else if ((tmpDrawCurTimes == 1 && tmpDrawMachine.IsCanFreeDraw()) || IsGachaUseCoinItem) {
            Request_DrawReward(tmpDrawMachine, iDrawExpense);
        }
        else {
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(
                iDrawExpense.CostItem.itemID,
                iDrawExpense.DrawCost,
                () => {
                    Request_DrawReward(tmpDrawMachine, iDrawExpense);
                }
            );
        }
    }

    /// <summary>
    /// A draw-again closes the previous result dialog and uses the general loading screen, while a
    /// first draw uses the tip loading screen. The main UI, Esc key, broadcast and info/chat bar
    /// are turned off. Once the scene is ready, the animator is reset to the interactive state
    /// before the server request, whose result arrives in OnDrawRes.
    /// </summary>
    void Request_DrawReward(DrawMachine iCurrentMachine, DrawExpense iDrawExpense) {
        if (iDrawExpense.IsDrawAgain) {
            Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(Global_CongratulationGet_UIView) });
            GeneralLoading();
        }
        else {
            Tiploading();
        }
        m_nowUseDrawMachine = iCurrentMachine;
        m_nowDrawExpense = iDrawExpense;

        SetDrawOpenOrClose(false);
        Singleton<UIViewStackModule>.Ins.EscKeyEnable = false;
        Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
        OnCreateOrActiveTreasure(() => {
            m_goddessAnimator.Rebind();
            PlayStageInitialState();
            m_drawCardModule.RequestDrawReward(iDrawExpense, OnDrawRes, OnClick_ConfirmResult);
        });
    }
    #region 主類第二
    /// <summary>
    /// The view recorded on the draw expense, called back when the draw resolves and when the
    /// result is confirmed.
    /// </summary>
    private DrawCard_New2UIView GetNowUseMachineUI() {
        return m_nowDrawExpense.NewMachineUI;
    }
    #endregion
    #region 驅動表演流程
    /// <summary>
    /// Maps the enum to its state name by index in m_tarAniNames.
    /// </summary>
    string GetPlayAnimaState(eDrawAnima ieDrawAnima) {
        return m_tarAniNames[(int)ieDrawAnima];
    }
    void PlayAnimaState(eDrawAnima ieDrawAnima) {
        m_goddessAnimaCtrller.PlayListOf(GetPlayAnimaState(ieDrawAnima));
    }
    void PlayGainRoleAnima(eRear ieRear) {
        string tmpOut_PlaySE;
        eDrawAnima tmpEDrawAnima = GetWalkOutAnima(ieRear, out tmpOut_PlaySE);
        PlayAnimaState(tmpEDrawAnima);
        PlaySE(tmpOut_PlaySE);
    }
    void PlayDrawOverAnima() {
        string tmpOut_PlaySE;
        eDrawAnima tmpEDrawAnima = GetBestWalkOutAnima(out tmpOut_PlaySE);
        PlayAnimaState(tmpEDrawAnima);
        PlaySE(tmpOut_PlaySE);
    }
    #region 動畫播放_初始化
    /// <summary>
    /// First use loads the goddess scene and wires the animation events: result shown, CG started
    /// and card-flip sound. It also builds the animator controller and makes the 3D plane clickable
    /// for advancing roles, then creates the CG UI before running the callback. Later uses only
    /// reactivate the scene. Either way the callback runs after the animator and CG UI exist.
    /// </summary>
    void OnCreateOrActiveTreasure(Action iCreateDrawSceneOverCallBack) {
        if (!m_sceneObj_Goddess) {
            Singleton<SceneModule>.Ins.LoadLevel_DrawCard("Goddess_3D", iDrawGoddess => {
                m_sceneObj_Goddess = iDrawGoddess;
                m_cardsController = m_sceneObj_Goddess.GetorAddComponent<GoddessCardsController>();
                GameObject tmpGotAniMoveObj = GetGO(iDrawGoddess.transform, "Gacha");
                AnimaEvent_ShowResult tmpAnima = tmpGotAniMoveObj.GetorAddComponent<AnimaEvent_ShowResult>();
                tmpAnima.SetEvent_AnimaOver(OnShowDrawResult);
                tmpAnima.SetEvent_AnimaCallCG(OnPlayDrawEff_SpecialCG);
                tmpAnima.SetEvent_AnimaSE_TurnOverCard(m_cardsController.PlaySE_TurnOverCard);
                m_audioSource_DrawEnergy = tmpGotAniMoveObj.GetComponent<AudioSource>();
                m_goddessAnimator = GetGO(iDrawGoddess.transform, "Gacha").GetComponent<Animator>();
                m_goddessAnimaCtrller = new AnimatorController(m_goddessAnimator, m_tarAniNames);
                Layout(eDrawCard.Draw3DPlane).GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_DisplayNextDrawRole;
                Layout(eDrawCard.Draw3DPlane).GetComponent<BtnClickEvent>().InputID = "1";

                // After either open animation ends with the Awake bool set, the cards play their
                // fake-to-real change and then set AwakeEnd. Ending close_lv1 returns the stage to
                // its interactive idle.
                m_goddessAnimaCtrller.DoOverAction += (iName, iPlayListIdx) => {
                    if (iPlayListIdx == (int)eDrawAnima.Open_One || iPlayListIdx == (int)eDrawAnima.Open_Ten) {
                        if (m_goddessAnimator.GetBool("Awake")) {
                            m_cardsController.PlayFakeToRealityState(() => { m_goddessAnimator.SetBool("AwakeEnd", true); });
                        }
                    }
                    else if (iPlayListIdx == (int)eDrawAnima.close_lv1) {
                        PlayStageInitialState();
                    }
                };
                CreateShowDrawEffectCG(iCreateDrawSceneOverCallBack);
            });
        }
        else {
            m_sceneObj_Goddess.SetActive(true);
            iCreateDrawSceneOverCallBack();
        }
    }
    /// <summary>
    /// Taps are ignored until the role's victory wait has finished. The flag is cleared first, so a
    /// quick second tap cannot skip a role.
    /// </summary>
    void OnClick_DisplayNextDrawRole() {
        PlaySE("01_ClickInto");
        if (m_isRolePlayVictoryAnimationOver) { //兩個flag 滿足才會顯示 角色  角色表演勝利流程動畫
            m_isRolePlayVictoryAnimationOver = false;
            m_goddessAnimator.Rebind();
            m_showRoleUIView.DestroyCacheModel();
            CheckDisplayGetRole();
        }
    }
    void PlayStageInitialState() {
        PlaySE("gache_approach");
        PlayAnimaState(eDrawAnima.interactive);
    }
    /// <summary>
    /// Returns the highest walk-out among all cards, using role rarity for role cards and quality
    /// for others, together with its sound. Ties keep the earlier card. For example, a Blue item
    /// (lv3), an SR role (lv3) and a Purple item (lv4) give walkout_lv4 with "04_purple". An empty
    /// list gives lv1 and "01_white".
    /// </summary>
    eDrawAnima GetBestWalkOutAnima(out string iOut_PlaySE) { //一次10抽最高的動畫
        eDrawAnima tmpHighEDrawAnima = eDrawAnima.walkout_lv1;
        iOut_PlaySE = "01_white";
        foreach (BackGround tmpBackGround in m_list_CardBackground) {
            string tmpPlaySE;
            eDrawAnima tmpWalkOut = tmpBackGround.IsRole ? GetWalkOutAnima(tmpBackGround.eRear, out tmpPlaySE) : GetWalkOutAnima(tmpBackGround.eQualityType, out tmpPlaySE);
            if (tmpWalkOut.CompareTo(tmpHighEDrawAnima) > 0) {
                tmpHighEDrawAnima = tmpWalkOut;
                iOut_PlaySE = tmpPlaySE;
            }
        }
        return tmpHighEDrawAnima;
    }

    /// <summary>
    /// Green to Gold map to lv2 to lv5. Any other quality falls back to lv1 with the white sound.
    /// </summary>
    eDrawAnima GetWalkOutAnima(eQualityTypeData eQualityTypeData, out string iOut_PlaySE) {
        eDrawAnima tmpEDrawAnima;
        switch (eQualityTypeData) {
            case global::eQualityTypeData.Green:
                tmpEDrawAnima = eDrawAnima.walkout_lv2;
                iOut_PlaySE = "02_green";
                break;
            case global::eQualityTypeData.Blue:
                tmpEDrawAnima = eDrawAnima.walkout_lv3;
                iOut_PlaySE = "03_blue";
                break;
            case global::eQualityTypeData.Purple:
                tmpEDrawAnima = eDrawAnima.walkout_lv4;
                iOut_PlaySE = "04_purple";
                break;
            case global::eQualityTypeData.Gold:
                tmpEDrawAnima = eDrawAnima.walkout_lv5;
                iOut_PlaySE = "05_gold";
                break;
            default:
                tmpEDrawAnima = eDrawAnima.walkout_lv1;
                iOut_PlaySE = "01_white";
                break;
        }
        return tmpEDrawAnima;
    }

    /// <summary>
    /// N to LR map to lv1 to lv5. UR and any unlisted rarity give lv6, which shares LR's gold
    /// sound.
    /// </summary>
    eDrawAnima GetWalkOutAnima(eRear ieRear, out string iOut_PlaySE) {
        eDrawAnima tmpEDrawAnima;
        switch (ieRear) {
            case eRear.N:
                tmpEDrawAnima = eDrawAnima.walkout_lv1;
                iOut_PlaySE = "01_white";
                break;
            case eRear.R:
                tmpEDrawAnima = eDrawAnima.walkout_lv2;
                iOut_PlaySE = "02_green";
                break;
            case eRear.SR:
                tmpEDrawAnima = eDrawAnima.walkout_lv3;
                iOut_PlaySE = "03_blue";
                break;
            case eRear.SSR:
                tmpEDrawAnima = eDrawAnima.walkout_lv4;
                iOut_PlaySE = "04_purple";
                break;
            case eRear.LR:
                tmpEDrawAnima = eDrawAnima.walkout_lv5;
                iOut_PlaySE = "05_gold";
                break;
            case eRear.UR:
            default:
                tmpEDrawAnima = eDrawAnima.walkout_lv6;
                iOut_PlaySE = "05_gold";
                break;
        }
        return tmpEDrawAnima;
    }

    #region 播放演影片
    void OnSettingUIViewHidenEffect() {
        if (m_showRoleUIView) {
            m_showRoleUIView.HidenNameEffect();
        }
    }

    /// <summary>
    /// The CG UI is created once, with its skip button routed to OnClickEvent_SkipDrawEff, before
    /// the draw scene callback runs.
    /// </summary>
    void CreateShowDrawEffectCG(Action iCreateOverAction) {
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawEff_CG_MainUI>(
            "Gachabonus",
            (iMainUI) => {
                m_drawEff_CG_MainUI = iMainUI;
                m_drawEff_CG_MainUI.SetClickEvent_Skip(OnClickEvent_SkipDrawEff);
                if (iCreateOverAction != null) {
                    iCreateOverAction();
                }
            }
        );
    }

    /// <summary>
    /// Plays the result box's effect clip and turns the goddess animator back on when the clip
    /// finishes.
    /// </summary>
    void OnPlayDrawEff_SpecialCG() {
        
        m_drawEff_CG_MainUI.PlayDrawEff(m_unknowBox.GetDrawEff(), () => {
            m_goddessAnimator.enabled = true;
        });
        
    }
    /// <summary>
    /// Jumps the goddess to the skip states and goes straight to the result flow.
    /// </summary>
    void OnClickEvent_SkipDrawEff() {
        m_goddessAnimator.Play("Skip_VFX");
        m_goddessAnimator.Play("Skip_Card");
        OnShowDrawResult();
    }
    /// <summary>
    /// Called when the card flow ends or is skipped. It shows the 3D plane for taps, turns off the
    /// CG skip button and starts the role showcase loop.
    /// </summary>
    void OnShowDrawResult() { //Cardflow 走完所有卡片 待機的動畫， 接下來角色動畫展示
        if (!Layout(eDrawCard.Draw3DPlane).activeSelf) {
            Layout(eDrawCard.Draw3DPlane).SetActive(true);
        }
        m_drawEff_CG_MainUI.OffActiveSkip();
        CheckDisplayGetRole();
    }
    /// <summary>
    /// Called once per pending role: it plays that role's walk-out and showcase, and the next tap
    /// or skip calls it again. When no role remains, it plays the best walk-out, hides the 3D plane
    /// and shows the new-role dialog before the final result, or the final result directly.
    /// </summary>
    void CheckDisplayGetRole() {
        if (IsExistNeedDisplayRole()) {
            OnSettingUIViewHidenEffect();
            RoleMain tmpShowRole = GetRole_NeedDisplay();
            PlayGainRoleAnima(tmpShowRole.eRear);
            ShowDrawRoles(tmpShowRole);
        }
        else {

            PlayDrawOverAnima();
            Layout(eDrawCard.Draw3DPlane).SetActive(false); //大特景
            if (IsGetNewRole()) {
                Singleton<GlobalUIModule>.Ins.ShowNewDestiny(null, ShowFinalResult, false);
            }
            else {
                ShowFinalResult();
            }
        }
    }
    /// <summary>
    /// Hides or shows the main screen parts around a draw, and also refreshes the store button's
    /// label each time.
    /// </summary>
    void SetDrawOpenOrClose(bool iIsActive) {
        Layout(eDrawCard.BgL).SetActive(iIsActive);
        Layout(eDrawCard.DrawMachines).SetActive(iIsActive);
        m_click_ReturnBack.SetActive(iIsActive);
        m_click_ReturnHomepage.SetActive(iIsActive);

        Layout(eMain.Btn_SummonerStore).SetActive(iIsActive);
        GameObject tmpGO_Btn_Text = this.GetGO(Layout(eMain.Btn_SummonerStore).transform, "Text");
        if (tmpGO_Btn_Text != null) {
            Text tmpText = tmpGO_Btn_Text.GetComponent<Text>();
            if (tmpText != null) {
                tmpText.text = this.GetGameText(eGameText.UIPhrase.DrawCardUI.draw_Store);
            }
        }
    }

    /// <summary>
    /// Once the role's victory animation starts, a coroutine waits the showcase's play time before
    /// allowing the next tap.
    /// </summary>
    void OnPlayNewRoleAnimaEffect(RoleMain iShowRole) {
        m_showRoleUIView.CreateRole_AndPlayVictory(iShowRole, () => {
            StartCoroutine(WaitRoleVictoryAnimationFinish());
        });
    }

    IEnumerator WaitRoleVictoryAnimationFinish() {
        yield return new WaitForSeconds(m_showRoleUIView.GetWaitRolePlayTime());
        m_isRolePlayVictoryAnimationOver = true;
    }
    #region 主體
    RoleShow_UIView m_showRoleUIView;
    /// <summary>
    /// The showcase UI is created once, with its model root set to the scene's "Role_Root" and its
    /// skip routed to OnClickEvent_SkipRepeatRole. Later roles reuse it.
    /// </summary>
    void ShowDrawRoles(RoleMain iShowRole) {
        if (m_showRoleUIView == null) {
            GeneralLoading();
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<RoleShow_UIView>(
                "Gacha",
                (iUIView) => {
                    m_showRoleUIView = iUIView;
                    m_showRoleUIView.SetClickEvent_Skip(OnClickEvent_SkipRepeatRole);
                    m_showRoleUIView.SetOtherMainUI(this);
                    m_showRoleUIView.SetRootGo_for3DModle(GetGO(m_sceneObj_Goddess.transform, "Role_Root"));
                    OnPlayNewRoleAnimaEffect(iShowRole);
                    Closeloading();
                }
            );
        }
        else {
            OnPlayNewRoleAnimaEffect(iShowRole);
        }
    }

    /// <summary>
    /// Clears every remaining role so the following check goes straight to the final result.
    /// </summary>
    void OnClickEvent_SkipRepeatRole() {
        m_unknowBox.ClearNeedDisplayRole();
        m_showRoleUIView.DestroyCacheModel();
        CheckDisplayGetRole();
    }

    /// <summary>
    /// Builds the draw-again expense and records the bonus item id globally when the draw type has
    /// a bonus. A closed machine offers no draw-again and no pool check. An unchanged machine
    /// always offers it. A changed machine follows drawPlanBSwitch: AllOpen yes, AllClose no,
    /// OpenPlanA only for single draws, OpenPlanB only for N draws. For example, a changed machine
    /// set to OpenPlanB after a single draw gets no draw-again.
    /// </summary>
    void ShowFinalResult() {
        DrawExpense tmpDrawExpense = DrawAgain_DrawClz();

        if (m_nowUseDrawMachine.IsExistDrawBonusReward(tmpDrawExpense.eDrawType)) {
            GlobalUIModule.SpecialItem_id = m_nowUseDrawMachine.GetBonusItem(tmpDrawExpense.eDrawType).itemID; //特殊道具的
        }

        bool isCanCheckPool = false;
        string tmpPullPoolUseType = string.Empty;
        DrawMachine tmpdrawMachine;
        bool isShowPoolTip = false;

        if (!m_nowUseDrawMachine.IsOpen) {
            isShowPoolTip = false;
            tmpPullPoolUseType = string.Empty;
        } else {
            isCanCheckPool = Singleton<DrawCardModule>.Ins.IsShowGachaTip(out tmpdrawMachine, out tmpPullPoolUseType);

            if (!m_nowUseDrawMachine.IsChange) {
                isShowPoolTip = true;
            } else if (m_nowUseDrawMachine.SettingData.drawPlanBSwitch == (int)(DrawCardModule.eDrawCardSwitch.AllOpen)) {
                isShowPoolTip = true;
            } else if (m_nowUseDrawMachine.SettingData.drawPlanBSwitch == (int)(DrawCardModule.eDrawCardSwitch.AllClose)) {
                isShowPoolTip = false;
            } else if (m_nowUseDrawMachine.SettingData.drawPlanBSwitch == (int)(DrawCardModule.eDrawCardSwitch.OpenPlanA) && tmpDrawExpense.eDrawType == eDrawPlane.SingleDraw) {
                isShowPoolTip = true;
            } else if (m_nowUseDrawMachine.SettingData.drawPlanBSwitch == (int)(DrawCardModule.eDrawCardSwitch.OpenPlanB) && tmpDrawExpense.eDrawType == eDrawPlane.N_Draw) {
                isShowPoolTip = true;
            } else {
                isShowPoolTip = false;
            }
        }
        if (isShowPoolTip) {

            // Loop machines pass -1 as the cost, while others pass the draw-again cost. Both wire
            // draw-again and confirm callbacks.
            if (m_nowUseDrawMachine.IsLoopDrawMachine) {
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame_ForLoop<DrawExpense>(m_unknowBox.ToGetObj(),
                                                            m_nowUseDrawMachine.GetDrawTimes(tmpDrawExpense.eDrawType),
                                                            tmpDrawExpense.CostItem.itemID,-1,
                                                           tmpDrawExpense,
                                                           OnClick_DrawAgainFromGlobalUI,
                                                           OnClick_ConfirmResult,
                                                           m_unknowBox.ToItemHighLigthList(),
                                                           isCanCheckPool,
                                                           tmpPullPoolUseType,
                                                           m_unknowBox.IsGetGrandReward());
            } else {
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame_withCost<DrawExpense>(m_unknowBox.ToGetObj(),
                                                            m_nowUseDrawMachine.GetDrawTimes(tmpDrawExpense.eDrawType),
                                                            tmpDrawExpense.CostItem.itemID, tmpDrawExpense.DrawCost,
                                                           tmpDrawExpense,
                                                           OnClick_DrawAgainFromGlobalUI,
                                                           OnClick_ConfirmResult,
                                                           m_unknowBox.ToItemHighLigthList(),
                                                           isCanCheckPool,
                                                           tmpPullPoolUseType,
                                                           m_unknowBox.IsGetGrandReward());
            }


        }
        else {
            // Without draw-again, the plain result dialog only confirms.
            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(m_unknowBox.ToGetObj(), false, OnClick_ConfirmResult, m_unknowBox.ToItemHighLigthList()
                                                    , GlobalUIModule.eCongratutualType.CongratutualGet,
                                                    isCanCheckPool,
                                                    tmpPullPoolUseType,
                                                    m_unknowBox.IsGetGrandReward());
        }
    }
    #endregion
    #endregion
    #endregion
    #region 驅動轉蛋前置Event
    /// <summary>
    /// Opens drag input for the chain pull and blocks role advancing until a victory wait
    /// completes.
    /// </summary>
    void SetreasureSwitch() {
        m_isTreasureOpen = true;
        m_isRolePlayVictoryAnimationOver = false;
    }
    /// <summary>
    /// Results are stored before anything else because the card qualities and animator flags read
    /// the result box. A grand reward uses the Sign_Lv2 trigger and the strong energy sound, and a
    /// fake result sets Awake so the cards later switch to the real result.
    /// </summary>
    void OnDrawRes(GetObjClass iGetDrawResultObj) {
        SetreasureSwitch();
        SetDrawResultToList(iGetDrawResultObj);

        if (m_nowDrawExpense.eDrawType == eDrawPlane.SingleDraw) {
            GetNowUseMachineUI().OnDrawResEvent();
            m_cardsController.SetSingleDrawQuailty(m_list_CardBackground[0], () => {});
        }
        else if (m_nowDrawExpense.eDrawType == eDrawPlane.N_Draw) {
            m_cardsController.SetTenDrawQuailty(m_list_CardBackground, () => {});
        }
        m_drawEff_CG_MainUI.OpenMainUI();
        bool isGetGrandReward = IsGetGrandReward();
        m_goddessAnimator.SetTrigger(isGetGrandReward ? "Sign_Lv2" : "Sign_Lv1");
        m_goddessAnimator.SetBool("Awake", IsFakeResult());
        m_goddessAnimator.SetBool("AwakeEnd", false);
        PlayDrawEnergyBGM(isGetGrandReward ? "gacha_energy_strong" : "gacha_energy_weak");
    }
    /// <summary>
    /// The energy clip loads and plays only while BGM is enabled.
    /// </summary>
    void PlayDrawEnergyBGM(string iAssetID) {
        if (Singleton<SoundModule>.Ins.BGM_State) {
            Singleton<AssetCreatorModule>.Ins.LoadSound(iAssetID, iObj => {
                m_audioSource_DrawEnergy.clip = iObj as AudioClip;
                m_audioSource_DrawEnergy.Play();
            });
        }
    }
    /// <summary>
    /// The result box comes from the expense, not from the server object, which is kept for the
    /// five-star check.
    /// </summary>
    void SetDrawResultToList(GetObjClass iGetDrawResultObj) {
        m_getDrawResultObj = iGetDrawResultObj;
        m_unknowBox = m_nowDrawExpense.UnknowBox;
        m_list_CardBackground = m_unknowBox.GetList_BackGround();
    }
    bool IsExistNeedDisplayRole() {
        return m_unknowBox.IsExistDisplayRole();
    }
    bool IsGetNewRole() {
        return m_unknowBox.IsGetNewRole();
    }
    bool IsGetGrandReward() {
        return m_unknowBox.IsChangeSign();
    }
    bool IsFakeResult() {
        return m_unknowBox.IsFakeResult();
    }
    RoleMain GetRole_NeedDisplay() {
        return m_unknowBox.GetNewRole();
    }
    #endregion
    #region 轉蛋流程
    /// <summary>
    /// Loop machines confirm with a dialog and sync a Loop_Draw_Confirm packet before returning.
    /// Other machines return at once.
    /// </summary>
    void OnClick_ConfirmResult() {
        PlaySE("02_ClickBack");
        if (m_nowUseDrawMachine.IsLoopDrawMachine) {
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.DialogSentence.message_draw_result_accept),
                () => {
                    Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<Type>() { typeof(Global_CongratulationGet_UIView) });
                    Singleton<LoadingViewModule>.Ins.Loading();
                    Singleton<DrawCardModule>.Ins.SyncDrawPacket(
                        m_nowUseDrawMachine.MachineID,
                        eDrawPlane.Loop_Draw_Confirm,
                        (iGetGoList) => {
                            RealConfirmResult();
                        },
                        null
                    );
                }
            );
        }
        else {
            RealConfirmResult();
        }
    }

    /// <summary>
    /// Restores the main UI, Esc key, broadcast and currency bar and fetches the machine again. The
    /// five-star dialog check runs only on an unreset draw, when any drawn role's eRear value
    /// reaches the DrawMachineFiveStarDialogMinRank setting.
    /// </summary>
    private void RealConfirmResult() {
        GetNowUseMachineUI().OnReturnToMainUI();
        m_sceneObj_Goddess.SetActive(false);
        m_nowUseDrawMachine = m_drawCardModule.GetDrawMachine(m_nowUseDrawMachine.MachineID);
        SetDrawOpenOrClose(true);
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OpenCurrencyInfo);
        Singleton<UIViewStackModule>.Ins.EscKeyEnable = true;
        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
        if (!IsResetDraw() && m_getDrawResultObj != null) {
            bool isCurrentDrawAnyFiveStar = false;
            for (int i = 0; i < m_getDrawResultObj.roleList.Count; ++i) {
                RoleMain tmpRoleMain = new RoleMain(m_getDrawResultObj.roleList[i].roleID);
                int tmpFiveStarRarityLimit = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.DrawMachineFiveStarDialogMinRank).value;
                if ((int)tmpRoleMain.eRear >= tmpFiveStarRarityLimit) {
                    isCurrentDrawAnyFiveStar = true;
                    break;
                }
            }
            if (isCurrentDrawAnyFiveStar) {
                RPSUtility.Logic.Check_FiveStarDialog();
            }
        }
    }

    bool IsResetDraw() {
        return m_nowDrawExpense.ResetTimes > 0;
    }
    #endregion
    #endregion
    #endregion
    #region 抽抽樂Animation事件
    void PlaySE_PullChain() {
        PlaySE("gacha_pullA");
    }
    /// <summary>
    /// Current sound step of the chain pull, from 0 to the threshold count (6).
    /// </summary>
    byte m_counter_pullStep = 0;
    /// <summary>
    /// Moves at most one step per call, up when the pull reaches the current threshold and down
    /// when it falls to the previous one, and reports whether it moved. Starting at step 0 with a
    /// pull of 0.25, it goes to 1 and then 2 over two frames, then stays. Dropping to 0.15 moves it
    /// back to 1.
    /// </summary>
    bool IsPlaySE_PullChain(float iInterPow) {
        int tmpCounter_pullStep = m_counter_pullStep;
        if (m_counter_pullStep < m_chain_Sound_Float.Count && iInterPow >= m_chain_Sound_Float[m_counter_pullStep]) {
            ++m_counter_pullStep;
        }
        else if (m_counter_pullStep > 0 && iInterPow <= m_chain_Sound_Float[m_counter_pullStep - 1]) {
            --m_counter_pullStep;
        }
        return tmpCounter_pullStep != m_counter_pullStep;
    }
    float m_interPow;
    bool isMouseDown = false;
    bool isMouseUp = false;
    /// <summary>
    /// The first part feeds the chain pull into the animator while a draw is waiting. The second
    /// part refreshes visible rows and the featured rotation once per mRefreshGapTime, or sooner
    /// when forced.
    /// </summary>
    void Update() {
        if (m_isTreasureOpen) {
            MouseInput();
            if (!IsLoading()) {
                if (!isMouseUp && isMouseDown && m_goddessAnimator != null && m_sceneObj_Goddess.activeSelf) {
                    // The pull equals downward drag distance over a quarter of screen height. On a
                    // 1080-pixel screen, dragging from y 800 to y 530 gives 270 / 270 = 1.0.
                    m_interPow = (m_starPos.y - m_screenPos.y) / FingureOnDistance;

                    m_goddessAnimator.SetFloat("InterPower", m_interPow);

                }
                if (IsPlaySE_PullChain(m_interPow)) { //演聲音
                    // Reaching a full pull plays the final chain sound instead of the step sound.
                    if (m_interPow >= 1f) {
                        PlaySE("gacha_pullB");
                    }
                    else {
                        PlaySE_PullChain();
                    }
                }
            }
        }
        if (gameObject.activeSelf) {
            // On the first pass mRefreshTime is 0, so it is set to now and then pushed one gap
            // ahead.
            if (Time.time <= mRefreshTime && !mNeedForceUpdate) {
                return;
            }
            if (mRefreshTime <= 0) {
                mRefreshTime = Time.time;
            }
            mNeedForceUpdate = false;
            mRefreshTime += mRefreshGapTime;

            UpdateDrawList();
            UpdateFreeTip();
        }
    }
    Vector2 m_starPos = new Vector2();
    Vector2 m_screenPos = new Vector2();
    /// <summary>
    /// Taken from Screen.height when the component is constructed and not recomputed afterwards.
    /// </summary>
    float FingureOnDistance = Screen.height / 4f;
    /// <summary>
    /// Releasing at a full pull opens the draw directly. Releasing after any shorter press starts a
    /// tween to finish the pull. Either way the open animation plays only when the teaching check
    /// for "05_03" returns true.
    /// </summary>
    void MouseInput() { //滑動手機拖拉鍊
        if (Input.GetMouseButtonDown(0)) {
            isMouseDown = true;
            isMouseUp = false;
            m_screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            m_starPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButton(0)) {
            m_screenPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        if (Input.GetMouseButtonUp(0)) {

            if (m_interPow >= 1f) {
                m_isTreasureOpen = false;
                // Chained assignment: the byte counter becomes 0, and that 0 is stored in
                // m_interPow.
                m_interPow = m_counter_pullStep = 0;
                if (TeachingModule.InputID_Occur_GetTeachingInputResult_static("05_03")) { //直接讓中一次拉開工做
                    PlayOpenAnimatorState();
                }
            }
            else if (isMouseDown) { //沒有下到底的話會補間動畫做拉到底 到底的時候直接平拉開抽抽樂動畫
                StartCoroutine(PlayDrawPullChainAnima());
            }
            isMouseDown = false;
            isMouseUp = true;
        }
    }

    /// <summary>
    /// Drag input stops while the tween adds 0.12 per frame. From 0.5 it reaches 1.10 on the fifth
    /// frame, then resets and opens as a full pull would.
    /// </summary>
    IEnumerator PlayDrawPullChainAnima() {
        m_isTreasureOpen = false;
        while (true) {
            m_interPow += .12f; //補間動畫速度
            m_goddessAnimator.SetFloat("InterPower", m_interPow);
            if (m_interPow >= 1f) {

                m_interPow = m_counter_pullStep = 0;
                if (TeachingModule.InputID_Occur_GetTeachingInputResult_static("05_03")) {
                    PlayOpenAnimatorState();
                }
                yield break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Stops the energy sound, enables the CG skip, and plays the one-card or ten-card open state
    /// with its summon and sign-out triggers.
    /// </summary>
    void PlayOpenAnimatorState() {
        m_audioSource_DrawEnergy.Stop();
        m_drawEff_CG_MainUI.OnActiveSkip();
        bool isOneDraw = m_nowDrawExpense.eDrawType == eDrawPlane.SingleDraw;
        if (isOneDraw) {
            PlaySE("gacha_1card");
            PlayAnimaState(eDrawAnima.Open_One);
            m_goddessAnimator.SetTrigger("Summon_InOut-One");
            m_goddessAnimator.SetTrigger("SignOut");
        }
        else {
            PlaySE("gacha_10cards");
            PlayAnimaState(eDrawAnima.Open_Ten);
            m_goddessAnimator.SetTrigger("Summon_InOut-Ten");
            m_goddessAnimator.SetTrigger("SignOut");
        }
    }
    #endregion

    #region Timer事件
    /// <summary>
    /// Time.time after which Update next refreshes the list and the featured rotation.
    /// </summary>
    float mRefreshTime;
    /// <summary>
    /// Set by machine clicks so the next Update refreshes without waiting for the timer.
    /// </summary>
    bool mNeedForceUpdate;
    float mRefreshGapTime = 1f;
    /// <summary>
    /// Refreshes only the rows visible on screen. With iNeedReMachine, each row fetches the machine
    /// again by id, and a row whose id no longer exists is left without a machine and skipped.
    /// </summary>
    void UpdateDrawList(bool iNeedReMachine = false) {
        if (mDrawMachineList != null) {
            List<ScrollObjectOnScreen> tmpScrollObjectOutputs = mDrawMachineList.GetScrollObjectsOnScreen();
            foreach (ScrollObjectOnScreen tmpScrollObjectOnScreen in tmpScrollObjectOutputs) {
                if (tmpScrollObjectOnScreen != null && tmpScrollObjectOnScreen.objectTransform != null) {
                    DC_NewListContent tmpContent = tmpScrollObjectOnScreen.objectTransform.gameObject.GetorAddComponent<DC_NewListContent>();
                    if (tmpContent != null && tmpContent.DrawMachine != null) {
                        if (iNeedReMachine) {
                            tmpContent.DrawMachine = m_drawCardModule.GetDrawMachine(tmpContent.DrawMachine.MachineID);
                            if (tmpContent.DrawMachine == null) {
                                continue;
                            }
                            if (string.IsNullOrEmpty(tmpContent.DrawMachine.Str_DrawMachingTip)) {
                                tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Tip].transform.parent.gameObject.SetActive(false);
                            }
                            else {
                                ExtendFunction.SetText(tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Tip], tmpContent.DrawMachine.Str_DrawMachingTip);
                                tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Tip].transform.parent.gameObject.SetActive(true);
                            }
                        }
                        // ContentUIs[1] lights when the machine can draw for free or with a roll
                        // item.
                        tmpContent.ContentUIs[1].SetActive(tmpContent.DrawMachine.IsCanFreeOrUseRollDraw()); //免費 或者 特殊道具抽抽
                        // A countdown shows only for open machines with an end time and a special
                        // item, and only while inside the activity window. It uses the format's
                        // days, hours, minutes and seconds.
                        if (tmpContent.DrawMachine.IsExistEndTime() && tmpContent.DrawMachine.IsOpen && tmpContent.DrawMachine.IsHasSpecialItem) { //如果存在結束時間點的話
	                        if (tmpContent.DrawMachine.IsOnActivityTime()) { //在有效區間中，是否可以扭蛋
                                if (string.IsNullOrEmpty(m_formate_Countdown)) {
                                    m_formate_Countdown = GetGameText(eGameText.UIPhrase.DrawCardUI.countdownTime_format);
                                }
                                TimeSpan tmpTimeSpan = tmpContent.DrawMachine.GetTimeSpane_Deadline();
                                ExtendFunction.SetText(tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Time], string.Format(m_formate_Countdown, tmpTimeSpan.Days, tmpTimeSpan.Hours, tmpTimeSpan.Minutes, tmpTimeSpan.Seconds));
                                tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Time].gameObject.SetActive(true);
	                        }
	                        else { //不在活動時間內的話
		                        ExtendFunction.SetText(tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Time], string.Empty);
                                tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Time].gameObject.SetActive(false);
	                        }
                        } //不存在結束時間的話，不設定顯示
                        else {
                            ExtendFunction.SetText(tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Time], string.Empty);
                            tmpContent.ContentUIs[(int)DC_NewListContent.eUIs.Txt_Time].gameObject.SetActive(false);
                        }
                        
                        // Click handler and tutorial input id are bound again because the row may
                        // now hold a refetched machine.
                        tmpScrollObjectOnScreen.objectTransform.gameObject.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(tmpContent.DrawMachine.MachineID, OnDrawMachineClick);

                        if(tmpContent.DrawMachine.IsTeachingUse()) { //是否教學
                            tmpScrollObjectOnScreen.objectTransform.gameObject.GetorAddComponent<BtnClickEvent>().InputID = "05_04";
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Advances the featured rotation once mNextShowRoleTime passes. It then shows the free-draw
    /// tip: a countdown while the next free time lies ahead, a waiting text when a time exists but
    /// no free draw is possible, remaining/total free count when some remain, or nothing. Draw
    /// buttons are rebuilt on every pass without a running countdown, so a free draw becoming
    /// available shows up within one refresh.
    /// </summary>
    void UpdateFreeTip() {
        if (mDrawMachineData != null) {
            if (Time.time >= mNextShowRoleTime) {
                ++mNowShowObjNum;
                mNextShowRoleTime = Time.time + mShowGapTime; //每次接觸 記得 ShowGapTime  加上當前時間
                SetFeatureObjs();
            }

            if (mDrawMachineData.GetFreeDrawCountOnSetting() > 0) {
                //免費扭蛋
                TimeSpan tmpNextFreeDrawCountdown = mDrawMachineData.GetNextFreeDrawTime() - Singleton<TimeModule>.Ins.ServerTime;
                if (mDrawMachineData.IsExistNextFreeDrawTime() && tmpNextFreeDrawCountdown.Ticks > 0) {
                    Layout(eMain.Txt_FreeTip).transform.parent.gameObject.SetActive(true);
                    Layout(eMain.Txt_FreeTip).GetComponent<Text>().text = GetCountdownTimeStr(tmpNextFreeDrawCountdown);
                }
                else {
                    if (mDrawMachineData.IsExistNextFreeDrawTime() && !mDrawMachineData.IsCanFreeDraw()) { //有時間 但時間還沒到
                        Layout(eMain.Txt_FreeTip).transform.parent.gameObject.SetActive(true);
                        Layout(eMain.Txt_FreeTip).GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.DrawCardUI.freetimestip);
                    }
                    else if (mDrawMachineData.IsRemainFreeDrawCount()) { //有剩餘免費次數
                        Layout(eMain.Txt_FreeTip).transform.parent.gameObject.SetActive(true);
                        Layout(eMain.Txt_FreeTip).GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.DrawCardUI.free_count_current, mDrawMachineData.GetRemainFreeDrawCount(), mDrawMachineData.GetFreeDrawCountOnSetting());
                    }
                    else {
                        Layout(eMain.Txt_FreeTip).transform.parent.gameObject.SetActive(false);
                    }
                    ShowDrawCardBtn();
                }
            }
            else {
                Layout(eMain.Txt_FreeTip).transform.parent.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Uses only the Hours, Minutes and Seconds components of the span.
    /// </summary>
    string GetCountdownTimeStr(TimeSpan iTimeSpan) {
        return GetGameText(eGameText.UIPhrase.Global.formt_countdown_time, iTimeSpan.Hours, iTimeSpan.Minutes, iTimeSpan.Seconds);
    }
    #endregion
    #region 檢視獎勵按鈕
    /// <summary>
    /// Same reward preview as the preview button, but for a given machine.
    /// </summary>
    void OnClick_IntoReviewReward(DrawMachine iDrawMachineData) {
        PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCardReward_UIView>(
            "Drawcard_Rewards",
            (iDrawReward) => {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                if (iDrawReward != null) {
                    iDrawReward.InitReviewObject(iDrawMachineData);
                }
            }
        );
    }
    #endregion
    #region 離開DrawCard
    /// <summary>
    /// Plays the back sound and closes through the same dismiss path as the Esc key.
    /// </summary>
    void OnClick_LeaveDrawCard() {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }
    #endregion
}
