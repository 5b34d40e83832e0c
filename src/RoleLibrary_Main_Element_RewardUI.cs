/*
 * One row of the reward window: it shows a record's name, progress, claim state and reward icon.
 * The progress value and the receive callback are static, set by Window_Reward before rows are
 * filled, so all rows compare against the same current value. Clicking the receive button passes
 * the row's record to that callback only when the row is claimable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class RoleLibrary_Main : MainUIBase
{
    private class Element_RewardUI : SubUIBase
    {
        GameObject[]                        m_layout_MainGOs;
        CacheIcon_SubUI                     m_cacheIcon;
        LibraryRecord                       m_roleRecord;

        /// <summary>
        /// Shared by every row; SetCurrentValue must be called before OnSettingLayout or rows use
        /// the previous value.
        /// </summary>
        private static int                  m_stc_CurrentValue;
        private static Action<LibraryRecord>   m_stc_OnReceiveEvent;

        private enum eMain
        {
            Click_Receive,

            UI_Received,
            UI_CantReceive,
            UI_Bar,

            Root_Reward,

            Txt_Name,
            Txt_BarNumber,
            Txt_Btn_Receive,
        }
        private GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }
        private void Awake()
        {
            m_layout_MainGOs = GetGOs(
                "Btn_receive",
                "Recieved",
                "Btn_receiveoff",
                "Bar",
                "Icon_Root",
                "Text_titlemission",
                "Text_number",
                "Strengthen_Text");

            Layout(eMain.Click_Receive).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Receive;
            m_cacheIcon = Layout(eMain.Root_Reward).AddComponent<CacheIcon_SubUI>();
        }
        private void Start()
        {
            ExtendFunction.SetText(
                Layout(eMain.Txt_Btn_Receive), eGameText.UIPhrase.Mail.receive);
        }
        private void OnClick_Receive()
        {
            PlaySE("04_ClickToUse1");
            // The not-claimable overlay blocks the request; the sound plays either way.
            if (Layout(eMain.UI_CantReceive).activeSelf == false)
            {
                m_stc_OnReceiveEvent.Invoke(m_roleRecord);
            }
        }
        public void OnSettingLayout(LibraryRecord iRoleRecord)
        {
            m_roleRecord = iRoleRecord;

            ExtendFunction.SetText(Layout(eMain.Txt_Name), m_roleRecord.Name);


            bool _received = false;
            bool _cantReceive = true;

            // Progress is capped at the target: current 30 and target 20 shows 20/20 with a full
            // bar and reads the received flag; current 8 and target 20 shows 8/20, fills 0.4,
            // shows the not-claimable overlay and treats the row as not received.
            int _currentValue = m_stc_CurrentValue;
            if (m_stc_CurrentValue >= m_roleRecord.GetTargetValue())
            {
                _currentValue = m_roleRecord.GetTargetValue();
                _received       = m_roleRecord.IsReceived();
                _cantReceive    = false;
            }
            ExtendFunction.SetText(Layout(eMain.Txt_BarNumber),
                                   GetGameText(eGameText.UIPhrase.Global.fraction3,
                                               _currentValue, m_roleRecord.GetTargetValue())
                                  );

            SetImageFillment(Layout(eMain.UI_Bar).GetComponent<Image>(),
                             _currentValue / (float)m_roleRecord.GetTargetValue());

            // The receive button hides only once claimed; below target it stays visible under the
            // not-claimable overlay.
            Layout(eMain.Click_Receive).SetActive(!_received);
            Layout(eMain.UI_Received).SetActive(_received);
            Layout(eMain.UI_CantReceive).SetActive(_cantReceive);
            // Only ItemIcon results get the reward amount set on them; other icon types are left
            // as they are.
            m_cacheIcon.SetIcon(m_roleRecord.ToPreviewReward(),
                (iIcon) =>
                {
                    if (iIcon is ItemIcon)
                    {
                        (iIcon as ItemIcon).SetNum(m_roleRecord.GetRewardAmount());
                    }
                });
        } 
        public static void SetCurrentValue(int iCurrentValue)
        {
            m_stc_CurrentValue = iCurrentValue;
        }
        public static void SetClickReceiveEvent(Action<LibraryRecord> iClickReceiveEvent)
        {
            m_stc_OnReceiveEvent = iClickReceiveEvent;
        }
    }
}
