/*
 * Drives the panel that previews one stage section before play: it fills in the title, sweep
 * costs, drop rewards, star conditions, recommended heroes and a rendered 3D model of the
 * section's leader, and decides which of the ready and sweep buttons appear. ShowSectionInfo is
 * the entry point. It stores the section in mSectionData and calls the setters that read it; the
 * previous and next arrows step mNowSectionNum through mThisAreaSections and call it again. Sweep
 * requests go from the button handlers through Sweep, which trims the count by area limits and
 * energy, sends it through StageModule, and on success opens the reward view and adds the dropped
 * limited items to the section's counter. Each asynchronous icon or model load raises
 * mNeedLoadingCount and lowers it through CheckLoading, which starts the intro animation or a
 * scroll reset once the count reaches zero; escape is ignored until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static RPSUtility;
using ExcelEnum;
using com.teldatia.game.protobuf;
using Object = UnityEngine.Object;

/// <summary>
/// The render camera object lives on the StageModule singleton as SectionGO rather than on this
/// view, so RemoveModel must destroy it explicitly when the panel closes.
/// </summary>
public class SectionReady_OB : MainUIBase
{
    #region consts
    /// <summary>
    /// Number of star conditions per section. SetStarCount fills exactly this many slots, both
    /// sweep handlers require the summed starCount to reach it, and Add3DModel toggles twice this
    /// many leader star objects.
    /// </summary>
    private const int FullStarCount = 3;
    #endregion

    /// <summary>
    /// Members index mSectionInfo, which Awake builds from Level_Class, and code reads
    /// mSectionInfo[(int)eSectionInfo.X], so inserting a member shifts every later lookup.
    /// </summary>
    public enum eSectionInfo { Star1, Star2, Star3, PowerIcon, Text_Power, ExpIcon, Text_EXP, CoinIcon, Text_Money, TitilePropsPreview_Icon, LV_UpdateExp_BarText,LimitDropItemRoot, DailyDrop_Text,Benefit,UnBenefit,Img_Ad, }

    /// <summary>
    /// None = -1 makes the first real member 0, so a cast member can index mCommandHeroList
    /// directly.
    /// </summary>
    public enum eCommandHeross { None = -1, Hero_Data, Hero_Copy, HeroContent, MoreHero, Max }
    public enum eDropItems { None = -1, Item_Copy, Content, Max }
    public enum eStage_OpenFrom { None = -1, GetMaterial, MainLevel,Max }
    /// <summary>
    /// Order matters beyond the enum: code also uses raw mBtns[0], mBtns[1] and mBtns[2] for the
    /// ready, one-sweep and ten-sweep buttons, and InitBtnClick tests i == 0 and i == 2.
    /// </summary>
    public enum eSectionBtn { None=-1, Ready_Btn, OneSweep_Btn_Lock, TenSweep_Btn_Lock, Close_btn, TopBanner_Add,Max }

    #region GameObject
    GameObject[] mBtns;
    GameObject[] mSectionInfo;
    GameObject[] mDropItemList;
    GameObject[] mCommandHeroList;
    readonly List<RoleMainIcon> mCommandHeroIconList = new List<RoleMainIcon>();

    Text mSectionTitle_Text;
    Text mSectionTip_Text;
    GameObject mRoot_SweepItem;
    Text mScrollNum_Text;
    Text mNoPlay_Text;
    GameObject mModel_Plane;
    GameObject mRenderTextureGo;

    /// <summary>
    /// Set by OnCreateUISend. GetMaterial makes CheckIsCanPlay hide the ready button, and
    /// OnUpdateUI passes the value on to the global settings.
    /// </summary>
    eStage_OpenFrom mOpenFrom = eStage_OpenFrom.None;
    StageModule mStageModule;
    StageSectionData mSectionData;
    /// <summary>
    /// Filled from the shown section's area only while empty, so the arrows stay inside the area of
    /// the first section shown; mNowSectionNum indexes this list.
    /// </summary>
    List<StageSectionData> mThisAreaSections = new List<StageSectionData>();

    GameObject mBossTag;
    GameObject mGiftGo;
    GameObject mPreSection;
    GameObject mNextSection;
    int mNowSectionNum;
    /// <summary>
    /// ShowSectionInfo sets this to true, and CheckLoading clears it when it starts DelayShowUI, so
    /// only the first batch of loads after a show plays the intro.
    /// </summary>
    bool mNeedShowStageAnima = true;
    /// <summary>
    /// Pending asynchronous loads. Each drop icon and each Add3DModel call adds one, each finished
    /// callback removes one through CheckLoading, and OnEscKeyCalled refuses to close while it is
    /// above zero.
    /// </summary>
    int mNeedLoadingCount = 0;
    Texture mRTCameraTexture;
    #endregion

    #region base method
    /// <summary>
    /// Returns the enum's names except "none" and "max", compared case-insensitively; for
    /// eSectionBtn that gives Ready_Btn, OneSweep_Btn_Lock, TenSweep_Btn_Lock, Close_btn and
    /// TopBanner_Add.
    /// </summary>
    string[] EnumToStringArray<T>()
    {
        List<string> temp = new List<string>();
        foreach (string item in Enum.GetNames(typeof(T)))
        {
            if (item == null) continue;
            string str = item.ToString().ToLower();
            if (str != "none" && str != "max")
            {
                temp.Add(item.ToString());
            }
        }
        return temp.ToArray();
    }

    /// <summary>
    /// The first creation argument is cast to eStage_OpenFrom. With no arguments the mode falls
    /// back to None, which CheckIsCanPlay treats like any source other than GetMaterial.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        if (iObject.Length > 0)
        {
            mOpenFrom = (eStage_OpenFrom)iObject[0];
        }
        else
        {
            mOpenFrom = eStage_OpenFrom.None;
        }
    }

    /// <summary>
    /// Runs when the panel returns to the top. It reapplies global settings with the open source,
    /// refreshes the sweep-item count, and reactivates the shared render camera object if it still
    /// exists.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, new object[] { mOpenFrom });
        SetSweepItemNum();
        if (Singleton<StageModule>.Ins.SectionGO != null)
            Singleton<StageModule>.Ins.SectionGO.SetActive(true);
    }

    /// <summary>
    /// Tears down the 3D preview before the view goes. It hides the RawImage plane, destroys the
    /// model children and the shared SectionGO, then runs the callback synchronously.
    /// </summary>
    void RemoveModel(Action iCallback)
    {
        if (mRenderTextureGo != null)
            mRenderTextureGo.SetActive(false);

        if (mModel_Plane != null && mModel_Plane.transform.childCount>0)
        {
            // Object.Destroy takes effect at the end of the frame, so childCount stays the same
            // during this loop and indexing by i reaches every child.
            for (int i = 0; i < mModel_Plane.transform.childCount; i++)
            {
                Object.Destroy(mModel_Plane.transform.GetChild(i).gameObject);
            }
        }

        // The reference on StageModule is not cleared here. Once destroyed, Unity's object
        // compares equal to null, so the next ShowSectionInfo creates a fresh camera.
        if (Singleton<StageModule>.Ins.SectionGO != null)
            Object.Destroy(Singleton<StageModule>.Ins.SectionGO);

        if (iCallback != null)
            iCallback();
    }

    /// <summary>
    /// The back sound plays even when the early return below ignores the press.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        // Closing is refused while icon or model callbacks are still due to call CheckLoading.
        if (mNeedLoadingCount > 0) return;

        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        // Order: remove the model and camera first, then play the dismiss, and only then destroy
        // this view from the dismiss callback.
        RemoveModel(() =>
        {
            OnUIDismiss(() =>
            {
                DesrtoyUIView_MySelf();
            });
        });
    }

    /// <summary>
    /// The first argument is read as the message type; types other than the two handled here are
    /// ignored.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        switch ((StageModule.eStageUIMessageType)iObject[0])
        {
            case StageModule.eStageUIMessageType.DesrtoyUIView:
                OnEscKeyCalled();
                break;
            case StageModule.eStageUIMessageType.SweepAgain:
                // Repeats the last sweep with the sweep type that Sweep stored on the module, so
                // the same requested count is trimmed again against the current limits and energy.
                Sweep(mStageModule.sweepType);
                break;
        }
    }
    /// <summary>
    /// Skips the dismiss animation and the pending-load check that OnEscKeyCalled has. It removes
    /// the model and destroys this GameObject at once.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        RemoveModel(() =>
        {
            GameObject.Destroy(gameObject);
        });
    }
    #endregion




    #region base variable
    /// <summary>
    /// Both helpers index mSectionInfo by enum value. Child searches only the direct path under
    /// that layout, so a missing child name gives null.
    /// </summary>
    GameObject Layout(eSectionInfo ieSectionInfo) { return mSectionInfo[(int)ieSectionInfo]; }
    Transform Child(eSectionInfo ieSectionInfo, string iName_Child) { return Layout(ieSectionInfo).transform.Find(iName_Child); }
    /// <summary>
    /// A null element hides the whole layout and skips the icon. Otherwise the icon under
    /// "battleelement_Root" is set from the element's asset id.
    /// </summary>
    void SetIcon_adviseElement(eSectionInfo ieSectionInfo, RoleElementData iSetting)
    {
        Layout(ieSectionInfo).SetActive(iSetting != null);
        if (Layout(ieSectionInfo).activeSelf)
        {
            Child(ieSectionInfo, "battleelement_Root").GetorAddComponent<SimpleIcon>().SetIcon(iSetting.elementAssetId);
        }
    }
    #endregion



    #region Unity method

    void Awake()
    {
        // Counters are reset here because ShowSectionInfo increments the loading count without
        // resetting it.
        mNeedLoadingCount = 0;
        mNeedShowStageAnima = true;
        mStageModule = Singleton<StageModule>.Ins;
        // Applies global settings with no arguments. OnUpdateUI later repeats this with mOpenFrom
        // once the open source is known.
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        // text
        mSectionTitle_Text = GetGO("Frame_A_TilteText").GetComponent<Text>();
        mSectionTip_Text = GetGO("Text_TipContent").GetComponent<Text>();
        // Sweep-item icon root. ShowNeedSweepItemAllCount attaches the loaded icon here and
        // toggles the parent of mScrollNum_Text.
        mRoot_SweepItem = GetGO("Root_SweepItem");
        mScrollNum_Text = GetGO("BackpackNumText").GetComponent<Text>();
        mNoPlay_Text = GetGO("NoPlay_Text").GetComponent<Text>();

        // prepage next page btn
        mBossTag = GetGO("Boss_tag");
        // The boss tag and gift box are toggled per section in ShowSectionInfo.
        mGiftGo = GetGO("GiftBox");
        mPreSection = GetGO("PreArea_btn");
        mNextSection = GetGO("NextArea_btn");
        // The arrows stay hidden until CheckPreAndNextBtn knows the section's position in its
        // area.
        mPreSection.SetActive(false);
        mNextSection.SetActive(false);

        // model
        mRenderTextureGo = GetGO("Model_Plane");
        // The model plane stays hidden until Add3DModel gets a model. The rotate component is
        // added only here, and Add3DModel fetches it with GetComponent.
        mRenderTextureGo.gameObject.SetActive(false);
        mRenderTextureGo.AddComponent<ModelRotateComponent>();

        // level class    
        GameObject Level_Class = GetGO("Level_Class");
        // Without Level_Class, mSectionInfo remains null, and every Layout, Child or mSectionInfo
        // lookup depends on it.
        if (Level_Class != null)
        {
            mSectionInfo = this.GetGOs<eSectionInfo>(Level_Class.transform);
        }

        mBtns = this.GetGOs<eSectionBtn>();
        mDropItemList = this.GetGOs<eDropItems>();
        mCommandHeroList = this.GetGOs<eCommandHeross>();
        // InitBtnClick reads mBtns and mStageModule, so it must run after both are assigned above.
        InitBtnClick();

        // The pursuit button's handler is registered with the id "-1". Start decides whether the
        // button is visible at all.
        SetClickComponent(GetGO("Chasing_Btn"), OnClick_IntoPursuitPage, "-1");
    }

    void Start()
    {
        GetGO("Text_Title_Reward").SetText(eGameText.UIPhrase.Stage.get_reward);
        GetGO("Text_Title_Leader").SetText(eGameText.UIPhrase.Stage.leader);
        GetGO("Text_Title_Pass").SetText(eGameText.UIPhrase.Stage.reward_pass);
        GetGO("Text_Hero").SetText(eGameText.UIPhrase.Stage.advise);
        GetGO("Text_Chasing_Btn").SetText(eGameText.UIPhrase.Stage.tip_what_is_pursuit);
        GetGO("Monster_Data").transform.Find("Text_enemy_strength").SetText(eGameText.UIPhrase.Stage.enemy_strength);

        Child(eSectionInfo.Benefit, "Benefit_Text").SetText(eGameText.UIPhrase.Global.benefit);
        Child(eSectionInfo.UnBenefit, "UnBenefit_Text").SetText(eGameText.UIPhrase.Global.unbenefit);
        
        // The pursuit button shows only when the Pursuit_URL setting has a value, matching the URL
        // that OnClick_IntoPursuitPage opens.
        GetGO("Chasing_Btn").SetActive(!GetOtherSettingValue(eOtherSettings.Pursuit_URL).IsFieldNull());
        UIInitEnd();
    }

    /// <summary>
    /// Makes the ad marker mirror the reset button's visibility. SetLimitItem calls this right
    /// after it toggles TopBanner_Add.
    /// </summary>
    void SetIconActive_AdReward()
    {
        mSectionInfo[(int)eSectionInfo.Img_Ad].SetActive(mBtns[(int)eSectionBtn.TopBanner_Add].activeSelf);
    }

    /// <summary>
    /// An ad reward is available only when ads are used by this build setting and AdModule still
    /// has remaining stage-drop counts.
    /// </summary>
    bool IsCanGetByAdReward()
    {
        return IsUseAdReward() && IsRemainAdReward();
    }

    bool IsRemainAdReward()
    {
        return Singleton<AdModule>.Ins.IsRemainCount(eAdReward.StageDrpos);
    }

    bool IsUseAdReward()
    {
        return RPS_ProjectSettings.isVersion_TwOnlyR;
    }

    #region btn click set
    /// <summary>
    /// Wires the arrows and every button in mBtns once, at Awake. The stage difficulty and VIP
    /// level read here are not re-checked when later sections are shown.
    /// </summary>
    void InitBtnClick()
    {
        mPreSection.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            // Arrow offsets are -1 and +1; ReShowSectionInfo ignores steps past either end of the
            // area list.
            ReShowSectionInfo(-1);
        };

        mNextSection.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            ReShowSectionInfo(1);
        };

        for (int i = 0; i < mBtns.Length; i++)
        {
            // Index 2 is TenSweep_Btn_Lock. Only this button gets a VIP lock image.
            if(i==2)
            {
                int vip = 0;
                // In Activity the lock image is hidden and continue skips the click-handler setup
                // below, so the ten-sweep button gets no BtnClickEvent in that mode.
                if (mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
                {
                    GameObject go = GetGO(mBtns[i].transform, "Image");
                    if (go != null) go.SetActive(false);
                    continue;
                }
                else
                {
                    if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily)
                    {
                        vip = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.SeicialMultiWipeVIPLV).value;
                    }
                    else
                    {
                        vip = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.StageMultiWipeVIPLV).value;
                    }
                }

                GameObject lockGo = GetGO(mBtns[i].transform, "Image");
                // The lock image shows while the player's VIP is below the configured level; for
                // example, VIP 3 against a required 5 shows the lock.
                if (lockGo != null) lockGo.SetActive( Singleton<PlayerModule>.Ins.vip < vip);
            }

            // One handler serves all buttons. Each button passes its own eSectionBtn value, cast
            // from its index, as the custom object.
            mBtns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eSectionBtn>((eSectionBtn)i, (iStatus, iType) =>
            {
                switch (iType)
                {
                    case eSectionBtn.Close_btn:
                        OnEscKeyCalled();
                        break;

                    case eSectionBtn.Ready_Btn:
                        Singleton<SoundModule>.Ins.PlaySE("55_StageStart", string.Empty);
                        // The section is stored on the module before the team screen opens,
                        // because that screen reads the section to start from there.
                        mStageModule.nowSection = mSectionData;
                        // The team-edit type follows the stage difficulty: Daily and Activity have
                        // their own types, and every other difficulty uses PVE.
                        eEditTeamType teamtype = eEditTeamType.PVE;
                        if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily)
                        {
                            teamtype = eEditTeamType.Daily;
                        }
                        else if(mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
                        {
                            teamtype = eEditTeamType.Activity;
                        }
                        else
                        {
                            teamtype = eEditTeamType.PVE;
                        }

                        Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, (iMainUI) =>
                        {
                        }, teamtype);
                        break;

                    case eSectionBtn.OneSweep_Btn_Lock:
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        int starCount = 0;

                        // Sums the section's earned stars. For example, [1, 1, 0] gives 2, which
                        // is below FullStarCount, so the sweep is refused with a dialog.
                        // SetStarCount pads the list to three entries.
                        for (int j = 0; j < mSectionData.starCount.Count; j++)
                        {
                            starCount += mSectionData.starCount[j];
                        }

                        if (starCount < FullStarCount)
                        {
                            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                string.Empty,
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_pass_no_sweep));

                            break;
                        }

                        // The loading view is turned on here. Sweep turns it off on each early
                        // return and in its server callback.
                        Singleton<LoadingViewModule>.Ins.Loading(true);
                        Sweep(StageModule.eSweepType.One);
                        break;

                    case eSectionBtn.TenSweep_Btn_Lock:
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        int vip = 0;

                        // Daily and Activity read the required VIP level from
                        // SeicialMultiWipeVIPLV; other difficulties read StageMultiWipeVIPLV.
                        if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily || 
                            mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
                        {
                            vip = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(
                                ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.SeicialMultiWipeVIPLV).value;
                        }
                        else
                        {
                            vip = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(
                                ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.StageMultiWipeVIPLV).value;
                        }

                        // The VIP check comes before the star check, so a player short on both
                        // sees only the VIP hint, with the required level formatted in.
                        if (Singleton<PlayerModule>.Ins.vip < vip)
                        {
                            Singleton<HintViewModule>.Ins.ShowText(string.Format(
                                GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), vip.ToString()));
                            break;
                        }

                        starCount = 0;

                        for(int j = 0; j < mSectionData.starCount.Count; j++)
                        {
                            starCount += mSectionData.starCount[j];
                        }

                        if (starCount < FullStarCount)
                        {
                            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                string.Empty,
                                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_pass_no_sweep));

                            break;
                        }

                        Singleton<LoadingViewModule>.Ins.Loading(true);
                        Sweep(StageModule.eSweepType.Ten);
                        break;


                    case eSectionBtn.TopBanner_Add:
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        // Resets the limited-drop counter. It is allowed while extraRefreshCount
                        // is below the VIP limit for stages; for example, 2 resets used with a
                        // limit of 3 allows one more.
                        int _cost = mSectionData.extraRefreshCoin;
                        int _LoginLimt = Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.Stage);
                        bool _checkVipLimit = mSectionData.extraRefreshCount < _LoginLimt;
                        string _Content = Logic.GetGameTxt(eGameText.DialogSentence.message_reset_need_diamond, _cost.ToString(), Singleton<PlayerModule>.Ins.diamond.amount.ToString());

                        // With ad rewards, a three-button dialog offers cancel, diamonds or an ad.
                        // Otherwise a two-button diamond confirm appears. Both lead to the same
                        // reset callbacks.
                        if (IsUseAdReward())
                        {
                            if (_checkVipLimit)
                            {
                                Singleton<GlobalUIModule>.Ins.ManyBtn_TextDialog(GetGameText(eGameText.DialogSentence.title_reset_item), _Content, new List<ManyBtnInfo>
                                {
                                    ManyBtnInfo.CreateCancel(),
                                    ManyBtnInfo.CreateDiamond(ResetExtraRefreshLimitItem, _cost),
                                    ManyBtnInfo.CreateAdReward(
                                        !mSectionInfo[(int)eSectionInfo.Img_Ad].activeSelf,
                                        OnClick_RequestAdsReward, eGameText.UIPhrase.Global.format_free, Singleton<AdModule>.Ins.GetStr_RemainAndLimit(eGameText.UIPhrase.Global.reset,eAdReward.StageDrpos)),
                                });
                            }
                            else
                            {
                                HintViewMessge(eGameText.UIPhrase.Iap.count_have_been_used);
                            }
                        }
                        else
                        {
                            if (_checkVipLimit)
                            {
                                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(
                                    GetGameText(eGameText.DialogSentence.title_reset_item),
                                    _Content,
                                    _cost,
                                    ResetExtraRefreshLimitItem,
                                    () => { });
                            }
                            else
                            {
                                HintViewMessge(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_reset_full));
                            }
                        }
                        break;
                }
            });

            if (i == 0)
            {
                // Only the ready button, at index 0, gets this input id.
                mBtns[i].GetComponent<BtnClickEvent>().InputID = "10_03";
            }
        }
    }

    void OnClick_IntoPursuitPage()
    {
        // Opens the web board with the pursuit URL and the pursuit title text. The board's
        // callback does nothing here.
        PlaySE("01_ClickInto");
        Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(Logic.GetPursuit_URL(), (iWebPlacard) => { }, GetGameText(eGameText.UIPhrase.Stage.tip_what_is_pursuit));
    }
    #endregion


    #region private method
    /// <summary>
    /// Steps through the area's sections. Example: with 4 sections at index 3, an offset of +1
    /// fails the Count check and only the arrows are refreshed; -1 moves to index 2 and passes that
    /// index on.
    /// </summary>
    void ReShowSectionInfo(int iOffset)
    {
        if (mThisAreaSections == null) return;

        if (iOffset < 0)
        {
            if (mNowSectionNum - 1 >= 0)
            {
                mNowSectionNum--;
                ShowSectionInfo(mThisAreaSections[mNowSectionNum], mNowSectionNum);
            }
        }
        else if (iOffset > 0)
        {
            if (mNowSectionNum + 1 < mThisAreaSections.Count)
            {
                mNowSectionNum++;
                ShowSectionInfo(mThisAreaSections[mNowSectionNum], mNowSectionNum);
            }
        }
        else
        {
            // Offset 0 re-shows the current section without an index, so ShowSectionInfo finds the
            // index again by sectionID.
            ShowSectionInfo(mThisAreaSections[mNowSectionNum]);
        }

        CheckPreAndNextBtn();
    }

    /// <summary>
    /// Hides the previous arrow at index 0 and the next arrow at the last index; with 4 sections at
    /// index 1, both show. An empty list hides the next arrow.
    /// </summary>
    void CheckPreAndNextBtn()
    {
        if (mThisAreaSections == null) return;

        mPreSection.SetActive(!(mNowSectionNum == 0));
        if (mThisAreaSections.Count > 0)
        {
            mNextSection.SetActive(!(mNowSectionNum == mThisAreaSections.Count - 1));
        }
        else
        {
            mNextSection.SetActive(false);
        }
    }

    /// <summary>
    /// The diamond confirm from VipModule runs first. Only after it is accepted does the loading
    /// view turn on and the reset go to the server.
    /// </summary>
    void ResetExtraRefreshLimitItem()
    {
        Action<int> callBack = (outErrorCode) =>
        {
            // A non-negative error code means success and refreshes the limit display. The loading
            // view is turned off in both cases.
            if (outErrorCode >= 0)
            {
                SetLimitItem();
            }

            Singleton<LoadingViewModule>.Ins.Loading(false);
        };

        Singleton<VipModule>.Ins.CheckUseDiamondWindow(mSectionData.extraRefreshItem.itemID, mSectionData.extraRefreshCoin, () =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            mStageModule.SyncExtraRefreshLimitItem(mSectionData.sectionID, callBack);
        }
        );
    }

    /// <summary>
    /// Remaining ad counts are re-checked at click time. A successful ad reward refreshes the limit
    /// display through SetLimitItem.
    /// </summary>
    void OnClick_RequestAdsReward()
    {
        if (IsRemainAdReward())
        {
            Singleton<AdModule>.Ins.Request_StageSectionAdReward(mSectionData.sectionID, SetLimitItem);
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.Iap.count_have_been_used);
        }
    }

    /// <summary>
    /// Works out how many runs to request and sends them. The enum's underlying value (through
    /// GetHashCode) is the requested count. Callers turn the loading view on, and every exit path
    /// here turns it off.
    /// </summary>
    void Sweep(StageModule.eSweepType iType)
    {
        // Stored on the module so SweepAgain and the reward view read the same section and sweep
        // type.
        mStageModule.nowSection = mSectionData;
        mStageModule.sweepType = iType;

        int _inputTimes;
        int _budgetTimes;

        if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily || mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
        {
            // Daily and Activity cap the request by the area limit and by runs left. Example:
            // limit 5 and a type value of 10 give _inputTimes 5; with 3 runs already finished,
            // _remainTimes is 2, so _budgetTimes becomes 2.
            _inputTimes = mSectionData.areaID.arealimit < iType.GetHashCode() ? mSectionData.areaID.arealimit : iType.GetHashCode();

            int _remainTimes = mSectionData.areaID.arealimit - mStageModule.GetDailyFinishTimes(mSectionData.areaID.areaID);
            // With no runs left, the player sees a hint and nothing is sent.
            if (_remainTimes <= 0)
            {
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.times_is_full));
                Singleton<LoadingViewModule>.Ins.Loading(false);
                return;
            }

            _budgetTimes = _remainTimes < _inputTimes ? _remainTimes : _inputTimes;
        }
        else
        {
            // Other difficulties have no area limit, so the requested and budgeted counts are both
            // the type's value.
            _inputTimes = iType.GetHashCode();
            _budgetTimes = iType.GetHashCode();
        }

        // Energy can trim the count further. Example: 25 energy, cost 6, budget 10 needs 60, so
        // _times becomes 25 / 6 = 4. With a zero cost the product is 0, and non-negative energy
        // never goes below it.
        int _times = _budgetTimes;
        int _energy = Singleton<PlayerModule>.Ins.energy.amount;
        if (_energy < mStageModule.nowSection.energyCost * _times)
            _times = _energy / mStageModule.nowSection.energyCost;

        // Too little energy for even one run opens the energy purchase window instead of sweeping.
        if (_times <= 0)
        {
            Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
            Singleton<LoadingViewModule>.Ins.Loading(false);
            return;
        }


        // Runs when the server answers. A non-negative code opens the reward view. Any other code
        // only restores the broadcast flag and the loading view.
        Action<int> tempAc = (int outErrorCode) =>
        {
            if (outErrorCode >= 0)
            {
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<SweepReward_MainUI>(
                        "Level_ConfirmCancelBox", 
                    (iSweepReward_MainUI) =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                        Singleton<LoadingViewModule>.Ins.AlphaLoading();

                        // Local counters are raised by the runs actually sent, so CheckIsCanPlay's
                        // remaining-count checks see them.
                        if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily)
                        {
                            Singleton<StageModule>.Ins.DailyCount += _times;
                        }
                        else if(mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
                        {
                            Singleton<StageModule>.Ins.NowActiviyArea.ServerAreaData.passedCount += _times;
                        }

                        // The limit counter and the recommendation tracking are updated only when
                        // the reward view reports its result, not when this callback runs.
                        iSweepReward_MainUI.SetSweepAccount(() =>
                        {
                            SweepResetlimitItemInfo(_times);
                            Singleton<RecommendModule>.Ins.OnPassSection( mStageModule.nowSection, _times);
                        });

                        // The tip explains a shortfall. Example: 4 sent of 10 requested with a
                        // budget of 10 is an energy shortfall; 2 sent of 5 requested with a budget
                        // of 2 is a count shortfall.
                        if (_times < _inputTimes)
                        {
                            if (_times < _budgetTimes)
                            {
                                iSweepReward_MainUI.SetTip(GetGameText(eGameText.UIPhrase.Stage.sweep_energy_not_enough, _times.ToString()));
                            }
                            else
                            {
                                iSweepReward_MainUI.SetTip(GetGameText(eGameText.UIPhrase.Stage.sweep_count_not_enough, _times.ToString()));
                            }
                        }
                    });
            }
            else
            {
                Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = true;
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        };
        // Broadcasts are hidden while the request is in flight. The error branch above turns them
        // back on.
        Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;

        mStageModule.SyncSweepSectionPacket(mStageModule.nowSection.sectionID, _times, tempAc);
    }

    /// <summary>
    /// Adds the limited object gained over iTimes sweep results to limitItemCount. It reads one
    /// sweepSectionResList entry per run, so that list must hold at least iTimes results.
    /// </summary>
    void SweepResetlimitItemInfo(int iTimes)
    {
        if (mSectionData.chgToObjID.IsItem())
        {
            for (int i = 0; i < iTimes; i++)
            {
                ItemClass _item = mStageModule.sweepSectionResList[i].itemList.
                        FirstOrDefault(_item_ => _item_.itemID == mSectionData.chgToObjID);
                if (_item != null)
                {
                    // Items count by amount; for example, drops of 2, 0 and 5 over 3 runs add 7.
                    // The other categories below add 1 per run in which the object appears.
                    mSectionData.limitItemCount += _item.itemAmount;
                }
            }
        } 
        else if (mSectionData.chgToObjID.IsEquip())
        {
            for (int i = 0; i < iTimes; i++)
            {
                EquipClass _equip = mStageModule.sweepSectionResList[i].equipList.
                        FirstOrDefault(_equip_ => _equip_.equipID == mSectionData.chgToObjID);
                if (_equip != null)
                {
                    mSectionData.limitItemCount += 1;
                }
            }
        } 
        else if (mSectionData.chgToObjID.IsGem())
        {
            for (int i = 0; i < iTimes; i++)
            {
                GemClass _gem = mStageModule.sweepSectionResList[i].gemList.
                        FirstOrDefault(_gem_ => _gem_.gemID == mSectionData.chgToObjID);
                if (_gem != null)
                {
                    mSectionData.limitItemCount += 1;
                }
            }
        }
        else if (mSectionData.chgToObjID .IsRoleMain())
        {
            for (int i = 0; i < iTimes; i++)
            {
                RoleClass _role = mStageModule.sweepSectionResList[i].roleList.
                        FirstOrDefault(_role_ => _role_.roleID == mSectionData.chgToObjID);
                if (_role != null)
                {
                    mSectionData.limitItemCount += 1;
                }
            }
        }
        else if (mSectionData.chgToObjID.IsCostumes())
        {
            for (int i = 0; i < iTimes; i++)
            {
                CostumeClass _costume = mStageModule.sweepSectionResList[i].costumeList.
                        FirstOrDefault(_costume_ => _costume_.costumeID == mSectionData.chgToObjID);
                if (_costume != null)
                {
                    mSectionData.limitItemCount += 1;
                }
            }
        }
        else
        {
            // An ID in no known category only logs a warning; the display below is still
            // refreshed.
            Debug.LogWarning("It cant handle for setting id : " + mSectionData.chgToObjID);
        }

        SetLimitItem();
    }
    #endregion



    #region public method
    /// <summary>
    /// Shows one section. iNum is the section's index in the area list when the arrows supply it,
    /// and -1 when it must be searched by sectionID.
    /// </summary>
    public void ShowSectionInfo(StageSectionData iData, int iNum = -1)
    {
        mSectionData = iData;
        // A null section is stored and nothing else runs, so later setters that read mSectionData
        // are not reached.
        if (mSectionData == null) return;
        mNeedShowStageAnima = true;

        if (mThisAreaSections == null || mThisAreaSections.Count == 0)
        {
            mThisAreaSections = mStageModule.GetSectionListByAreaID(mSectionData.areaID.areaID);
        }

        // If no entry matches the sectionID, mNowSectionNum keeps its previous value.
        if (iNum < 0)
        {
            for (int i = 0; i < mThisAreaSections.Count; i++)
            {
                if (mThisAreaSections[i].sectionID == mSectionData.sectionID)
                {
                    mNowSectionNum = i;
                    break;
                }
            }
        }
        CheckPreAndNextBtn();

        string _sectionName = string.Empty;
        // With an area, the title is the money_format text filled with the area name and then the
        // section name; without one, it is the section name alone.
        if (mSectionData.areaID != null)
        {
            string _format = GetGameText(eGameText.UIPhrase.Global.money_format);
            _sectionName = string.Format(_format, mSectionData.areaID.areaName, mSectionData.sectionName);
        }
        else
        {
            _sectionName = mSectionData.sectionName;
        }
        mSectionTitle_Text.text = _sectionName;


        // A section without rewardID gets an empty GetObjClass, so the drop loops below add
        // nothing.
        GetObjClass _dropInfo = new GetObjClass();
        if (mSectionData.rewardID != null)
        {
            _dropInfo = mSectionData.rewardID.ToGetObjClass();
        }

        Text _sweepOneText = GetGO(mBtns[1].transform, "Text_Number").GetComponent<Text>();
        Text _sweepTeenText = GetGO(mBtns[2].transform, "Text_Number").GetComponent<Text>();
        GameObject _iconRootOne = GetGO(mBtns[1].transform, "Icon");
        GameObject _iconRootTen = GetGO(mBtns[2].transform, "Icon");

        // The labels show the energy cost, or the required item amount when the section has one.
        // The ten-sweep label is ten times that; for example, an energy cost of 6 gives "6" and
        // "60".
        if (mSectionData.sweepRequireItemAmount <= 0)
        {
            _sweepOneText.text = mSectionData.energyCost.ToString();
            _sweepTeenText.text = (mSectionData.energyCost * 10).ToString();
        }
        else
        {
            _sweepOneText.text = mSectionData.sweepRequireItemAmount.ToString();
            _sweepTeenText.text = (mSectionData.sweepRequireItemAmount * 10).ToString();
        }

        SimpleIcon _iconOne = _iconRootOne.GetorAddComponent<SimpleIcon>();
        SimpleIcon _iconTen = _iconRootTen.GetorAddComponent<SimpleIcon>();

        if (mSectionData.sweepRequireItemAmount <= 0)
        {
            if (mStageModule.nowStageDifficulty != eStageDifficulty.Activity && mStageModule.nowStageDifficulty != eStageDifficulty.Daily)
            {
                // Normal stages without a sweep item show the icon of this fixed item ID. Daily
                // and Activity use the special section's energyItemRequir instead.
                ItemData itemData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, 200000002);

                _iconOne.SetIcon(itemData.uiAssetID.ToString(), (iGo) =>
                {
                    Utility.AddChild_OnlyMe(iGo, _iconRootOne);
                });

                _iconTen.SetIcon(itemData.uiAssetID.ToString(), (iGo) =>
                {
                    Utility.AddChild_OnlyMe(iGo, _iconRootTen);
                });
            }
            else
            {
                var data = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(mSectionData.sectionID);
                var itemdata = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, data.energyItemRequir);
                if (itemdata != null)
                {
                    _iconOne.SetIcon(itemdata.uiAssetID.ToString(), (iGo) =>
                    {
                        Utility.AddChild_OnlyMe(iGo, _iconRootOne);
                    });

                    _iconTen.SetIcon(itemdata.uiAssetID.ToString(), (iGo) =>
                    {
                        Utility.AddChild_OnlyMe(iGo, _iconRootTen);
                    });
                }
              
            }
        }
        else
        {
            _iconOne.SetIcon(mSectionData.sweepRequireItem.uiAssetID.ToString(), (iGo) =>
            {
                Utility.AddChild_OnlyMe(iGo, _iconRootOne);
            });

            _iconTen.SetIcon(mSectionData.sweepRequireItem.uiAssetID.ToString(), (iGo) =>
            {
                Utility.AddChild_OnlyMe(iGo, _iconRootTen);
            });
        }

        // The "need" label text differs between Daily or Activity and the other difficulties.
        GetGO("ItemData_Text").SetText((mStageModule.nowStageDifficulty == eStageDifficulty.Activity || mStageModule.nowStageDifficulty == eStageDifficulty.Daily) ? 
            eGameText.UIPhrase.Stage.sweep_need_key : eGameText.UIPhrase.Stage.sweep_need);


        GetGO(mBtns[0].transform, "Text").SetText(eGameText.UIPhrase.Experiment.READY);

        GetGO(mBtns[1].transform, "Text_Lock").SetText(eGameText.UIPhrase.GetMaterial.SWEEP_ONE);
        GetGO(mBtns[2].transform, "Text_Lock").SetText(eGameText.UIPhrase.GetMaterial.SWEEP_TEN);

        mSectionInfo[(int)eSectionInfo.PowerIcon].SetActive(false);
        mSectionInfo[(int)eSectionInfo.Text_Power].SetActive(false);

        // The boss tag shows when sectionIcon is 1 or more.
        mBossTag.SetActive(iData.sectionIcon >= 1);
        if (iData.mapBonusState == StageModule.eMapRewardType.None.GetHashCode())
        {
            mGiftGo.SetActive(false);
        }
        else
        {
            mGiftGo.SetActive(true);
            GameObject Box_Close = GetGO(mGiftGo.transform, "Box_Close");
            GameObject Box_Open = GetGO(mGiftGo.transform, "Box_open");

            Box_Close.SetActive(false); Box_Open.SetActive(false);

            // Lock and CanReceive both show the closed box, which opens a preview dialog of
            // mapBonus. Any other non-None state shows the open box without a handler.
            if (iData.mapBonusState == StageModule.eMapRewardType.Lock.GetHashCode() || iData.mapBonusState == StageModule.eMapRewardType.CanReceive.GetHashCode())
            {
                Box_Close.SetActive(true);
                Box_Close.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                {
                    string mTitle = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_item);
                    string mMsg = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_pass_no_receive);
                    GetObjClass iGetObj = iData.mapBonus.ToGetObjClass();
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(mTitle, mMsg, iGetObj,null);
                };
            }
            else
            {
               Box_Open.SetActive(true);

            }
        }

        mSectionInfo[(int)eSectionInfo.ExpIcon].SetActive(false);
        mSectionInfo[(int)eSectionInfo.Text_EXP].SetActive(false);
        mSectionInfo[(int)eSectionInfo.CoinIcon].SetActive(false);
        mSectionInfo[(int)eSectionInfo.Text_Money].SetActive(false);


        // Starts the alpha loading view. CheckLoading turns it off once every icon and model load
        // has called back.
        Singleton<LoadingViewModule>.Ins.AlphaLoading();
        #region drop items
        int _totalEXP = 0;
        int _totalMoney = 0;

        // Removes the previous section's drop copies. Destruction is deferred to the end of the
        // frame, so the index loop sees a stable childCount.
        for (int i = 0; i < mDropItemList[(int)eDropItems.Content].transform.childCount; i++)
        {
            if (mDropItemList[(int)eDropItems.Content].transform.GetChild(i) != null)
            {
                Object.Destroy(mDropItemList[(int)eDropItems.Content].transform.GetChild(i).gameObject);
            }
        }

        for (int i = 0; i < _dropInfo.itemList.Count; i++)
        {
            // Amounts for the first ID are summed into the EXP label and for the second into the
            // coin label. Every other item gets its own icon and one pending-load count.
            if (_dropInfo.itemList[i].itemID == 200000017)
            {
                _totalEXP += _dropInfo.itemList[i].itemAmount;
            }
            else if (_dropInfo.itemList[i].itemID == 200000050)
            {
                _totalMoney += _dropInfo.itemList[i].itemAmount;
            }
            else
            {
                mNeedLoadingCount++;
                AddDropItems(_dropInfo.itemList[i]);
            }
        }


        for (int i = 0; i < _dropInfo.equipList.Count; i++)
        {
            mNeedLoadingCount++;
            AddDropEquip(_dropInfo.equipList[i]);
        }
        for (int i = 0; i < _dropInfo.roleList.Count; i++)
        {
            mNeedLoadingCount++;
            AddDropRole(_dropInfo.roleList[i]);
        }
        for (int i = 0; i < _dropInfo.costumeList.Count; i++)
        {
            mNeedLoadingCount++;
            AddDropCostom(_dropInfo.costumeList[i]);
        }

        // The EXP and coin rows were hidden above and reappear only for a positive total.
        if (_totalEXP > 0)
        {
            mSectionInfo[(int)eSectionInfo.ExpIcon].SetActive(true);
            mSectionInfo[(int)eSectionInfo.Text_EXP].SetActive(true);
            mSectionInfo[(int)eSectionInfo.Text_EXP].SetText(eGameText.UIPhrase.Global.exp, _totalEXP.ToString());
        }

        if (_totalMoney > 0)
        {
            mSectionInfo[(int)eSectionInfo.CoinIcon].SetActive(true);
            mSectionInfo[(int)eSectionInfo.Text_Money].SetActive(true);
            mSectionInfo[(int)eSectionInfo.Text_Money].SetText(eGameText.UIPhrase.Global.coin, _totalMoney.ToString());
        }
        #endregion
        

        #region Hero Content
        // These setters all read mSectionData. SetStarCount must run before a sweep press, because
        // it pads starCount to three entries.
        SetTipTitle(mSectionData.sectionPassTip);
        SetCommandHero(mSectionData.sectionPassRoleRCMD);
        SetIcon_AdviseElement();
        SetSweepItemNum();
        SetStarCount();
        CheckIsCanPlay();
        SetLimitItem();
        #endregion

        // The first show creates the render camera and stores it on the StageModule singleton;
        // later shows only reactivate it. mModel_Plane is assigned only in this creation callback,
        // and Add3DModel returns early while it is null.
        if (Singleton<StageModule>.Ins.SectionGO == null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Level", (_camera) =>
            {
                Singleton<StageModule>.Ins.SectionGO = _camera;
                mModel_Plane = GetGO(_camera.transform, "root");

                GameObject _cameraGo = GetGO(_camera.transform, "RTCamera");
                if (_cameraGo != null && _cameraGo.GetComponent<Camera>() != null)
                {
                    // The RawImage on the model plane shows the camera's target texture, so the 3D
                    // model appears inside the UI.
                    mRTCameraTexture = _cameraGo.GetComponent<Camera>().targetTexture;

                    if (mRenderTextureGo != null && mRenderTextureGo.GetComponent<RawImage>() != null)
                    {
                        mRenderTextureGo.GetComponent<RawImage>().texture = mRTCameraTexture;
                    }
                }

                Add3DModel();
            });
        }
        else
        {
            Singleton<StageModule>.Ins.SectionGO.SetActive(true);
            Add3DModel();
        }
    }

    /// <summary>
    /// Refreshes the limited-drop row for chgToObjID. A positive id shows the row with its
    /// progress, sets up the reset button and ad marker, and loads the preview icon.
    /// </summary>
    void SetLimitItem()
    {
        if (mSectionData == null)
        {
            return;
        }
        mSectionInfo[(int)eSectionInfo.LimitDropItemRoot].SetActive(mSectionData.chgToObjID > 0);
        if (mSectionInfo[(int)eSectionInfo.LimitDropItemRoot].activeSelf)
        {
            mSectionInfo[(int)eSectionInfo.LimitDropItemRoot].SetActive(true);

            string _str = string.Empty;

            if (mSectionData.limitItemMax > 0)
            {
                // Shows lastLimitItemCount over limitItemMax; for example, 3 and 10 fill the
                // fraction text with those two numbers. A max of zero or less leaves the text
                // empty.
                _str = GetGameText(eGameText.UIPhrase.Global.fraction, mSectionData.lastLimitItemCount.ToString(), mSectionData.limitItemMax.ToString());
            }
            mSectionInfo[(int)eSectionInfo.LV_UpdateExp_BarText].SetText(_str);

            mSectionInfo[(int)eSectionInfo.DailyDrop_Text]
                .SetText((mStageModule.nowStageDifficulty == eStageDifficulty.Activity || mStageModule.nowStageDifficulty == eStageDifficulty.Daily) ? 
                eGameText.UIPhrase.Stage.title_key_get_max : eGameText.UIPhrase.Stage.title_material_get_max);

            // sweep
            if (mSectionData.limitItemMax > 0)
            {
                // The reset button shows once limitItemCount reaches the max, except in Daily; for
                // example, 10 of 10 shows it.
                bool _isFull = (mSectionData.limitItemCount >= mSectionData.limitItemMax && mStageModule.nowStageDifficulty != eStageDifficulty.Daily);
                mBtns[(int)eSectionBtn.TopBanner_Add].SetActive(_isFull);
                SetIconActive_AdReward();
            }
            else
            {
                mBtns[(int)eSectionBtn.TopBanner_Add].SetActive(false);
            }


            // Costumes get their icon from GlobalIconModule as a new child. Other objects go
            // through CacheIcon_SubUI with a preview built from the id with a count of 1.
            if (mSectionData.chgToObjID.IsCostumes())
            {
                Costume _temCostum = new Costume(mSectionData.chgToObjID, 0, eCostumeState.have);
                Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_temCostum, (iCostume, iCostumeIcon) =>
                {
                    if (iCostumeIcon != null)
                    {
                        Utility.AddChild(iCostumeIcon.gameObject, mSectionInfo[(int)eSectionInfo.TitilePropsPreview_Icon], false);
                    }
                });
            }
            else
            {
                CacheIcon_SubUI _icon = (mSectionInfo[(int)eSectionInfo.TitilePropsPreview_Icon]).GetorAddComponent<CacheIcon_SubUI>();
                _icon.SetIcon(mSectionData.chgToObjID.ToPreviewBase(1));
            }
        }
    }

    /// <summary>
    /// Decides whether the section can be played, fills the no-play text, and sets which of the
    /// ready, one-sweep and ten-sweep buttons show for the current difficulty.
    /// </summary>
    void CheckIsCanPlay()
    {
        if (mSectionData == null) return;
        bool    _isOpen = mSectionData.IsOpen;

        if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily || mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
        {
            // In Daily and Activity, the ten-sweep label shows the area limit as its count.
            GetGO(mBtns[(int)eSectionBtn.TenSweep_Btn_Lock].transform, "Text_Lock").SetText(
                eGameText.UIPhrase.Stage.sweep_count, mSectionData.areaID.arealimit.ToString());

            string rtnStr = string.Empty;
            mNoPlay_Text.gameObject.SetActive(!_isOpen);

            // is any progress can make section not open cant play
            if (!_isOpen)
            {
                // A closed section shows the level requirement when the player's level is below
                // it, and a generic section lock otherwise.
                if (Singleton<PlayerModule>.Ins.lv < mSectionData.LVRequire)
                {
                    rtnStr = GetGameText(eGameText.UIPhrase.Stage.level_lock, mSectionData.LVRequire.ToString());
                }
                else
                {
                    rtnStr = GetGameText(eGameText.UIPhrase.Stage.level_lock_section);
                }
            }
            else if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily)
            {
                // An open Daily section with no daily count left is treated as closed, and all
                // three buttons are hidden.
                if (mStageModule.LastDailyCount <= 0)
                {
                    mNoPlay_Text.gameObject.SetActive(true);
                    _isOpen = false;
                    rtnStr = GetGameText(eGameText.UIPhrase.Stage.daily_noCountPlay);
                    mBtns[1].SetActive(false);
                    mBtns[2].SetActive(false);
                    mBtns[0].SetActive(false);
                }
            }
            else
            {
                // In Activity, the area's remaining count plays the same role as the daily count.
                if (mStageModule.NowActiviyArea.GetRemainCount <= 0)
                {
                    mNoPlay_Text.gameObject.SetActive(true);
                    _isOpen = false;
                    rtnStr = GetGameText(eGameText.UIPhrase.Stage.activity_noCountPlay);
                    mBtns[1].SetActive(false);
                    mBtns[2].SetActive(false);
                    mBtns[0].SetActive(false);
                }
            }
            mNoPlay_Text.text = rtnStr;
        }
        else
        {
            // Other difficulties look the area up in the full area list. A negative area state
            // marks the area as locked and shows its unlock level.
            var area = Singleton<StageModule>.Ins.GetAllAreaList().Find(x => x.areaID == mSectionData.areaID.areaID);
            if (area.areaState < 0)
            {
                _isOpen = false;
                mNoPlay_Text.text = GetGameText(eGameText.UIPhrase.Stage.level_lock, area.unlockLV.ToString());
                mNoPlay_Text.gameObject.SetActive(true);
            }
            else
            {
                // Here the section state and level only set the no-play text; the buttons still
                // follow IsOpen unless the area was locked.
                if (mSectionData.sectionState >= 0)
                {
                    if (Singleton<PlayerModule>.Ins.lv >= mSectionData.LVRequire)
                    {
                        mNoPlay_Text.gameObject.SetActive(false);
                    }
                    else
                    {
                        mNoPlay_Text.text = GetGameText(eGameText.UIPhrase.Stage.level_lock, mSectionData.LVRequire.ToString());
                        mNoPlay_Text.gameObject.SetActive(true);
                    }

                }
                else
                {
                    mNoPlay_Text.text = GetGameText(eGameText.UIPhrase.Stage.level_lock_section);
                    mNoPlay_Text.gameObject.SetActive(true);
                }
            }
        }

        // A closed section hides the ready and both sweep buttons. An open one picks them by
        // difficulty below.
        if (!_isOpen)
        {
            mBtns[1].SetActive(false);
            mBtns[2].SetActive(false);
            mBtns[0].SetActive(false);
        }
        else
        {
            if (mStageModule.nowStageDifficulty == eStageDifficulty.Hard || mStageModule.nowStageDifficulty == eStageDifficulty.Normal || 
                mStageModule.nowStageDifficulty == eStageDifficulty.Elite)
            {
                mBtns[1].SetActive(true);
                mBtns[2].SetActive(true);

                // The sweep backgrounds show only when the section costs energy and needs no sweep
                // item.
                if (mSectionData.sweepRequireItemAmount <= 0)
                {
                    if (mSectionData.energyCost <= 0)
                    {
                        var bg = GetGO(mBtns[1].transform, "BG"); bg.SetActive(false);
                        var bg2 = GetGO(mBtns[2].transform, "BG"); bg2.SetActive(false);
                    }
                    else
                    {
                        var bg = GetGO(mBtns[1].transform, "BG"); bg.SetActive(true);
                        var bg2 = GetGO(mBtns[2].transform, "BG"); bg2.SetActive(true);
                    }
                }
            }
            else if (mStageModule.nowStageDifficulty == eStageDifficulty.Daily)
            {
                // Daily offers only the one-run sweep, with its background following the energy
                // cost.
                mBtns[2].SetActive(false);

                if (mSectionData.energyCost <= 0)
                {
                    var bg = GetGO(mBtns[1].transform, "BG"); bg.SetActive(false);
                }
                else
                {
                    var bg = GetGO(mBtns[1].transform, "BG"); bg.SetActive(true);
                }
            }
            else if (mStageModule.nowStageDifficulty == eStageDifficulty.Activity)
            {
                mBtns[1].SetActive(false);
                mBtns[2].SetActive(false);
            }
            else
            {
                // Any other difficulty shows both sweep buttons unless the section state is Lock.
                mBtns[1].SetActive(mSectionData.sectionState != StageModule.eSectionStateType.Lock.GetHashCode());
                mBtns[2].SetActive(mSectionData.sectionState != StageModule.eSectionStateType.Lock.GetHashCode());
            }

            // When opened from GetMaterial, the ready button stays hidden even for an open
            // section.
            if (mOpenFrom == eStage_OpenFrom.GetMaterial)
            {
                mBtns[0].SetActive(false);
            }
            else
            {
                mBtns[0].SetActive(_isOpen);
            }
        }
    }

    /// <summary>
    /// Called once per finished load. It uses &lt;= 0 so the end actions still run if the count
    /// drops past zero. The first batch after a show starts the intro; later batches only reset the
    /// scrolls.
    /// </summary>
    void CheckLoading()
    {
        mNeedLoadingCount--;
        if (mNeedLoadingCount <= 0)
        {
            if (mNeedShowStageAnima)
            {
                mNeedShowStageAnima = false;
                TeldatiaThread.Start(DelayShowUI());
            }
            else
            {
                TeldatiaThread.Start(DelayResetPos());
            }
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        }
    }

    /// <summary>
    /// Replays the intro only when the animation object is inactive in the hierarchy; otherwise
    /// nothing happens, including the scroll reset.
    /// </summary>
    IEnumerator DelayShowUI()
    {
        GameObject _levelAnimaGo = GetGO("Level_LevelClass_close1");
        if (!_levelAnimaGo.activeInHierarchy)
        {
            // Turning it off and on across a frame restarts the Animator, so the cross-fade to
            // "In" plays from the start.
            _levelAnimaGo.SetActive(false);
            yield return null;
            _levelAnimaGo.SetActive(true);

            if (_levelAnimaGo != null)
            {
                Animator _animator = _levelAnimaGo.GetComponent<Animator>();
                if (_animator != null)
                {
                    _animator.CrossFade("In", 0.2f);
                }
            }

            // Waiting several frames lets the newly added icons be laid out before the scroll
            // positions are reset.
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            yield return null;
            ResetItemAndHeroPos();
        }
    }

    /// <summary>
    /// Same frame wait as DelayShowUI, without the animation.
    /// </summary>
    IEnumerator DelayResetPos()
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        ResetItemAndHeroPos();
    }

    /// <summary>
    /// A horizontalNormalizedPosition of 0 moves each scroll view to its left edge. Either scroll
    /// rect may be missing, in which case it is skipped.
    /// </summary>
    void ResetItemAndHeroPos()
    {
        ScrollRect _targetScroll = mDropItemList[(int)eDropItems.Content].transform.parent.GetComponent<ScrollRect>();
        if (_targetScroll != null)
        {
            _targetScroll.horizontalNormalizedPosition = 0.0f;
        }

        _targetScroll = mCommandHeroList[(int)eCommandHeross.HeroContent].transform.parent.GetComponent<ScrollRect>();
        if (_targetScroll != null)
        {
            _targetScroll.horizontalNormalizedPosition = 0.0f;
        }
    }

    /// <summary>
    /// Clones the drop template under Content and returns its "Icon_root" child. The callers
    /// activate that root only after the icon arrives.
    /// </summary>
    GameObject AddItemCopy()
    {
        GameObject _Go = Object.Instantiate(mDropItemList[(int)eDropItems.Item_Copy]);
        Utility.AddChild(_Go, mDropItemList[(int)eDropItems.Content], false);
        GameObject _IconRoot = GetGO(_Go.transform, "Icon_root");
        return _IconRoot;
    }

    /// <summary>
    /// A null item returns before the copy is created and before any count is consumed.
    /// ShowSectionInfo still incremented mNeedLoadingCount for it.
    /// </summary>
    void AddDropItems(ItemClass iItemC)
    {
        if (iItemC == null) return;
        GameObject _IconRoot = AddItemCopy();
        Singleton<GlobalIconModule>.Ins.GetItemIcon(iItemC, (iItem, iItemIcon) =>
        {
            CheckLoading();
            Utility.AddChild(iItemIcon.gameObject, _IconRoot, false);
            _IconRoot.SetActive(true);
        });
    }

    void AddDropEquip(EquipClass iEquipC)
    {
        if (iEquipC == null)
            return;

        GameObject _IconRoot = AddItemCopy();
        Singleton<GlobalIconModule>.Ins.GetEquipIcon(iEquipC, (iEquip, iEquipIcon) =>
        {
            CheckLoading();
            Utility.AddChild(iEquipIcon.gameObject, _IconRoot, false);
            _IconRoot.SetActive(true);
        });
    }

    void AddDropRole(RoleClass iRoleC)
    {
        if (iRoleC == null) return;
        GameObject _IconRoot = AddItemCopy();
        // Role drops are turned into a RoleMain before requesting the icon, which is then set to a
        // non-role icon type.
        RoleMain _HeroMain = iRoleC.ToRoleLvCstrct();
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_HeroMain, (iRoleMain, iRoleMainIcon) =>
        {
            CheckLoading();
            iRoleMainIcon.SetIconType_Role(false);
            Utility.AddChild(iRoleMainIcon.gameObject, _IconRoot, false);
            _IconRoot.SetActive(true);
        }, false, true);
    }

    void AddDropCostom(CostumeClass iCosC)
    {
        if (iCosC == null) return;
        GameObject _IconRoot = AddItemCopy();

        // Costume icons use a temporary Costume built from the drop's id and sid in the have
        // state.
        Costume _tempCstm = new Costume(iCosC.costumeID, iCosC.costumeSid, eCostumeState.have);
        Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_tempCstm, (iCostume, iCostumeIcon) =>
        {
            CheckLoading();
            Utility.AddChild(iCostumeIcon.gameObject, _IconRoot, false);
            _IconRoot.SetActive(true);
        });
    }

    /// <summary>
    /// The text "-1" hides the tip panel; any other string is shown as the tip.
    /// </summary>
    void SetTipTitle(string iTitle)
    {
        if (mSectionTip_Text != null)
        {
            bool _isTip = iTitle != "-1";
            mSectionTip_Text.transform.parent.gameObject.SetActive(_isTip);

            if (_isTip)
            {
                mSectionTip_Text.text = iTitle;
            }
        }
    }

    /// <summary>
    /// Shows recommended heroes. It reuses RoleMainIcon objects pooled in mCommandHeroIconList and
    /// creates new ones asynchronously for indexes past the pool.
    /// </summary>
    void SetCommandHero(int[] iHeros)
    {
        int _realNum = 0;
        // A null or empty array, or -1 as the first id, hides the hero block and the "more"
        // marker.
        if (iHeros == null || iHeros.Length == 0 || iHeros[0] == -1)
        {
            mCommandHeroList[(int)eCommandHeross.Hero_Data].SetActive(false);
            mCommandHeroList[(int)eCommandHeross.MoreHero].SetActive(false);
        }
        else
        {
            // The "more" marker shows for three or more heroes.
            mCommandHeroList[(int)eCommandHeross.MoreHero].SetActive(iHeros.Length >= 3);
            // Every pooled icon and its Hero_Copy parent is hidden first, so heroes left from a
            // previous section do not stay visible.
            foreach (var item in mCommandHeroIconList)
            {
                if (item != null)
                {
                    item.gameObject.SetActive(false);
                    item.gameObject.transform.parent.gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < iHeros.Length; i++)
            {
                // Past the pool, this iteration skips the _realNum increment below. The creation
                // callback reads and advances the captured _realNum itself. Example: pool 1, 3
                // heroes; index 0 takes hero 0, then the two callbacks take heroes 1 and 2 in the
                // order they run.
                if (i >= mCommandHeroIconList.Count)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("RoleMainIcon", (go) =>
                    {
                        if (go != null)
                        {
                            RoleMainIcon item = go.GetorAddComponent<RoleMainIcon>();
                            if (item != null)
                            {
                                // Each new icon gets a fresh Hero_Copy under HeroContent, joins
                                // the pool, and is set up with the level and stars hidden and a
                                // long press into the library.
                                if (_realNum < iHeros.Length)
                                {

                                    RoleMain temp = new RoleMain(iHeros[_realNum]);

                                    GameObject _copy = Instantiate(mCommandHeroList[(int)eCommandHeross.Hero_Copy]);
                                    Utility.AddChild(_copy, mCommandHeroList[(int)eCommandHeross.HeroContent], false);
                                    GameObject _parent = GetGO(_copy.transform, "Hero_Icon");
                                    Utility.AddChild(item.gameObject, _parent, false);

                                    mCommandHeroIconList.Add(item);
                                    item.gameObject.SetActive(true);
                                    item.InitRoleMainIcon(temp, (iOldHero, iOldHeroIcon) =>
                                    {
                                        iOldHeroIcon.SetIconType_Role(false);
                                        iOldHeroIcon.SetRoleLv(-1);
                                        iOldHeroIcon.SetStars(-1);
                                        iOldHeroIcon.LongPressEnterLibary();
                                    }, false);
                                    _copy.SetActive(true);
                                }
                                else
                                {
                                    item.gameObject.SetActive(false);
                                }

                                _realNum++;
                            }
                        }
                    }, false);
                    continue;
                }

                // Reused icons reactivate their own Hero_Copy parent and are re-initialized with
                // the new hero id.
                if (_realNum < iHeros.Length)
                {
                    RoleMain temp = new RoleMain(iHeros[_realNum]);
                    mCommandHeroIconList[i].gameObject.transform.parent.gameObject.SetActive(true);
                    mCommandHeroIconList[i].gameObject.SetActive(true);
                    mCommandHeroIconList[i].SetRoleLv(-1);
                    mCommandHeroIconList[i].InitRoleMainIcon(temp, null, false);
                    mCommandHeroIconList[i].SetStars(-1);

                    mCommandHeroIconList[i].LongPressEnterLibary();
                }
                else
                {
                    mCommandHeroIconList[i].gameObject.SetActive(false);
                }

                _realNum++;
            }

            // The hero block is shown even while new icons are still loading.
            mCommandHeroList[(int)eCommandHeross.Hero_Data].SetActive(true);
        }
    }

    /// <summary>
    /// The beneficial and adverse elements each show or hide their own row through
    /// SetIcon_adviseElement.
    /// </summary>
    void SetIcon_AdviseElement()
    {
        SetIcon_adviseElement(eSectionInfo.Benefit, mSectionData.beneficial);
        SetIcon_adviseElement(eSectionInfo.UnBenefit, mSectionData.adverse);
    }

    /// <summary>
    /// Chooses which item's owned count to show next to the sweep buttons. Activity hides it. A
    /// section's own sweep item wins; otherwise an energy cost picks the special section's item or
    /// the fixed item ID.
    /// </summary>
    void SetSweepItemNum()
    {
        if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
        {
            mScrollNum_Text.transform.parent.gameObject.SetActive(false);
            return;
        }

        if (mSectionData.sweepRequireItemAmount <= 0)
        {
            if (mSectionData.energyCost <= 0)
            {
                mScrollNum_Text.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                var data = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(mSectionData.sectionID);
                // Sections with no special data fall back to the fixed item ID, and the row hides
                // if that item's data is missing.
                if (data == null)
                {
                    ItemData _data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, 200000002);

                    if (_data == null)
                    {
                        mScrollNum_Text.transform.parent.gameObject.SetActive(false);
                        return;
                    }

                    ShowNeedSweepItemAllCount(_data.uiAssetID, 200000002);
                }
                else
                {
                    // A special section with no positive energyItemRequir hides the count.
                    if (data.energyItemRequir <= 0)
                    {
                        mScrollNum_Text.transform.parent.gameObject.SetActive(false);
                        return;
                    }

                    ItemData _data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, data.energyItemRequir);

                    ShowNeedSweepItemAllCount(_data.uiAssetID, data.energyItemRequir);
                }
            }
        }
        else
        {
            ShowNeedSweepItemAllCount(mSectionData.sweepRequireItem.uiAssetID, mSectionData.sweepRequireItem.itemID);
        }
    }

    /// <summary>
    /// Shows the row, loads the item's icon into mRoot_SweepItem, and writes how many of the item
    /// the player owns.
    /// </summary>
    void ShowNeedSweepItemAllCount(string iSweepItemUIID, int iSweepItemID)
    {
        mScrollNum_Text.transform.parent.gameObject.SetActive(true);

        var item = mRoot_SweepItem.GetorAddComponent<SimpleIcon>();
        item.SetIcon(iSweepItemUIID.ToString(), iGo => 
        {
            if (iGo != null)
            {
                Utility.AddChild(iGo, mRoot_SweepItem, false);
            }
        });
        
        int _totalHaveSweepItemNum = Singleton<ItemModule>.Ins.GetItem(iSweepItemID).amount;
        // Amounts of 10000 or more show the ninety_nine text instead of the number; for example,
        // 12000 shows that text and 9999 shows "9999".
        string _mScrollNum_TextChangedString = _totalHaveSweepItemNum >= 10000 ? 
            GetGameText(eGameText.UIPhrase.Global.ninety_nine) : _totalHaveSweepItemNum.ToString();

        mScrollNum_Text.text = _mScrollNum_TextChangedString;
    }

    /// <summary>
    /// Shows the three star conditions. A star image lights when its starCount entry is positive,
    /// and each condition's description text is shown beside it.
    /// </summary>
    void SetStarCount()
    {
        if (mSectionData == null) return;
        // Missing entries are filled with 0 in the section data itself, so the sweep handlers'
        // sums and the index below both see at least three entries.
        if (mSectionData.starCount == null) mSectionData.starCount = new List<int>();

        for (int i = 0; i < FullStarCount; i++)
        {
            if (mSectionData.starCount.Count <= i)
            {
                mSectionData.starCount.Add(0);
            }

            GameObject _parent = null;
            string _dec = string.Empty;

            // Slots 0, 1 and 2 map to Star1, Star2 and Star3 with starCondition1, starCondition2
            // and starCondition3.
            if (i == 0) { _parent = mSectionInfo[(int)eSectionInfo.Star1]; _dec = mSectionData.starCondition1.GetRealDesc(); }
            else if (i == 1) { _parent = mSectionInfo[(int)eSectionInfo.Star2]; _dec = mSectionData.starCondition2.GetRealDesc(); }
            else { _parent = mSectionInfo[(int)eSectionInfo.Star3]; _dec = mSectionData.starCondition3.GetRealDesc(); }

            if (_parent == null) continue;
            GameObject _actImg = GetGO(_parent.transform, "Star");
            Text _text = GetGO(_parent.transform, "Text").GetComponent<Text>();

            if (_actImg != null)
            {
                _actImg.SetActive(mSectionData.starCount[i] > 0);
            }
            if (_text != null)
            {
                _text.text = _dec;
            }
        }
    }
    #endregion

    /// <summary>
    /// Shows the leader's level, name and stars, and loads its 3D model into the render camera's
    /// root. Both checks below return before the pending-load count is raised.
    /// </summary>
    void Add3DModel()
    {
        if (mSectionData == null)
            return;

        if (mModel_Plane == null)
            return;

        int _LeaderLv;
        int _Star;
        // The leader's level and star count come back through out parameters; a null leader still
        // fills them for the text above.
        RoleMain _LeaderRoleMain = mSectionData.GetLeaderRoleMain(out _LeaderLv, out _Star);

        GameObject _Monster_Data = GetGO("Monster_Data");

        if (_Monster_Data != null)
        {
            _Monster_Data.SetActive(true);
            GetGO(_Monster_Data.transform, "Lv_Text").SetText(eGameText.UIPhrase.Global.lv_text, _LeaderLv);
            GetGO(_Monster_Data.transform, "Name_Text").SetText(_LeaderRoleMain != null ? _LeaderRoleMain.Name3D_byQuality : string.Empty);

            // Toggles MStar1 to MStar6; for example, _Star 4 shows MStar1 to MStar4 and hides the
            // other two.
            for (int i = 0; i < FullStarCount * 2; i++)
            {
                GameObject go = GetGO(_Monster_Data.transform, "MStar" + (i + 1));
                if (go != null)
                    go.SetActive(_Star > i);
            }

        }

        // Counts the model load. Both branches below call CheckLoading exactly once to balance it.
        mNeedLoadingCount++;

        if (_LeaderRoleMain != null)
        {
            Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(_LeaderRoleMain.ModelID_Origin, (_3DModel) =>
            {
                CheckLoading();
                Utility.AddChild_OnlyMe(_3DModel, mModel_Plane);

                // Takes the first RoleMainData row for the model id. Its bodySize picks the camera
                // anchor: 1 uses STransform, 3 uses BTransform, and any other value uses
                // MTransform.
                int _goBodySize = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey <List<RoleMainData>>(
                    ExcelEnum.RoleMainData.roleModelID, _LeaderRoleMain.ModelID_Origin, true)[0].info.bodySize;
                GameObject _camera = GetGO(Singleton<StageModule>.Ins.SectionGO.transform, "RTCamera");
                if (_goBodySize == 1)
                {
                    Utility.AddChild_OnlyMe(_camera, GetGO(Singleton<StageModule>.Ins.SectionGO.transform, "STransform"));
                }
                else if (_goBodySize == 3)
                {
                    Utility.AddChild_OnlyMe(_camera, GetGO(Singleton<StageModule>.Ins.SectionGO.transform, "BTransform"));
                }
                else
                {
                    Utility.AddChild_OnlyMe(_camera, GetGO(Singleton<StageModule>.Ins.SectionGO.transform, "MTransform"));
                }

                // The loaded model becomes the target of the rotate component added in Awake, with
                // a value of 10, and the plane showing the camera texture is revealed.
                mRenderTextureGo.GetComponent<ModelRotateComponent>().SetRotateModel(_3DModel, 10f);
                mRenderTextureGo.gameObject.SetActive(true);

            }, false);
        }
        else
        {
            // With no leader, the load count is released at once and the model plane stays hidden.
            CheckLoading();
            mRenderTextureGo.gameObject.SetActive(false);
        }
    }
    #endregion
}
