/*
 * Runs the client side of a friend system: it sends friend-list, detail, search, invite-code and
 * friend-operation packets through the network module and turns each response into cached lists,
 * local state changes or system dialogs. Each request method turns the loading view on, sends a
 * packet with a callback, and in that callback checks the server error code. Nonzero codes are
 * mapped to eResErrCode, directly or through an OnTranslateErrCode table, and OnErrorSituation
 * then picks the dialog to show. Friend objects built for the MyFriend list register closures by
 * player ID in two dictionaries, so a later gift response can change the cached friend's state
 * whichever Friend instance the request carried. Start must run before any request because it
 * fills m_net, and the cached lists stay null until RequestPlayerList fills them.
 */
using com.teldatia.game.protobuf;
using static RPSUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FriendNetWorkModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    /// <summary>
    /// Maps a player ID to a closure that marks that friend's gift as sent. Entries are added only
    /// by the Friend constructor for MyFriend entries with a positive ID, and removed by
    /// DeletedEncapsulateAction and CloseFriendSystem.
    /// </summary>
    readonly Dictionary<int, Action> m_encapsulate_Close_SendState = new Dictionary<int, Action>();
    /// <summary>
    /// Same pattern as the send map, but each closure marks the friend's gift as received.
    /// </summary>
    readonly Dictionary<int, Action> m_encapsulate_Close_GainState = new Dictionary<int, Action>();
    /// <summary>
    /// Assigned in Start, so every Request method depends on Start having run first.
    /// </summary>
    NetWorkModule m_net;
    /// <summary>
    /// Taken from the first friend-list response; once non-null, later responses leave it
    /// unchanged.
    /// </summary>
    string m_myInviteCode;
    List<string> m_list_BindingCode;
    /// <summary>
    /// Each cached list stays null until the matching RequestPlayerList response arrives; the
    /// operation handlers then edit these lists in place.
    /// </summary>
    List<Friend> m_list_MyFriends_SortByLoginTime;
    List<Friend> m_list_RequestPlayer_SortByLoginTime;
    List<Friend> m_list_RecommendPlayer_SortByLoginTime;
    List<Friend> m_list_WaitApplyPlayer_SortByLoginTime;
    /// <summary>
    /// Holds the last successful search, which List_SearchPlayer reads.
    /// </summary>
    SearchData m_searchData;

    public string MyInviteCode { get { return m_myInviteCode; } }
    public List<string> BindingCode { get { return m_list_BindingCode; } }
    public List<Friend> List_MyFriends { get { return m_list_MyFriends_SortByLoginTime; } }
    public List<Friend> List_RequestPlayer { get { return m_list_RequestPlayer_SortByLoginTime; } }
    public List<Friend> List_RecommendPlayer { get { return m_list_RecommendPlayer_SortByLoginTime; } }
    public List<Friend> List_WaitApplyPlayer { get { return m_list_WaitApplyPlayer_SortByLoginTime; } }
    /// <summary>
    /// Null until a search succeeds.
    /// </summary>
    public List<Friend> List_SearchPlayer { get { return m_searchData != null ? m_searchData.List_SearchFriends : null; } }

    // ==========================   USing RequestClzs   ==========================
    public class FriendAdapter
    {
        /// <summary>
        /// Pairs a raw server record with the list it came from; converting an adapter to Friend
        /// runs the Friend constructor.
        /// </summary>
        public FriendClass FriendClass;
        public eListType eListType;

        /// <summary>
        /// The one-argument form uses list type None, so a Friend built from it never registers
        /// close-state closures.
        /// </summary>
        public FriendAdapter(FriendClass iFriendClass) : this(FriendNetWorkModule.eListType.None, iFriendClass) { }
        public FriendAdapter(eListType ieListType, FriendClass iFriendClass)
        {
            eListType = ieListType;
            FriendClass = iFriendClass;
        }
    }
    public class Friend : Global_MainUI_Information.PlayerBaseInfo, IComparable<Friend>
    {
        /// <summary>
        /// send_state 0 means a gift can still be sent and 1 that it was sent. get_state 1 means a
        /// gift waits to be received and 2 that it was taken, so a get_state of 0 makes both
        /// Player_Gain_State and IsReceiveGainGift false.
        /// </summary>
        const int CanSend = 0, HaveSent = 1;
        const int CanReceive = 1, HaveReceived = 2;

        /// <summary>
        /// Built with playerID -1, so the constructor skips registration with the module singleton.
        /// It is the not-found result of the Friend overload of RemoveTargetPlayer_fromList.
        /// </summary>
        public static readonly Friend None = new FriendAdapter(new FriendClass() { playerID = -1, name = string.Empty });

        FriendClass m_friendClz;
        /// <summary>
        /// Private, so a Friend can only be made through the implicit conversion from
        /// FriendAdapter.
        /// </summary>
        Friend(FriendAdapter iFriendAdapter)
        {
            m_friendClz = iFriendAdapter.FriendClass;
            eListType = iFriendAdapter.eListType;
            // An ID of zero or less (Friend.None's -1, or the default 0 from OperateFuncData)
            // keeps only the record and list type. Every display field stays at its default, and a
            // login time of 0 sorts the entry last.
            if (m_friendClz.playerID > 0)
            {
                eNowFunType = OperateFuncData.eFuntionType.None;
                eCreateType = Global_MainUI_Information.PlayerBaseInfo.eLayoutType.Friend;
                ePlayerType = PlayerIcon.ePlayerIconType.SOCIAL_PIC;
                IconClz = FriendClassIcon();

                if (iFriendAdapter.eListType == FriendNetWorkModule.eListType.MyFriend)
                {
                    // Dictionary.Add throws when the ID is already present, so a MyFriend Friend
                    // for an ID can only be built after that ID was removed or the maps were
                    // cleared.
                    Singleton<FriendNetWorkModule>.Ins.m_encapsulate_Close_SendState.Add(Player_ID, Close_Send_State);
                    Singleton<FriendNetWorkModule>.Ins.m_encapsulate_Close_GainState.Add(Player_ID, Close_Gain_State);
                }

                Player_LV = m_friendClz.player_lv;
                Player_Name = m_friendClz.name;
                Player_FightingForce = m_friendClz.fighting_force;
                Player_HV = m_friendClz.vip_lv;
                m_lastLoginTime = m_friendClz.last_login_time;
                // The display string is computed once, at construction, from the server timestamp.
                m_lastLoginTimeStr = Singleton<TimeModule>.Ins.GetTimeString_Timespan(m_friendClz.last_login_time);
            }
        }

        /// <summary>
        /// Used only by CompareTo; the display value is m_lastLoginTimeStr.
        /// </summary>
        long m_lastLoginTime;
        string m_lastLoginTimeStr = string.Empty;
        /// <summary>
        /// Sorts newest login first: last_login_time 200 comes before 100. Friend.TranslateBy and the
        /// list Sort calls rely on this order.
        /// </summary>
        int IComparable<Friend>.CompareTo(Friend iOther) { return -1 * m_lastLoginTime.CompareTo(iOther.m_lastLoginTime); }

        public int Player_ID { get { return m_friendClz.playerID; } }
        public int Player_VIP { get { return m_friendClz.vip_lv; } }
        public string Player_LoginTime { get { return m_lastLoginTimeStr; } }
        public bool Player_Send_State { get { return m_friendClz.send_state == CanSend; } }
        public bool Player_Gain_State { get { return m_friendClz.get_state == CanReceive; } }
        public bool IsReceiveGainGift { get { return m_friendClz.get_state == HaveReceived; } }

        /// <summary>
        /// Each conversion builds a new Friend, so converting the same adapter twice gives two
        /// objects that share one FriendClass record.
        /// </summary>
        public static implicit operator Friend(FriendAdapter iFriendAdapter) { return new Friend(iFriendAdapter); }
        /// <summary>
        /// The new Friend shares this Friend's FriendClass record and, being MyFriend, registers
        /// the close-state closures for its ID.
        /// </summary>
        public Friend ToMyFriend() { return new FriendAdapter(FriendNetWorkModule.eListType.MyFriend, m_friendClz); }
        public OperateFuncData.eFuntionType eNowFunType;

        public FriendNetWorkModule.eListType eListType;

        /// <summary>
        /// [類別]返回朋友規劃過的Icon
        /// </summary>
        public IconClass IconClass() { return FriendClassIcon(); }
        IconClass FriendClassIcon()
        {
            return m_friendClz.icon;
        }

        /// <summary>
        /// These closures write to the shared record, so every Friend built from that record sees
        /// the new gift state.
        /// </summary>
        void Close_Send_State() { m_friendClz.send_state = HaveSent; }
        void Close_Gain_State() { m_friendClz.get_state = HaveReceived; }

        /// <summary>
        /// Wraps each record with the given list type, then sorts the result; an empty input gives
        /// an empty list.
        /// </summary>
        public static List<Friend> TranslateBy(FriendNetWorkModule.eListType ieListType, List<FriendClass> iList_FriendClass)
        {
            List<Friend> rList_FriendData = new List<Friend>();
            foreach (FriendClass _friendClz in iList_FriendClass)
            {
                rList_FriendData.Add(new FriendAdapter(ieListType, _friendClz));
            }

            rList_FriendData.Sort();

            return rList_FriendData;
        }
    }

    /// <summary>
    /// Created only through the implicit conversion from the detail response; the team is converted
    /// once, in the constructor.
    /// </summary>
    public class FriendDetailInfo
    {
        RoleMain[] m_ary_Team_RoleMainData;
        FriendDetailRes m_friendDetailRes;

        FriendDetailInfo(FriendDetailRes iFriendDetailRes)
        {
            m_friendDetailRes = iFriendDetailRes;
            m_ary_Team_RoleMainData = TeamMemberData.TranslateBy(iFriendDetailRes.teamData);
        }
        public string AlliacneName { get { return m_friendDetailRes.groupName;  } }
        public int AlliacneRank { get { return m_friendDetailRes.ranking; } }
        public int Wins { get { return m_friendDetailRes.wins; } }
        public int AchievementID { get { return m_friendDetailRes.achievementPhoto; } }
        public RoleMain[] GetTeam_RoleMainData { get { return m_ary_Team_RoleMainData; } }

        public static implicit operator FriendDetailInfo(FriendDetailRes iFriendDetailRes)
        {
            return new FriendDetailInfo(iFriendDetailRes);
        }
    }

    public class TeamMemberData
    {
        FriendTeamClass m_friendTeamClass;

        TeamMemberData(FriendTeamClass iFriendTeamClass)
        {
            m_friendTeamClass = iFriendTeamClass;
        }
        public int RoleMainID { get { return m_friendTeamClass.roleID; } }
        public int RoleLV { get { return m_friendTeamClass.roleLV; } }
        public int RoleStar { get { return m_friendTeamClass.starLV; } }

        /// <summary>
        /// Each entry passes through two implicit conversions, FriendTeamClass to TeamMemberData
        /// and then to RoleMain, and keeps its position, so the output has the same length and
        /// order as the input.
        /// </summary>
        public static RoleMain[] TranslateBy(List<FriendTeamClass> iList_FriendTeamClz)
        {
            RoleMain[] rAry_Team_RoleMainData = new RoleMain[iList_FriendTeamClz.Count];
            for (byte index = 0; index < rAry_Team_RoleMainData.Length; index++)
            {
                TeamMemberData _teamMember = iList_FriendTeamClz[index];
                rAry_Team_RoleMainData[index] = _teamMember;
            }

            return rAry_Team_RoleMainData;
        }

        // ========================================================

        public static implicit operator TeamMemberData(FriendTeamClass iFriendTeamClass)
        {
            return new TeamMemberData(iFriendTeamClass);
        }

        public static implicit operator RoleMain(TeamMemberData iTeamMemberData)
        {
            // Passes the star level before the role level to the extension call.
            return iTeamMemberData.RoleMainID.ToRoleLvCstrct(iTeamMemberData.RoleStar, iTeamMemberData.RoleLV);
        }
    }

    /// <summary>
    /// Wraps an invite-code packet, and keeps the invite type so the response handler can tell an
    /// exchange from a broadcast.
    /// </summary>
    public class InvitationData : PacketDataBase<InviteCodePacket>
    {
        private eInviteType m_eInviteType;

        public InvitationData(eInviteType ieInviteType, string iInviteCode)
        {
            m_eInviteType = ieInviteType;
            // The packet carries the enum's number: 1 for broadcast, 2 for exchange.
            Packet.actionType = (int)ieInviteType;
            Packet.inviteCode = iInviteCode;
        }

        /// <summary>
        /// The default builds a broadcast request whose code is RPS_Const.NullDataOnSetting as
        /// text.
        /// </summary>
        public InvitationData() : this(eInviteType.BroadcastToAssociation, RPS_Const.NullDataOnSetting.ToString()) { }

        public bool IsExchangeInviteForGift()
        {
            return m_eInviteType == eInviteType.ExchangeCodeForGift;
        }
    }

    public class OperateFuncData : PacketDataBase
    {
        /// <summary>
        /// Each value is sent to the server as the operation packet's actionType, and
        /// OperateFuntionResponseAction switches on it locally.
        /// </summary>
        public enum eFuntionType
        {
            None = -1,
            GainGift = 1,
            SendGift = 2,
            GainAllGift = 3,
            SendAllGift = 4,
            AcceptPlayer = 5,
            RejectPlayer = 6,
            AcceptAllPlayer = 7,
            RejectAllPlayer = 8,
            MakeFriend = 9,
            CutOffFriend = 10,
            ClearServerCache_MakeFriendList = 11,
            IsMadeFriend = 12,
            CancelApplyToFriend = 13
        }
        FriendOperationPacket m_friendOperationPacket;
        Friend m_requestFriend;

        public OperateFuncData(OperateFuncData.eFuntionType ieFunType, Friend iRequestFriend)
        {
            m_requestFriend = iRequestFriend;
            m_friendOperationPacket = new FriendOperationPacket() { actionType = (int)ieFunType, playerID = iRequestFriend.Player_ID };
        }

        /// <summary>
        /// Builds a placeholder Friend with list type None, so it registers nothing. Its ID still
        /// lets the close-state lookups and list removals find the cached friend with the same ID.
        /// </summary>
        public OperateFuncData(OperateFuncData.eFuntionType ieFunType, int iFriendID = 0)
        {
            m_requestFriend = new FriendAdapter(new FriendClass() { playerID = iFriendID });
            m_friendOperationPacket = new FriendOperationPacket() { actionType = (int)ieFunType, playerID = iFriendID };
        }

        /// <summary>
        /// 動作類型
        /// </summary>
        public eFuntionType FunType { get { return (eFuntionType)m_friendOperationPacket.actionType; } }
        public Friend Target { get { return m_requestFriend; } }
        public FriendOperationPacket Packet { get { return m_friendOperationPacket; } }

        /// <summary>
        /// Maps operation error codes from the server onto eResErrCode numbers. For example, -3
        /// becomes 9 (HaveBeen_MadeFriend), and 6 becomes 15 (Not_MakeFriend).
        /// </summary>
        public static int OnTranslateErrCode(int iErrorCode)
        {
            switch (iErrorCode)
            {
                // Both -8 and 1 become CantFindData.
                case -8:
                case 1: return 1;

                case 3: return 2;

                case 4: return 3;

                case 5: return 4;
                // Request_IsMadeFriend tests for this 15 only.
                case 6: return 15;

                case -1: return 7;
                case -2: return 8;

                case -3: return 9;
                case -4: return 10;
                case -5: return 5;

                case -7: return 6;
                // An unlisted code becomes NonDefind. OnErrorSituation has no case for it, so the
                // undefined-code dialog shows with the original number appended.
                default:
                    return 0;
            }
        }
    }

    /// <summary>
    /// Holds one search request and, after SetResponse, its sorted results plus the apply count
    /// from the server.
    /// </summary>
    public class SearchData : PacketDataBase
    {
        public enum eSearchType
        {
            ByName = 1,
            ByID = 2
        }
        int m_maxLength_SearchPlayersResponse;
        SearchFriendPacket m_searchFriendPacket;
        List<Friend> m_list_SearchFriends;
        int m_count_applyPlayerToFriend;
        public SearchData(eSearchType ieSearchType, string iKeyWord)
        {
            m_searchFriendPacket = new SearchFriendPacket() { actionType = (int)ieSearchType, keyWord = iKeyWord };
            // The result cap comes from a settings row read once, when the search is created.
            m_maxLength_SearchPlayersResponse = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<FriendData>(ExcelEnum.FriendData.friendDataID, 690000004).value;
        }

        /// <summary>
        /// Only valid after SetResponse; before that the list is null.
        /// </summary>
        public int SearchPlayersLength { get { return m_list_SearchFriends.Count; } }
        public List<Friend> List_SearchFriends { get { return m_list_SearchFriends; } }
        public SearchFriendPacket SearchFriendPacket { get { return m_searchFriendPacket; } }

        /// <summary>
        /// Replaces any earlier results, sorted newest login first, with list type SearchPlayers.
        /// </summary>
        public void SetResponse(SearchFriendRes iResponse)
        {
            m_list_SearchFriends = Friend.TranslateBy(FriendNetWorkModule.eListType.SearchPlayers, iResponse.friendClass);
            m_count_applyPlayerToFriend = iResponse.applyCount;
        }

        /// <summary>
        /// ＊＊＊如果是True時，回應值可能有點多
        /// </summary>
        public bool IsOverLength_ResponsePlayers() { return m_list_SearchFriends.Count > m_maxLength_SearchPlayersResponse;}

        /// <summary>
        /// GetRange needs at least the cap's number of entries, so call this only when
        /// IsOverLength_ResponsePlayers is true. With a cap of 10 and 14 results, it keeps the
        /// first 10, which are the most recent logins.
        /// </summary>
        public void CutOff_ResponsePlayers()
        {
            m_list_SearchFriends = m_list_SearchFriends.GetRange(0, m_maxLength_SearchPlayersResponse);
        }

        public int GetAmount_ApplyPlayerToFriend()
        {
            return m_count_applyPlayerToFriend;
        }

        /// <summary>
        /// Server code 1 becomes CantFindData and 2 becomes 11 (ErrForm_PlayerID); any other code
        /// becomes NonDefind.
        /// </summary>
        public static int OnTranslateErrCode(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 1: return 1;
                case 2: return 11;
                default:
                    return 0;
            }
        }
    }

    public enum eInviteType
    {
        BroadcastToAssociation = 1,
        ExchangeCodeForGift = 2,
    }

    /// <summary>
    /// Members without a value follow the previous one: FullList_MyFriend is 3,
    /// MaxCount_CutOffMyFrien 5, MaxCount_AppliedToMakeFriend 6, HaveBeen_GainedGift 8,
    /// HaveBeen_MadeFriend 9, HaveBeen_AppliedToMakeFriend 10, ErrForm_InviteCode 12,
    /// HaveBeen_ExchangedInviteCode 13 and HaveBeen_BindingInviteCode 14. The OnTranslateErrCode
    /// tables return these numbers.
    /// </summary>
    private enum eResErrCode
    {
        ErrorCase = -1,
        NonDefind = 0,
        CantFindData = 1,
        FullList_PlayerFriend = 2,
        FullList_MyFriend,
        MaxCount_GainGift = 4,
        MaxCount_CutOffMyFrien,
        MaxCount_AppliedToMakeFriend,
        HaveBeen_SentGift = 7,
        HaveBeen_GainedGift,
        HaveBeen_MadeFriend,
        HaveBeen_AppliedToMakeFriend,
        ErrForm_PlayerID = 11,
        ErrForm_InviteCode,
        HaveBeen_ExchangedInviteCode,
        HaveBeen_BindingInviteCode,
        Not_MakeFriend = 15,
        BindingSelfInviteCode = 16
    }
    /// <summary>
    /// The value is sent as the friend-list packet's actionType. It is also stored on every Friend,
    /// where only MyFriend triggers closure registration.
    /// </summary>
    public enum eListType
    {
        None = -1,
        MyFriend = 0,
        ApplyToFriend = 1,
        RecomendFriend_Part1 = 2,
        WaitFriend = 3,
        RecomendFriend_Part2 = 4,
        SearchPlayers = 5
    }

    // ==========================   MAIN   ==========================
    private void Start()
    {
        m_net = Singleton<NetWorkModule>.Ins;
    }

    // ==========================   Use Protype   ==========================
    public void RequestPlayerList(bool iIsCallFromHomePage, FriendNetWorkModule.eListType ieListType, Action<List<Friend>> iResponseAction)
    {
        // Every request pairs this call with a Loading(false) inside its callback, apart from the
        // exceptions noted on each method.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        m_net.SendPacket(new GetFriendListPacket() { actionType = (int)ieListType }, (RootPacket iPacketRoot) =>
        {
            var _list = Friend.TranslateBy(ieListType, iPacketRoot.GetFriendListRes.friendClass);
            // SearchPlayers and None are not cached; their list only reaches the callback.
            switch (ieListType)
            {
                case eListType.MyFriend: m_list_MyFriends_SortByLoginTime = _list; break;
                case eListType.ApplyToFriend: m_list_RequestPlayer_SortByLoginTime = _list; break;
                case eListType.RecomendFriend_Part1: m_list_RecommendPlayer_SortByLoginTime = _list; break;
                // This appends to the Part1 list, so the Part1 response must already have arrived.
                // The combined list is sorted within each part only, not merged by login time.
                case eListType.RecomendFriend_Part2: m_list_RecommendPlayer_SortByLoginTime.AddRange(_list); break;
                case eListType.WaitFriend: m_list_WaitApplyPlayer_SortByLoginTime = _list; break;
            }

            if (m_myInviteCode == null) m_myInviteCode = iPacketRoot.GetFriendListRes.inviteCode;
            if (m_list_BindingCode == null) m_list_BindingCode = iPacketRoot.GetFriendListRes.blockCode;

            iResponseAction(_list);
            // When called from the home page, this callback leaves the loading view on.
            if (!iIsCallFromHomePage) Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }
    public void RequestPlayerDetailData(int iPlayerID, Action<FriendDetailInfo> iResponseAction)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        m_net.SendPacket(new FriendDetailPacket() { playerID = iPlayerID }, (RootPacket iRootObj) =>
        {
            FriendDetailRes _friendDetailRes = iRootObj.FriendDetailRes;
            // This handler ignores the list type field; it only checks errorCode.
            if (_friendDetailRes.errorCode != 0)
            {
                // Code -8 shows the cant-find-data dialog. Any other nonzero code maps to
                // NonDefind and shows the undefined-code dialog with the number.
                OnErrorSituation((eResErrCode)(_friendDetailRes.errorCode == -8 ? (int)eResErrCode.CantFindData : (int)eResErrCode.NonDefind), _friendDetailRes.errorCode);
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
            else
            {
                // The response converts implicitly to FriendDetailInfo. Only the error branch
                // turns the loading view off.
                iResponseAction(_friendDetailRes);
            }
        });
    }

    public void RequestSearchGamePlayer(SearchData iSearchData)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        m_net.SendPacket(iSearchData.SearchFriendPacket, (RootPacket iRootObj) =>
        {
            SearchFriendRes _searchRes = iRootObj.SearchFriendRes;
            // The response action runs only on success, after the results are stored and sorted.
            if (_searchRes.errorCode == 0)
            {
                // Kept only on success, so List_SearchPlayer keeps the previous results after a
                // failed search.
                m_searchData = iSearchData;
                iSearchData.SetResponse(_searchRes);
                iSearchData.ExcuteResponseAction();
            }
            else
            {
                // Unmapped codes fall through to the undefined-code dialog with the server number.
                OnErrorSituation(SearchData.OnTranslateErrCode(_searchRes.errorCode), _searchRes.errorCode);
            }
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    public void RequestInviteCode(InvitationData iInvitationData)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        m_net.SendPacket(iInvitationData.Packet, (RootPacket iRootObj) =>
        {
            InviteCodeRes _inviteRes = iRootObj.InviteCodeRes;
            if (_inviteRes.errorCode != 0)
            {
                // Invite errors use their own server codes (1, 2, -6, -9), not the operation
                // table.
                switch (_inviteRes.errorCode)
                {
                    case 1:
                        OnErrorSituation(eResErrCode.CantFindData);
                        break;
                    case 2:
                        OnErrorSituation(eResErrCode.ErrForm_InviteCode);
                        break;
                    case -6:
                        OnErrorSituation(eResErrCode.HaveBeen_BindingInviteCode);
                        break;
                    case -9:
                        OnErrorSituation(eResErrCode.BindingSelfInviteCode);
                        break;
                    default:
                        OnErrorSituation(eResErrCode.NonDefind, _inviteRes.errorCode);
                        break;
                }
            }
            else
            {
                // Only a gift exchange runs the caller's response action; a broadcast just shows
                // its dialog.
                if (iInvitationData.IsExchangeInviteForGift())
                {
                    ShowSystemDialogView(eGameText.DialogSentence.message_received_invite_code);
                    iInvitationData.ExcuteResponseAction();
                }
                else
                {
                    ShowSystemDialogView(eGameText.DialogSentence.message_shared_invite_code);
                }
            }
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    public void RequestMakeFriend(int iPlayerID, Action iResponseAction = null)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        // Sends the MakeFriend action directly rather than through an OperateFuncData. Success
        // therefore changes no cached list: no removal from recommend or search, and nothing added
        // to the wait list.
        m_net.SendPacket(new FriendOperationPacket() { actionType = (int)OperateFuncData.eFuntionType.MakeFriend, playerID = iPlayerID }, (RootPacket iRootObj) =>
        {
            FriendOperationRes _operationRes = iRootObj.FriendOperationRes;
            if (_operationRes.errorCode != 0)
            {
                OnErrorSituation(OperateFuncData.OnTranslateErrCode(_operationRes.errorCode), _operationRes.errorCode);
            }
            else if (iResponseAction != null)
            {
                iResponseAction();
            }
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    public void Request_IsMadeFriend(int iPlayerID, Action<bool> iIsMadeFriendResAction)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        m_net.SendPacket(new FriendOperationPacket() { actionType = (int)OperateFuncData.eFuntionType.IsMadeFriend, playerID = iPlayerID }, (RootPacket iRootObj) =>
        {
            FriendOperationRes _operationRes = iRootObj.FriendOperationRes;

            // Reports false only when the server returns 6, which maps to 15. A 0 maps to
            // NonDefind and yields true, and so does any other error, with no dialog.
            iIsMadeFriendResAction(OperateFuncData.OnTranslateErrCode(_operationRes.errorCode) != (int)eResErrCode.Not_MakeFriend);
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    public void RequestOperateFuntion(OperateFuncData iFriendOperationData)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        m_net.SendPacket(iFriendOperationData.Packet, (RootPacket iRootObj) =>
        {
            FriendOperationRes _operationRes = iRootObj.FriendOperationRes;
            if (_operationRes.errorCode != 0)
            {
                // Despite its name, this holds the translated error code, not an operation type.
                var _functionType = (eResErrCode)OperateFuncData.OnTranslateErrCode(_operationRes.errorCode);

                OnErrorSituation(_functionType, _operationRes.errorCode);
                switch (_functionType)
                {
                    // For the "already done" errors, local state is still updated to match the
                    // server: gift flags are closed, and friends already added or applied to leave
                    // the search and recommend lists.
                    case eResErrCode.HaveBeen_GainedGift: CloseState_ByEncapsulateAction(m_encapsulate_Close_GainState, iFriendOperationData.Target); break;
                    case eResErrCode.HaveBeen_SentGift: CloseState_ByEncapsulateAction(m_encapsulate_Close_SendState, iFriendOperationData.Target); break;
                    case eResErrCode.HaveBeen_MadeFriend:
                    case eResErrCode.HaveBeen_AppliedToMakeFriend:
                        iFriendOperationData.Target.eNowFunType = iFriendOperationData.FunType;
                        RemoveCacheList_Search_Recommend(iFriendOperationData);
                        break;
                }

                // The caller's error action gets the raw server code, after the dialog and local
                // updates.
                iFriendOperationData.ExcuteErrorResAction(_operationRes.errorCode);
            }
            else
            {
                OperateFuntionResponseAction(_operationRes, iFriendOperationData);
            }
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    /// <summary>
    /// These limits are read from settings on every call.
    /// </summary>
    int GetMaxCount_Myfirend() { return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<FriendData>(ExcelEnum.FriendData.friendDataID, 690000001).value; }
    int GetMaxCount_GainGift() { return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<FriendData>(ExcelEnum.FriendData.friendDataID, 690000003).value; }
    void OperateFuntionResponseAction(FriendOperationRes iFriendOperationRes, OperateFuncData iFriendOperationData)
    {
        switch (iFriendOperationData.FunType)
        {
            case OperateFuncData.eFuntionType.SendGift://送禮
                CloseState_ByEncapsulateAction(m_encapsulate_Close_SendState, iFriendOperationData.Target);
                break;
            case OperateFuncData.eFuntionType.GainGift://收禮
                CloseState_ByEncapsulateAction(m_encapsulate_Close_GainState, iFriendOperationData.Target);
                SetEnergy(iFriendOperationRes.itemList);
                break;
            case OperateFuncData.eFuntionType.SendAllGift://送禮 All
                // Closes the send state for every cached friend that has a registered closure, so
                // MyFriends must already be loaded.
                CloseState_ByEncapsulateAction(m_encapsulate_Close_SendState, m_list_MyFriends_SortByLoginTime);
                break;
            case OperateFuncData.eFuntionType.GainAllGift://收禮 All
                // ===========  先行依照response來找尋目前自己好友的對象是那些，並將資料放入要開封的封包裡面
                //              由於這樣就能夠依照response找到在myFriend lzt清單中的資料，自然能將封包進行封裝完成，將不可使用或沒有腳色的禮物封包封閉
                if (iFriendOperationRes.friendList.Count > 0)
                {
                    // Only IDs the server lists are closed, and only when they are in the cached
                    // MyFriends list; unknown IDs are just logged.
                    List<Friend> _list_Friends = new List<Friend>();
                    foreach (int _PID in iFriendOperationRes.friendList)
                    {
                        Friend _myFriend = m_list_MyFriends_SortByLoginTime.Find(iFriend => iFriend.Player_ID == _PID);
                        if (_myFriend != null)
                        {
                            _list_Friends.Add(_myFriend);
                        }
                        else
                        {
                            Debug.LogError("It's not exist friend's PID : " + _PID + " in my friend lanrerel~");
                        }
                    }

                    CloseState_ByEncapsulateAction(m_encapsulate_Close_GainState, _list_Friends);
                    SetEnergy(iFriendOperationRes.itemList);
                }

                // If the limit were 20, with 25 friends and 3 still showing a gift to receive, the
                // limit hint appears.
                if (m_list_MyFriends_SortByLoginTime.Count > GetMaxCount_GainGift())
                {
                    int _haveReceiveGift_Amount = m_list_MyFriends_SortByLoginTime.Where(iPlayerData => iPlayerData.Player_Gain_State == true).Count();
                    if (_haveReceiveGift_Amount > 0)//如果該名好友清單中未收取禮物的數量 >　0　並且判斷為無法再領取禮物，就直接顯是過上限的提示。
                    {
                        OnErrorSituation(eResErrCode.MaxCount_GainGift);
                    }
                }
                break;
            case OperateFuncData.eFuntionType.CutOffFriend://刪除好友
                // The closures are removed before the list entry, so a later MyFriend Friend for
                // this ID can register again.
                DeletedEncapsulateAction(iFriendOperationData.Target);
                RemoveTargetPlayer_fromList(m_list_MyFriends_SortByLoginTime, iFriendOperationData.Target.Player_ID);
                break;
            case OperateFuncData.eFuntionType.AcceptPlayer://成為好友 , 待辦列表將Cut
                // The target comes from the request list and is not registered. ToMyFriend builds
                // a registered copy that shares its record, and the sort then places the copy by
                // login time.
                iFriendOperationData.Target.eNowFunType = iFriendOperationData.FunType;
                RemoveTargetPlayer_fromList(m_list_RequestPlayer_SortByLoginTime, iFriendOperationData.Target.Player_ID);
                Friend _acceptFriend = iFriendOperationData.Target.ToMyFriend();
                m_list_MyFriends_SortByLoginTime.Add(_acceptFriend);
                m_list_MyFriends_SortByLoginTime.Sort();
                break;
            case OperateFuncData.eFuntionType.RejectPlayer://拒絕玩家
                iFriendOperationData.Target.eNowFunType = iFriendOperationData.FunType;
                RemoveTargetPlayer_fromList(m_list_RequestPlayer_SortByLoginTime, iFriendOperationData.Target.Player_ID);
                break;
            case OperateFuncData.eFuntionType.AcceptAllPlayer://接受所有待辦
                foreach (int _Pid in iFriendOperationRes.friendList)
                {
                    // The int overload returns null for IDs absent from the request list, so those
                    // IDs are skipped.
                    var _acceptFriend_All = RemoveTargetPlayer_fromList(m_list_RequestPlayer_SortByLoginTime, _Pid);
                    if (_acceptFriend_All != null)
                    {
                        _acceptFriend_All.eNowFunType = OperateFuncData.eFuntionType.AcceptPlayer;
                        m_list_MyFriends_SortByLoginTime.Add(_acceptFriend_All.ToMyFriend());
                    }
                }

                m_list_MyFriends_SortByLoginTime.Sort();
                // With a limit of 50, reaching 50 friends while requests remain shows the
                // full-list dialog.
                if (m_list_MyFriends_SortByLoginTime.Count >= GetMaxCount_Myfirend() && m_list_RequestPlayer_SortByLoginTime.Count > 0)
                {
                    OnErrorSituation(eResErrCode.FullList_MyFriend);
                }
                break;
            case OperateFuncData.eFuntionType.RejectAllPlayer://拒絕所有人
                m_list_RequestPlayer_SortByLoginTime.Clear();
                break;
            case OperateFuncData.eFuntionType.MakeFriend://送出好友邀請
                iFriendOperationData.Target.eNowFunType = iFriendOperationData.FunType;
                RemoveCacheList_Search_Recommend(iFriendOperationData);
                // The wait list is updated only if it was loaded; otherwise it is filled by the
                // next RequestPlayerList call.
                if (m_list_WaitApplyPlayer_SortByLoginTime != null)
                {
                    m_list_WaitApplyPlayer_SortByLoginTime.Add(iFriendOperationData.Target);
                    m_list_WaitApplyPlayer_SortByLoginTime.Sort();
                }
                break;
            case OperateFuncData.eFuntionType.ClearServerCache_MakeFriendList:
                m_list_WaitApplyPlayer_SortByLoginTime.Clear();
                break;
            case OperateFuncData.eFuntionType.CancelApplyToFriend:
                iFriendOperationData.Target.eNowFunType = iFriendOperationData.FunType;
                // The Friend overload returns Friend.None when the target is absent; the result is
                // ignored here.
                RemoveTargetPlayer_fromList(m_list_WaitApplyPlayer_SortByLoginTime, iFriendOperationData.Target);
                break;
            default:
                // After the log, the response action still runs below.
                Debug.LogError("Not define Type for : " + iFriendOperationData.FunType);
                break;
        }
        // Runs for every successful operation, after the cached lists are updated.
        iFriendOperationData.ExcuteResponseAction();
    }
    void SetEnergy(List<GetObjClass> iEnergyItem)
    {
        // The item list is combined into one item; the value returned by the data-module call is
        // what the congratulation frame shows.
        var _item = Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iEnergyItem));
        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_item);
    }

    void RemoveCacheList_Search_Recommend(OperateFuncData iOperateReq)
    {
        if (m_list_RecommendPlayer_SortByLoginTime != null)
        {
            RemoveTargetPlayer_fromList(m_list_RecommendPlayer_SortByLoginTime, iOperateReq.Target);
        }

        // Goes through the property, which is null until a search succeeds.
        if (List_SearchPlayer != null)
        {
            RemoveTargetPlayer_fromList(List_SearchPlayer, iOperateReq.Target);
        }
    }
    /// <summary>
    /// Returns null when no ID matches, unlike the Friend overload.
    /// </summary>
    Friend RemoveTargetPlayer_fromList(List<Friend> iList_Players, int iTargetPlayerID)
    {
        int _index = iList_Players.FindIndex(iFriend => iFriend.Player_ID == iTargetPlayerID);
        if (_index > -1)
        {
            Friend _target_Aply = iList_Players[_index];
            iList_Players.RemoveAt(_index);
            return _target_Aply;
        }

        return null;
    }

    /// <summary>
    /// Matches by Player_ID in a linear scan. It
    /// returns Friend.None, not null, when nothing matches.
    /// </summary>
    Friend RemoveTargetPlayer_fromList(List<Friend> iList_Players, Friend iTargetPlayer)
    {
        int _index = iList_Players.FindIndex(iFriend => iFriend.Player_ID == iTargetPlayer.Player_ID);
        if (_index > -1)
        {
            Friend _target_Aply = iList_Players[_index];
            iList_Players.RemoveAt(_index);
            return _target_Aply;
        }

        return Friend.None;
    }

    void CloseState_ByEncapsulateAction(Dictionary<int, Action> iEncapsulate_CloseState, List<Friend> iAryOfBeOperateFriends)
    {
        foreach (var _friend in iAryOfBeOperateFriends) { CloseState_ByEncapsulateAction(iEncapsulate_CloseState, _friend); }
    }

    /// <summary>
    /// An ID with no registered closure, such as a non-MyFriend or any ID after CloseFriendSystem,
    /// is skipped without error.
    /// </summary>
    void CloseState_ByEncapsulateAction(Dictionary<int, Action> iEncapsulate_CloseState, Friend iFriend)
    {
        Action _closeState;
        if (iEncapsulate_CloseState.TryGetValue(iFriend.Player_ID, out _closeState))
            _closeState();
    }

    void DeletedEncapsulateAction(Friend iFriend)
    {
        m_encapsulate_Close_GainState.Remove(iFriend.Player_ID);
        m_encapsulate_Close_SendState.Remove(iFriend.Player_ID);
    }

    /// <summary>
    /// [大廳]離開好友系統
    /// </summary>
    public void CloseFriendSystem()
    {
        // After this, gift responses no longer change cached states until MyFriend Friends are
        // built again. Building them again can then add the same IDs without a duplicate-key
        // throw.
        m_encapsulate_Close_SendState.Clear();
        m_encapsulate_Close_GainState.Clear();
    }

    /// <summary>
    /// Casts the translated number back to eResErrCode, so unmapped numbers reach the default
    /// branch.
    /// </summary>
    void OnErrorSituation(int iTranslateErrCode, int iOriginalErrCode) { OnErrorSituation((eResErrCode)iTranslateErrCode, iOriginalErrCode); }
    void OnErrorSituation(eResErrCode iTranslateErrCode, int iOriginalErrCode)
    {
        // The undefined-code dialog shows only when no case handled the code, with the raw server
        // code appended.
        if (!OnErrorSituation(iTranslateErrCode))
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(eGameText.DialogSentence.message_undefine_code) + iOriginalErrCode);
        }
    }
    /// <summary>
    /// Returns true when it showed a hint or dialog, and false when the code has no case.
    /// </summary>
    bool OnErrorSituation(eResErrCode ieResErrCode)
    {
        // ErrorCase keeps this initial sentence.
        eGameText.DialogSentence _sentence = eGameText.DialogSentence.test_Ecoin;

        switch (ieResErrCode)
        {
            case eResErrCode.CantFindData:
                _sentence = eGameText.DialogSentence.message_cant_find_data;
                break;
            case eResErrCode.FullList_PlayerFriend:
                _sentence = eGameText.DialogSentence.message_full_friend_others_list;
                break;
            case eResErrCode.FullList_MyFriend:
                _sentence = eGameText.DialogSentence.message_full_friend_my_list;
                break;
            case eResErrCode.MaxCount_GainGift:
                // Shows a hint instead of a dialog, and returns true without reaching the shared
                // dialog call below.
                Singleton<HintViewModule>.Ins.ShowText(GetGameTxt(eGameText.UIPhrase.FriendUI.tip_limit_receive));
                return true;
            case eResErrCode.MaxCount_CutOffMyFrien:
                _sentence = eGameText.DialogSentence.message_unachievable_delete_friend;
                break;
            case eResErrCode.MaxCount_AppliedToMakeFriend:
                _sentence = eGameText.DialogSentence.message_unachievable_make_friend;
                break;
            case eResErrCode.HaveBeen_SentGift:
                _sentence = eGameText.DialogSentence.message_have_been_send_gift;
                break;
            case eResErrCode.HaveBeen_GainedGift:
                _sentence = eGameText.DialogSentence.message_have_been_gain_gift;
                break;
            case eResErrCode.HaveBeen_MadeFriend:
                _sentence = eGameText.DialogSentence.message_have_made_friend;
                break;
            case eResErrCode.HaveBeen_AppliedToMakeFriend:
                _sentence = eGameText.DialogSentence.message_have_applied_make_friend;
                break;
            case eResErrCode.ErrForm_InviteCode:
                _sentence = eGameText.DialogSentence.message_error_format_invitation;
                break;
            case eResErrCode.ErrForm_PlayerID:
                _sentence = eGameText.DialogSentence.message_error_format_playerID;
                break;
            case eResErrCode.HaveBeen_ExchangedInviteCode:
                _sentence = eGameText.DialogSentence.message_have_exchanged_invite_code;
                break;
            case eResErrCode.HaveBeen_BindingInviteCode:
                _sentence = eGameText.DialogSentence.message_have_received_invite_code;
                break;
            case eResErrCode.BindingSelfInviteCode:
                _sentence = eGameText.DialogSentence.message_cant_binding_self_invite_code;
                break;
            case eResErrCode.ErrorCase:
                break;
            default:
                // NonDefind, Not_MakeFriend and any number without a case end here.
                return false;
        }

        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetDialogTxt(_sentence));
        return true;
    }
    /// <summary>
    /// All three text helpers look up localized text through the settings module.
    /// </summary>
    string GetSystemTitle() { return GetDialogTxt(eGameText.DialogSentence.title_system); }
    string GetDialogTxt(eGameText.DialogSentence iDialog) { return Singleton<SettingsModule>.Ins.GetGameText(iDialog); }
    string GetGameTxt(object ienumUIPhrase) { return Singleton<SettingsModule>.Ins.GetGameText(ienumUIPhrase); }
    void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetDialogTxt(iDialog_Content));
    }
}
