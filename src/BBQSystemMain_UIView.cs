/*
 * Drives a Unity activity panel where the player picks up to four friends to share a timed meal,
 * pays a diamond cost that depends on the party size, and sends the choice to the server. CreatUI
 * runs InitPrefabView, which binds widgets and calls SetBBQStateUI. When eating is allowed, that
 * method requests the friend list; its reply fills a recycled scroll list, and each row, once its
 * icon loads, adds an EatFriendData record and a click handler. Clicks run SetEatFriendCount,
 * which edits the shared EatFriendID slots and icons and clears the alpha loading overlay once the
 * icon count matches the expected total. The eat button sends the slots to the server and resets
 * the panel on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UISpace;
using UnityEngine.UI;
using static RPSUtility;

public class BBQSystemMain_UIView : SubUIBase, IActivitySubUI
{
    /// <summary>
    /// Number of seats at the meal: index 0 of the slot arrays is the local player and indices 1 to
    /// 4 hold friends, so every friend loop starts at 1.
    /// </summary>
    private const int MAXEatFriend = 5;
    private const int BBQGroupNumer = 2;

    /// <summary>
    /// Ordered to match InvitationText, so each value indexes the top seat objects that GetGOs
    /// returns for those names.
    /// </summary>
    private enum eInvitationFriendType
    {
        None = -1,
        myself = 0,
        friend_1,
        friend_2,
        friend_3,
        friend_4,
        MAX
    }

    /// <summary>
    /// Order must match the name array passed to GetGOs for StartEatBtnGOInfo in InitPrefabView,
    /// because the values are used as indices into that result.
    /// </summary>
    private enum eStartEatBtnGOType
    {
        None = -1,
        Btn_Eat = 0,
        Eat_NumBg,
        Eat_NumText,
        Cost_root,
        Eat_Text,
        Free_Eat_Text,
        MAX
    }

    /// <summary>
    /// Matches the four names given to GetGOs for OneBtnInviteGobj; the two Static setters address
    /// these indices as raw numbers 0 to 3.
    /// </summary>
    private enum eOneBtnInviteType
    {
        None = -1,
        Btn_cancel_on = 0,
        Btn_cancel_off,
        Btn_invitation_on,
        Btn_invitation_off,
        MAX
    }

    private enum eRoleIconInfo
    {
        None = -1,
        icon_Qualitybox = 0,
        Qualitybox_01_Gold,
        icon_Photo,
        TitleLv_Text,
        Lv_Text,
        Select_Tick,
        StarAll,
        MAX
    }

    /// <summary>
    /// Order must match the name array in SetFriendInfo; VipText_Bg, the last value, resolves to
    /// the object named "Vip_Image".
    /// </summary>
    private enum eFriendInfoType
    {
        None = -1,
        bg = 0,
        Select,
        icon_root,
        name_Text,
        Vip_Text,
        Lv_Text,
        LastSeen_Text,
        VipText_Bg,
        MAX
    }

    private enum eGetEnergyGOType
    {
        None = -1,
        Get = 0,
        Get_Text,
        MAX
    }

    /// <summary>
    /// Each value equals the party size it shows: empty is the base plate that stays on, and food_1
    /// to food_5 are picked by SetEatPic for one to five diners.
    /// </summary>
    private enum eFoodType
    {
        None = -1,
        empty = 0,
        food_1,
        food_2,
        food_3,
        food_4,
        food_5,
        MAX
    }

    private enum eFoodAnimatorType
    {
        None = -1,
        Dust = 0,
        Star,
        MAX
    }

    private enum eOneKeyInvitationType
    {
        None = -1,
        OneKeyCancel = 0,
        OneKeyInvitation,
        MAX
    }

    /// <summary>
    /// Seat table: 0 marks an empty seat and any other value is the invited friend's player ID.
    /// Slot 0 is only ever zeroed, so counts and fullness checks skip it.
    /// </summary>
    private int[] EatFriendID = new int[MAXEatFriend];
    /// <summary>
    /// Parallel to EatFriendID: the icon object shown in each friend seat. Cancels destroy these,
    /// and the cancel wait relies on Unity reporting a destroyed object as null.
    /// </summary>
    private GameObject[] FriendIconGobj = new GameObject[MAXEatFriend];

    private GameObject[] EatFriendGobj;
    private GameObject[] OneBtnInviteGobj;
    private GameObject[] StartEatBtnGOInfo;
    private GameObject[] GetEnergyGO;
    private GameObject SubTitleText;
    private GameObject TimeText;
    private GameObject[] FoodGO;
    private GameObject[] FoodAnimator;

    private Animator m_Animator;
    private AnimatorController m_AnimatorController;

    private GameObject m_Top_EatFriendGobj;
    private GameObject NotEatFoodTime;
    private GameObject NotEatFoodText;
    private GameObject ServerTimeText;

    /// <summary>
    /// Selection state per friend, built lazily as scroll rows finish loading icons, so it only
    /// covers friends whose rows have been shown since the last SetFriendList.
    /// </summary>
    private List<EatFriendData> EatFriendList = new List<EatFriendData>();

    private LoopVerticalScrollRect m_loop_ListElmt;

    private GameObject m_FriendScrollRect;

    /// <summary>
    /// Clip names handed to AnimatorController; SetEatPic plays index 1, "food_empty_on".
    /// </summary>
    private string[] AnimatorName = { "food_empty_off", "food_empty_on" };

    /// <summary>
    /// Names of the five seat objects in the top bar; index 0 is the player's own seat.
    /// </summary>
    private string[] InvitationText = { "myself", "friend_1", "friend_2", "friend_3", "friend_4" };

    /// <summary>
    /// Sorted friend list from the server; it is the data source for the scroll list and the upper
    /// bound on how many friends can be selected.
    /// </summary>
    private List<com.teldatia.game.protobuf.FriendClass> FriendClassList = new List<com.teldatia.game.protobuf.FriendClass>();

    private ActivityModule m_ActivityModule;

    /// <summary>
    /// Party size whose food picture is shown when the panel opens, which is the player alone.
    /// </summary>
    private int Defaultanimation = 1;


    /// <summary> 設置選擇好友數量的Local數值 </summary>
    IEnumerator SetEatFriendCount(int iPlayerID, int iAddOrCancelNumber, bool ibool)
    {
        // Expects the player to already have an EatFriendData entry, which SetFriendInfo creates
        // once that row's icon has loaded.
        EatFriendData _eatFriendData = EatFriendList.Where(x => x.playerID == iPlayerID).FirstOrDefault();
        _eatFriendData.iSelectState = ibool;

        var _loopElment = m_loop_ListElmt;
        var _dataIndex = _eatFriendData.iScrollIdx;
        var _scrollingObj = _loopElment.GetDataIndexObject(_dataIndex);

        // Scroll cells are recycled, so the tick is only changed on a cell that is visible now;
        // off-screen rows pick up iSelectState when SetFriendInfo rebinds them.
        if (_scrollingObj.IsExistOnScreen())
        {
            GameObject _scrollUICell = _scrollingObj.objectTransform.Find("icon_root/" + _eatFriendData.iIconObjName).gameObject;
            if (_scrollUICell != null)
                _scrollUICell.GetComponent<PlayerIcon>().SetCheckStatus(ibool);
        }

        // iAddOrCancelNumber is the number of friend icons expected once this change and any
        // started alongside it finish; it decides when the loading overlay is cleared.
        if (ibool)
        {
            //選擇好友
            for (int i = 1; i < EatFriendID.Length; i++)
            {
                // Takes the first empty seat. The ID is written before any yield, so callers see
                // the new count as soon as StartCoroutine returns, which lets the one-key loop
                // move on to the next friend.
                if (EatFriendID[i] == 0)
                {
                    EatFriendID[i] = iPlayerID;
                    GameObject m_AddFriendGBJ = GetGO(EatFriendGobj[i].transform, "root");
                    // The loop exits by break right after this call, so i still names the chosen
                    // seat when the icon callback runs later.
                    StartCoroutine(ChangePlayerIcon(iPlayerID, m_AddFriendGBJ, 
                        (GameObject iNewIconGO) =>
                    {
                        FriendIconGobj[i] = iNewIconGO;

                        //回傳Ture代表都檢查跑好了
                        int m_CorrectNumTure = 0;
                        // Counts loaded friend icons. For example, adding a second friend with one
                        // already shown passes 2, so the overlay clears only when both seats hold
                        // an icon.
                        for (int j = 1; j < FriendIconGobj.Length; j++)
                        {
                            if (FriendIconGobj[j] != null)
                                m_CorrectNumTure++;
                        }

                        if (iAddOrCancelNumber == m_CorrectNumTure)
                            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                    }
                        ));
                    break;
                }
            }
        }
        else
        {
            // No break here: every seat holding this ID is cleared.
            for (int i = 1; i < EatFriendID.Length; i++)
            {
                if (EatFriendID[i] == iPlayerID)
                {
                    EatFriendID[i] = 0;
                    GameObject.Destroy(FriendIconGobj[i]);
                }
            }

            //判斷是否跑好了
            bool m_CancelComplete = false;
            // Unity destroys objects at the end of the frame, so this polls every 0.1 s until the
            // number of surviving icons, 4 minus the nulls, drops to the expected count. For
            // example, removing one of three friends waits for 4 − 2 = 2 icons.
            while (!m_CancelComplete)
            {
                //回傳False代表都檢查跑好了
                int m_Number = 4;
                for (int i = 1; i < FriendIconGobj.Length; i++)
                {
                    if (FriendIconGobj[i] == null)
                        m_Number--;
                }

                if (iAddOrCancelNumber == m_Number)
                {
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                    m_CancelComplete = true;
                }
                else
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        // After seats change, refresh the price, the food picture for the party size (friends plus
        // the player) and the one-key buttons.
        SetStartEatBtn();
        SetEatPic(true, GetInvitationFriendCount() + 1);

        // Inviting is disabled when all four seats are filled or every friend is already seated;
        // with no friends seated only invite is offered; otherwise both buttons are enabled.
        if (OnCheckInvitationCountFull() || FriendClassList.Count == GetInvitationFriendCount())
        {
            SetOneKeyInvitationBtnStatic(false);
            SetOneKeyClearBtnStatic(true);
        }
        else
        {
            if (GetInvitationFriendCount() == 0)
            {
                SetOneKeyInvitationBtnStatic(true);
                SetOneKeyClearBtnStatic(false);
            }
            else
            {
                SetOneKeyInvitationBtnStatic(true);
                SetOneKeyClearBtnStatic(true);
            }
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary> 清除選擇好友 </summary>
    private void OnClearInvitationLogic(bool ibool, int iBtnIndex)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

        // An empty seat has nothing to remove, so the overlay raised above is cleared at once.
        if (EatFriendID[iBtnIndex] != 0)
            StartCoroutine(SetEatFriendCount(EatFriendID[iBtnIndex], GetInvitationFriendCount() - 1, false));
        else
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
    }

    /// <summary> 選擇好友 </summary>
    private void OnInvitationBtnLogic(bool ibool, int iPlayerID)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        Debug.Log(iPlayerID);
        for (int i = 0; i < EatFriendList.Count; i++)
        {
            Debug.Log(EatFriendList[i].playerID + " , iPlayerID: " + iPlayerID);
        }

        EatFriendData _eatFriendData = EatFriendList.Where(x => x.playerID == iPlayerID).FirstOrDefault();
        Debug.Log("_eatFriendData.iScrollIdx: " + _eatFriendData.iScrollIdx);

        var _loopElment = m_loop_ListElmt;
        var _dataIndex = _eatFriendData.iScrollIdx;
        var _scrollingObj = _loopElment.GetDataIndexObject(_dataIndex);

        if (_scrollingObj.IsExistOnScreen())
        {
            GameObject _scrollUICell = _scrollingObj.objectTransform.Find("icon_root/" + _eatFriendData.iIconObjName).gameObject;
            int m_count = GetInvitationFriendCount();
            if (_scrollUICell != null)
            {
                // A ticked row is removed with an expected count one lower, floored at 0; an
                // unticked row is added only while a seat is free.
                if (_scrollUICell.GetComponent<PlayerIcon>().IsCheckStatus())
                    StartCoroutine(SetEatFriendCount(iPlayerID, (m_count == 0) ? 0 : m_count - 1, false));
                else
                {
                    if (!OnCheckInvitationCountFull())
                        StartCoroutine(SetEatFriendCount(iPlayerID, m_count + 1, true));
                    else
                        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                }
            }
            else
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        }
        else
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
    }

    /// <summary> 檢查是否滿人 </summary>
    /// iCalBool: F = 沒有選滿人 , T = 選滿人
    private bool OnCheckInvitationCountFull()
    {
        bool iCalBool = true;

        for (int i = 1; i < EatFriendID.Length; i++)
        {
            if (EatFriendID[i] == 0)
            {
                //代表有一個沒有選好友
                iCalBool = false;
            }
        }

        return iCalBool;
    }

    /// <summary> 取得好友數量 </summary>
    private int GetInvitationFriendCount()
    {
        int iCalCount = 0;

        for (int i = 1; i < EatFriendID.Length; i++)
        {
            if (EatFriendID[i] != 0)
                iCalCount++;
        }

        return iCalCount;
    }

    /// <summary> 一鍵清除 / 一鍵選人 </summary>
    private void OnOneKeyInvitationBtnLogic(bool ibool, int iInt)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (iInt == (int)eOneKeyInvitationType.OneKeyInvitation)
        {
            //一鍵選人
            if (!OnCheckInvitationCountFull())
            {
                Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
                int iLocalFriendNumber = GetInvitationFriendCount();
                //裡面有幾個空位
                int m_count = 0;
                // First pass: counts empty seats, adding one only while some friend in
                // EatFriendList is still unselected and fewer friends are seated than exist.
                for (int i = 1; i < EatFriendID.Length; i++)
                {
                    if (EatFriendID[i] == 0)
                    {
                        for (int j = 0; j < EatFriendList.Count; j++)
                        {
                            if (GetInvitationFriendCount() != FriendClassList.Count)
                            {
                                if (!EatFriendList[j].iSelectState)
                                {
                                    if (EatFriendList.Count > m_count)
                                        m_count++;

                                    break;
                                }
                            }
                        }
                    }
                }

                // Caps the fill at the unselected friends. For example, with 1 friend seated, 3
                // free seats and 2 unselected friends, m_count is 2, so each coroutine expects 2 +
                // 1 = 3 icons.
                m_count = Math.Min(m_count, EatFriendList.Count(x => !x.iSelectState));

                if (m_count != 0)
                {
                    //裡面有空位
                    for (int i = 1; i < EatFriendID.Length; i++)
                    {
                        if (EatFriendID[i] == 0)
                        {
                            for (int j = 0; j < EatFriendList.Count; j++)
                            {
                                if (GetInvitationFriendCount() != FriendClassList.Count)
                                {
                                    if (!EatFriendList[j].iSelectState)
                                    {
                                        // All coroutines share one target total, so the overlay
                                        // clears only after the last icon of the batch has loaded.
                                        StartCoroutine(SetEatFriendCount(EatFriendList[j].playerID, m_count + iLocalFriendNumber, true));
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }

            SetOneKeyInvitationBtnStatic(false);
            SetOneKeyClearBtnStatic(true);
        }
        else
        {
            //清除所有選擇的好友
            if (GetInvitationFriendCount() != 0)
                Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

            // Removes every seated friend; each coroutine waits for zero remaining icons, so the
            // overlay clears once all icons are gone.
            for (int i = 1; i < EatFriendID.Length; i++)
            {
                if (EatFriendID[i] != 0)
                    StartCoroutine(SetEatFriendCount(EatFriendID[i], 0, false));
            }

            SetOneKeyInvitationBtnStatic(true);
            SetOneKeyClearBtnStatic(false);
        }
    }

    /// <summary> 清除所有內容 </summary>
    public void ClearUIInfo()
    {
        m_Top_EatFriendGobj.SetActive(false);

        for (int i = 0; i < EatFriendGobj.Length; i++)
        {
            if (EatFriendGobj[i] != null)
            {
                // Destroy takes effect at the end of the frame, so childCount does not shrink
                // during this loop and every child is removed.
                for (int j = 0; j < GetGO(EatFriendGobj[i].transform, "root").transform.childCount; j++)
                    GameObject.Destroy(GetGO(EatFriendGobj[i].transform, "root").transform.GetChild(j).gameObject);
            }
        }

        for (int i = 1; i < EatFriendID.Length; i++)
            EatFriendID[i] = 0;

        foreach (GameObject iGBJ in OneBtnInviteGobj)
            iGBJ.SetActive(false);

        // ClearCells runs only when friend data exists.
        if (EatFriendList.Count > 0)
        {
            EatFriendList.Clear();
            m_loop_ListElmt.ClearCells();
        }

        StartEatBtnGOInfo[0].SetActive(false);
        GetEnergyGO[0].SetActive(false);
        SubTitleText.SetActive(false);
        TimeText.SetActive(false);
        SetEatPic(false, 0);
        SetFoodAnimatorStatic(false);
        NotEatFoodTime.SetActive(true);
        NotEatFoodText.SetText(eGameText.UIPhrase.BBQ.BBQ_TITLE);
    }

    /// <summary> 取得額外能量資料 </summary>
    private ExtraEnergyData GetExtraEnergyData(int iFriendNumber)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExtraEnergyData>(ExcelEnum.ExtraEnergyData.number, iFriendNumber);
    }

    #region ---init

    /// <summary>
    /// Finds and binds every widget once, then calls SetBBQStateUI. It must run before any other
    /// method, because they all use the arrays it fills.
    /// </summary>
    protected void InitPrefabView()
    {
        m_ActivityModule = Singleton<ActivityModule>.Ins;

        //設置選擇的人
        m_Top_EatFriendGobj = GetGO("Icon_all");

        EatFriendGobj = GetGOs(InvitationText);
        // All seats start empty; index 0 is zeroed as well, but no method ever writes to it.
        for (int i = 0; i < EatFriendID.Length; i++)
            EatFriendID[i] = 0;

        // Seat 0 is the player and gets no click handler; seats 1 to 4 pass their index to
        // OnClearInvitationLogic.
        for (int i = 1; i < EatFriendGobj.Length; i++)
            EatFriendGobj[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, OnClearInvitationLogic);

        OneBtnInviteGobj = GetGOs(new string[] { "Btn_cancel_on", "Btn_cancel_off", "Btn_invitation_on", "Btn_invitation_off" });
        OneBtnInviteGobj[(int)eOneBtnInviteType.Btn_invitation_on].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)eOneKeyInvitationType.OneKeyInvitation, OnOneKeyInvitationBtnLogic);
        OneBtnInviteGobj[(int)eOneBtnInviteType.Btn_cancel_on].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)eOneKeyInvitationType.OneKeyCancel, OnOneKeyInvitationBtnLogic);

        GetGO(OneBtnInviteGobj[(int)eOneBtnInviteType.Btn_cancel_on].transform, "Text").SetText(GetGameText(eGameText.UIPhrase.BBQ.AllCancel));
        GetGO(OneBtnInviteGobj[(int)eOneBtnInviteType.Btn_cancel_off].transform, "Text").SetText(GetGameText(eGameText.UIPhrase.BBQ.AllCancel));
        GetGO(OneBtnInviteGobj[(int)eOneBtnInviteType.Btn_invitation_on].transform, "Text").SetText(GetGameText(eGameText.UIPhrase.BBQ.AllInvite));
        GetGO(OneBtnInviteGobj[(int)eOneBtnInviteType.Btn_invitation_off].transform, "Text").SetText(GetGameText(eGameText.UIPhrase.BBQ.AllInvite));
        foreach (GameObject iGBJ in OneBtnInviteGobj)
            iGBJ.SetActive(false);

        //吃飯相關
        StartEatBtnGOInfo = GetGOs(new string[] { "Btn_Eat", "Eat_NumBg", "Eat_NumText", "Cost_root", "Eat_Text", "Free_Eat_Text" });
        StartEatBtnGOInfo[(int)eStartEatBtnGOType.Eat_Text].SetText(GetGameText(eGameText.UIPhrase.BBQ.Eat));
        StartEatBtnGOInfo[(int)eStartEatBtnGOType.Free_Eat_Text].SetText(GetGameText(eGameText.UIPhrase.BBQ.FreeEat));
        // The eat button reads the seat count when clicked, so the energy and cost match the
        // current selection.
        StartEatBtnGOInfo[(int)eStartEatBtnGOType.Btn_Eat].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, (iInt, iBool) =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            // Energy gained: alone, row 1's self reward; with n friends, row n+1's self reward
            // plus n times its friend reward. For example, with 2 friends: row 3 self + 2 × row 3
            // friend.
            int FriendEnergy = (GetInvitationFriendCount() == 0) ?
                GetExtraEnergyData(1).selfReward.maxAmount :
                GetExtraEnergyData(GetInvitationFriendCount() + 1).selfReward.maxAmount + GetExtraEnergyData(GetInvitationFriendCount() + 1).friendReward.maxAmount * GetInvitationFriendCount();
            ExtraEnergyData m_ExtraEnergyData = GetExtraEnergyData((GetInvitationFriendCount() == 0) ? 1 : GetInvitationFriendCount() + 1);
            // Too few diamonds opens the purchase window; otherwise the cost is confirmed, an
            // energy overflow warning may follow, and only then is the packet sent.
            if (m_ExtraEnergyData.itemAmount > Singleton<PlayerModule>.Ins.diamond.amount)
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
            else
            {
                Singleton<VipModule>.Ins.CheckUseDiamondWindow(m_ExtraEnergyData.useItemID.itemID, m_ExtraEnergyData.itemAmount,
                    () =>
                    {
                        Singleton<VipModule>.Ins.CheckAndSetEnergyOverMessage(FriendEnergy, eEnergyMessageType.Use, () =>
                        {
                            SendBBQFriendsPacket(m_ExtraEnergyData.menuID);
                        });
                    });
            }
        });
        // Builds the cost item icon at startup; seats are empty here, so it uses row 1.
        StartCoroutine(ChangeIcon(GetExtraEnergyData((GetInvitationFriendCount() == 0) ?
            1 : GetInvitationFriendCount() + 1), StartEatBtnGOInfo[(int)eStartEatBtnGOType.Cost_root]));
        StartEatBtnGOInfo[(int)eStartEatBtnGOType.Btn_Eat].SetActive(false);

        //Get Energy
        GetEnergyGO = GetGOs(new string[] { "Get", "Get_Text" });
        GetEnergyGO[(int)eGetEnergyGOType.Get].SetActive(false);
        //SubTitle
        SubTitleText = GetGO("SubTitleText");
        SubTitleText.SetActive(false);
        //EatTimeText
        TimeText = GetGO("Time_Text");
        TimeText.SetActive(false);

        //Food
        FoodGO = GetGOs(new string[] { "empty", "food_1", "food_2", "food_3", "food_4", "food_5" });
        FoodAnimator = GetGOs(new string[] { "Dust", "Star" });
        m_Animator = FoodGO[0].GetComponent<Animator>();
        m_AnimatorController = new AnimatorController(m_Animator, AnimatorName);

        SetEatPic(false, 0);
        SetFoodAnimatorStatic(false);

        //下次吃飯時間
        NotEatFoodTime = GetGO("Next_Time_Text");
        NotEatFoodTime.SetActive(false);
        NotEatFoodText = GetGO("Sub_Text");

        //好友資訊
        m_FriendScrollRect = GetGO("mask");

        //server time
        GameObject _serverTimeObj = GetGO("ServerTime");
        // The server clock is shown only when the project setting allows it; ServerTimeText stays
        // null otherwise, which turns off the refresh in Update.
        if (RPS_ProjectSettings.isShowServerTime)
        {
            ServerTimeText = GetGO(_serverTimeObj.transform, "Text");
            DateTime _serverTime = Singleton<TimeModule>.Ins.ServerTime;
            ServerTimeText.SetText(GetGameText(eGameText.UIPhrase.Stage.format_stage_server_time,GetGameText(eGameText.UIPhrase.Global.formt_countdown_time, _serverTime.Hour, _serverTime.Minute, _serverTime.Second)));
        }
        else
        {
            _serverTimeObj.SetActive(false);
        }

        //UI狀態切換
        SetBBQStateUI();
    }

    /// <summary> 設定吃飯時間文字 </summary>
    private void SetEatFoodNextTimeText(string iInfoText)
    {
        NotEatFoodTime.SetText(eGameText.UIPhrase.TextColor.White, iInfoText);
    }

    /// <summary> 換取icon </summary>
    private IEnumerator ChangeIcon(ExtraEnergyData iEnergyData,
        GameObject iGOParent, Action<GameObject> iCallback = null)
    {
        Item _itemData = new Item(iEnergyData.useItemID.itemID, iEnergyData.itemAmount);

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_itemData.ItemDataSetting.uiAssetID,
            (GameObject iCreatePrefabGObj) =>
            {
                if (iGOParent == null  && iCreatePrefabGObj != null)
                {
                    GameObject.DestroyObject(iCreatePrefabGObj);
                    return;
                }

                Utility.AddChild(iCreatePrefabGObj, iGOParent);
            });
       
        yield return null;
    }

    /// <summary> 設置玩家Icon(直接callback) </summary>
    private IEnumerator ChangePlayerIcon(int iPlayerID,
        GameObject iGOParent, Action<GameObject> iCallback = null)
    {
        com.teldatia.game.protobuf.IconClass PlayerIconClass = null;

        foreach (var iFriednClass in FriendClassList)
        {
            if (iFriednClass.playerID == iPlayerID)
                PlayerIconClass = iFriednClass.icon;
        }

        if (PlayerIconClass != null)
        {
            // The icon arrives through the callback, so the caller receives the new object only
            // when the module finishes loading it.
            Singleton<GlobalIconModule>.Ins.GetPlayerIcon(PlayerIconClass, PlayerIcon.ePlayerIconType.SOCIAL_PIC,
                (com.teldatia.game.protobuf.IconClass iNewPlayerData, PlayerIcon iNewPlayerIcon) =>
                {
                    if (iGOParent != null)
                        Utility.AddChild(iNewPlayerIcon.gameObject, iGOParent);

                    if (iCallback != null)
                        iCallback(iNewPlayerIcon.gameObject);
                });
        }

        yield return null;
    }

    /// <summary> 設置好友資訊 </summary>
    private void SetFriendInfo(GameObject iGO, com.teldatia.game.protobuf.FriendClass iFriendClass, int iScrollIdx)
    {
        GameObject[] m_FriendInfo = GetGOs(iGO.transform, new string[] { "bg", "Select", "icon_root", "name_Text", "Vip_Text", "Lv_Text", "LastSeen_Text", "Vip_Image" });
        //不選
        m_FriendInfo[(int)eFriendInfoType.Select].SetActive(false);
        //玩家名稱
        m_FriendInfo[(int)eFriendInfoType.name_Text].SetText(iFriendClass.name);
        //玩家等級
        m_FriendInfo[(int)eFriendInfoType.Lv_Text].SetText(string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iFriendClass.player_lv));
        //玩家VIP等級
        m_FriendInfo[(int)eFriendInfoType.Vip_Text].SetText(string.Format(GetGameText(eGameText.UIPhrase.Global.vip_text), iFriendClass.vip_lv));
        m_FriendInfo[(int)eFriendInfoType.Vip_Text].SetActive(RPS_ProjectSettings.Get_VipState);
        m_FriendInfo[(int)eFriendInfoType.VipText_Bg].SetActive(RPS_ProjectSettings.Get_VipState);
        //上次登入時間
        m_FriendInfo[(int)eFriendInfoType.LastSeen_Text].SetText(string.Format(GetGameText(eGameText.UIPhrase.BBQ.Last_Login_Time), Singleton<TimeModule>.Ins.GetTimeString_General(iFriendClass.last_login_time)));

        //取Icon
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iFriendClass.icon, PlayerIcon.ePlayerIconType.SOCIAL_PIC,
            (com.teldatia.game.protobuf.IconClass iNewFriendData, PlayerIcon iNewFriendIcon) =>
            {
                // The row may have been destroyed while the icon loaded; in that case the late
                // icon is discarded.
                if (m_FriendInfo[(int)eFriendInfoType.icon_root] == null && iNewFriendIcon.gameObject != null)
                {
                    GameObject.DestroyObject(iNewFriendIcon.gameObject);
                    return;
                }

                Utility.AddChild_OnlyMe(iNewFriendIcon.gameObject, m_FriendInfo[(int)eFriendInfoType.icon_root]);

                // The first load creates an unselected record; later loads of the same friend in a
                // recycled cell restore the saved tick instead.
                if (EatFriendList.Where(x => x.playerID == iFriendClass.playerID).FirstOrDefault() == null)
                {
                    //Ａdd
                    EatFriendList.Add(new EatFriendData(iFriendClass.playerID, iScrollIdx, iNewFriendIcon.gameObject.name, false));
                }
                else
                {
                    //設置Icon狀態
                    EatFriendData _eatFriendData = EatFriendList.Where(x => x.playerID == iFriendClass.playerID).FirstOrDefault();
                    iNewFriendIcon.gameObject.GetComponent<PlayerIcon>().SetCheckStatus(_eatFriendData.iSelectState);
                }

                // Cells are reused, so an existing BtnClickEvent is rebound to this friend instead
                // of a second one being added.
                if (m_FriendInfo[(int)eFriendInfoType.bg].GetComponent<BtnClickEvent>() == null)
                    m_FriendInfo[(int)eFriendInfoType.bg].AddComponent<BtnClickEvent>();
                m_FriendInfo[(int)eFriendInfoType.bg].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iFriendClass.playerID, OnInvitationBtnLogic);
            });

        iGO.SetActive(true);
    }

    /// <summary> 設置好友List </summary>
    private void SetFriendList(List<com.teldatia.game.protobuf.FriendClass> iFriendClassList)
    {
        var mGoLoopList = GetGO("List");
        if (EatFriendList.Count != 0) EatFriendList.Clear();
        if (m_loop_ListElmt == null)
        {
            m_loop_ListElmt = m_FriendScrollRect.AddComponent<LoopVerticalScrollRect>()
               .InitLoopScrollRect(mGoLoopList, (iElmtTrans, iScrollIdx) => {
                   OnListUpdate(iElmtTrans, iScrollIdx);
               });
        }

        OnRefillScroll(m_loop_ListElmt, iFriendClassList);
    }

    private void OnListUpdate(Transform iElmtTrans, int iScrollIdx)
    {
        // Recycled cells may ask for indices past the data, and such requests are ignored.
        if (iElmtTrans.gameObject != null && FriendClassList.Count > iScrollIdx)
        {
            if (!iElmtTrans.gameObject.activeSelf)
                iElmtTrans.gameObject.SetActive(true);

            SetFriendInfo(iElmtTrans.gameObject, FriendClassList[iScrollIdx], iScrollIdx);
        }
    }

    private void OnRefillScroll(LoopVerticalScrollRect iLoopListElmt, List<com.teldatia.game.protobuf.FriendClass> iFriendClassList)
    {
        // Adopts the passed list as the data source, sets the row count and redraws the visible
        // cells.
        FriendClassList = iFriendClassList;
        iLoopListElmt.totalCount = (iFriendClassList.Count);
        iLoopListElmt.RefillCells();
    }

    /// <summary> 設置一鍵清除 / 一鍵選人 </summary>
    private void SetOneKeyInvitationBtnStatic(bool ibool)
    {
        OneBtnInviteGobj[2].SetActive(ibool);
        OneBtnInviteGobj[3].SetActive(!ibool);
    }

    /// <summary> 設置一鍵清除 / 一鍵選人 </summary>
    private void SetOneKeyClearBtnStatic(bool ibool)
    {
        OneBtnInviteGobj[0].SetActive(ibool);
        OneBtnInviteGobj[1].SetActive(!ibool);
    }

    #endregion ---init

    #region ---封包相關

    /// <summary> 取得Friend名單封包 </summary>
    private void SendGetFriendListPacket()
    {
        // Raises the loading counter; OnGetFriendListRes lowers it on both of its branches.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();

        com.teldatia.game.protobuf.BBQGetFriendListPacket iPacket = new com.teldatia.game.protobuf.BBQGetFriendListPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (com.teldatia.game.protobuf.RootPacket _res) =>
        {
            OnGetFriendListRes(_res);
        });
    }

    /// <summary> 收到FriendClass封包 </summary>
    private void OnGetFriendListRes(com.teldatia.game.protobuf.RootPacket _iRootPacket)
    {
        // With no friends, the panel shows the no-friend text and both one-key buttons in their
        // disabled look.
        FriendClassList.Clear();
        if (_iRootPacket.BBQGetFriendListPacketRes.bbqFriendList.Count != 0)
        {
            FriendClassList.AddRange(_iRootPacket.BBQGetFriendListPacketRes.bbqFriendList);

            //排序
            FriendClassList.Sort(new SortFriend());

            SetFriendList(FriendClassList);
            //設置一鍵選人、一鍵取消按鈕
            SetOneKeyInvitationBtnStatic(true);
            SetOneKeyClearBtnStatic(false);
            NotEatFoodTime.SetActive(false);
        }
        else
        {
            SetEatFoodNextTimeText(GetGameText(eGameText.UIPhrase.BBQ.NO_Friend));
            NotEatFoodTime.SetActive(true);

            //設置一鍵選人、一鍵取消按鈕
            SetOneKeyInvitationBtnStatic(false);
            SetOneKeyClearBtnStatic(false);
        }

        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    }

    /// <summary> 送出BBQFriends封包 </summary>
    private void SendBBQFriendsPacket(int _Id)
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

        List<int> m_SendFriendID = new List<int>();
        foreach (var iID in EatFriendID)
        {
            if (iID != 0)
                m_SendFriendID.Add(iID);
        }

        com.teldatia.game.protobuf.BBQFriendsPacket iPacket = new com.teldatia.game.protobuf.BBQFriendsPacket
        {
            menuID = _Id,
        };
        iPacket.bbqFriendList.AddRange(m_SendFriendID);

        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (com.teldatia.game.protobuf.RootPacket _res) =>
        {
            OnBBQFriendsRes(_res);
        });
    }

    /// <summary> 收到BBQFriends封包 </summary>
    private void OnBBQFriendsRes(com.teldatia.game.protobuf.RootPacket _iRootPacket)
    {
        // errorCode 0 is success and resets the panel; each listed negative code shows a system
        // dialog. Any other code only clears the overlay.
        switch (_iRootPacket.BBQFriendsRes.errorCode)
        {
            case 0:
                // Marks the meal as taken before ClearUIInfo resets the panel and the red dot is
                // recomputed from GetEatBBQStatic.
                m_ActivityModule.IsSetBBQStatic = 1;
                GetNowEatDataInfo();
                SetEatPic(false, 0);
                SetFoodAnimatorStatic(false);
                ClearUIInfo();
                m_ActivityModule.SetActivityRedDot(
                    eActivityType.Eat,
                    m_ActivityModule.GetEatBBQStatic() ?
                    eRedDotState.Show : eRedDotState.Hide);

                foreach (var iAddList in _iRootPacket.BBQFriendsRes.addList)
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iAddList);

                // Applies the server's cost list to the local data.
                Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(_iRootPacket.BBQFriendsRes.costList));
                break;
            case -1:
                //不是你的朋友
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.BBQ.Not_Your_Friend));
                break;
            case -2:
                //對方沒收到邀請
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.BBQ.Not_Invite));
                break;
            case -3:
                //今天已經吃過了
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.BBQ.Is_Eated));
                break;
            case -4:
                //超過吃飯時間了
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.BBQ.Eat_Time_Over));
                break;
            case -5:
                //邀請到一樣的好友
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.BBQ.Invite_The_Same_Friend));
                break;
            case -6:
                //不再範圍內
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.UIPhrase.BBQ.NON_EATTIMENUMBER));
                break;
        }

        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
    }

    #endregion ---封包相關

    #region ---UI顯示介面功能---

    /// <summary> 設置圖片 </summary>
    private void SetEatPic(bool ibool, int iCount = 0)
    {
        if (ibool)
        {
            SetFoodAnimatorStatic(ibool);
            for (int i = 0; i < FoodGO.Length; i++)
                FoodGO[i].SetActive(false);
            FoodGO[0].SetActive(true);
            FoodGO[iCount].SetActive(ibool); //正確的人數圖片
        }
        else
        {
            for (int i = 0; i < FoodGO.Length; i++)
                FoodGO[i].SetActive(ibool);

            SetFoodAnimatorStatic(false);
            FoodGO[0].SetActive(true);
            m_AnimatorController.PlayListOf(AnimatorName[(int)eFoodType.food_1]);
        }
    }

    /// <summary> 設置動畫文件開關 </summary>
    private void SetFoodAnimatorStatic(bool ibool)
    {
        FoodAnimator[(int)eFoodAnimatorType.Dust].SetActive(ibool);
        FoodAnimator[(int)eFoodAnimatorType.Star].SetActive(ibool);
    }

    /// <summary> 設置開始吃飯按鈕 </summary>
    private void SetStartEatBtn()
    {
        if (GetInvitationFriendCount() == 0)
        {
            //不需要支付代幣
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Eat_NumBg].SetActive(false);
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Free_Eat_Text].SetActive(true);
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Eat_Text].SetActive(false);
            GetEnergyGO[(int)eGetEnergyGOType.Get_Text].SetText(string.Format(GetGameText(eGameText.UIPhrase.BBQ.Get_Energy), GetExtraEnergyData(1).selfReward.maxAmount));
        }
        else
        {
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Eat_NumBg].SetActive(true);
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Free_Eat_Text].SetActive(false);
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Eat_Text].SetActive(true);

            int m_Count = (GetInvitationFriendCount() + 1);
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Eat_NumText].SetText(GetExtraEnergyData(m_Count).itemAmount.ToString());
            int maxAmount = GetExtraEnergyData(m_Count).selfReward.maxAmount;
            GetEnergyGO[(int)eGetEnergyGOType.Get_Text].SetText(string.Format(GetGameText(eGameText.UIPhrase.BBQ.Get_Energy), maxAmount));
        }
    }

    /// <summary> 設置顯示好友吃飯幾次獲得多少吃飯能量 </summary>
    private void SetFriendAddEnergyText()
    {
        int m_CalNumber = 0;
        if (GetInvitationFriendCount() != 0)
            m_CalNumber = GetExtraEnergyData(GetInvitationFriendCount()).friendReward.maxAmount;
        else
            m_CalNumber = GetExtraEnergyData(2).friendReward.maxAmount;
        SubTitleText.SetText(string.Format(GetGameText(eGameText.UIPhrase.BBQ.Extra_Get_Energy), m_CalNumber));
    }

    /// <summary> 設置吃飯時間 </summary>
    private void SetEatTime()
    {
        if (m_ActivityModule.GetBBQTimeData() != null)
        {
            DateTime m_StartTime = Utility.ServerLongToDateTime(m_ActivityModule.GetBBQTimeData().startDateTime);
            DateTime m_EndTime = Utility.ServerLongToDateTime(m_ActivityModule.GetBBQTimeData().endDateTime);

            TimeText.SetText(string.Format(GetGameText(eGameText.UIPhrase.BBQ.Eat_Time), m_StartTime.Hour, m_StartTime.Minute, m_EndTime.Hour, m_EndTime.Minute));
            TimeText.SetActive(true);
            Debug.Log("=========可聚餐開動時間=========" + string.Format(GetGameText(eGameText.UIPhrase.BBQ.Eat_Time), m_StartTime.Hour, m_StartTime.Minute, m_EndTime.Hour, m_EndTime.Minute));
        }
        else
            TimeText.SetActive(false);
    }

    /// <summary> 設置UI狀態 </summary>
    public void SetBBQStateUI()
    {
        Debug.Log("=========ServerTime========="+ Singleton<TimeModule>.Ins.ServerTime);

        ClearUIInfo();

        if (m_ActivityModule.GetEatBBQStatic())
        {
            Debug.Log("=========可聚餐=========");

            //設置UI顯示東西
            SetFriendAddEnergyText();
            SetEatTime();
            SetEatPic(true, Defaultanimation);
            SetFoodAnimatorStatic(true);
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Btn_Eat].SetActive(true);
            GetEnergyGO[(int)eGetEnergyGOType.Get].SetActive(true);
            SubTitleText.SetActive(true);
            SetStartEatBtn();

            //設置第一個為玩家Icon
            m_Top_EatFriendGobj.SetActive(true);
            GameObject m_UserIcon = GetGO(EatFriendGobj[0].transform, "root");
            // The player's own icon goes into seat 0; the callback skips it if that seat's root
            // was destroyed meanwhile.
            Singleton<GlobalIconModule>.Ins.GetPlayerIcon(Singleton<PlayerModule>.Ins.iconClass, PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (com.teldatia.game.protobuf.IconClass iNewIconData, PlayerIcon iNewIcon) =>
            {
                if (m_UserIcon != null)
                    Utility.AddChild(iNewIcon.gameObject, m_UserIcon);
            });

            NotEatFoodText.SetText(eGameText.UIPhrase.BBQ.QQBTIME);
            //設置Scroll內容
            SendGetFriendListPacket();
        }
        else
        {
            Debug.Log("=========不能聚餐=========");
            StartEatBtnGOInfo[(int)eStartEatBtnGOType.Btn_Eat].SetActive(false);
            GetNowEatDataInfo();
        }
    }

    /// <summary> 獲取現在可以吃飯時間 </summary>
    private void GetNowEatDataInfo()
    {
        if (m_ActivityModule.GetBBQTimeData() != null)
        {
            //設置吃飯時間
            DateTime m_StartTime = Utility.ServerLongToDateTime(m_ActivityModule.GetBBQTimeData().startDateTime);
            DateTime m_EndTime = Utility.ServerLongToDateTime(m_ActivityModule.GetBBQTimeData().endDateTime);
            SetEatFoodNextTimeText(string.Format(GetGameText(eGameText.UIPhrase.BBQ.Next_Eat_Time), m_StartTime.Hour, m_StartTime.Minute, m_EndTime.Hour, m_EndTime.Minute));

            Debug.Log("=========提示下次聚餐=========" + string.Format(GetGameText(eGameText.UIPhrase.BBQ.Next_Eat_Time), m_StartTime.Hour, m_StartTime.Minute, m_EndTime.Hour, m_EndTime.Minute));
        }
    }

    #endregion ---UI顯示介面功能---

    public void CreatUI(GameObject iActivityParents)
    {
        InitPrefabView();
    }

    public void ReSetUI()
    {
        //UI狀態切換
        SetBBQStateUI();
    }

    /// <summary>
    /// Refreshes the server clock every frame, only when InitPrefabView enabled it.
    /// </summary>
    private void Update()
    {
        DateTime _curServerTime = Singleton<TimeModule>.Ins.ServerTime;
        if (ServerTimeText != null)
            ServerTimeText.SetText(GetGameText(eGameText.UIPhrase.Stage.format_stage_server_time,GetGameText(eGameText.UIPhrase.Global.formt_countdown_time, _curServerTime.Hour, _curServerTime.Minute, _curServerTime.Second)));
    }

    public void UpdateUI()
    {

    }
}
