/*
 * Reward window for one library record type, shown over the main screen. OnSettingLayout takes the
 * type, sets the shared row value, updates the one-key button and fills the loop scroll with the
 * type's records. Single claims go through the rows' static receive event to OnRequest_Receive,
 * and one-key claims go through OnClick_OnekeyToReceive; both refill the rows and update the
 * one-key state, which refreshes the main screen's red dots once nothing is left to claim.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public partial class RoleLibrary_Main : MainUIBase
{
    private class Window_Reward : SubUIBase
    {
        /// <summary>
        /// Order follows eMain, read through Layout.
        /// </summary>
        private GameObject[] m_layout_MainGOs;
        private LoopVerticalScrollRect m_loop_RewardScroll;
        private enum eMain
        {
            Click_OnekeyReceive,
            Click_OffActive,
            Scroll_RewardLayout,

            Elmt_RewardUI,

            UI_RedDot_OneKey,
            UI_OffState_OneKey,

            Txt_Tip_Reward,
        }
        private GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }
        private void Awake()
        {
            // Names are listed in eMain order, seven for seven members.
            m_layout_MainGOs    = GetGOs(
                "Btn_Allreceive",
                "Btn_close",
                "SteamStart_Mask",
                "Frame_dailymission",
                "Tip_all_receive",
                "Btn_Allreceiveoff",
                "Tip_Text_Reward");
            m_loop_RewardScroll = Layout(eMain.Scroll_RewardLayout)
                .AddComponent<LoopVerticalScrollRect>()
                .InitLoopScrollRect(Layout(eMain.Elmt_RewardUI), OnScrollUpdate_RewardUI);

            Layout(eMain.Click_OnekeyReceive).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_OnekeyToReceive;
            Layout(eMain.Click_OffActive).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_OffActive;

            Layout(eMain.Elmt_RewardUI).SetActive(false);
            Layout(eMain.Elmt_RewardUI).AddComponent<Element_RewardUI>();
            // Static on Element_RewardUI, so every row's receive click ends up in this window's
            // OnRequest_Receive.
            Element_RewardUI.SetClickReceiveEvent(OnRequest_Receive);
        }
        private void Start()
        {
            ExtendFunction.SetText(
                GetGO(Layout(eMain.Click_OnekeyReceive).transform, "Text"),
                eGameText.UIPhrase.Global.one_btn, eGameText.UIPhrase.Mail.receive);
        }
        private void OnScrollUpdate_RewardUI(Transform iElmtTrans, int iIdx)
        {
            if (iElmtTrans.gameObject.activeSelf == false)
            {
                iElmtTrans.gameObject.SetActive(true);
            }
            iElmtTrans.GetComponent<Element_RewardUI>().OnSettingLayout(m_list_LibraryRecord[iIdx]);
        }
        private void OnClick_OffActive()
        {
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
            gameObject.SetActive(false);
        }
        /// <summary>
        /// After the claim the record list is sorted and given its next target, then the rows are
        /// refilled and the one-key state is updated; the loading view covers the wait for the
        /// request.
        /// </summary>
        private void OnRequest_Receive(LibraryRecord iLibraryRecord)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<RoleLibraryNetWorkModule>.Ins.Request_AccumulateReward(
                iLibraryRecord, (iGetObj) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObj);
                    Singleton<RoleLibraryNetWorkModule>.Ins.SortRecord_SetNextTrarget(m_libraryType);
                    m_loop_RewardScroll.RefillCells();

                    OnUpdateState_OneKey();
                });
        }
        private void OnClick_OnekeyToReceive()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            // No request is sent while the type has no red dot, that is when nothing is claimable.
            if (m_libraryType.IsRedDot())
            {
                Singleton<RoleLibraryNetWorkModule>.Ins.Request_OneKeyToRecevieReward(
                    m_libraryType, () =>
                    {
                        m_loop_RewardScroll.RefillCells();
                        OnUpdateState_OneKey();
                    });
            }
        }
        /// <summary>
        /// The red dot and the off-state of the one-key button are always opposite; the main screen
        /// is refreshed only once nothing is claimable.
        /// </summary>
        private void OnUpdateState_OneKey()
        {
            Layout(eMain.UI_RedDot_OneKey).SetActive(m_libraryType.IsRedDot());
            Layout(eMain.UI_OffState_OneKey).SetActive(!m_libraryType.IsRedDot());
            if (m_libraryType.IsRedDot() == false)
            {
                OnUpdateMainRedDot();
            }
        }
        public void OnActive()
        {
            gameObject.SetActive(true);
        }
        private LibraryType m_libraryType;
        private List<LibraryRecord> m_list_LibraryRecord;
        /// <summary>
        /// The current value is set before the refill, so each row compares against this type's
        /// value and not the last one shown.
        /// </summary>
        public void OnSettingLayout(eGameText.UIPhrase.RoleLibraryUI iRoleLibraryUI, LibraryType iLibraryType)
        {
            m_libraryType = iLibraryType;
            ExtendFunction.SetText(Layout(eMain.Txt_Tip_Reward), iRoleLibraryUI);
            Element_RewardUI.SetCurrentValue(m_libraryType.CurrentValue);
            OnUpdateState_OneKey();
            m_list_LibraryRecord = m_libraryType.List_Record;
            m_loop_RewardScroll.totalCount = m_list_LibraryRecord.Count;
            m_loop_RewardScroll.RefillCells();
        }
        /// <summary>
        /// Uses the main UI set in RoleLibrary_Main.Awake through SetUnderWhichMainUI.
        /// </summary>
        private void OnUpdateMainRedDot()
        {
            (m_underWhichMainUI as RoleLibrary_Main).OnUpdateRedDot();
        }
    }
}
