/*
 * Manages the send-all and receive-all buttons on the friend list, each of which switches between
 * a normal object and a dark object. Each button has a BtnSwitchToDark that counts the friends
 * still waiting on that action. The button shows light while its counter is above zero and dark at
 * zero, and when both are dark the parent's friend-tab red dot is closed. SetMainUI_AmountFriend
 * must supply the parent first, since clicks and counter updates call into it. Counters are
 * rebuilt from the friend list by OnSettingGainSendCounter and lowered one at a time as single
 * gifts or removals happen.
 */
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public class Friend_SubUI_MyFriend : SubUIBase
{
    private GameObject[] m_ary_rootGameObjs;
    private BtnSwitchToDark m_oneKeyToSend;
    private BtnSwitchToDark m_oneKeyToGain;
    private LoopVerticalScrollRect m_loop_FriendScroll;
    private Friend_MainUI m_friend_mainUI;
    /// <summary>
    /// Friend-count snapshot that IsChange_FriendAmount compares with the parent's current count.
    /// </summary>
    private int m_friendAmount;

    /// <summary>
    /// Member values index m_ary_rootGameObjs, so the name order in Awake must match this order.
    /// </summary>
    private enum eMain
    {
        OneKey_ReceiveBtn,
        OneKey_GiftsBtn,
        OneKey_ReceiveBtn_Dark,
        OneKey_GiftsBtn_Dark
    }

    private GameObject Layout(eMain ieLayout)
    {
        return m_ary_rootGameObjs[ieLayout.GetHashCode()];
    }

    private void Awake()
    {
        m_ary_rootGameObjs = GetGOs(new string[]{
        "OneKey_receiveBtn","OneKey_GiftsBtn",
         "Dark_receiveBtn","Dark_GiftsBtn"});

        m_oneKeyToSend = new BtnSwitchToDark(Layout(eMain.OneKey_GiftsBtn), Layout(eMain.OneKey_GiftsBtn_Dark));
        m_oneKeyToGain = new BtnSwitchToDark(Layout(eMain.OneKey_ReceiveBtn), Layout(eMain.OneKey_ReceiveBtn_Dark));
        // Both buttons share OnOneKeyClick; the function type bound here tells it which bulk
        // request to build.
        AddBtnDelegate(Layout(eMain.OneKey_GiftsBtn), FriendNetWorkModule.OperateFuncData.eFuntionType.SendAllGift, OnOneKeyClick);
        AddBtnDelegate(Layout(eMain.OneKey_ReceiveBtn), FriendNetWorkModule.OperateFuncData.eFuntionType.GainAllGift, OnOneKeyClick);
        ExtendFunction.SetText(GetGO(Layout(eMain.OneKey_GiftsBtn).transform, "OneKey_Gifts_Text"), eGameText.UIPhrase.FriendUI.allsend);
        ExtendFunction.SetText(GetGO(Layout(eMain.OneKey_GiftsBtn_Dark).transform, "OneKey_Gifts_Text"), eGameText.UIPhrase.FriendUI.allsend);
        ExtendFunction.SetText(GetGO(Layout(eMain.OneKey_ReceiveBtn).transform, "OneKey_receiveBtn_Text"), eGameText.UIPhrase.FriendUI.all_receive);
        ExtendFunction.SetText(GetGO(Layout(eMain.OneKey_ReceiveBtn_Dark).transform, "OneKey_receiveBtn_Text"), eGameText.UIPhrase.FriendUI.all_receive);
    }

    private void AddBtnDelegate(GameObject iClickObj, FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType, System.Action<FriendNetWorkModule.OperateFuncData.eFuntionType> iClickAction)
    {
        iClickObj.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<FriendNetWorkModule.OperateFuncData.eFuntionType>(ieFunType, (bool iBool, FriendNetWorkModule.OperateFuncData.eFuntionType jeFunType) =>
        {
            iClickAction(jeFunType);
        });
    }

    private void OnOneKeyClick(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        PlaySE("01_ClickInto");
        FriendNetWorkModule.OperateFuncData _funcData = new FriendNetWorkModule.OperateFuncData(ieFunType);
        // After the bulk request responds, the counters are recounted from the parent's current
        // friend list rather than simply set to zero.
        _funcData.ResponseAction += () =>
        {
            OnSettingGainSendCounter();
            m_friend_mainUI.OnOneKeySend_GainGift();
        };
        m_friend_mainUI.OnRequestOperateFuntion(_funcData);
    }

    private void UpdateState_OneKey()
    {
        m_oneKeyToSend.OnUpdateState();
        m_oneKeyToGain.OnUpdateState();
        // The red dot closes only when neither send nor receive has a pending friend.
        if (m_oneKeyToSend.IsDarkState() && m_oneKeyToGain.IsDarkState())
        {
            m_friend_mainUI.CloseLableRedDot_MyFriend();
        }
    }

    public void OnSend_orGainGiftEvent(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        if (ieFunType == FriendNetWorkModule.OperateFuncData.eFuntionType.SendGift)
        {
            MinusOnceForCounter_RefreshOneKeyState(m_oneKeyToSend);
        }
        else if (ieFunType == FriendNetWorkModule.OperateFuncData.eFuntionType.GainGift)
        {
            MinusOnceForCounter_RefreshOneKeyState(m_oneKeyToGain);
        }
    }


    public void OnFriend_CutOffEvent(FriendNetWorkModule.Friend iFriend_CutOff)
    {
        // A removed friend takes one off each counter whose flag it had set, so a friend with both
        // flags lowers both.
        if (iFriend_CutOff.Player_Gain_State) { m_oneKeyToGain.Counter--; }
        if (iFriend_CutOff.Player_Send_State) { m_oneKeyToSend.Counter--; }
        UpdateState_OneKey();
    }

    private void MinusOnceForCounter_RefreshOneKeyState(BtnSwitchToDark iBtnSwitchToDark)
    {
        // One fewer pending friend: for example, a counter of 1 becomes 0 and the button turns
        // dark.
        iBtnSwitchToDark.Counter--;
        UpdateState_OneKey();
    }

    private void OnSettingGainSendCounter()
    {
        // Recounts from scratch. With three friends flagged send, send and gain, and none, send
        // ends at 2 and gain at 1.
        m_oneKeyToSend.Counter = m_oneKeyToGain.Counter = 0;
        foreach (FriendNetWorkModule.Friend _friend in m_friend_mainUI.GetList_CurrentFriend())
        {
            if (_friend.Player_Send_State)
            { m_oneKeyToSend.Counter++; }

            if (_friend.Player_Gain_State)
            { m_oneKeyToGain.Counter++; }
        }
        UpdateState_OneKey();
    }

    public void OnSettingOneKeyState()
    {
        OnSettingGainSendCounter();
        // Rebuilds the counts and refreshes the friend-count snapshot together.
        OnResetAmount();
    }

    #region 事件前的檢查
    public void SetMainUI_AmountFriend(Friend_MainUI iFriendMainUI,int iFriend)
    {
        m_friend_mainUI = iFriendMainUI;
        m_friendAmount = iFriend;
    }

    public bool IsChange_FriendAmount()
    {
        // True when the parent's friend count differs from the last snapshot.
        return m_friend_mainUI.GetAmount_MyFriend() != m_friendAmount;
    }

    private void OnResetAmount()
    {
        m_friendAmount = m_friend_mainUI.GetAmount_MyFriend();
    }


    #endregion

    /// <summary>
    /// Pairs a light and a dark GameObject and uses Counter to choose which one is active.
    /// </summary>
    private class BtnSwitchToDark
    {
        GameObject m_lightBtn;
        GameObject m_darkBtn;
        public int Counter;

        public BtnSwitchToDark(GameObject iLightBtn, GameObject iDarkBtn)
        {
            m_lightBtn = iLightBtn;
            m_darkBtn = iDarkBtn;
        }

        public void ToDarkState()
        {
            m_lightBtn.SetActive(false);
            m_darkBtn.SetActive(true);
        }

        public void ToLightState()
        {
            m_lightBtn.SetActive(true);
            m_darkBtn.SetActive(false);
        }

        public bool IsDarkState()
        {
            // The dark object's own active flag decides the state, whatever its parents' state.
            return m_darkBtn.activeSelf;
        }

        public void OnUpdateState()
        {
            // A negative counter is treated like zero and gives the dark state.
            if (Counter > 0) { ToLightState(); }
            else { ToDarkState(); }
        }

    }
}
