/*
 * Defines one cell of the opponent list. It shows a player's or NPC's icon, rank, name, fight
 * power and server or remaining NPC count, and turns cooldown, self and challenge-button
 * visibility on or off from network state. Click handling goes through static callbacks set once
 * by the parent page, so every recycled cell forwards to the same handlers. A static reference
 * remembers a cell showing the player's own entry, so fight power can be refreshed without walking
 * the list.
 */
using System;
using UnityEngine;

public partial class WuDouStage_SubUI : SubUIBase
{
    private class ChallengeElement : SubUIBase
    {
        #region 枚舉
        /// <summary>
        /// Indexes into m_layout_GOs; the order must match the 13 names given to GetGOs in Awake.
        /// </summary>
        private enum eMain
        {
            Click_CheckDetail,
            Click_Challenge,

            Root_Icon_Rank,
            Root_Icon_Player,

            UI_CDing,
            UI_BeChallenged,
            UI_MySelfState,

            Txt_Name_Player,
            Txt_FightingPower,
            Txt_FightingPower_Value,
            Txt_Server,
            Txt_Server_Value,

            Txt_Challenge,
        }
        #endregion

        #region 物件
        private GameObject[] m_layout_GOs;
        private BtnClickEvent m_challengeBtn;
        private WuDouPvPNetWorkModule.ChallengePlayer m_targetPlayer;

        private bool m_isMultipleServer;

        /// <summary>
        /// Last cell assigned the player's own entry. Cells are recycled, so this can point to a
        /// cell now showing someone else, and OnUpdateMyTeamFightPower checks for that.
        /// </summary>
        private static ChallengeElement m_stc_Challenger_Myself;

        /// <summary>
        /// Static, so the page sets these handlers once for all cells; the clicks do nothing while
        /// they are null.
        /// </summary>
        private static Action<WuDouPvPNetWorkModule.ChallengePlayer> m_stc_ClickChallengeEvent;
        private static Action<WuDouPvPNetWorkModule.ChallengePlayer> m_stc_ClickCheckDetailEvent;
        #endregion

        #region 生命週期
        private GameObject Layout(eMain ieMain)
        {
            return m_layout_GOs[(int)ieMain];
        }
        private void Awake()
        {
            m_layout_GOs = GetGOs(
                "Frame_Gold", "challenge_btn", "Root_Rank", "Root_PlayerIcon", "OffState_Btn", "State2_Btn",
                "Scelect", "PVPname_Text", "FightingForce_Text", "FightingForce_Num_Text",
                "Text_Player_Server", "Text_Num_Player_Server", "Text_challenge");

            Layout(eMain.UI_MySelfState).SetActive(false);
            m_challengeBtn = Layout(eMain.Click_Challenge).AddComponent<BtnClickEvent>();
            m_challengeBtn.OnBtnClickCall = OnClick_Challenge;
            var _checkBtn = Layout(eMain.Click_CheckDetail).AddComponent<BtnClickEvent>();
            _checkBtn.OnBtnClickCall = OnClick_CheckDetail;

            m_isMultipleServer = RPSUtility.Logic.IsMultipleServer();
        }
        private void Start()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_FightingPower), eGameText.UIPhrase.WuDouPvPUI.defence_fight_power);
            ExtendFunction.SetText(Layout(eMain.Txt_Challenge), eGameText.UIPhrase.PvPUI.challengen);
        }
        #endregion

        #region 按鈕
        /// <summary>
        /// A top NPC with no remaining challenges is refused here with a hint. Other checks, such
        /// as the cooldown, are left to the parent's handler.
        /// </summary>
        private void OnClick_Challenge()
        {
            PlaySE("01_ClickInto");

            if (TargetPlayer.IsTopNPC() && IsCanChallengeNpc() == false)
            {
                HintViewMessge(eGameText.UIPhrase.WuDouPvPUI.tip_be_used_count_challenge_npc);
                return;
            }
            if (m_stc_ClickChallengeEvent != null)
            {
                m_stc_ClickChallengeEvent(m_targetPlayer);
            }
        }
        private void OnClick_CheckDetail()
        {
            PlaySE("01_ClickInto");
            if (m_stc_ClickCheckDetailEvent != null)
            {
                m_stc_ClickCheckDetailEvent(m_targetPlayer);
            }
        }
        #endregion

        #region 生命週期
        private WuDouPvPNetWorkModule.ChallengePlayer TargetPlayer
        {
            get { return m_targetPlayer; }
        }
        private bool IsMultipleServer()
        {
            return m_isMultipleServer;
        }
        #endregion

        #region 設置標籤
        public void SetTeachingID()
        {
            m_challengeBtn.InputID = "35_05";
        }
        #endregion

        #region 連動功能
        /// <summary>
        /// Called on every scroll refill, so all visibility is set from current state and nothing
        /// from a previous occupant of this recycled cell should carry over. The server label is
        /// shown for NPCs, where it holds the remaining count, or in multi-server setups.
        /// </summary>
        public void OnSettingLayout(WuDouPvPNetWorkModule.ChallengePlayer iPlayer)
        {
            if (!base.gameObject.activeSelf)
            {
                base.gameObject.SetActive(true);
            }
            m_targetPlayer = iPlayer;
            Layout(eMain.Root_Icon_Player).GetorAddComponent<CachePlayerIcon_SubUI>().SetBehalfRole(TargetPlayer.PlayerIcon);
            ExtendFunction.SetText(Layout(eMain.Txt_Name_Player), TargetPlayer.Name);
            OnUpdateTeamFightPower();
            var _net_WuDou = Singleton<WuDouPvPNetWorkModule>.Ins;
            Layout(eMain.UI_CDing).SetActive(_net_WuDou.IsInChallengeCD());
            Layout(eMain.Click_Challenge).SetActive(iPlayer.IsCanChallenge());
            Layout(eMain.UI_MySelfState).SetActive(TargetPlayer.IsMySelf());
            if (TargetPlayer.IsMySelf())
            {
                m_stc_Challenger_Myself = this;
            }
            Layout(eMain.Root_Icon_Rank).GetorAddComponent<SimpleIcon>().SetRankIcon(TargetPlayer.Rank);

            Layout(eMain.Txt_Server).SetActive(m_targetPlayer.IsTopNPC() || IsMultipleServer());
            if (m_targetPlayer.IsTopNPC())
            {
                ExtendFunction.SetText(Layout(eMain.Txt_Server), eGameText.UIPhrase.WuDouPvPUI.remain_count);
                OnUpdate_NPCRemainCount_ChallengeBtn();
            }
            else
            {
                if (_net_WuDou.IsTopPlayerForMe())
                {
                    Layout(eMain.Click_Challenge).SetActive((iPlayer.Rank < _net_WuDou.MyCurrentRank));
                }

                if (Layout(eMain.Txt_Server).activeSelf)
                {
                    ExtendFunction.SetText(Layout(eMain.Txt_Server), eGameText.UIPhrase.WuDouPvPUI.server);
                    ExtendFunction.SetText(Layout(eMain.Txt_Server_Value), TargetPlayer.Server);
                }
            }
        }
        /// <summary>
        /// When no NPC challenges remain, the cooldown overlay is forced on. The remaining count is
        /// shown in the server value text either way.
        /// </summary>
        private void OnUpdate_NPCRemainCount_ChallengeBtn()
        {
            int _count;
            if (IsCanChallengeNpc(out _count) == false)
            {
                Layout(eMain.UI_CDing).SetActive(true);
            }
            ExtendFunction.SetText(Layout(eMain.Txt_Server_Value), _count.ToString());
        }
        private bool IsCanChallengeNpc(out int iCount)
        {
            return Singleton<WuDouPvPNetWorkModule>.Ins.IsCanChallengeNpc(out iCount);
        }
        private bool IsCanChallengeNpc()
        {
            int _getCount;
            return IsCanChallengeNpc(out _getCount);
        }
        private void OnUpdateTeamFightPower()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_FightingPower_Value), TargetPlayer.FightPower.ToString());
        }
        /// <summary>
        /// Unity's implicit bool check makes this false for a null or destroyed cell. The IsMySelf
        /// check skips a cell that has since been reused for another entry.
        /// </summary>
        public static void OnUpdateMyTeamFightPower()
        {
            if (m_stc_Challenger_Myself && m_stc_Challenger_Myself.TargetPlayer.IsMySelf())
            {
                m_stc_Challenger_Myself.OnUpdateTeamFightPower();
            }
        }

        public static void SetClickEvent(Action<WuDouPvPNetWorkModule.ChallengePlayer> iClickChallengeEvent,
            Action<WuDouPvPNetWorkModule.ChallengePlayer> iClickCheckDetailEvent)
        {
            m_stc_ClickChallengeEvent = iClickChallengeEvent;
            m_stc_ClickCheckDetailEvent = iClickCheckDetailEvent;
        }
        #endregion
    }
}
