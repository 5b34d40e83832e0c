/*
 * Runs a clear-all button. When the parent Friend_MainUI holds data, a click sends a
 * ClearServerCache_MakeFriendList operation; the response empties the parent's list, updates its
 * page counter and shows a hint. With no data, the click only shows a hint. SetFriendMainUI must
 * be called first.
 */
using UnityEngine;

public class Friend_SubUI_WaitApply : SubUIBase
{
    private Friend_MainUI m_friend_mainUI;

    private void Awake()
    {
        // The 0 passed as custom data reaches the handler, which does not use it.
        GetGO("ClearApplyWait_Btn").AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, OnClearApplyPlayerToFriendList);
        ExtendFunction.SetText(GetGO(GetGO("ClearApplyWait_Btn").transform, "ClearApplyWait_Text"), GetGameText(eGameText.UIPhrase.BBQ.AllCancel));
    }

    private void OnClearApplyPlayerToFriendList(bool iBool, int iValue)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (m_friend_mainUI.GetLength_NowData() > 0)
        {
            FriendNetWorkModule.OperateFuncData _funcData = new FriendNetWorkModule.OperateFuncData(FriendNetWorkModule.OperateFuncData.eFuntionType.ClearServerCache_MakeFriendList);
            _funcData.ResponseAction += () => {
                m_friend_mainUI.ReleaseList();
                m_friend_mainUI.OnUpdate_DerivePageCounter();
                // 此段文字，表示 "已取消申請"
                HintViewMessge(eGameText.UIPhrase.FriendUI.tip_cancel_apply);
            };
            m_friend_mainUI.OnRequestOperateFuntion(_funcData);
            return;
        }
        // 此段文字，表示 "沒有任何申請。"
        HintViewMessge(eGameText.UIPhrase.FriendUI.tip_no_apply);
    }

    public void OnSettingBtnState()
    {
        // The button shows only while the parent reports data.
        GetGO("ClearApplyWait_Btn").SetActive(m_friend_mainUI.IsDataLengthMoreThanZreo());
    }

    public void SetFriendMainUI(Friend_MainUI iFriendMainUI)
    {
        m_friend_mainUI = iFriendMainUI;
    }
}
