/*
 * Fills a player profile popup from a PlayerInfo passed at creation. Awake resolves named child
 * objects into an array indexed by eLayout, and OnCreateUISend then runs SetBaseInfomation, which
 * writes the texts and requests the player icon, guild badge and team icons from singleton
 * modules. Team icons arrive through callbacks, and the last one to report sets m_isCreateOver.
 * The coroutine started in Start polls that flag each frame and then calls the action given to
 * RegisterIconCreateOverAction once. OnSettingLayout_WuDouPvP can be called later to swap the
 * score rows for a server row or a reward row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

/// <summary>
/// Profile popup for a player: icon, level, VIP, guild badge and up to five team members.
/// </summary>
public class Global_MainUI_PlayerNews : MainUIBase
{
    /// <summary>
    /// Child objects found in Awake; slot i holds the object whose name sits at position i of the
    /// names array.
    /// </summary>
    private GameObject[] m_ary_rootGameObjs;
    private PlayerInfo m_playerInfo;
    /// <summary>
    /// Written only by SetTeamMember, either at once for an empty team or from the last icon
    /// callback; WaitInitial reads it every frame.
    /// </summary>
    private bool m_isCreateOver = false;
    /// <summary>
    /// Read by WaitInitial as soon as the team icons are done, so it has to be set by then.
    /// </summary>
    private System.Action m_createOverAction;

    /// <summary>
    /// Order must match the names in Awake; note the names array holds one entry more than this
    /// enum, and the extra entry is never indexed.
    /// </summary>
    private enum eLayout {
        Icon_Player_root,
        Image_VipDigits_root,
        Text_PlayerName,
        Text_PlayerLevel,
        Text_GuildName,
        Image_Badge_root,
        Icon_01,
        Icon_02,
        Icon_03,
        Icon_04,
        Icon_05,
        Close_Btn,
        Text_TeamFire,
        rank_Text_TeamFire,
        Txt_CurrentVipLv,
        Txt_DefendTeam,
        Group_VipTxt,
        Txt_PlayerLv,
        Txt_TeamFightPower,
        /// <summary>
        /// From here on, several entries map to names that differ from their own: Txt_DefendTeam
        /// looks up "Text", Txt_Score "Text_Title_Score", Group_Reward "Item" and Player_Info_Title
        /// "Club_Btn_Text".
        /// </summary>
        Txt_Score,
        //WuDouPvP
        Group_Server,
        Txt_Server,
        Txt_Server_Value,
        Group_TopChallenge,
        Txt_TopChallenge,
        Group_Reward,
        /// <summary>
        /// Looks up the name "ServerName", the same name Group_Server uses.
        /// </summary>
        ServerName,

        Player_Info_Title,
    }

    public class PlayerInfo 
    {
        public string Name;
        public IconClass Icon;
        public int LV;
        public int NowExp;
        public int VIP;
        public string AllianceName;
        public BadgeInfo AllianceBadge;
        /// <summary>
        /// Only indices 0 to 4 get an icon slot; SetTeamMember reads Length, so the array must be
        /// non-null.
        /// </summary>
        public RoleMain[] TeamMembers;
        public int FightingPower;
        public int Score;
    }

    #region Override Function
    public override void OnCreateUISend(params object[] iObject) 
    {
        // Only a PlayerInfo in the first slot fills the popup; anything else leaves it empty.
        if (iObject != null && iObject[0] is PlayerInfo)
        {
            // Safe to cast here because the is check above has already matched the type.
            PlayerInfo _playerInfo = iObject[0] as PlayerInfo;
            SetBaseInfomation(_playerInfo);
        }
    }

    public override void OnEscKeyCalled()
    {
        // The close button also reaches this path through OnCloseClick.
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        // Destroys the object directly instead of going through DesrtoyUIView_MySelf as the Esc
        // path does.
        UnityEngine.Object.Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

     public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    #endregion

    #region Layout Function

    private GameObject LayoutObj(eLayout ieLayout)
    {
        // Indexes by the enum's numeric value, so an enum entry past the end of the names array
        // would throw.
        return m_ary_rootGameObjs[(int)ieLayout];
    }

    #endregion

    #region Unity Function

    private void Awake()
    {
        // Each name here lines up with the eLayout entry at the same position; "ServerName"
        // appears twice, so two entries resolve the same name.
        m_ary_rootGameObjs = GetGOs(transform, new string[]{
            "Icon_Player_root" , "Image_VipDigits_root",
            "Text_PlayerName" , "Text_PlayerLevel",
            "Text_GuildName" , "Image_Badge_root",
            "Icon_01" , "Icon_02",
            "Icon_03" , "Icon_04",
            "Icon_05" , "Close_Btn" ,
            "Text_TeamFire" , "rank_Text_TeamFire",
            "Text_VIP_Lv" ,"Text",
            "Image_Title_VIP","Text_Title_PlayerLevel",
            "Text_Title_TeamFire","Text_Title_Score", 
            "ServerName","Text_Server","Text_ServerName",
            "Top_Bonus","Text_Title_Top","Item","ServerName","Club_Btn_Text"}
            );
        LayoutObj(eLayout.Close_Btn).AddComponent<BtnClickEvent>().OnBtnClickCall = this.OnCloseClick;
        // Both WuDou groups start hidden; only OnSettingLayout_WuDouPvP turns them back on.
        LayoutObj(eLayout.Group_Server).SetActive(false);
        LayoutObj(eLayout.Group_TopChallenge).SetActive(false);

        LayoutObj(eLayout.Player_Info_Title).SetText(eGameText.UIPhrase.Global.player_info);
        LayoutObj(eLayout.Txt_PlayerLv).SetText(eGameText.UIPhrase.Global.player_lv);
    }

    private void Start()
    {
        // The VIP title group is hidden in Start, so it stays hidden whatever Awake or
        // OnCreateUISend set earlier.
        LayoutObj(eLayout.Group_VipTxt).SetActive(false);
        UIInitEnd();
        // Polling begins only after UIInitEnd, whether the team icons are already done or still
        // loading.
        StartCoroutine(WaitInitial());
    }
    #endregion

    #region Function

    /// <summary>
    /// Polls each frame until all team icons are built, then fires the registered action once; that
    /// action must be registered before the icons finish.
    /// </summary>
    private System.Collections.IEnumerator WaitInitial()
    {
        while (true)
        {
            if (m_isCreateOver)
            {
                // Runs once; the break ends the coroutine, so later changes to the flag are never
                // seen.
                m_createOverAction();
                break;
            }
            yield return null;
        }
    }

    private void OnCloseClick()
    {
        OnEscKeyCalled();
    }

    private void SetBaseInfomation(PlayerInfo iPlayerInfo)
    {
        // Stored so the Set methods below can read it; they run in this order and each request is
        // independent.
        m_playerInfo = iPlayerInfo;
        SetPlayerInfo();
        SetPlayerIcon();
        SetAllianceInfo();
        SetTeamMember();
    }

    /// 設置基本資訊(Name, LV, VIP)
    private void SetPlayerInfo()
    {
        LayoutObj(eLayout.Text_PlayerName).SetText(m_playerInfo.Name);
        LayoutObj(eLayout.Text_PlayerLevel).SetText(m_playerInfo.LV.ToString());
        LayoutObj(eLayout.Text_TeamFire).SetText(m_playerInfo.FightingPower.ToString());
        LayoutObj(eLayout.rank_Text_TeamFire).SetText(m_playerInfo.Score.ToString());
        LayoutObj(eLayout.Txt_CurrentVipLv).SetText(m_playerInfo.VIP.ToString());
        LayoutObj(eLayout.Txt_TeamFightPower).SetText(eGameText.UIPhrase.PvPUI.team_fight_power);
        LayoutObj(eLayout.Txt_Score).SetText(eGameText.UIPhrase.PvPUI.score);
    }

    /// 設置玩家Icon
    private void SetPlayerIcon()
    {
        // The icon arrives in a callback and is attached under Icon_Player_root.
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(m_playerInfo.Icon
            , PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (IconClass iIconClz, PlayerIcon iPlayerIcon) =>
            {
                (iPlayerIcon).gameObject.AddChild_OnlyMe(LayoutObj(eLayout.Icon_Player_root));
            });
    }

    private void SetAllianceInfo()
    {
        // A guild badge loads only when a guild name is present.
        if (m_playerInfo.AllianceName != string.Empty)
        {
            // Hides this object before the guild's own badge prefab is created under
            // Image_Badge_root.
            GetGO(transform, "Alliance_Badge_02").SetActive(false);
            LayoutObj(eLayout.Text_GuildName).SetText(m_playerInfo.AllianceName);
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(
                m_playerInfo.AllianceBadge.Resource
                , (GameObject iCreateGO) => { }
                , null, LayoutObj(eLayout.Image_Badge_root),false,false);
        }
    }

    private void SetTeamMember()
    {
        // Only the first five members get icon slots; a longer array never reaches the done flag,
        // since the counter cannot match its length.
        int _teamMemberLength = m_playerInfo.TeamMembers.Length;
        // Shared by every callback in this call, so each arriving icon adds to the same total.
        int _iconCreateCounter = 0;
        if (_teamMemberLength > 0)
        {
            // Example: with 3 members, slots 0 to 2 request icons and the third callback to finish
            // sets the flag; slots 3 and 4 are skipped.
            for (byte _i = 0; _i < 5; _i++)
            {
                if (_i < _teamMemberLength)
                {
                    // Copies the loop index so each asynchronous callback places its icon in its
                    // own slot.
                    byte _cacheIdx = _i;
                    Singleton<GlobalIconModule>.Ins.
                        GetRoleMainIcon(m_playerInfo.TeamMembers[_cacheIdx]
                            , (RoleMain iRole, RoleMainIcon iRoleIcon) =>
                            {
                                // AddChild_OnlyMe with the captured index puts the icon in the
                                // slot that matches its position in TeamMembers, in whatever order
                                // the callbacks arrive.
                                iRoleIcon.gameObject.AddChild_OnlyMe(GetRootObj_RoleInTeam(_cacheIdx));
                                iRoleIcon.SetIconType_Role(false);
                                _iconCreateCounter++;
                                if (_iconCreateCounter == _teamMemberLength)
                                {
                                    m_isCreateOver = true;
                                }
                            }
                        , false, true);
                }
            }
        }
        else 
        {
            // With no team members, creation counts as done immediately.
            m_isCreateOver = true;
        }
    }

    /// <summary>
    /// Maps team positions 0 to 4 to the Icon_01 through Icon_05 slots; any other index returns
    /// null.
    /// </summary>
    private GameObject GetRootObj_RoleInTeam(int iIdx)
    {
        switch (iIdx) 
        {
            case 0:
                return LayoutObj(eLayout.Icon_01);
            case 1:
                return LayoutObj(eLayout.Icon_02);
            case 2:
                return LayoutObj(eLayout.Icon_03);
            case 3:
                return LayoutObj(eLayout.Icon_04);
            case 4:
                return LayoutObj(eLayout.Icon_05);
        }
        return null;
    }

    public void RegisterIconCreateOverAction(System.Action iCreateOverAction)
    {
        m_createOverAction = iCreateOverAction;
    }

    public void SetTeamName(string iTeamName)
    { 
        // Txt_DefendTeam resolves the child named "Text".
        LayoutObj(eLayout.Txt_DefendTeam).SetText(iTeamName);
    }

    /// <summary> 設定WuDou專用佈局(部分元件關閉，Reward、Server.. ) </summary>
    public void OnSettingLayout_WuDouPvP(WuDouPvPNetWorkModule.ChallengerDetailRequest iRequest)
    {
        // The score label and its value are hidden in WuDou mode.
        LayoutObj(eLayout.Txt_Score).SetActive(false);
        LayoutObj(eLayout.rank_Text_TeamFire).SetActive(false);
        // Server row appears only for real players when multiple servers exist; the top-challenge
        // rewards only for NPC opponents.
        LayoutObj(eLayout.Group_Server).SetActive(!iRequest.IsNpc() && RPSUtility.Logic.IsMultipleServer());
        // Example: for an NPC opponent the server group stays hidden and the reward group shows;
        // for a player the server group shows only when IsMultipleServer is true.
        LayoutObj(eLayout.Group_TopChallenge).SetActive(iRequest.IsNpc());
        if (iRequest.IsNpc())
        {
            LayoutObj(eLayout.Txt_TopChallenge).SetText(eGameText.UIPhrase.WuDouPvPUI.challenge_top);
            List<PreviewModule.PreviewBase> list_Reward = iRequest.List_Reward;
            foreach (Transform _rewardGo in LayoutObj(eLayout.Group_Reward).transform)
            {
                // Reward slots map to the reward list by child order; slots beyond the list stay
                // untouched.
                int _idx = _rewardGo.GetSiblingIndex();
                // Example: with 2 rewards and 4 child slots, children 0 and 1 get icons and
                // children 2 and 3 keep what they had.
                if (_idx < list_Reward.Count)
                {
                    PreviewModule.PreviewBase _previeData = list_Reward[_idx];
                    // AddComponent runs each time this method is called, so calling it twice adds
                    // a second CacheIcon_SubUI to each filled slot.
                    _rewardGo.gameObject.AddComponent<CacheIcon_SubUI>().
                            SetIcon(_previeData, (IconBase iIconBase) => {
                                // Only item icons get a count, taken by casting the preview data
                                // to PreviewItem and reading the reward amount.
                                if (iIconBase is ItemIcon)
                                {
                                    (iIconBase as ItemIcon).SetNum((_previeData as PreviewModule.PreviewItem).ToReward().amount);
                                }
                            });
                }
            }
        }
        else
        {
            LayoutObj(eLayout.Txt_Server).SetText(eGameText.UIPhrase.WuDouPvPUI.server);
            // Sets the value text from the request's Server; the label above uses the localized
            // phrase.
            LayoutObj(eLayout.Txt_Server_Value).SetText(iRequest.Server);
        }
    }

    #endregion
}
