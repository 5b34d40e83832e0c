/*
 * Drives the Yimo side panel: the activity banner and its countdown, the player's rank, score and
 * kill-count chests, the remaining-attack counter, and the store, rank and buy-count buttons.
 * InitOtherUI runs Init to cache child objects by enum name and set the fixed label texts, then
 * fills every section and wires the buttons; UpdateOtherUI refills the sections without rewiring
 * the buttons. Update keeps two one-second timers: one refreshes both countdown texts, the other
 * cycles the rank icon and name through the leading entries of the module's rank list. Chest
 * clicks and the buy-count button send requests through YimoBattleModule and, when the server
 * replies, hide the loading view that the click showed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

public class YimoOtherInfo_SubUI : SubUIBase {
    #region Private Parm
    /// <summary>
    /// Child objects are found by the names of these members, so each name must match a child of
    /// this panel; None and Max only bound the range and are never looked up.
    /// </summary>
    public enum eActiveGos
    {
        None = -1,
        Go_Activity = 0,
        Text_ActivityTime = 1,
        Root_Banner = 2,
        ActivtyTitle_Text = 3,
        Max
    }

    public enum eOtherGos
    {
        None = -1,
        Text_RemainCount = 0,
        Text_CountDownTime = 1,
        Btn_AddCount = 2,
        Btn_Store = 3,
        Btn_Rank = 4,
        AttackNumName_Text = 5,
        TimeName_Text = 6,
        StoreText = 7,
        RankingText = 8,
        Max
    }

    public enum eRankGos
    {
        None = -1,
        Img_ChestBar = 0,
        Go_Box1 = 1,
        Go_Box2 = 2,
        Go_Box3 = 3,
        Text_MyRank = 4,
        MyRank_Text = 5,
        Text_MyScore = 6,
        MyScore_Text = 7,
        Root_RankIcon = 8,
        Text_MyName = 9,
        Attack_Text = 10,
        Max,
    }

    #endregion

    #region Parm

    /// <summary>
    /// Filled by Init and indexed by casting eActiveGos; RankGos and OtherGos below work the same
    /// way with eRankGos and eOtherGos.
    /// </summary>
    public GameObject[] ActivityGos;

    public GameObject[] RankGos;

    public GameObject[] OtherGos;

    /// <summary>
    /// Stays null until Init runs, so Update does not tick the countdowns before then.
    /// </summary>
    private Text mCountDowNText = null;

    /// <summary>
    /// Minimum number of chest entries Set_RankGo needs before it draws the chest row.
    /// </summary>
    private const int mDefChestCount = 3;
    private bool mIsinit = false;

    /// <summary>
    /// Seconds between countdown refreshes in Update; a next time of -1 makes the first frame
    /// refresh at once.
    /// </summary>
    float mGapTime = 1f;
    float mNextTime = -1f;
    float mGapRankTime = 1f;
    float mNextRankTime = -1f;

    YimoBattleModule mYimoMd = null;
    YimoBossMember mNowBossM = null;

    SimpleIcon mRankIcon = null;
    RoleMainIcon mRankRoleIcon = null;
    /// <summary>
    /// Index of the rank entry shown last; starts at -1 so that the first UpdateRankUI call shows
    /// entry 0.
    /// </summary>
    int mRankIndex = -1;
    #endregion
    private static Action<OpenYimoRewardRes> onOpenRewardBox;
    private static Action<Store_UIView> onOpenStoreUIView;
    private static Action<Yimo_RankUI> onOpenRankUI;
    #region 輔助

    /// <summary>
    /// Returns the member names of T minus None and Max (compared case-insensitively), in
    /// declaration order; because these enums start at 0 after None, position k in the result
    /// matches the member whose value is k, provided GetGOs keeps the order of the names.
    /// </summary>
    private string[] EnumToStringArray<T>() //enum split file name
    {
        List<string> folders = new List<string>();
        foreach (string name in Enum.GetNames(typeof(T))) {
            if (name == null)
                continue;

            string sName = name.ToString().ToLower();
            if (sName != "none" && sName != "max")
                folders.Add(name.ToString());
        }
        return folders.ToArray();
    }
    #endregion
    /// <summary>
    /// Child "AddImageOff" of the add-count button (OtherGos[2] is Btn_AddCount); its active state
    /// also decides whether OnClick_AddCount allows a purchase.
    /// </summary>
    private GameObject ClickGO_BuyChallenge_OffState
    {
        get { return GetGO(OtherGos[2].transform, "AddImageOff"); }
    }

    private void Awake() {
        mIsinit = false;
    }

    private void Update() {
        // Countdown texts refresh at most once per mGapTime seconds, and only once Init has found
        // the countdown text.
        if (mNextTime <= 0 || Time.time >= mNextTime) {
            if (mCountDowNText != null)
            {
                mNextTime = Time.time + mGapTime;
                UpdateOther_CountDownText();
                UpdateActivity_TimeText();
            }
        }
        // Only starts cycling once rank data exists; while the list is empty the timer stays
        // unarmed and is checked again every frame.
        if (mNextRankTime <= 0 || Time.time >= mNextRankTime)
        {
            if (Singleton<YimoBattleModule>.Ins.YimoRankDatas.Count > 0)
            {
                mNextRankTime = Time.time + mGapRankTime;
                UpdateRankUI();
            }
        }
    }

    void Init() {
        if (mIsinit)
            return;

        mYimoMd = Singleton<YimoBattleModule>.Ins;
        // GetGOs is given names in enum order, so the cast enum values used below index these
        // arrays.
        ActivityGos = GetGOs(transform, EnumToStringArray<eActiveGos>());
        RankGos = GetGOs(transform, EnumToStringArray<eRankGos>());
        OtherGos = GetGOs(transform, EnumToStringArray<eOtherGos>());
        mCountDowNText = OtherGos[(int)eOtherGos.Text_CountDownTime].GetComponent<Text>();

        ExtendFunction.SetText(ActivityGos[(int)eActiveGos.ActivtyTitle_Text], GetGameText(eGameText.UIPhrase.Yimo.activity_now));
        ExtendFunction.SetText(RankGos[(int)eRankGos.Attack_Text], GetGameText(eGameText.UIPhrase.Yimo.kill_all_server_today));
        ExtendFunction.SetText(RankGos[(int)eRankGos.MyRank_Text], GetGameText(eGameText.UIPhrase.Yimo.my_rank));
        ExtendFunction.SetText(RankGos[(int)eRankGos.MyScore_Text], GetGameText(eGameText.UIPhrase.Yimo.count_point));
        ExtendFunction.SetText(OtherGos[(int)eOtherGos.AttackNumName_Text], GetGameText(eGameText.UIPhrase.Yimo.attack_count));
        ExtendFunction.SetText(OtherGos[(int)eOtherGos.TimeName_Text], GetGameText(eGameText.UIPhrase.Yimo.end_count_down));
        ExtendFunction.SetText(OtherGos[(int)eOtherGos.StoreText], GetGameText(eGameText.UIPhrase.Yimo.yimo_store));
        ExtendFunction.SetText(OtherGos[(int)eOtherGos.RankingText], GetGameText(eGameText.UIPhrase.Yimo.yimo_rank));

        // Both buttons' red-dot markers start hidden; this code never shows them again.
        GameObject RedImg = GetGO(OtherGos[(int)eOtherGos.Btn_Store].transform, "RedPoint");
        if (RedImg != null)
        {
            RedImg.SetActive(false);
        }

        RedImg = GetGO(OtherGos[(int)eOtherGos.Btn_Rank].transform, "RedPoint");
        if (RedImg != null)
        {
            RedImg.SetActive(false);
        }
    }

    public void InitOtherUI() {
        Init();

        // The boss data is read again on each init or update, because Set_ActivityGo and
        // Set_RankGo test it.
        mNowBossM = mYimoMd.NowBossData;

        Set_ActivityGo();
        Set_RankGo();
        Set_OtherBtn();
        Set_OtherGo();
    }


    public void UpdateOtherUI() {
        mNowBossM = mYimoMd.NowBossData;

        Set_ActivityGo();
        Set_RankGo();
        Set_OtherGo();
    }

    /// <summary>
    /// Shows one ranking entry at a time, wrapping at the list size or at 10, whichever is smaller:
    /// with 4 entries the shown index runs 0,1,2,3,0; with 25 entries it runs 0 to 9 and then back
    /// to 0.
    /// </summary>
    private void UpdateRankUI()
    {
        var allRankDatas = Singleton<YimoBattleModule>.Ins.YimoRankDatas;
        mRankIndex = mRankIndex + 1;
        if (mRankIndex >= allRankDatas.Count || mRankIndex >= 10)
        {
            mRankIndex = 0;
        }
        YimoRankInfoMember Current_Num_RankData = allRankDatas[mRankIndex];
        mRankIcon = RankGos[(int)eRankGos.Root_RankIcon].GetorAddComponent<SimpleIcon>();
        mRankIcon.SetRankIcon(Current_Num_RankData.Ranking);
        ExtendFunction.SetText(RankGos[(int)eRankGos.Text_MyName], Current_Num_RankData.Name);
    }

    private void Set_ActivityGo() {
        if (mNowBossM == null || mNowBossM.BossData == null)
            SetActivityStatus(false);

        // The module's open flag decides what is finally shown; UpdateActivity_TimeText sets it
        // again on each tick.
        SetActivityStatus(mYimoMd.YimoActivity.IsOpen);

        UpdateActivity_TimeText();

        // The banner is fetched asynchronously by its name; the image object is turned on even
        // when the download returns no sprite, in which case the previous sprite stays.
        if (!string.IsNullOrEmpty(mYimoMd.YimoActivity.BannerStr)) {
            Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(mYimoMd.YimoActivity.BannerStr, (iSpri) => {
                Image iImage = ActivityGos[(int)eActiveGos.Root_Banner].GetComponent<Image>();
                if (iImage != null) {
                    if (iSpri != null) {
                        iImage.sprite = iSpri;
                    } else
                        Debug.LogError("檔案下載錯誤~!!請檢察");

                    iImage.gameObject.SetActive(true);
                }
            });
        }
    }

    /// <summary>
    /// Refreshes the open state and, while the activity is open, the remaining time; closed
    /// activities keep their old text but the activity object is hidden.
    /// </summary>
    private void UpdateActivity_TimeText() {
        if (mYimoMd == null)
            return;

        TimeSpan iCountTime = mYimoMd.YimoActivity.GetCountDownTime();

        SetActivityStatus(mYimoMd.YimoActivity.IsOpen);

        if (mYimoMd.YimoActivity.IsOpen) {
            // Hours come from TotalHours rounded down, so periods longer than a day keep counting
            // in hours: 1 day 2 h 5 min 9 s gives 26, 5, 9.
            ActivityGos[(int)eActiveGos.Text_ActivityTime].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.TrainingUI.form_countdown_time), Math.Floor(iCountTime.TotalHours), iCountTime.Minutes, iCountTime.Seconds);
        }
    }

    private void SetActivityStatus(bool iStatus) {
        if (ActivityGos != null) {
            if (ActivityGos[(int)eActiveGos.Go_Activity] != null) {
                ActivityGos[(int)eActiveGos.Go_Activity].SetActive(iStatus);
            }
        }
    }

    /// <summary>
    /// Without current boss data the rank section keeps its previous values.
    /// </summary>
    private void Set_RankGo() {
        if (mNowBossM == null || mNowBossM.BossData == null)
            return;

        RankGos[(int)eRankGos.Text_MyName].GetComponent<Text>().text = Singleton<PlayerModule>.Ins.Name;

        // A negative rank means the player has no ranking yet and shows the localized no-ranking
        // text instead of a number.
        RankGos[(int)eRankGos.Text_MyRank].GetComponent<Text>().text = mYimoMd.NowRank < 0 ? GetGameText(eGameText.UIPhrase.Global.no_ranking) : mYimoMd.NowRank.ToString();
        RankGos[(int)eRankGos.Text_MyScore].GetComponent<Text>().text = mYimoMd.NowScore.ToString();

        // The chest row is drawn only when at least mDefChestCount chests exist; otherwise an
        // error is logged and the bar is left unchanged.
        if (mYimoMd.ChestData == null || mYimoMd.ChestData.Count < mDefChestCount) {
            Debug.LogError("寶箱數量設定錯誤");
            return;
        }

        SetChestGo();
    }

    /// <summary>
    /// Draws each chest into Go_Box1 + i and sets the progress bar to the share of drawn chests
    /// that are reached (claimable or claimed).
    /// </summary>
    private void SetChestGo() {
        int iLightCount = 0;
        int iReqCount = 0;

        for (int i = 0; i < mYimoMd.ChestData.Count; i++) {
            // Only chests that were actually drawn (chest, reward and slot object all present)
            // count toward the bar's denominator.
            if (SetChestGo(i, RankGos[(int)eRankGos.Go_Box1 + i], mYimoMd.ChestData[i])) {
                iLightCount += 1;
            }

            if (mYimoMd.ChestData[i].Status == YimoChestMember.eStatus.CanGetNotOpen || mYimoMd.ChestData[i].Status == YimoChestMember.eStatus.Get) {
                iReqCount += 1;
            }
        }

        float iValue = 0;

        if (iLightCount > 0 && iReqCount > 0) {
            // Example: 3 chests drawn, 2 of them claimable or claimed, gives a fill of 2/3 ≈ 0.67;
            // the cap at 1 keeps the fill in range if more chests are reached than were drawn.
            iValue = Mathf.Min(iReqCount / (float)iLightCount, 1.0f);
        }

        SetImageFillment(RankGos[(int)eRankGos.Img_ChestBar].GetComponent<Image>(), iValue);
    }

    /// <summary>
    /// Shows exactly one of the lock, open and empty states from the chest status, labels the chest
    /// with its required kill count, and sets both click handlers; iNum is the chest's index and is
    /// sent as-is when the chest is claimed.
    /// </summary>
    private bool SetChestGo(int iNum, GameObject iGo, YimoChestMember iChest) {
        if (iChest == null || iChest.Reward == null || iGo == null)
            return false;

        GameObject iLock = GetGO(iGo.transform, "Chest_lock");
        GameObject iOpen = GetGO(iGo.transform, "Chest_open_all");
        GameObject iGet = GetGO(iGo.transform, "Chest_empty");
        Text iText = GetGO(iGo.transform, "Step_Chest_Text").GetComponent<Text>();

        // Any status other than these three leaves all three state objects hidden.
        iLock.SetActive(iChest.Status == YimoChestMember.eStatus.None);
        iOpen.SetActive(iChest.Status == YimoChestMember.eStatus.CanGetNotOpen);
        iGet.SetActive(iChest.Status == YimoChestMember.eStatus.Get);
        iText.text = iChest.Reward.killCount.ToString();

        // The rewards come from settings rows that share the chest's other-reward ID; the dialog
        // type is chosen from the status when clicked: claimable chests get a two-button dialog
        // that claims on confirm, while locked or already-claimed chests only show the rewards.
        iLock.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = delegate {
            List<OtherRewardData> RewardList = Singleton<SettingsModule>.Ins.GetSettingsData<OtherRewardData>().FindAll(x => x.otherRewardID == iChest.Reward.killReward.otherRewardID);

            GetObjClass iClassGetObj = RPSUtility.Convert.ToGetObjClass(RewardList);
            string iChestT = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);
            string iChestMess = GetGameText(eGameText.UIPhrase.Yimo.kill_can_reward, new object[] { iChest.Reward.killCount});
            if (iChest.Status == YimoChestMember.eStatus.CanGetNotOpen) { 
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(iChestT, iChestMess, iClassGetObj, () => {
                    OnClickGetReward(iNum);
                });
            }
            else
                if (iChest.Status == YimoChestMember.eStatus.Get || iChest.Status == YimoChestMember.eStatus.None)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(iChestT, iChestMess, iClassGetObj);
                }
                else 
                {
                    Debug.Log("已經領取了喔~!!");
                }
        };


        // The open-state button always offers the two-button claim dialog for this chest's
        // rewards.
        GetGO(iOpen.transform, "Chest_open").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = delegate {
            string iChestT = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);
            string iChestMess = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_open);

        List<OtherRewardData> RewardList = Singleton<SettingsModule>.Ins.GetSettingsData<OtherRewardData>().FindAll(x => x.otherRewardID == iChest.Reward.killReward.otherRewardID);
        GetObjClass iClassGetObj = RPSUtility.Convert.ToGetObjClass(RewardList);
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(iChestT, iChestMess, iClassGetObj, () => {
                OnClickGetReward(iNum);
            });
        };

        return true;
    }

    /// <summary>
    /// Shows the loading view before the request; the reply handler hides it on both success and
    /// error and flags the module to request a fresh state packet.
    /// </summary>
    private void OnClickGetReward(int iNum) {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Action<OpenYimoRewardRes> onOpenReward = delegate(OpenYimoRewardRes iRes) {
            if (iRes.errorCode == 0)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                Singleton<YimoBattleModule>.Ins.isNeedUpdateStatePacket = true;
                GetObjClass _mergeGetObjToOne = RPSUtility.Convert.GetObjClassMany_to_One(iRes.getList);
                // When the rewards contain new or repeated roles, broadcasts are held back until
                // the role screen and then the item screen close, after which ShowBroadcast
                // resumes them; otherwise only the merged item screen is shown.
                if ((_mergeGetObjToOne.roleList != null && _mergeGetObjToOne.roleList.Count > 0) || iRes.repeatRoleID.Count > 0)
                {
                    Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;
                    Singleton<GlobalUIModule>.Ins.Congradulate_GetNewRole(iRes.getList, iRes.repeatRoleID, delegate(List<bool> iList_ItemFrameHighlight) {
                        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_mergeGetObjToOne, false, delegate {
                            Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                        }, iList_ItemFrameHighlight);
                    });
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iRes.getList));
                }
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                Singleton<YimoBattleModule>.Ins.isNeedUpdateStatePacket = true;
            }
        };

        Singleton<YimoBattleModule>.Ins.Send_OpenYimoRewardPacket(iNum, onOpenReward);
    }

    /// <summary>
    /// Shows the module's countdown while its open-time check passes and clears the text otherwise;
    /// it writes only when the value changed, so the once-per-second calls leave an unchanged label
    /// alone.
    /// </summary>
    private void UpdateOther_CountDownText() {
        if (mYimoMd == null)
            return;

        if (mCountDowNText != null) {
            if (mYimoMd.IsOpenTime()) {
                string iTime = mYimoMd.GetNowCountDownTime();

                if (mCountDowNText.text != iTime)
                    mCountDowNText.text = iTime;
            } else {
                if (mCountDowNText.text != string.Empty) 
                    mCountDowNText.text = string.Empty;
            }
        }
        else
            return;
    }

    /// <summary>
    /// Runs only from InitOtherUI, so the handlers are set once per init rather than on every
    /// UpdateOtherUI.
    /// </summary>
    private void Set_OtherBtn() {		
        OtherGos[(int)eOtherGos.Btn_Store].SetActive(true);
        OtherGos[(int)eOtherGos.Btn_Rank].SetActive(true);
        OtherGos[(int)eOtherGos.Btn_AddCount].SetActive(true);

        OtherGos[(int)eOtherGos.Btn_Store].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Store;
        OtherGos[(int)eOtherGos.Btn_Rank].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Rank;
        OtherGos[(int)eOtherGos.Btn_AddCount].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_AddCount;
    }

    private void Set_OtherGo() {
        int iMaxCount =
                GetOtherSettingValue(eOtherSettings.YimoDailyCountMax);
        ExtendFunction.SetText(OtherGos[(int)eOtherGos.Text_RemainCount],
                GetGameText(eGameText.UIPhrase.Global.fraction, new object[] { mYimoMd.RemainCount.ToString(), iMaxCount.ToString() }));
        // The add-count button turns to its off look once the remaining count reaches the daily
        // maximum; with a maximum of 5 and 5 remaining, the purchase path is blocked.
        ClickGO_BuyChallenge_OffState.SetActive(iMaxCount <= mYimoMd.RemainCount);

    }

    private void OnClick_Store() {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // The loading view stays up until the store view has been created on the UI stack.
        Singleton<LoadingViewModule>.Ins.Loading(true, true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", delegate(Store_UIView sw) {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        }, eStoreSettingsData.YimoStore);
    }

    private void OnClick_Rank() {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading(true, true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Yimo_RankUI>("Yimo_MainUI_Rank", delegate(Yimo_RankUI sw) {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        });
    }

    /// <summary>
    /// 增加挑戰次數
    /// </summary>
    public void OnClick_AddCount() {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        // The off look set by Set_OtherGo blocks buying: a full count shows the attack-count-full
        // tip instead.
        if (!ClickGO_BuyChallenge_OffState.activeSelf)
        {
            // The number of step-price rows for this store ID is the number of extra purchases
            // allowed; once BuyExtraCount reaches it, the cannot-challenge tip is shown.
            List<StepTollSystemData> iSettingMaxCount = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, "570000012", true);

            if (Singleton<YimoBattleModule>.Ins.BuyExtraCount < iSettingMaxCount.Count)
            {
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(GetGameText(eGameText.UIPhrase.Yimo.buy_count_title), GetGameText(eGameText.DialogSentence.message_buy_Yimo_challengeCount, new object[] {
                    Singleton<YimoBattleModule>.Ins.BuyExtraCount.ToString(), iSettingMaxCount.Count.ToString(), Singleton<PlayerModule>.Ins.diamond.amount
                }), Singleton<YimoBattleModule>.Ins.ExtraCountItem.amount, delegate
                {
                    // The purchase runs in order: confirm the cost, pass the diamond check, buy,
                    // then re-request the Yimo state so that the counter is redrawn from fresh
                    // data; the loading view is hidden on every outcome.
                    Singleton<VipModule>.Ins.CheckUseDiamondWindow(Singleton<YimoBattleModule>.Ins.ExtraCountItem.itemID,
                        Singleton<YimoBattleModule>.Ins.ExtraCountItem.amount, delegate ()
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(true, true);
                        Singleton<YimoBattleModule>.Ins.Send_BuyYimoCount(delegate (bool bSuccess)
                        {
                            if (bSuccess)
                            {
                                Singleton<YimoBattleModule>.Ins.Send_GetYimoState(delegate (bool result)
                                {
                                    if (result)
                                    {
                                        Set_OtherGo();
                                        Singleton<LoadingViewModule>.Ins.Loading(false, true);
                                    }
                                    else
                                    {
                                        Singleton<LoadingViewModule>.Ins.Loading(false, true);
                                    }
                                });
                            }
                            else
                            {
                                Singleton<LoadingViewModule>.Ins.Loading(false, true);
                            }
                        });
                    });
                });
            }
            else
                HintViewMessge(eGameText.UIPhrase.Yimo.tip_cant_challenge);
        }
        else
            HintViewMessge(eGameText.UIPhrase.Yimo.tip_atk_count_full);
    }
}
