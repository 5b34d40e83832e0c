/*
 * Sends the client's alliance requests to the server and keeps the alliance state the UI reads.
 * Each Request_ method shows the loading view and sends the packet held by a nested request
 * object. Its callback turns the raw error code into eResErrCode through that class's TransErrBy,
 * then either updates the cached Domain and member lists and runs the request's response action,
 * or shows a dialog through OnErrorSituation. Request_DomainInfo must finish before anything reads
 * m_domain, and Request_LobbyData must finish before MyAlliance is read. The nested classes wrap
 * protobuf payloads into view objects, and RedDotParse packs red-dot flags into decimal digits.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// Its state is the Domain from the latest enter-alliance response and the two cached member lists.
/// The nested request objects carry everything else from call to callback.
/// </summary>
public class AllianceNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Both hooks are empty, so a restart leaves m_domain and the member lists in place; ToClear is
    /// the only reset of the lists here.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    /// <summary>
    /// GlobalUIModule singleton used by OnErrorSituation for one-button dialogs; it is assigned in
    /// Start, so dialogs need Start to have run.
    /// </summary>
    private GlobalUIModule m_warningDialog;
    private LoadingViewModule m_loadView;
    private NetWorkModule m_net;
    /// <summary>
    /// Replaced on every Request_DomainInfo response. The getters below and most success branches
    /// dereference it, so they need that response first.
    /// </summary>
    private Domain m_domain;

    /// <summary>
    /// Null means the list has not been fetched; IsExistMember tests exactly this, and
    /// Request_CheckList_Player sets it.
    /// </summary>
    private List<Member> m_list_AllianceMember;
    /// <summary>
    /// Pending applicants, cached the same way; Request_ExaminePlayer and OnAgreePlayerApply remove
    /// entries from it in place.
    /// </summary>
    private List<Member> m_list_ExaminePlayer;

    /// <summary>
    /// One-shot callback handed to the dialog's OK button in OnErrorSituation. Error branches set
    /// it just before showing the dialog, and each closure nulls the field after running. Being one
    /// field, a newer assignment replaces one whose dialog is still open.
    /// </summary>
    private System.Action m_ErrResAction;

    /// <summary>
    /// Wraps the caller's callback in a new delegate and passes the virtual-packet flag through;
    /// every call in this class uses the default false.
    /// </summary>
    private void SendPacket<T>(T iPacket, Action<RootPacket> iCallBackResponse, bool iIsUseVirtualPacket = false)
    {
        m_net.SendPacket(iPacket, delegate (RootPacket iResRootPacket)
        {
            iCallBackResponse(iResRootPacket);
        }, iIsUseVirtualPacket);
    }

    /// <summary>
    /// Shows the loading view; each request that calls this turns it off in its own callback,
    /// usually before or after running the response action.
    /// </summary>
    private void OnLoading()
    {
        m_loadView.Loading();
    }

    private void OffLoading()
    {
        m_loadView.Loading(false);
    }
    
	// Use this for initialization
    private void Start()
    {
        // These three singletons must be set before the first SendPacket or dialog; the send path
        // dereferences m_net directly.
        m_net = Singleton<NetWorkModule>.Ins;
        m_loadView = Singleton<LoadingViewModule>.Ins;
        m_warningDialog = Singleton<GlobalUIModule>.Ins;
    }
    
    /// <summary>
    /// These four getters read m_domain without a null check, so they need Request_DomainInfo to
    /// have completed, and the leader and exp values also need Request_LobbyData.
    /// </summary>
    public int GetRemainCount_Donate()
    {
        return m_domain.RemainCount_Donate;
    }

    public int GetAllianceCurrentExp()
    {
        return m_domain.MyAllianceExp;
    }

    public int GetAllianceLeaderID()
    {
        return m_domain.MyAlliance.LeaderPID;
    }

    public int GetMyCurrentVocation()
    {
        return m_domain.MyCurrentVocation;
    }
    
    /// <summary>
    /// Returns the server row when it is our own alliance; otherwise it builds a row from domain
    /// data. Either way the AllianceRankClass is turned into a RankBoard by RankBoard's implicit
    /// operator.
    /// </summary>
    public RankBoard ToRankBoard(AllianceRankClass iRankClz)
    {
        if (IsSameAlliance(iRankClz))
        {
            return iRankClz;
        }

        // ranking int.MaxValue marks our alliance as absent from the board;
        // RankBoardReq.IsMyRankValid reads that value as unranked.
        return new AllianceRankClass()
        {
            sid = m_domain.MyAlliance.SID,
            ranking = int.MaxValue,
            exp = GetAllianceCurrentExp(),
            level = m_domain.AllianceLV,
            name = m_domain.MyAlliance.Name,
            alliacneIcon = m_domain.Badge.SettingID,
            serverId = Singleton<AccountModule>.Ins.ServerID,
            teamNumber = m_domain.MyAlliance.Members,
        };
    }

    /// <summary>
    /// Matches by alliance SID only, which needs MyAlliance, so Request_LobbyData must have filled
    /// the domain.
    /// </summary>
    private bool IsSameAlliance(AllianceRankClass iAllianceRankClz)
    {
        return iAllianceRankClz.sid.Equals(m_domain.MyAlliance.SID);
    }

    public bool IsRemainCount_Donate()
    {
        return GetRemainCount_Donate() > 0;
    }

    /// <summary>
    /// True once Request_EnterMinePit has stored pit data, even when that pit is empty (SID below
    /// zero); use Domain.IsExistPit to tell an open pit apart.
    /// </summary>
    public bool IsEnterMinePit()
    {
        return m_domain.MinePit != null;
    }

    public List<Member> List_AllianceMember
    {
        get
        {
            return m_list_AllianceMember;
        }
    }

    public List<Member> List_ExaminePlayer
    {
        get
        {
            return m_list_ExaminePlayer;
        }
    }

    /// <summary>
    /// Only Alliance and ToBeExamine are cached, so RankMember and None always give false. A
    /// fetched but empty list still counts as existing.
    /// </summary>
    public bool IsExistMember(Member.eType ieType)
    {
        if (ieType == Member.eType.Alliance)
        {
            return m_list_AllianceMember != null;
        }
        else if (ieType == Member.eType.ToBeExamine)
        {
            return m_list_ExaminePlayer != null;
        }

        return false;
    }

    /// <summary>
    /// Drops the cached member lists. Later removals in Request_ExaminePlayer and
    /// OnAgreePlayerApply dereference m_list_ExaminePlayer, so that list must be refetched before
    /// they run.
    /// </summary>
    public void ToClear()
    {
        m_list_AllianceMember = null;
        m_list_ExaminePlayer = null;
    }

    /// <summary>
    /// Done joins and Undone exits. Every other code re-reads the stored home-page red dots, adds
    /// Pit or Box for the two known codes, and pushes the result. For unknown codes this re-sends
    /// the existing flags only if one is already set. The input is returned cast to eState.
    /// </summary>
    public AllianceModule.eState OnReceiveAllianceBC(int iTreatyCode)
    {
        if (iTreatyCode == (int)AllianceModule.eState.Done)
        {
            Singleton<AllianceModule>.Ins.ToJoinAlliance();
        }
        else if (iTreatyCode == (int)AllianceModule.eState.Undone)
        {
            Singleton<AllianceModule>.Ins.ToExitAlliance();
        }
        else
        {
            var list_ReviseData = GetRedDotParse();

            if (iTreatyCode == (int)AllianceModule.eState.HaveBeen_ResurretedOther)
            {
                list_ReviseData.AddRedDot(RedDotParse.eType.Pit);
            }
            else if (iTreatyCode == (int)AllianceModule.eState.AlliancePromoteLV)
            {
                list_ReviseData.AddRedDot(RedDotParse.eType.Box);
            }

            OnAddRedDot(list_ReviseData);
        }

        return (AllianceModule.eState)iTreatyCode;
    }

    /// <summary>
    /// Pushes nothing when no flag is set. Otherwise it sends the lobby flag (triggerTimes) and the
    /// packed digit value (expireTimes) for the alliance system.
    /// </summary>
    public void OnAddRedDot(RedDotParse iRedDotParse)
    {
        if (iRedDotParse.IsExistRedDot())
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Alliance, iRedDotParse.ToLobbyValue(), iRedDotParse.ToOtherValue());
        }
    }

    /// <summary>
    /// With no stored data, ToDefault gives expireTimes equal to CONST_INVALID, which parses to
    /// every flag off.
    /// </summary>
    public RedDotParse GetRedDotParse()
    {
        var list_RedDot = Singleton<RedDotModule>.Ins.GetHomePageRedDotData(eSystemIDData.Alliance);
        return list_RedDot == null ? RedDotParse.ToDefault() : new RedDotParse(list_RedDot);
    }

    /// <summary>
    /// Loading is turned off first, so error dialogs appear over an idle screen.
    /// </summary>
    public void Request_CreateAlliance(CreateReq iCreateInfo)
    {
        OnLoading();

        SendPacket(iCreateInfo.Packet, delegate(RootPacket iRootPacket)
        {
            OffLoading();

            eResErrCode ieErrCode = CreateReq.TransErrBy(iRootPacket.CreateAllianceRes.errorCode);

            if (IsOnErrorSituation(ieErrCode))
            {
                // The server says we already belong to an alliance: the client switches to the
                // joined state at once, and the request's error action waits until the player
                // dismisses the dialog.
                if(ieErrCode == eResErrCode.HaveBeen_JoinedAlliance)
                {
                    Singleton<AllianceModule>.Ins.ToJoinAlliance();
                    m_ErrResAction = () =>
                    {
                        iCreateInfo.ExcuteErrorResAction(iRootPacket.CreateAllianceRes.errorCode);
                        m_ErrResAction = null;
                    };
                }

                OnErrorSituation(ieErrCode, iRootPacket.CreateAllianceRes.errorCode);
            }
            else
            {
                Singleton<AllianceModule>.Ins.ToJoinAlliance();
                // nowDiamond holds the remaining currency after creation; it is written back to
                // the data modules before the UI runs its response.
                SetAndReturenItemAmount(iRootPacket.CreateAllianceRes.nowDiamond);
                iCreateInfo.ExcuteResponseAction();
            }
        });
    }

    /// <summary>
    /// No error code is checked. SetPacketResponse also refreshes the static applied-SID list that
    /// each Alliance reads to set its applied flag.
    /// </summary>
    public void Request_CheckList(CheckListReq iCheckListReq)
    {
        OnLoading();

        SendPacket(iCheckListReq.Packet, delegate(RootPacket iRootPacket)
        {
            iCheckListReq.SetPacketResponse(iRootPacket.AllianceListRes);
            iCheckListReq.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// TransErrBy needs the request itself, because code -7 means different things for Quit and for
    /// other operations.
    /// </summary>
    public void Request_Operation(OperateReq iOperateReq)
    {
        OnLoading();

        SendPacket(iOperateReq.Packet, delegate(RootPacket iRootPacket)
        {
            eResErrCode ieErrCode = OperateReq.TransErrBy(iRootPacket.AllianceOperationRes.errorCode, iOperateReq);

            OffLoading();

            if (IsOnErrorSituation(ieErrCode))
            {
                // Each branch sets the client alliance state and decides when the request's error
                // action runs: deferred to the dialog's OK via m_ErrResAction, or called at once
                // before the dialog.
                if (ieErrCode == eResErrCode.HaveBeen_JoinedAlliance)
                {
                    Singleton<AllianceModule>.Ins.ToJoinAlliance();

                    m_ErrResAction = () =>
                    {
                        iOperateReq.ExcuteErrorResAction(iRootPacket.AllianceOperationRes.errorCode);
                        m_ErrResAction = null;
                    };
                }
                else if (ieErrCode == eResErrCode.HaveNotBeen_ExistedMyAlliance)
                {
                    Singleton<AllianceModule>.Ins.ToExitAlliance();
                    iOperateReq.ExcuteErrorResAction(iRootPacket.AllianceOperationRes.errorCode);
                }
                else if (ieErrCode == eResErrCode.HaveBeen_AlliancePresident)
                {
                    m_ErrResAction = () =>
                    {
                        iOperateReq.ExcuteErrorResAction(iRootPacket.AllianceOperationRes.errorCode);
                        m_ErrResAction = null;
                    };
                }
                else if (ieErrCode == eResErrCode.NonAchieve_ApplyRequest)
                {
                    iOperateReq.ExcuteErrorResAction(iRootPacket.AllianceOperationRes.errorCode);
                }
                else if (ieErrCode == eResErrCode.SuccessApply)
                {
                    Singleton<AllianceModule>.Ins.ToJoinAlliance();
                    iOperateReq.ExcuteErrorResAction(iRootPacket.AllianceOperationRes.errorCode);
                }

                OnErrorSituation(ieErrCode, iRootPacket.AllianceOperationRes.errorCode);
            }
            else
            {
                // Join, exit and applied-SID state are updated before the response action, so the
                // UI it refreshes already sees the new state.
                iOperateReq.SetAllianceState();
                iOperateReq.ExcuteResponseAction();
            }

        });
    }

    /// <summary>
    /// Builds a new Domain from the response through its implicit operator. This drops the previous
    /// MyAlliance, vocation and counters until Request_LobbyData fills them again.
    /// </summary>
    public void Request_DomainInfo(bool iIsEnterFromHomepage, Action<Domain> iResponseAciton)
    {
        OnLoading();

        SendPacket(new EnterAlliancePacket(), delegate(RootPacket iRootPacket)
        {
            m_domain = iRootPacket.EnterAllianceRes;

            // Entering from the homepage leaves the loading view up; only other entry paths turn
            // it off here.
            if (!iIsEnterFromHomepage)
            {
                OffLoading();
            }

            iResponseAciton(m_domain);
        });
    }

    /// <summary>
    /// Needs m_domain from Request_DomainInfo. No loading view is shown and no error code is
    /// checked.
    /// </summary>
    public void Request_LobbyData(Action iResponseAction)
    {
        SendPacket(new AllianceHomePacket(), delegate(RootPacket iRes)
        {
            m_domain.SetLobbyData(iRes.AllianceHomeRes);

            // The donate red dot is added only when donations remain and the homepage has no
            // alliance red dot yet, so an existing one is not overwritten.
            if (m_domain.RemainCount_Donate > 0 && !Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.Alliance))
            {
                OnAddRedDot(RedDotParse.ToRedDot_Donate());
            }

            iResponseAction();
        });
    }

    /// <summary>
    /// Only the branch that matches the edit type updates local state; the board text goes into the
    /// enter-alliance response that ContentTxt_Board reads.
    /// </summary>
    public void Request_EditInfo(EditReq iEditReq)
    {
        OnLoading();

        SendPacket(iEditReq.Packet, delegate (RootPacket iRootPacket)
        {
            eResErrCode ieErrCode = EditReq.TransErrBy(iRootPacket.AllianceEditRes.errorCode);

            if (IsOnErrorSituation(ieErrCode))
            {
                OnErrorSituation(ieErrCode, iRootPacket.AllianceEditRes.errorCode);
            }
            else
            {
                if (iEditReq.IsEditAnnounceBoard())
                {
                    m_domain.ContentTxt_Board = iEditReq.Packet.content;
                }
                else if (iEditReq.IsRename())
                {
                    // Rename is the only edit that returns a currency balance; it is written back
                    // before the local name changes.
                    SetAndReturenItemAmount(iRootPacket.AllianceEditRes.nowDiamond);
                    m_domain.MyAlliance.OnRename(iEditReq.Packet.content);
                }
                else if (iEditReq.IsChangeBadge())
                {
                    // The badge content is the setting id as a string, as EditReq.ToBadgeReq
                    // builds it; OnBadgeChange looks it up again.
                    m_domain.MyAlliance.OnBadgeChange(iEditReq.Packet.content);
                }

                iEditReq.ExcuteResponseAction();
            }

            OffLoading();
        });
    }

    /// <summary>
    /// Converts the member list according to the request's type. Only Alliance and ToBeExamine
    /// results are cached, so a rank request from Request_RankBoard leaves m_list_AllianceMember
    /// unchanged.
    /// </summary>
    public void Request_CheckList_Player(MemberReq iMemberReq)
    {
        OnLoading();

        SendPacket(iMemberReq.Packet, delegate(RootPacket iRootPacket) {

            iMemberReq.SetMemberListRes(iRootPacket.MemberListRes);

            if (iMemberReq.eType == Member.eType.Alliance)
            {
                m_list_AllianceMember = iMemberReq.List_Member;
            }
            else if(iMemberReq.eType == Member.eType.ToBeExamine)
            {
                m_list_ExaminePlayer = iMemberReq.List_Member;
            }

            OffLoading();
            iMemberReq.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// Logs arrive sorted newest first from ToLogDetList. A date header is added before the first
    /// log of each calendar date. Example: logs at day 5 10:00, day 5 09:00, day 4 20:00 give
    /// header 5, log, log, header 4, log.
    /// </summary>
    public void Request_Log(Action<List<LogDetl>> iResAction)
    {
        OnLoading();

        SendPacket(new AllianceLogPacket(), delegate(RootPacket iRootPacket) {

            List<LogDetl> list_LogDetl = LogDetl.ToLogDetList(iRootPacket.AllianceLogRes.allianceLogList);

            // DateTime.MinValue makes the first log always open a header, since log dates are
            // server times.
            DateTime recordTime = DateTime.MinValue;
            List<LogDetl> list_Overplus = new List<LogDetl>(list_LogDetl.Count);

            foreach(LogDetl log in list_LogDetl)
            {
                if (!recordTime.Equals(log.DateTime))
                {
                    recordTime = log.DateTime;
                    list_Overplus.Add(LogDetl.ToDateLog(log.DateTime));
                }

                list_Overplus.Add(log);
            }

            // The response action gets the list while the loading view is still up; OffLoading
            // follows it.
            iResAction(list_Overplus);
            OffLoading();
        });
    }

    /// <summary>
    /// Success updates my own member data, the domain's exp, level and remaining donations, shows
    /// the reward frame, and reports a level-up through the request.
    /// </summary>
    public void Request_Donate(DonateReq iDonateReq)
    {
        OnLoading();

        SendPacket(iDonateReq.Packet, delegate(RootPacket iRootPacket)
        {

            DonateRes iDonateRes = iRootPacket.DonateRes;
            eResErrCode ieErrCode = DonateReq.TransErrBy(iDonateRes.errorCode, iDonateReq.CostItem);

            if (IsOnErrorSituation(ieErrCode))
            {
                // Only a generic resource shortfall passes the cost item's name as the dialog's
                // format argument; other errors pass an empty string.
                OnErrorSituation(ieErrCode, iDonateRes.errorCode ,ieErrCode == eResErrCode.NonAchieve_ResourceRequest ? iDonateReq.CostItem.name : string.Empty);
            }
            else
            {
                // 刷新我的家族贡献度
                Member.Set_DonateValue_forMySelfData(iDonateReq);

                // 刷新用户数据
                bool isLeveUp;
                // isLeveUp is true only if the alliance level rose; it is copied to the request so
                // the response action can react to it.
                m_domain.SetDonateRes(iDonateRes, out isLeveUp);

                iDonateReq.IsAlliancePromoteLV = isLeveUp;

                // Builds the reward frame from both gotList and costList; AddGetObjBeforeCostObj
                // combines the two lists.
                GetObjClass congratutualObj = RPSUtility.Logic.AddGetObjBeforeCostObj(iDonateRes.gotList, iDonateRes.costList);
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(congratutualObj);

                iDonateReq.ExcuteResponseAction();
            }

            OffLoading();
        });
    }

    /// <summary>
    /// Merges the list into one GetObjClass, writes it into the data modules and returns the
    /// change; callers in this class ignore the return value.
    /// </summary>
    private GetObjClass SetAndReturenItemAmount(List<GetObjClass> iList_RestResourse)
    {
        return RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iList_RestResourse));
    }

    /// <summary>
    /// On success the request object itself becomes the alliance's RecruitReq, so
    /// Alliance.RecruitReq then shows the settings that were just sent.
    /// </summary>
    public void Request_RecruitSetting(RecruitReq iPacketData)
    {
        OnLoading();
        SendPacket(iPacketData.Packet, delegate(RootPacket iRootRacket)
        {
            eResErrCode ieErrCode = RecruitReq.TransErrBy(iRootRacket.ApplySettingRes.errorCode);

            if (IsOnErrorSituation(ieErrCode))
            {
                OnErrorSituation(ieErrCode, iRootRacket.ApplySettingRes.errorCode);
            }
            else
            {
                m_domain.MyAlliance.SetRecruitReq(iPacketData);
                iPacketData.ExcuteResponseAction();
            }

            OffLoading();
        });
    }

    /// <summary>
    /// The success branch needs the cached list it touches: Agree and Reject use
    /// m_list_ExaminePlayer, GetRidOfMember uses m_list_AllianceMember, and AllReject clears the
    /// pending list.
    /// </summary>
    public void Request_ExaminePlayer(ExamineReq iReviewData)
    {
        OnLoading();
        SendPacket(iReviewData.Packet, delegate(RootPacket iRootPacket)
        {
            eResErrCode ieErrCode = ExamineReq.TransErrBy(iRootPacket.AllRejectRes.errorCode);

            if (IsOnErrorSituation(ieErrCode))
            {
                if (ieErrCode == eResErrCode.NonAchieve_Sovereignty)
                {
                    // The error action runs only when the player dismisses the dialog, and the
                    // closure then clears the shared field.
                    m_ErrResAction = () =>
                    {
                        iReviewData.ExcuteErrorResAction(iRootPacket.AllRejectRes.errorCode);
                        m_ErrResAction = null;
                    };
                }
                else if (ieErrCode == eResErrCode.HaveBeen_RejectPlayer || ieErrCode == eResErrCode.HaveBeen_JoinedAllianceForApplayPlayer)
                {
                    iReviewData.ExcuteErrorResAction(iRootPacket.AllRejectRes.errorCode);
                }
                else if (ieErrCode == eResErrCode.HaveNotBeen_ExistedMyAlliance)
                {
                    // Our own alliance is gone, so the client exits before the error action and
                    // the dialog.
                    Singleton<AllianceModule>.Ins.ToExitAlliance();
                    iReviewData.ExcuteErrorResAction(iRootPacket.AllRejectRes.errorCode);
                }

                OnErrorSituation(ieErrCode, iRootPacket.AllRejectRes.errorCode);
            }
            else
            {
                if (iReviewData.Type == ExamineReq.eType.Agree)
                {
                    OnAgreePlayerApply(iReviewData.Member);
                }
                else if (iReviewData.Type == ExamineReq.eType.Reject)
                {
                    if(m_list_ExaminePlayer.Remove(iReviewData.Member))
                    {
                        
                    }
                }
                else if (iReviewData.Type == ExamineReq.eType.GetRidOfMember)
                {
                    if (m_list_AllianceMember.Remove(iReviewData.Member))
                    {
                        
                    }

                    // The local member count is decremented even when the member was not found in
                    // the cached list.
                    m_domain.MyAlliance.OnMemberQuit();
                }
                else
                {
                    // Any other type, which here is AllReject, empties the pending list in place.
                    m_list_ExaminePlayer.Clear();
                }

                iReviewData.ExcuteResponseAction();
            }

            OffLoading();
        });
    }

    /// <summary>
    /// Moves one applicant from the pending list into the member list, if that list is cached, and
    /// raises the alliance's member count by one either way.
    /// </summary>
    private void OnAgreePlayerApply(Member iMember)
    {
        if (m_list_ExaminePlayer.Remove(iMember))
        {
        }

        if (IsExistMember(Member.eType.Alliance))
        {
            // TranslateToGeneralMember sets the applicant's position to General and wraps the same
            // MemberClass in an AllianceMember.
            Member addMember = iMember.TranslateToGeneralMember();
            m_list_AllianceMember.Add(addMember);
            // List.Sort uses Member's virtual CompareTo, so the new entry takes its place in
            // AllianceMember order (vocation first).
            m_list_AllianceMember.Sort();
        }

        m_domain.MyAlliance.OnMemberIncreace();
    }


    /// <summary>
    /// Agrees to every pending applicant one request at a time. The queue is a snapshot, since
    /// OnAgreePlayerApply removes entries from m_list_ExaminePlayer while this runs.
    /// </summary>
    public void Request_OneKeyAgreePlayer(Action iResAction)
    {
        OnLoading();

        // The queue copies the list's current entries, so removals made by OnAgreePlayerApply do
        // not disturb the loop.
        Queue<Member> queMember = new Queue<Member>(this.m_list_ExaminePlayer);
        // This delegate runs once, after the queue is empty; only then does the loading view close
        // and the caller's callback run.
        CheckIsRequestAgreePlayer(queMember, delegate { 

            OffLoading();
            iResAction();
        });
    }

    /// <summary>
    /// Sends one agree request at a time, and each response starts the next. A failed entry shows
    /// no dialog and stays in the pending list. Example: with three applicants where the second
    /// fails, the first and third move to the member list.
    /// </summary>
    private void CheckIsRequestAgreePlayer(Queue<Member> iQue_Member, Action iResAction)
    {
        if (iQue_Member.Count > 0)
        {
            // Dequeuing before sending means each applicant is tried once, even if its request
            // fails.
            Member iMemberData = iQue_Member.Dequeue();
            var _req = iMemberData.ToAgree();

            SendPacket(_req.Packet, delegate(RootPacket iRootRes)
            {
                eResErrCode ieErrCode = ExamineReq.TransErrBy(iRootRes.AllRejectRes.errorCode);

                if (ieErrCode == eResErrCode.Success)
                {
                    OnAgreePlayerApply(_req.Member);
                }

                CheckIsRequestAgreePlayer(iQue_Member, iResAction);
            });
        }
        else
        {
            // An empty queue, including a snapshot of an empty pending list, finishes at once.
            iResAction();
        }
    }

    /// <summary>
    /// Success changes the member object in place, so a cached member list holding the same object
    /// shows the new vocation without a refetch.
    /// </summary>
    public void Request_MemberVocationEdit(VocationReq iVocationReq)
    {
        OnLoading();

        SendPacket(iVocationReq.Packet, delegate (RootPacket iRootPacket)
        {
            OffLoading();

            eResErrCode ieErrCode = VocationReq.TransErrBy(iRootPacket.MemberEditRes.errorCode);
            if (IsOnErrorSituation(ieErrCode))
            {
                if (ieErrCode == eResErrCode.HaveNotBeen_ExistedTargetMember)
                {
                    // Removes the stale member from the cached list before the error action runs,
                    // so the UI refreshes without that entry.
                    m_list_AllianceMember.Remove(iVocationReq.GetMember());
                    iVocationReq.ExcuteErrorResAction(iRootPacket.MemberEditRes.errorCode);
                }

                OnErrorSituation(ieErrCode, iRootPacket.MemberEditRes.errorCode);
            }
            else
            {
                Member member = iVocationReq.GetMember();
                member.Set_eVocationType(iVocationReq.eType);

                // Handing over leadership also removes my board-edit right, moves the leader id
                // and name to the target, and demotes my own member data to General.
                if (iVocationReq.IsConsign_Manager())
                {
                    m_domain.CloseEditAnnousePlayAuthority(); // 关闭编辑权限
                    m_domain.MyAlliance.OnPresidentToMember(member);
                    Member.Set_MyVocation_ToGeneral(); // 把团长转为普通成员
                }

                iVocationReq.ExcuteResponseAction();
            }
        });
    }

    /// <summary>
    /// The server's boxTimes replaces the local send count, and the box list is wrapped and sorted
    /// soonest-expiring first.
    /// </summary>
    public void Request_CheckList_BonusBox(BonusBoxReq iBonusBoxReq)
    {
        OnLoading();

        SendPacket(iBonusBoxReq.Packet, delegate(RootPacket iRootPacket)
        {
            OffLoading();

            m_domain.SetSendBonusBoxCount(iRootPacket.AllianceBoxRes);
            iBonusBoxReq.SetBoxRes(iRootPacket.AllianceBoxRes);
            iBonusBoxReq.ExcuteResponseAction();
        });
    }

    /// <summary>
    /// Raw codes are compared directly. 0 succeeds and adds one to the local send count, -1 and -8
    /// show their dialogs, and any other code shows nothing and never calls iResponseAction.
    /// </summary>
    public void Request_SendBonusBox(Action iResponseAction)
    {
        OnLoading();

        SendPacket(new SendBoxPacket(), delegate(RootPacket iRootRes)
        {
            OffLoading();

            SendBoxRes iRes = iRootRes.SendBoxRes;

            if (iRes.errorCode == 0 )
            {
                // The SendBoxRes overload ignores its argument and only adds one, so
                // RemainCount_SendBox drops by one per successful send.
                m_domain.SetSendBonusBoxCount(iRes);
                GetObjClass congratutualObj = RPSUtility.Logic.AddGetObjBeforeCostObj(iRes.gotList, iRes.costList);
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(congratutualObj);

                iResponseAction();
            }
            else if (iRes.errorCode == -1)
            {
                OnErrorSituation(eResErrCode.NonAchieve_HV_Lv);
            }
            else if (iRes.errorCode == -8)
            {
                OnErrorSituation(eResErrCode.Cant_Send_BonusBox);
            }
        });
    }

    /// <summary>
    /// Unlike most requests, the error path shows the dialog and runs the request's error action at
    /// once, without waiting for the dialog.
    /// </summary>
    public void Request_ReceiveBonusBox(ReceiveBoxReq iReceiveBoxReq)
    {
        OnLoading();

        SendPacket(iReceiveBoxReq.Packet, delegate(RootPacket iRootRes)
        {
            ReceiveBoxRes iRes = iRootRes.ReceiveBoxRes;

            eResErrCode ieErrCode = ReceiveBoxReq.TransErrBy(iRes.errorCode);

            OffLoading();
            if (IsOnErrorSituation(ieErrCode))
            {
                OnErrorSituation(ieErrCode, iRes.errorCode);
                iReceiveBoxReq.ExcuteErrorResAction();
            }
            else
            {
                // gotList is merged and written into the data modules; the frame shows the
                // returned change rather than the raw list.
                GetObjClass congratutualObj = RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iRes.gotList));
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(congratutualObj);
                iReceiveBoxReq.ExcuteResponseAction();
            }
        });
    }

    /// <summary>
    /// No error code is checked; the pit data replaces any earlier pit on the domain, which makes
    /// IsEnterMinePit true.
    /// </summary>
    public void Request_EnterMinePit(Action iResAction)
    {
        OnLoading();
        SendPacket(new AlliancePitPacket(), delegate(RootPacket iRootRes)
        {
            m_domain.SetEnterPitRes(iRootRes.AlliancePitRes);
            OffLoading();
            iResAction();
        });
    }

    public void Request_OperatePit(MiningPitReq iMiningPitReq)
    {
        OnLoading();

        SendPacket(iMiningPitReq.Packet, delegate(RootPacket iRootRes)
        {
            PitEditRes iPitRes = iRootRes.PitEditRes;
            eResErrCode ieErrCode = MiningPitReq.TransErrBy(iPitRes.errorCode);

            OffLoading();

            if (IsOnErrorSituation(ieErrCode))
            {
                // The pit-full case is the only error here whose action waits for the dialog.
                if( ieErrCode == eResErrCode.Re_Request_MiningPit)
                {
                    // Shows the pit-full dialog, then runs the request's error action when the
                    // dialog is dismissed. The action clears itself after running.
                    m_ErrResAction = () =>
                    {
                        iMiningPitReq.ExcuteErrorResAction();
                        m_ErrResAction = null;
                    };
                }

                OnErrorSituation(ieErrCode, iPitRes.errorCode);
            }
            else
            {
                // 开启宝箱
                if (iMiningPitReq.IsOpenPit())
                {
                    // Opening the chest writes the rewards into the data modules and passes
                    // ExcuteResponseAction to the congratulation frame instead of calling it here.
                    GetObjClass congratutualObj = RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iPitRes.gotList));
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(congratutualObj, false, iMiningPitReq.ExcuteResponseAction);
                }
                else
                {
                    // Creating or joining a pit adds my own icon to the local miner list, which
                    // IsMinging_Self and IsFullMiner read.
                    m_domain.MinePit.OnSuccessMiningPit();
                    iMiningPitReq.ExcuteResponseAction();
                }
            }
        });
    }

    /// <summary>
    /// 0 succeeds and -11 shows the data-error dialog; any other code closes the loading view with
    /// no dialog and no callback.
    /// </summary>
    public void Request_PitInvition(Action iResAction)
    {
        OnLoading();

        SendPacket(new PitInvitePacket(), delegate(RootPacket iRootRes)
        {
            OffLoading();

            if (iRootRes.PitInviteRes.errorCode == 0 )
            {
                iResAction();
            }
            else if (iRootRes.PitInviteRes.errorCode == -11)
            {
                OnErrorSituation(eResErrCode.Error_Data);
            }
        });
    }

    /// <summary>
    /// Member-list mode asks for the alliance's members as RankMember objects, sorted by donation,
    /// then hands them to SetList_Member to number the ranks. Otherwise the server ranking packet
    /// is sent.
    /// </summary>
    public void Request_RankBoard(RankBoardReq iRankBoardReq)
    {
        if (iRankBoardReq.IsMemberListReq())
        {
            var _req = MemberReq.ToRank();
            // The handler runs inside Request_CheckList_Player's callback, after List_Member is
            // filled and the loading view is off.
            _req.ResponseAction += delegate
            {
                iRankBoardReq.SetList_Member(_req.List_Member);
                iRankBoardReq.ExcuteResponseAction();
            };

            Request_CheckList_Player(_req);
        }
        else
        {
            OnLoading();

            SendPacket(iRankBoardReq.Packet, delegate(RootPacket iRootRes)
            {
                // SetGetRankListRes turns the first row into our own entry; it runs before
                // OffLoading and the response action.
                iRankBoardReq.SetGetRankListRes(iRootRes.GetRankListRes);

                OffLoading();

                iRankBoardReq.ExcuteResponseAction();
            });
        }
    }

    /// <summary>
    /// Copies the player's alliance SID, name and badge into AllianceModule and keeps the club chat
    /// in step. No loading view is shown, and callBack runs for every response code.
    /// </summary>
    public void RequestAllianceDataToOtherSysPacket(System.Action callBack)
    {
        AllianceDataToOtherSysPacket alliacneInfo = new AllianceDataToOtherSysPacket();
        SendPacket(alliacneInfo, delegate (RootPacket res)
        {
            AllianceModule allianceModule = Singleton<AllianceModule>.Ins;
            var playerAllianceData = Singleton<ChatroomModule>.Ins.m_clubChatMessages;

            switch ((eOtherSysPacketResErrCode)res.AllianceDataToOtherSysRes.errorCode)
            {
                case eOtherSysPacketResErrCode.HaveNotBeen_ExitedMyAlliance:
                    // Code -7 marks no alliance with SID -1 and also empties the club chat and
                    // stops its sync.
                    allianceModule.AllianceSID = -1;       // 玩家不存在联盟
                    playerAllianceData.Clear();             //清空聊天记录
                    playerAllianceData.m_bSync = false;     //取消updata
                    break;
                case eOtherSysPacketResErrCode.Success:
                    // 如果是不同的联盟,清空聊天记录
                    if (allianceModule.AllianceSID != res.AllianceDataToOtherSysRes.sid)
                    {
                        // A changed SID empties the chat and flags it for refresh before the new
                        // SID is stored, so old messages are not shown as the new alliance's.
                        playerAllianceData.Clear();
                        Singleton<ChatroomModule>.Ins.m_isChatMessageNeedUpdata = true;
                        allianceModule.AllianceSID = res.AllianceDataToOtherSysRes.sid;
                    }
                    // 保存玩家联盟的信息
                    allianceModule.AllianceName = res.AllianceDataToOtherSysRes.name;
                    // Name and badge are rewritten on every success, even when the SID is
                    // unchanged.
                    allianceModule.Badge = Singleton<AllianceModule>.Ins.SearchBadgeInfoBy(res.AllianceDataToOtherSysRes.icon);
                    break;
                default:
                    // Unknown codes reset the SID but leave the chat as it is.
                    allianceModule.AllianceSID = -1;       // 玩家不存在联盟
                    break;
            }
            callBack();
        });
    }

    /// <summary>
    /// Everything other than Success counts as an error, including None (an unmapped code) and
    /// SuccessApply.
    /// </summary>
    private bool IsOnErrorSituation(eResErrCode ieResErrCode)
    {
        return ieResErrCode != eResErrCode.Success;
    }

    /// <summary>
    /// Falls back to a generic dialog that appends the raw server code when the mapping shows
    /// nothing. Example: an unmapped -99 from CreateReq becomes None, has no case, and the dialog
    /// ends with "-99".
    /// </summary>
    private void OnErrorSituation(eResErrCode ieResErrCode, int iOriginalErrCode, params string[] iParamsStr)
    {
        if (!OnErrorSituation(ieResErrCode, iParamsStr))
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(eGameText.DialogSentence.message_undefine_code) + iOriginalErrCode, null);
        }
    }

    /// <summary>
    /// Returns false only for codes with no case, such as None or Success, which sends
    /// OnErrorSituation's caller to the generic dialog. Four cases pass m_ErrResAction to the
    /// dialog's OK, the two currency cases open the purchase window instead of a dialog, and
    /// SuccessApply shows nothing.
    /// </summary>
    private bool OnErrorSituation(eResErrCode ieResErrCode, params string[] iParamStr)
    {
        // This starting value is replaced in every case that reaches the shared dialog at the end.
        eGameText.DialogSentence dialog = eGameText.DialogSentence.test_Ecoin;

        switch (ieResErrCode)
        {
            case eResErrCode.Cant_Quicky_Join_Alliance:
                dialog = eGameText.DialogSentence.message_cant_quicky_join_alliance;
                break;
            case eResErrCode.DirtyText:
                dialog = eGameText.DialogSentence.message_dirty_text;
                break;
            case eResErrCode.DoubleName:
                dialog = eGameText.DialogSentence.message_double_name;
                break;
            case eResErrCode.Error_Data:
                dialog = eGameText.DialogSentence.message_data_error;
                break;
            case eResErrCode.Error_Operate:
                dialog = eGameText.DialogSentence.message_data_error;
                break;
            case eResErrCode.HaveBeen_AlliancePresident:
                m_warningDialog.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(eGameText.DialogSentence.message_have_been_alliance_leader), m_ErrResAction);
                return true;
            case eResErrCode.HaveBeen_RejectPlayer:
                dialog = eGameText.DialogSentence.message_have_been_reject_player;
                break;
            case eResErrCode.HaveBeen_AppliendAlliance:
                dialog = eGameText.DialogSentence.message_have_been_applied_alliance;
                break;
            case eResErrCode.HaveBeen_ExcessContent:
                dialog = eGameText.DialogSentence.message_excess_content;
                break;
            case eResErrCode.HaveBeen_FullMember:
                dialog = eGameText.DialogSentence.message_full_member;
                break;
            case eResErrCode.HaveBeen_FullMemberMyAlliance:
                dialog = eGameText.DialogSentence.message_full_member_my_alliance;
                break;
            case eResErrCode.HaveBeen_JoinedAlliance:
                m_warningDialog.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(eGameText.DialogSentence.message_joined_alliance), m_ErrResAction);
                return true;
            case eResErrCode.HaveBeen_JoinedAllianceForApplayPlayer:
                dialog = eGameText.DialogSentence.message_joined_alliance_apply_player;
                break;
            case eResErrCode.HaveNotBeen_ExistedAlliance:
                dialog = eGameText.DialogSentence.message_not_existed_alliance;
                break;
            case eResErrCode.HaveNotBeen_ExistedMyAlliance:
                dialog = eGameText.DialogSentence.message_not_existed_my_alliance;
                break;
            case eResErrCode.HaveNotBeen_ExistedTargetMember:
                dialog = eGameText.DialogSentence.message_not_existed_target_member;
                break;
            case eResErrCode.NonAchieve_ApplyAllianceLvRequest:
                dialog = eGameText.DialogSentence.message_unachievable_lv_apply_alliance;
                break;
            case eResErrCode.NonAchieve_ApplyRequest:
                dialog = eGameText.DialogSentence.message_unachievable_request;
                break;
            case eResErrCode.NonAchieve_EnoughAmountOfVocations:
                dialog = eGameText.DialogSentence.message_unachievable_vocations;
                break;
            case eResErrCode.NonAchieve_CreateAllianceLvRequest:
                dialog = eGameText.DialogSentence.message_unachievable_lv_create_alliance;
                break;
            case eResErrCode.NonAchieve_DiamondRequest:
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                return true;
            case eResErrCode.NonAchieve_CoinRequest:
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                return true;
            case eResErrCode.NonAchieve_Sovereignty:
                // Only this deferred case formats its text with the caller's parameters.
                m_warningDialog.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(eGameText.DialogSentence.message_unachievable_sovereignty, iParamStr), m_ErrResAction);
                return true;
            case eResErrCode.NonAchieve_HV_Lv:
                dialog = eGameText.DialogSentence.message_HV_lv_none_engouh;
                break;
            case eResErrCode.NonAchieve_EnoughDonateCount:
                dialog = eGameText.DialogSentence.message_data_error;
                break;
            case eResErrCode.NonAchieve_ResourceRequest:
                dialog = eGameText.DialogSentence.message_data_error;
                break;
            case eResErrCode.Error_Time:
                dialog = eGameText.DialogSentence.message_over_time_to_receive;
                break;
            case eResErrCode.OverSetting_AllianceName:
                dialog = eGameText.DialogSentence.message_over_lenght_name;
                break;
            case eResErrCode.HaveBeen_Receive:
                dialog = eGameText.DialogSentence.message_have_been_recevie;
                break;
            case eResErrCode.Cant_Send_BonusBox:
                dialog = eGameText.DialogSentence.message_cant_quicky_join_alliance;
                break;
            case eResErrCode.Re_Request_MiningPit:
                m_warningDialog.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(eGameText.DialogSentence.message_pit_full_member), m_ErrResAction);
                return true;
            case eResErrCode.SuccessApply:
                return true;
            default:
                return false;
        }

        // Dialogs reached through break have no OK callback, so m_ErrResAction is not run or
        // cleared for them.
        m_warningDialog.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(dialog, iParamStr), null);
        return true;
    }

    private string GetSystemTitle()
    {
        return GetGameTxt(eGameText.DialogSentence.title_system);
    }

    /// <summary>
    /// Texts with {n} placeholders need at least n+1 parameters, or string.Format throws a
    /// FormatException.
    /// </summary>
    private string GetGameTxt(eGameText.DialogSentence iDialog, params string[] iParamStr)
    {
        return string.Format(Singleton<SettingsModule>.Ins.GetGameText(iDialog), iParamStr);
    }

    private string GetGameTxt(object ienumUIPhrase)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(ienumUIPhrase);
    }

    /// <summary>
    /// The list of alliance SIDs we have applied to is static, so every instance and every Alliance
    /// share it. It is kept sorted because IsApplyForThisAlliance uses BinarySearch. It stays null
    /// until the first SetPacketResponse, so the static helpers need one list response first.
    /// </summary>
    public class CheckListReq : PacketDataBase<AllianceListPacket> 
    {
        private List<Alliance> m_list_Alliance;
        private List<Alliance> m_list_None_Full_Alliance;

        private static List<int> m_stc_list_AllianceHasBeenApply;

        private CheckListReq(eType ieListType,  bool iIsFullMemberFilter)
        {
            // actionType uses the private eType values: Commend sends an empty keyword, and Search
            // replaces it through the chained constructor.
            Packet.actionType = (int)ieListType;
            Packet.keyword = string.Empty;
            SetFilter(iIsFullMemberFilter);
        }

        private CheckListReq(eType ieListType, string iKeyword, bool iIsFullMemberFilter)
            : this(ieListType, iIsFullMemberFilter)
        {
            Packet.keyword = iKeyword;
        }

        /// <summary>
        /// status 1 asks the server to leave out full alliances; SetFilter maps the bool to 1 or 0.
        /// </summary>
        public bool IsNoneFullMemberFilter()
        {
            return Packet.status == 1;
        }

        public void SetFilter(bool iIsNoneFullFilter)
        {
            Packet.status = iIsNoneFullFilter ? 1 : 0;            
        }

        public void SetPacketResponse(AllianceListRes iResPacket)
        {
            // The response's applyList itself is kept and sorted in place. This must happen before
            // the alliances are converted, because each one's CheckState_Apply reads it.
            m_stc_list_AllianceHasBeenApply = iResPacket.applyList;
            m_stc_list_AllianceHasBeenApply.Sort();

            // The filter decides which field gets the result, so GetList_Alliance must be asked
            // with the same flag that was sent.
            if (IsNoneFullMemberFilter())
            {
                m_list_None_Full_Alliance = Alliance.Translate_CheckStateApplyBy(iResPacket.allianceList);
            }
            else
            {
                m_list_Alliance = Alliance.Translate_CheckStateApplyBy(iResPacket.allianceList);
            }
        }

        public static void AddBeenApplySID(Alliance iAlliacne)
        {
            // Re-sorting after each Add keeps BinarySearch valid; applying twice to one SID stores
            // it twice, and Remove then deletes one copy.
            m_stc_list_AllianceHasBeenApply.Add(iAlliacne.SID);
            m_stc_list_AllianceHasBeenApply.Sort();
        }

        public static bool RemoveBeenApplySID(Alliance iAlliacne)
        {
            return m_stc_list_AllianceHasBeenApply.Remove(iAlliacne.SID);
        }

        public List<Alliance> GetList_Alliance(bool iIsNoneFullMember)
        {
            return iIsNoneFullMember ? m_list_None_Full_Alliance : m_list_Alliance;
        }

        public static bool IsApplyForThisAlliance(Alliance iAlliance)
        {
            return m_stc_list_AllianceHasBeenApply.BinarySearch(iAlliance.SID) >= 0;
        }

        public static CheckListReq ToCommend(bool iIsNoneFullMemberFilter)
        {
            return new CheckListReq(eType.Commend, iIsNoneFullMemberFilter);
        }

        public static CheckListReq ToSearch(string iKeyword, bool iIsNoneFullMemberFilter)
        {
            return new CheckListReq(eType.Search, iKeyword, iIsNoneFullMemberFilter);
        }

        private enum eType
        {
            Commend = 1,
            Search = 2,
        }
    }

    /// <summary>
    /// Quit, Dismiss and QuickyJoin carry SID -1 and no Alliance, so IsAutoRecruit and the Apply
    /// and Cancel steps of SetAllianceState work only on requests built by ToApply or ToCancel.
    /// </summary>
    public class OperateReq : PacketDataBase<AllianceOperationPacket> 
    {
        private Alliance m_alliance;

        private OperateReq(eType ieOperateType)
        {
            Packet.actionType = (int)ieOperateType;
            Packet.allianceSID = -1;
        }

        private OperateReq(eType ieOperateType, Alliance iAllianceInfo)
        {
            m_alliance = iAllianceInfo;
            Packet.actionType = (int)ieOperateType;
            Packet.allianceSID = iAllianceInfo.SID;
        }

        public Alliance ToAlliance()
        {
            return m_alliance;
        }

        /// <summary>
        /// Derived from the packet, so it always matches the actionType that was sent.
        /// </summary>
        private eType euType { get { return (eType)Packet.actionType; } }

        public bool IsAutoRecruit()
        {
            return m_alliance.RecruitReq.euType == RecruitReq.eType.AutoExamine;
        }

        /// <summary>
        /// Maps raw server codes to client codes; unlisted codes give None, which later shows the
        /// generic dialog. -7 depends on the request: for Quit our own alliance no longer exists;
        /// for any other type the target alliance does not.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode, OperateReq iReq)
        {
            switch(iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -1:
                    return eResErrCode.NonAchieve_ApplyAllianceLvRequest;
                case -4:
                    return eResErrCode.NonAchieve_ApplyRequest;
                case -5:
                    return eResErrCode.HaveBeen_JoinedAlliance;
                case -6:                
                    return eResErrCode.HaveNotBeen_ExistedAlliance;
                case -7:
                    return iReq.euType == eType.Quit ? eResErrCode.HaveNotBeen_ExistedMyAlliance : eResErrCode.HaveNotBeen_ExistedAlliance;
                case -9:
                    return eResErrCode.HaveBeen_AppliendAlliance;
                case -10:
                    return eResErrCode.Error_Operate;
                case -12:
                    return eResErrCode.NonAchieve_Sovereignty;
                case -13:
                    return eResErrCode.HaveBeen_FullMember;
                case -15:
                    return eResErrCode.Cant_Quicky_Join_Alliance;
                case -19:
                    return eResErrCode.SuccessApply;
                default:
                    return eResErrCode.None;
            }
        }

        /// <summary>
        /// Applied only after a successful response. Apply and Cancel update the static applied
        /// list first and then refresh the alliance's cached applied flag, so IsCanApply reflects
        /// the change.
        /// </summary>
        public void SetAllianceState()
        {
            if (euType == eType.QuickyJoin)
            {
                Singleton<AllianceModule>.Ins.ToJoinAlliance();
            }
            else if (euType == eType.Dismiss || euType == eType.Quit)
            {
                Singleton<AllianceModule>.Ins.ToExitAlliance();
            }
            else if (euType == eType.Apply)
            {
                CheckListReq.AddBeenApplySID(m_alliance);
                m_alliance.CheckState_Apply();
            }
            else if (euType == eType.Cancel)
            {
                CheckListReq.RemoveBeenApplySID(m_alliance);
                m_alliance.CheckState_Apply();
            }
        }

        /// <summary>
        /// These helpers re-run TransErrBy on a raw code for the request's error action to test;
        /// IsHaveBeenJoinAlliacne is true for both -5 and -19.
        /// </summary>
        public bool IsResetAlliancePresident(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode, this);
            return ieErrCode == eResErrCode.HaveBeen_AlliancePresident;
        }

        public bool IsHaveBeenJoinAlliacne(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode, this);
            return ieErrCode == eResErrCode.HaveBeen_JoinedAlliance || ieErrCode == eResErrCode.SuccessApply;
        }

        public bool IsConditonError(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode, this);
            return ieErrCode == eResErrCode.NonAchieve_ApplyRequest;
        }

        public bool IsSuccessApply(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode, this);
            return ieErrCode == eResErrCode.SuccessApply;
        }

        private static OperateReq To(eType ieType)
        {
            return new OperateReq(ieType);
        }

        public static OperateReq ToDismiss()
        {
            return To(eType.Dismiss);
        }

        public static OperateReq ToQuit()
        {
            return To(eType.Quit);
        }

        public static OperateReq ToQuickyJoin()
        {
            return To(eType.QuickyJoin);
        }

        public static OperateReq ToApply(Alliance iAlliance)
        {
            return new OperateReq(eType.Apply, iAlliance);
        }

        public static OperateReq ToCancel(Alliance iAlliance)
        {
            return new OperateReq(eType.Cancel, iAlliance);
        }

        private enum eType
        {
            Apply = 1,
            Quit = 2,
            Dismiss = 3,
            QuickyJoin = 4,
            Cancel = 5,
        }
    }

    /// <summary>
    /// Sends the alliance name and the badge's setting id; TransErrBy maps the create-specific
    /// codes, with -5 leading to the joined-alliance handling in Request_CreateAlliance.
    /// </summary>
    public class CreateReq : PacketDataBase<CreateAlliancePacket>
    {
        public CreateReq(string iCreateName, int iBadgeSettingID)
        {
            Packet.name = iCreateName;
            Packet.icon = iBadgeSettingID;
        }

        public bool IsErr_JoinedAlliance(int iErrorCode)
        {
            return TransErrBy(iErrorCode) == eResErrCode.HaveBeen_JoinedAlliance;
        }
        
        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -1:
                    return eResErrCode.NonAchieve_CreateAllianceLvRequest;
                case -2:
                    return eResErrCode.NonAchieve_DiamondRequest;
                case -3:
                    return eResErrCode.DirtyText;
                case -5:
                    return eResErrCode.HaveBeen_JoinedAlliance;
                case -7:
                    return eResErrCode.OverSetting_AllianceName;
                default:
                    return eResErrCode.None;
            }
        }

        
    }

    /// <summary>
    /// Wraps the enter-alliance response. Exp, level, remaining donations and rank go through a
    /// SimpleEncryption store under the constant keys, and the getters read that store. MyAlliance,
    /// vocation and the store values stay unset until SetLobbyData runs.
    /// </summary>
    public class Domain
    {
        private EnterAllianceRes m_enterAllianceRes;

        private const string DONATE = "DONATE", RANK = "RANK", EXP = "EXP", LV = "LV";   
        /// <summary>
        /// All numeric domain values pass through SetKeyValue and GetKeyValue into this store,
        /// never into plain fields.
        /// </summary>
        private SimpleEncryption<string, int> m_simpEncryp_forImprotData;

        private int m_myVocation;

        private Alliance m_alliance;

        private int m_count_HaveBeenSendBonusBox;

        private MinePit m_minePit; 
        

        private Domain(EnterAllianceRes iEnterAllianceRes)
        {
            m_simpEncryp_forImprotData = new SimpleEncryption<string, int>();
            m_enterAllianceRes = iEnterAllianceRes;
        }

        public static implicit operator Domain(EnterAllianceRes iEnterAllianceRes)
        {
            return new Domain(iEnterAllianceRes);
        }

        public Alliance MyAlliance
        {
            get { return m_alliance; }
        }

        /// <summary>
        /// Reads and writes the bulletin on the stored response object, so an edit changes what a
        /// later read of that response sees.
        /// </summary>
        public string ContentTxt_Board
        {
            get
            {
                return m_enterAllianceRes.bulletin;
            }
            set
            {
                m_enterAllianceRes.bulletin = value;
            }
        }

        public BadgeInfo Badge
        {
            get
            {
                return MyAlliance.Badge;
            }
        }

        public int AllianceLV
        {
            get
            {
                return MyAlliance.Lv;
            }
        }
        public int MyAllianceRank
        {
            get
            {
                return GetRank();
            }
        }

        public int MyAllianceExp
        {
            get
            {
                return GetExp();
            }
        }

        public int RemainCount_Donate
        {
            get
            {
                return GetDonate();
            }
        }

        public RecruitReq RecruitReq
        {
            get
            {
                return MyAlliance.RecruitReq;
            }
        }

        public MinePit MinePit
        {
            get
            {
                return m_minePit;
            }
        }

        public int MyCurrentVocation
        {
            get
            {
                return m_myVocation;
            }
        }

        /// <summary>
        /// Configured sends for the current level minus those already made, floored at zero.
        /// Example: 3 allowed and 5 sent give 0, not -2.
        /// </summary>
        public int RemainCount_SendBox
        {
            get
            {
                int iCount = Singleton<AllianceModule>.Ins.GetCount_SendBoxBonus(AllianceLV) - m_count_HaveBeenSendBonusBox;
                return iCount < 0 ? 0 : iCount;
            }
        }

        /// <summary>
        /// isChange 1 grants board editing; CloseEditAnnousePlayAuthority sets 0 after leadership
        /// is handed over.
        /// </summary>
        public bool IsCanEditorBoard()
        {
            return m_enterAllianceRes.isChange == 1;
        }

        public void CloseEditAnnousePlayAuthority()
        {
            m_enterAllianceRes.isChange = 0;
        }

        /// <summary>
        /// Stores the server's exp, level and donation count, then lets Alliance raise its level
        /// from the stored LV. Example: level 3 before and nowLv 4 gives iIsLeveUp true and reloads
        /// level settings; a lower nowLv leaves the alliance level as it was.
        /// </summary>
        public void SetDonateRes(DonateRes iDonateRes, out bool iIsLeveUp)
        {
            int iBeforeLV = m_alliance.Lv;

            SetExpAndLv(iDonateRes.nowExp, iDonateRes.nowLv);
            SetDonate(iDonateRes.donateCount);

            m_alliance.SetAllianceLV(GetLv());

            iIsLeveUp = iBeforeLV < m_alliance.Lv;
        }

		        /// <summary>
		        /// Replaces the alliance object and my vocation, then seeds exp and level from that
		        /// alliance so the store and MyAlliance agree.
		        /// </summary>
		        public void SetLobbyData(AllianceHomeRes iAllianceHomeRes)
        {
            m_alliance = iAllianceHomeRes.myAlliance;
            m_myVocation = iAllianceHomeRes.position;

            SetExpAndLv(m_alliance.EXP, m_alliance.Lv);
            SetDonate(iAllianceHomeRes.donateCount);
        }

        /// <summary>
        /// The box-list response sets the absolute send count from the server.
        /// </summary>
        public void SetSendBonusBoxCount(AllianceBoxRes iBoxRes)
        {
            m_count_HaveBeenSendBonusBox = iBoxRes.boxTimes;
        }

        /// <summary>
        /// The send response adds one locally and ignores the packet.
        /// </summary>
        public void SetSendBonusBoxCount(SendBoxRes iSendBoxRes)
        {
            m_count_HaveBeenSendBonusBox++;
        }

        // 招聘设定
        public void SetRecruitReq(ApplySettingRes iApplySettingRes)
        {
        }

        public void SetEnterPitRes(AlliancePitRes iPitRes)
        {
            m_minePit = iPitRes;
        }

        /// <summary>
        /// Both checks dereference m_minePit, so they need Request_EnterMinePit to have run.
        /// </summary>
        public bool IsExistPit()
        {
            return !m_minePit.IsEmpty();
        }

        public bool IsMiningOver()
        {
            return m_minePit.GetRemainTime_MiningPit().Ticks <= 0;
        }

        private void SetExpAndLv(int iExp, int iLv)
        {
            SetExp(iExp);
            SetLv(iLv);
        }

        /// <summary>
        /// Stores the remaining donations, not the count used. Example: Amount_ToDonate 5 and
        /// donateCount 2 store 3.
        /// </summary>
        private void SetDonate(int iDonateCount)
        {
            SetKeyValue(DONATE, Singleton<AllianceModule>.Ins.Amount_ToDonate()  - iDonateCount);
        }

        private int GetDonate()
        {
            return GetKeyValue(DONATE);
        }

        private void SetRank(int iRank)
        {
            SetKeyValue(RANK, iRank);
        }

        private int GetRank()
        {
            return GetKeyValue(RANK);
        }

        private void SetExp(int iExp)
        {
            SetKeyValue(EXP, iExp);
        }

        private int GetExp()
        {
            return GetKeyValue(EXP);
        }       

        private void SetLv(int iLv)
        {
            SetKeyValue(LV, iLv);
        }

        private int GetLv()
        {
            return GetKeyValue(LV);
        }

        private void SetKeyValue(string iKey, int iValue)
        {
            m_simpEncryp_forImprotData.Add(iKey, iValue);
        }

        private int GetKeyValue(string iKey)
        {
            return m_simpEncryp_forImprotData[iKey];
        }
    }

    /// <summary>
    /// View of one alliance row. The constructor resolves the badge, the recruit settings and the
    /// current and next level rows through AllianceModule. Sorting puts higher EXP first because
    /// CompareTo negates the comparison; for example 500 sorts before 300.
    /// </summary>
    public class Alliance : IComparable<Alliance>
    {
        private AllianceClass m_allianceClz; 
        private BadgeInfo m_badgeInfo;

        private RecruitReq m_recruitReq;
        private AllianceLevelData m_levelSetting;
        private AllianceLevelData m_nextLevelSetting;

        /// <summary>
        /// Cached answer to whether we applied here; only CheckState_Apply refreshes it from the
        /// static applied list.
        /// </summary>
        private bool m_isApplyForThisAlliance;

        private Alliance(AllianceClass iAllianceClz)
        {
            m_allianceClz = iAllianceClz;
            m_badgeInfo = Singleton<AllianceModule>.Ins.SearchBadgeInfoBy(m_allianceClz.icon);
            // Recruit mode and level limit from the server row are wrapped in a RecruitReq that is
            // never sent, used only to hold and describe the settings.
            m_recruitReq = new RecruitReq(m_allianceClz.apply_setting, m_allianceClz.lv_limit);

            SetLevelSetting();
        }

        int IComparable<Alliance>.CompareTo(Alliance iOther)
        {
            return -1 * this.EXP.CompareTo(iOther.EXP);
        }

        public static implicit operator Alliance(AllianceClass iAllianceClass)
        {
            return new Alliance(iAllianceClass);
        }
        public string Name
        {
            get
            {
                return m_allianceClz.name;
            }
        }

        public string LeaderName
        {
            get
            {
                return m_allianceClz.leaderName;
            }
        }

        public int LeaderPID
        {
            get
            {
                return m_allianceClz.leaderPlayerID;
            }
        }

        public BadgeInfo Badge
        {
            get
            {
                return m_badgeInfo;
            }
        }

        public int Lv
        {
            get
            {
                return m_allianceClz.level;
            }
        }

        public int EXP
        {
            get
            {
                return m_allianceClz.exp;
            }
        }

        public int Members
        {
            get
            {
                return m_allianceClz.memberAmount;
            }
        }

        /// <summary>
        /// These limits come from the level configuration for Lv and Lv+1, not from the server row,
        /// and are reloaded only when SetAllianceLV raises the level.
        /// </summary>
        public int MaxMembers
        {
            get
            {
                return m_levelSetting.maxPeople;
            }
        }

        public int MinePits
        {
            get
            {
                return m_levelSetting.pitLimit;
            }
        }

        public int Lv_NextLv
        {
            get
            {
                return m_nextLevelSetting.allianceLV;
            }
        }

        public int MaxMembers_NextLv
        {
            get
            {
                return m_nextLevelSetting.maxPeople;
            }
        }

        public int MinePits_NextLv
        {
            get
            {
                return m_nextLevelSetting.pitLimit;
            }
        }

        public string RecruitMessage
        {
            get
            {
                return m_allianceClz.bulletin;
            }
        }

        /// <summary>
        /// Formats members and maximum through RPS_Const.DIVIDE.
        /// </summary>
        public string Counter_DivideMemberWithMax
        {
            get
            {
                return string.Format(RPS_Const.DIVIDE, Members, MaxMembers);
            }
        }

        public int SID
        {
            get
            {
                return m_allianceClz.allianceSid;
            }
        }
        public bool IsFullStrength()
        {
            return Members == MaxMembers;
        }

        /// <summary>
        /// Applying needs free places, no pending application from us, and recruiting not banned.
        /// </summary>
        public bool IsCanApply()
        {
            return !IsFullStrength() && !IsHasBeenApply() && !this.RecruitReq.IsBanRecruit();
        }

        /// <summary>
        /// Compares the leader id with the local player's id, so OnPresidentToMember changes the
        /// answer at once.
        /// </summary>
        public bool IsManager()
        {
            return LeaderPID == Singleton<PlayerModule>.Ins.playerID;
        }

        public bool IsHasBeenApply()
        {
            return m_isApplyForThisAlliance;
        }

        /// <summary>
        /// True when the lookups for Lv and Lv+1 return the same object.
        /// </summary>
        public bool IsFullLv()
        {
            return m_levelSetting == m_nextLevelSetting;
        }

        public int RecruitLv
        {
            get
            {
                return this.RecruitReq.LimitLv;
            }
        }

        public string RecruitCondition
        {
            get
            {
                return this.RecruitReq.ToString();
            }
        }

        public RecruitReq RecruitReq
        {
            get
            {
                return m_recruitReq;
            }
        }

        private void SetLevelSetting()
        {
            m_levelSetting = Singleton<AllianceModule>.Ins.SearchLevelDataByLv(this.Lv);
            m_nextLevelSetting = Singleton<AllianceModule>.Ins.SearchLevelDataByLv(this.Lv + 1);
        }

        /// <summary>
        /// Reads CheckListReq's static list, so that list must have been filled by a list response
        /// first.
        /// </summary>
        public void CheckState_Apply()
        {
            m_isApplyForThisAlliance = AllianceNetWorkModule.CheckListReq.IsApplyForThisAlliance(this);
        }

        /// <summary>
        /// Only raises the level; an equal or lower value changes nothing and does not reload level
        /// settings.
        /// </summary>
        public void SetAllianceLV(int iAllianceLv)
        {
            if (this.Lv < iAllianceLv)
            {
                m_allianceClz.level = iAllianceLv;
                SetLevelSetting();
            }
        }

        /// <summary>
        /// These counters change only the local member count, with no bounds check, to match a kick
        /// or an approval.
        /// </summary>
        public void OnMemberQuit()
        {
            this.m_allianceClz.memberAmount--;
        }

        public void OnMemberIncreace()
        {
            this.m_allianceClz.memberAmount++;
        }

        public void OnRename(string iRename)
        {
            m_allianceClz.name = iRename;
        }

        public void OnBadgeChange(string iIconID)
        {
            m_badgeInfo = Singleton<AllianceModule>.Ins.SearchBadgeInfoBy(iIconID);
        }

        public void OnPresidentToMember(AllianceNetWorkModule.Member iMember)
        {
            m_allianceClz.leaderPlayerID = iMember.Player_ID;
            m_allianceClz.leaderName = iMember.Player_Name;
        }

        public void SetRecruitReq(RecruitReq iRecruitReq)
        {
            m_recruitReq = iRecruitReq;
        }

        /// <summary>
        /// Each row becomes an Alliance through the implicit operator and gets its applied flag
        /// from the static list before it is added.
        /// </summary>
        public static List<Alliance> Translate_CheckStateApplyBy(List<AllianceClass> iList_AllianceClass)
        {
            List<Alliance> redultList = new List<Alliance>(10);

            Alliance parseData;
            foreach(AllianceClass allianceClz in iList_AllianceClass)
            {
                parseData = allianceClz;
                parseData.CheckState_Apply();
                redultList.Add(parseData);
            }

            return redultList;
        }
    }

    /// <summary>
    /// The factories build badge and board edits; the type decides which part of the domain
    /// Request_EditInfo updates on success.
    /// </summary>
    public class EditReq:PacketDataBase<AllianceEditPacket> 
    {
        private AllianceNetWorkModule.EditReq.eType m_eType;

        private EditReq(eType ieType, string iTypeContentTxt)
        {
            m_eType = ieType;
            Packet.actionType = (int)ieType;
            Packet.content = iTypeContentTxt;
        }

        private eType Type
        {
            get
            {
                return m_eType;
            }
        }

        public bool IsRename()
        {
            return Type == eType.Rename;
        }

        public bool IsEditAnnounceBoard()
        {
            return Type == eType.Board;
        }

        public bool IsChangeBadge()
        {
            return Type == eType.Badge;
        }


        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -2:
                    return eResErrCode.NonAchieve_DiamondRequest;
                case -3:
                    return eResErrCode.DirtyText;
                case -7:
                    return eResErrCode.HaveBeen_ExcessContent;
                case -10:
                    return eResErrCode.Error_Operate;
                case -11:
                    return eResErrCode.Error_Data;
                case -12:
                    return eResErrCode.NonAchieve_Sovereignty;
                default:
                    return eResErrCode.None;
            }
        }

        public static EditReq ToBadgeReq(BadgeInfo iBadgeInfo)
        {
            // The badge travels as its setting id in text form, as Alliance.OnBadgeChange expects.
            return new EditReq(eType.Badge, iBadgeInfo.SettingID.ToString());
        }

        public static EditReq ToBoardReq(string iTxt_AnnounceBoard)
        {
            return new EditReq(eType.Board, iTxt_AnnounceBoard);
        }

        public enum eType
        {
            Board = 1,
            Rename = 2,
            Badge = 3,
        }
    }

    /// <summary>
    /// The type picks both the server list and how TranslateBy wraps the rows.
    /// </summary>
    public class MemberReq : PacketDataBase<MemberListPacket> 
    {
        private Member.eType m_eType;
        private List<Member> m_list_Member;

        private MemberReq(Member.eType ieType)
        {
            m_eType = ieType;
            Packet.actionType = (int)ieType;
        }

        /// <summary>
        /// The rank variant asks the server for the alliance's members but marks the result
        /// RankMember, so the rows are wrapped as RankMember and sorted by donation.
        /// </summary>
        private MemberReq()
        {
            m_eType = Member.eType.RankMember;
            Packet.actionType = (int)Member.eType.Alliance;
        }

        public List<Member> List_Member
        {
            get
            {
                return m_list_Member;
            }
        }

        public Member.eType eType
        {
            get
            {
                return m_eType;
            }
        }

        public void SetMemberListRes(MemberListRes iMemberListRes)
        {
            m_list_Member = Member.TranslateBy(m_eType, iMemberListRes.memberList);
        }

        public static MemberReq ToAlliance()
        {
            return new MemberReq(Member.eType.Alliance);
        }

        public static MemberReq ToExamine()
        {
            return new MemberReq(Member.eType.ToBeExamine);
        }

        public static MemberReq ToRank()
        {
            return new MemberReq();
        }
    }

    /// <summary>
    /// Wraps a MemberClass row for the UI. Subclasses decide the sort order, and one static
    /// instance stands for the local player so donations and demotions can be applied to it.
    /// </summary>
    public class Member : Global_MainUI_Information.PlayerBaseInfo, IComparable<Member>
    {
        public enum eType
        {
            None = -1,
            RankMember = 0,     // RankBoard.
            Alliance = 1,
            ToBeExamine = 2,
        }

        public enum eVocation
        {
            None = -1,
            General = 0,        // 普通
            Vice_Manager = 1,   // 副团长
            Manager = 2,        // 团长
            Member = General,
        }

        /// <summary>
        /// Starts as a placeholder. Each Alliance or RankMember built for the local player's id
        /// replaces it, so the Set_ helpers act on the newest such object.
        /// </summary>
        private static Member m_stc_MyData = new Member() { m_eType = eType.Alliance};
        /// <summary>
        /// Placeholder whose playerID is -1; ToOneKeyReject sends that id for the reject-all
        /// request.
        /// </summary>
        public static Member None = new Member();

        // 成员基本属性
        public int Rank;

        // class Data
        private eType m_eType;
        /// <summary>
        /// Kept by reference, so changes such as the donation increase or the General position
        /// write into the server row object itself.
        /// </summary>
        private MemberClass m_memberClass;

        private string m_txt_lastLoginTime;
        private string m_txt_applyAllianceTime;
        private string m_txt_vocation;
        private eVocation m_eVocation;

        // None: 创建最基本的data，用来等待被赋值且不会没有朱data 的null在mine内。
        private Member()
        {
            m_eType = eType.None;

            // playerID takes the value of eType.None cast to int, which is -1.
            m_memberClass = new MemberClass()
            {
                playerID = (int)m_eType
            };
        }

        // Normal: 玩家成员
        protected Member(eType ieType, MemberClass iMemberClass)
        {
            this.m_eType = ieType;
            this.m_memberClass = iMemberClass;

            // Both time texts are formatted once here and are not refreshed later.
            m_txt_lastLoginTime = Singleton<TimeModule>.Ins.GetTimeString_Timespan(m_memberClass.last_login_time);
            m_txt_applyAllianceTime = Singleton<TimeModule>.Ins.GetTimeString_Detail(m_memberClass.member_time);

            Player_Name = m_memberClass.name;
            Player_LV = m_memberClass.level;
            Player_HV = MemberClassIcon().accVip;
            eCreateType = Global_MainUI_Information.PlayerBaseInfo.eLayoutType.Alliance;
            ePlayerType = PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC;
            IconClz = MemberClassIcon();
            Player_FightingForce = iMemberClass.fighting;

            eVocation euVocation = eVocation.None;

            // Only alliance and rank rows carry a vocation; applicants keep None, so their
            // vocation text stays empty.
            if(IsAllianceMember())
            {
                euVocation = (eVocation)m_memberClass.position;

                // The local player's own row becomes the static my-data instance.
                if (Singleton<PlayerModule>.Ins.playerID == iMemberClass.playerID)
                {
                    m_stc_MyData = this;
                }
            }

            Set_eVocationType(euVocation);
        }
        

        // 联盟关联
        public virtual int CompareTo(Member other)
        {
            // Default order is latest member_time first; applicants use it because ReviewMember
            // has no override.
            return -1 * this.LastApplyServerTime().CompareTo(other.LastApplyServerTime());
        }
        
        public int Player_ID
        {
            get
            {
                return m_memberClass.playerID;
            }
        }

        public eVocation euVocation
        {
            get
            {
                return m_eVocation;
            }
        }

        public int DonateValue
        {
            get
            {
                return m_memberClass.donateAmount;
            }
        }

        public string LastLoginTime
        {
            get
            {
                return m_txt_lastLoginTime;
            }
        }

        public string ApplyAllianceTime
        {
            get
            {
                return m_txt_applyAllianceTime;
            }
        }

        public eType euType
        {
            get
            {
                return m_eType;
            }
        }

        public bool IsManager()
        {
            return this.euVocation == eVocation.Manager;
        }

        public bool IsViceManager()
        {
            return this.euVocation == eVocation.Vice_Manager;
        }

        public bool IsExaminePlayer()
        {
            return this.euType == eType.ToBeExamine;
        }

        public bool IsOwnedAlliance()
        {
            return this.euType == eType.Alliance;
        }

        /// <summary>
        /// Vocations other than the three listed, such as None, give an empty string.
        /// </summary>
        private void OnSetTxt_Vocation()
        {
            m_txt_vocation = string.Empty;

            if(this.IsManager())
            {
                m_txt_vocation = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AllianceUI.manager);
            }
            else if(this.IsViceManager())
            {
                m_txt_vocation = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AllianceUI.vice_manager);
            }
            else if(this.euVocation == eVocation.General)
            {
                m_txt_vocation = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.AllianceUI.member);
            }
        }

        private IconClass MemberClassIcon()
        {
            return m_memberClass.icon;
        }

        private bool IsAllianceMember() 
        {
            return m_eType == eType.Alliance || m_eType == eType.RankMember;    
        }

        private void IncreaseDonateValue(DonateReq iDonateReq) 
        {
            m_memberClass.donateAmount += iDonateReq.DonateValue;
        }

        public void Set_eVocationType(eVocation ieVocationType)
        {
            m_eVocation = ieVocationType;
            OnSetTxt_Vocation();
        }

        /// <summary>
        /// Acts on whichever object m_stc_MyData holds, which is the last own row built or the
        /// placeholder.
        /// </summary>
        public static void Set_DonateValue_forMySelfData(DonateReq iDonateType)
        {
            m_stc_MyData.IncreaseDonateValue(iDonateType);
        }

        public static void Set_MyVocation_ToGeneral()
        {
            m_stc_MyData.Set_eVocationType(eVocation.General);
        }

        protected long LastApplyServerTime()
        {
            return m_memberClass.member_time;
        }

        /// <summary>
        /// Each subclass is built through its implicit operator, so Sort uses that subclass's
        /// CompareTo. Any type other than Alliance or RankMember, ToBeExamine included, produces
        /// ReviewMember rows.
        /// </summary>
        public static List<Member> TranslateBy(eType ieType, List<MemberClass> iList_AllianceClass)
        {
            List<Member> redultList = new List<Member>(20);

            if (ieType == eType.Alliance)
            {
                AllianceMember parseData;
                foreach (MemberClass allianceClz in iList_AllianceClass)
                {
                    parseData = allianceClz;
                    redultList.Add(parseData);
                }
            }
            else if (ieType == eType.RankMember)
            {
                RankMember parseData;
                foreach (MemberClass allianceClz in iList_AllianceClass)
                {
                    parseData = allianceClz;
                    redultList.Add(parseData);
                }
            }
            else
            {
                ReviewMember parseData;
                foreach (MemberClass allianceClz in iList_AllianceClass)
                {
                    parseData = allianceClz;
                    redultList.Add(parseData);
                }
            }

            redultList.Sort();

            return redultList;
        }

        /// <summary>
        /// Writes General into the shared MemberClass and wraps it as an AllianceMember; if the row
        /// is the local player's, the new object also becomes my data.
        /// </summary>
        public Member TranslateToGeneralMember()
        {
            m_memberClass.position = (int)eVocation.General;
            AllianceMember normalMember = m_memberClass;
            return normalMember;
        }

        public ExamineReq ToReject()
        {
            return ExamineReq.ToReject(this);
        }

        public ExamineReq ToAgree()
        {
            return ExamineReq.ToAgree(this);
        }

        public string ToVocation()
        {
            return m_txt_vocation;
        }

        /// <summary>
        /// If the cached id is not ours, adopts our id and takes the vocation from the domain,
        /// which needs Request_DomainInfo and Request_LobbyData to have run.
        /// </summary>
        public static Member ToMyData()
        {
            if (m_stc_MyData.m_memberClass.playerID != Singleton<PlayerModule>.Ins.playerID)
            {
                m_stc_MyData.m_memberClass.playerID = Singleton<PlayerModule>.Ins.playerID;
                m_stc_MyData.Set_eVocationType((eVocation)Singleton<AllianceNetWorkModule>.Ins.GetMyCurrentVocation());
            }

            return m_stc_MyData;
        }

        private class AllianceMember : Member
        {
            private AllianceMember(MemberClass iMemberClass)
                : base(eType.Alliance, iMemberClass)
            {

            }

            public static implicit operator AllianceMember(MemberClass iMemberClass)
            {
                return new AllianceMember(iMemberClass);
            }

            public override int CompareTo(Member iOther)
            {
                // Vocation decides first, so Manager (2) sorts before Vice_Manager (1) before
                // General (0); ties go on to level and then player id, and the final negation
                // reverses the combined result.
                int comparePoint = this.euVocation.CompareTo(iOther.euVocation);

                if (comparePoint == 0)
                {
                    comparePoint = iOther.Player_LV.CompareTo(this.Player_LV); // 高的优先比较

                    if (comparePoint == 0)
                    {
                        comparePoint = this.Player_ID.CompareTo(iOther.Player_ID);
                    }
                }


                return -1 * comparePoint;
            }
        }

        private class RankMember : Member
        {
            private RankMember(MemberClass iMemberClass)
                : base(eType.RankMember, iMemberClass)
            {

            }

            public static implicit operator RankMember(MemberClass iMemberClass)
            {
                return new RankMember(iMemberClass);
            }

            /// <summary>
            /// Higher donation first. SetList_Member relies on this order to assign ranks.
            /// </summary>
            public override int CompareTo(Member other)
            {
                // Negating gives higher donations first; equal donations keep no set order, and
                // SetList_Member gives them the same rank.
                return this.DonateValue.CompareTo(other.DonateValue) * -1;
            }

        }

        private class ReviewMember : Member
        {
            private ReviewMember(MemberClass iMemberClass)
                : base(eType.ToBeExamine, iMemberClass)
            {

            }

            public static implicit operator ReviewMember(MemberClass iMemberClass)
            {
                return new ReviewMember(iMemberClass);
            }

        }
    }

    /// <summary>
    /// Keeps the member it acts on so Request_ExaminePlayer can move or remove that exact object
    /// from the cached lists.
    /// </summary>
    public class ExamineReq : PacketDataBase<AllRejectPacket>
    {
        private AllRejectPacket m_allRejectPacket;

        private Member m_memberData;
        private eType m_eType;

        private ExamineReq(eType ieType, Member iMemberData)
        {
            m_memberData = iMemberData;
            m_eType = ieType;
            Packet.actionType = (int)ieType;
            Packet.player_id = iMemberData.Player_ID;
        }

        public eType Type
        {
            get
            {
                return m_eType;
            }
        }

        public Member Member
        {
            get
            {
                return m_memberData;
            }
        }

        /// <summary>
        /// Maps server codes to client codes; codes without a case become None, which leads to the
        /// generic dialog.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -5:
                    return eResErrCode.HaveBeen_JoinedAllianceForApplayPlayer;
                case -6:
                    return eResErrCode.HaveNotBeen_ExistedAlliance;
                case -11:
                    return eResErrCode.Error_Data;
                case -12:
                    return eResErrCode.NonAchieve_Sovereignty;
                case -13:
                    return eResErrCode.HaveBeen_FullMemberMyAlliance;
                default:
                    return eResErrCode.None;
            }
        }

        /// <summary>
        /// These helpers re-run TransErrBy on a raw code for the request's error action to test.
        /// </summary>
        public bool IsForcedLeftAllianceView(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode);
            return ieErrCode == eResErrCode.HaveNotBeen_ExistedMyAlliance;
        }

        public bool IsResetAlliacneInfo(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode);
            return ieErrCode == eResErrCode.NonAchieve_Sovereignty;
        }

        public bool IsCloseElementState(int iErrorCode)
        {
            eResErrCode ieErrCode = TransErrBy(iErrorCode);
            return ieErrCode == eResErrCode.HaveBeen_RejectPlayer;
        }

        public static ExamineReq ToOneKeyReject()
        {
            return new ExamineReq(eType.AllReject, Member.None);
        }

        public static ExamineReq ToAgree(Member iMember)
        {
            return new ExamineReq(eType.Agree, iMember);
        }

        public static ExamineReq ToReject(Member iMember)
        {
            return new ExamineReq(eType.Reject, iMember);
        }
       
        public static ExamineReq ToGetRidOf(Member iMember)
        {
            return new ExamineReq(eType.GetRidOfMember, iMember);
        }

        public enum eType
        {
            AllReject = 1,
            Agree = 2,
            Reject = 3,
            GetRidOfMember = 4,
        }
    }

    /// <summary>
    /// Either a server log entry or a date header made by ToDateLog. Headers have no log data, so
    /// sorting must happen before headers are added, as ToLogDetList and Request_Log do.
    /// </summary>
    public class LogDetl : IComparable<LogDetl>
    {
        private AllianceLogClass m_logClz;

        private string m_txt_LogTime;
        private string m_txt_LogContent;
        private string m_txt_LogDateTime;

        private DateTime m_log_Date;
        private bool m_isDateLog;

        /// <summary>
        /// Shared empty entry made by the private constructor, with empty time and content texts.
        /// </summary>
        public static LogDetl Empty = new LogDetl();

        private LogDetl(AllianceLogClass iLogClz)
        {
            m_logClz = iLogClz;

            DateTime log_DateTime = Utility.ServerLongToDateTime(m_logClz.create_date);
            m_txt_LogDateTime = Singleton<TimeModule>.Ins.GetTimeString_General(log_DateTime);
            m_txt_LogTime = Singleton<TimeModule>.Ins.GetTimeString_Time(log_DateTime);
            m_log_Date = log_DateTime.Date;

            // Invite logs carry a box id in content, which is replaced by that item's name;
            // point-out logs carry 0 for manager, anything else is shown as vice manager.
            if(m_logClz.type.Equals((int)ChatNotifyDataClass.AllianceNotify.InviteAlliance))
            {
                Item inviteItem = Singleton<AllianceModule>.Ins.GetItem_BoxBy(int.Parse(m_logClz.content));
                m_logClz.content = inviteItem.Name;
            }
            else if(m_logClz.type.Equals((int)ChatNotifyDataClass.AllianceNotify.PitPointOut))
            {
                var vocation = int.Parse(m_logClz.content) == 0 ? eGameText.UIPhrase.AllianceUI.manager : eGameText.UIPhrase.AllianceUI.vice_manager;
                m_logClz.content = Singleton<SettingsModule>.Ins.GetGameText(vocation);
            }

            string logContent = Singleton<AllianceModule>.Ins.GetLogContentBy(m_logClz.type);

            // Logs without a target fill the template with name and content; logs with one fill it
            // with name, target and content.
            if(string.IsNullOrEmpty(m_logClz.targetName))
            {
                logContent = string.Format(logContent, m_logClz.name, m_logClz.content);
            }
            else
            {
                logContent = string.Format(logContent, m_logClz.name, m_logClz.targetName, m_logClz.content );
            }

            // The final text puts the log's time before the formatted content through the two-slot
            // money_format pattern.
            m_txt_LogContent = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.money_format), LogTime, logContent);
        }
        
        private LogDetl()
        {
            m_txt_LogTime = m_txt_LogContent = string.Empty;
        }

        /// <summary>
        /// Headers keep only the date and its text; IsDateLog lets the UI tell them apart.
        /// </summary>
        private LogDetl(DateTime iForDateTime):this()
        {
            m_isDateLog = true;
            this.m_log_Date = iForDateTime;
            this.m_txt_LogDateTime = Singleton<TimeModule>.Ins.GetTimeString_General(m_log_Date);
        }

        int IComparable<LogDetl>.CompareTo(LogDetl iOther)
        {
            // Newest first by server creation time.
            return -1 * this.LogCreateTime.CompareTo(iOther.LogCreateTime);
        }
        
        public static implicit operator LogDetl(AllianceLogClass iAllianceLogClass)
        {
            return new LogDetl(iAllianceLogClass);
        }

        private long LogCreateTime
        {
            get
            {
                return m_logClz.create_date;
            }
        }

        public string Journal_PlayerName
        {
            get
            {
                return m_logClz.name;
            }
        }

        public override string ToString()
        {
            return m_txt_LogContent;
        }

        private string LogTime
        {
            get
            {
                return m_txt_LogTime;
            }
        }

        public string LogDate
        {
            get
            {
                return m_txt_LogDateTime;
            }
        }

        public DateTime DateTime
        {
            get
            {
                return m_log_Date;
            }
        }

        public bool IsDateLog()
        {
            return m_isDateLog;
        }

        public static List<LogDetl> ToLogDetList(List<AllianceLogClass> iList_LogClass)
        {
            List<LogDetl> redultList = new List<LogDetl>();

            foreach(AllianceLogClass _clz in iList_LogClass)
            {
                redultList.Add(_clz);
            }

            redultList.Sort();

            return redultList;
        }

        public static LogDetl ToDateLog(DateTime iForDateTime)
        {
            return new LogDetl(iForDateTime);
        }
    }

    /// <summary>
    /// Also stored on Alliance as the current recruit settings. Mode and level limit live in the
    /// packet, and ToString gives the localized mode name.
    /// </summary>
    public class RecruitReq : PacketDataBase<ApplySettingPacket>
    {
        public enum eType
        {
            Examine = 0,            // 審核加入
            AutoExamine = 1,        // 自動加入
            BanRecruit = 2,         // 關閉招聘
        }

        public RecruitReq(int ieRecruitType, int iLimitLv):this((eType)ieRecruitType, iLimitLv)
        {

        }

        /// <summary>
        /// The mode and level limit are written into Packet; the local variable only shortens the
        /// two assignments.
        /// </summary>
        public RecruitReq(eType ieRecruitType, int iLimitLv)
        {
            ApplySettingPacket _package = Packet;
            _package.applySetting = (int)ieRecruitType;
            _package.levelLimit = iLimitLv;
        }

        public bool IsBanRecruit()
        {
            return this.euType == eType.BanRecruit;
        }

        public eType euType
        {
            get
            {
                return (eType)Packet.applySetting;
            }
        }

        public int LimitLv
        {
            get
            {
                return Packet.levelLimit;
            }
        }

        /// <summary>
        /// Unknown mode values fall back to the examine text.
        /// </summary>
        private eGameText.UIPhrase.AllianceUI GetUIPhase()
        {
            switch(this.euType)
            {
                case eType.AutoExamine:
                    return eGameText.UIPhrase.AllianceUI.auto_examine;
                case eType.BanRecruit:
                    return eGameText.UIPhrase.AllianceUI.ban_examine;
                case eType.Examine:
                default:
                    return eGameText.UIPhrase.AllianceUI.examine;
            }
        }

        public override string ToString()
        {
            return Singleton<SettingsModule>.Ins.GetGameText(GetUIPhase());
        }

        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -11:
                    return eResErrCode.Error_Data;
                case -12:
                    return eResErrCode.NonAchieve_Sovereignty;
                default:
                    return eResErrCode.None;
            }
        }
    }

    /// <summary>
    /// actionType is the donate option's configured id; CostItem and DonateValue come from the same
    /// configuration row.
    /// </summary>
    public class DonateReq : PacketDataBase<DonatePacket>
    {
        private AllianceDonateData m_donateSetting;

        public DonateReq(AllianceDonateData iDonateSetting)
        {
            Packet.actionType = iDonateSetting.donateID;
            m_donateSetting = iDonateSetting;
        }

        public ItemData CostItem
        {
            get
            {
                return m_donateSetting.costItemID;
            }
        }

        public int DonateValue
        {
            get
            {
                return m_donateSetting.creditAmount;
            }
        }
        
        /// <summary>
        /// Set by Request_Donate from the domain's level comparison before the response action
        /// runs.
        /// </summary>
        public bool IsAlliancePromoteLV
        {
            get;
            set;
        }

        /// <summary>
        /// -2 means a shortage, refined by the cost item: diamonds and coins open their purchase
        /// windows, and any other item gives a generic resource error showing its name.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode, ItemData iDonateItem)
        {
            switch(iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -2:

                    if(iDonateItem.IsDiamond())
                    {
                        return eResErrCode.NonAchieve_DiamondRequest;
                    }
                    else if(iDonateItem.IsCoin())
                    {
                        return eResErrCode.NonAchieve_CoinRequest;
                    }

                    return eResErrCode.NonAchieve_ResourceRequest;
                case -8:
                    return eResErrCode.NonAchieve_EnoughDonateCount;
                case -11:
                    return eResErrCode.Error_Data;
                default:
                    return eResErrCode.None;
            }
        }
    }

    /// <summary>
    /// Holds the target member so success updates that object. The packet's actionType is the same
    /// for every factory; the requested vocation travels in position.
    /// </summary>
    public class VocationReq : PacketDataBase<MemberEditPacket> 
    {
        private Member.eVocation m_eType;
        private Member m_member;

        private VocationReq(Member.eVocation ieVocationType, Member iMember)
        {
            m_member = iMember;
            m_eType = ieVocationType;
            MemberEditPacket packet = Packet;
            packet.actionType = (int)Member.eVocation.Vice_Manager;
            packet.player_id = iMember.Player_ID;
            packet.position = (int)ieVocationType;
        }

        public Member GetMember()
        {
            return m_member;
        }

        public Member.eVocation eType
        {
            get
            {
                return m_eType;
            }
        }

        public bool IsConsign_Manager()
        {
            return this.eType == Member.eVocation.Manager;
        }

        public bool IsPromote_ViceManager()
        {
            return this.eType == Member.eVocation.Vice_Manager;
        }

        public string MemberName
        {
            get
            {
                return GetMember().Player_Name;
            }
        }

        /// <summary>
        /// Maps server codes to client codes; unmapped codes become None and show the generic
        /// dialog.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -11:
                    return eResErrCode.Error_Data;
                case -12:
                    return eResErrCode.NonAchieve_Sovereignty;
                case -14:
                    return eResErrCode.NonAchieve_EnoughAmountOfVocations;
                default:
                    return eResErrCode.None;
            }
        }

        public static VocationReq ToMember(Member iMember)
        {
            return new VocationReq(Member.eVocation.General, iMember);
        }

        public static VocationReq ToViceManager(Member iMember)
        {
            return new VocationReq(Member.eVocation.Vice_Manager, iMember);
        }

        public static VocationReq ToManager(Member iMember)
        {
            return new VocationReq(Member.eVocation.Manager, iMember);
        }
    
	}

    /// <summary>
    /// Only holds the sorted reward boxes from the last box-list response; the packet is sent
    /// unchanged.
    /// </summary>
    public class BonusBoxReq : PacketDataBase<AlliacneBoxPacket>
    {
        public List<RewardBox> List_RewardBox;

        public BonusBoxReq()
        {

        }

        public void SetBoxRes(AllianceBoxRes iPacketRes)
        {
            List_RewardBox = RewardBox.ToList(iPacketRes.boxList);
        }
    }

    /// <summary>
    /// Sends the chosen box's SID; TransErrBy adds expired (-16) and already claimed (-17).
    /// </summary>
    public class ReceiveBoxReq : PacketDataBase<ReceiveBoxPacket> 
    {
        public ReceiveBoxReq(RewardBox iRewardBox)
        {
            Packet.sid = iRewardBox.SID;
        }

        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch(iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -11:
                    return eResErrCode.Error_Data;
                case -16:
                    return eResErrCode.Error_Time;
                case -17:
                    return eResErrCode.HaveBeen_Receive;
                default:
                    return eResErrCode.None;
            }
        }
    }

    /// <summary>
    /// Reward box view sorted by endTime ascending, so the soonest to expire comes first.
    /// </summary>
    public class RewardBox : IComparable<RewardBox>
    {
        private TimeModule m_timeModule;
        private Item m_reward;
        private DateTime m_endTime;
        private AllianceBoxClass m_boxClz;

        public static RewardBox OneKeyReceive
        {
            get
            {
                return m_stc_oneKeyReceive;
            }
        }

        /// <summary>
        /// Sentinel with boxSid -1 and no reward or end time, exposed as OneKeyReceive.
        /// </summary>
        private static RewardBox m_stc_oneKeyReceive = new RewardBox();

        private RewardBox()
        {
            m_boxClz = new AllianceBoxClass() { boxSid = -1}; // Instance
        }

        private RewardBox(AllianceBoxClass iBoxClz) 
        {
            // The server row is copied into a new object, so later changes to the response do not
            // reach this box.
            m_boxClz = CreateNew(iBoxClz);
            m_reward = Singleton<AllianceModule>.Ins.GetItem_BoxBy(iBoxClz.boxID);
            m_endTime = Utility.ServerLongToDateTime(m_boxClz.endTime);
        }

        public int CompareTo(RewardBox iRewardBox)
        {
            return this.m_boxClz.endTime.CompareTo(iRewardBox.m_boxClz.endTime);
        }

        public int SID
        {
            get
            {
                return m_boxClz.boxSid;
            }
        }

        public Item Reward
        {
            get
            {
                return m_reward;
            }
        }

        public string Name_Donor 
        {
            get
            {
                return m_boxClz.name;
            }
        }

        /// <summary>
        /// Goes negative once the end time has passed, which IsOverRemainTime reads as expired.
        /// </summary>
        public TimeSpan RemainTime
        {
            get
            {
                return m_endTime - this.TimeModule.ServerTime;
            }
        }

        public bool IsOverRemainTime()
        {
            return RemainTime.Ticks <= 0;
        }

        /// <summary>
        /// Looks up the TimeModule singleton on first use and keeps it.
        /// </summary>
        private TimeModule TimeModule
        {
            get
            {
                if (m_timeModule == null)
                {
                    m_timeModule = Singleton<TimeModule>.Ins;
                }

                return m_timeModule;
            }
        }

        private AllianceBoxClass CreateNew(AllianceBoxClass iBoxClz)
        {
            return new AllianceBoxClass()
            {
                boxSid = iBoxClz.boxSid,
                boxID = iBoxClz.boxID,
                name = iBoxClz.name,
                endTime = iBoxClz.endTime,
            };
        }

        public static implicit operator RewardBox(AllianceBoxClass iBoxClz)
        {
            return new RewardBox(iBoxClz);
        }

        public static List<RewardBox> ToList(List<AllianceBoxClass> iList_BoxClz)
        {
            List<RewardBox> redultList = new List<RewardBox>(10);
            foreach(AllianceBoxClass _class in iList_BoxClz)
            {
                redultList.Add(_class);
            }

            redultList.Sort();

            return redultList;
        }
    }

    /// <summary>
    /// Packet type 0 creates a pit when the current one is empty (SID below zero), 1 joins the
    /// existing one, and 2 opens its chest.
    /// </summary>
    public class MiningPitReq : PacketDataBase<PitEditPacket> 
    {
        private MiningPitReq(int iType, MinePit iMinePit)
        {
            Packet.type = iType;
            Packet.pitSid = iMinePit.SID;
        }

        public bool IsCreatePit()
        {
            return Packet.type == 0;
        }

        public bool IsOpenPit()
        {
            return Packet.type == 2;
        }

        public static MiningPitReq ToMiningPit(MinePit iMinePit)
        {
            return new MiningPitReq(iMinePit.IsEmpty() ? 0 : 1, iMinePit); // 是否开创新洞，或者是挖掘当前洞 
        }

        public static MiningPitReq ToOpenPitChest(MinePit iMinePit)
        {
            return new MiningPitReq(2, iMinePit); // 开启对应接口的宝箱
        }

        public static eResErrCode TransErrBy(int iErrorCode)
        {
            switch (iErrorCode)
            {
                case 0:
                    return eResErrCode.Success;
                case -11:
                    return eResErrCode.Error_Data;
                case -16:
                    return eResErrCode.Error_Time;
                case -18:
                    return eResErrCode.Re_Request_MiningPit;
                default:
                    return eResErrCode.None;
            }
        }
    }

    /// <summary>
    /// Pit state from the enter-pit response: the SID, the miner icons, the end time and the number
    /// of earlier mining runs.
    /// </summary>
    public class MinePit 
    {
        private List<IconClass> m_list_miner;
        private DateTime m_endTime_MiningPit;
        private int m_count_HaveMiningPit;
        private int m_pit_SID;

        private MinePit(AlliancePitRes iPitRes)
        {
            m_count_HaveMiningPit = iPitRes.pitTimes;
            m_pit_SID = iPitRes.pitSid;

            m_list_miner = new List<IconClass>(5);
            foreach(AlliancePitClass _clz in iPitRes.pitList)
            {
                m_list_miner.Add(_clz.icon);
            }

            // Without a positive end time the field keeps default(DateTime), so the remaining time
            // is negative and IsMiningPit is false.
            if (iPitRes.endTime > 0)
            {
                this.m_endTime_MiningPit = Utility.ServerLongToDateTime(iPitRes.endTime);
            }
        }

        public int SID
        {
            get
            {
                return m_pit_SID;
            }
        }

        public bool IsEmpty()
        {
            return SID < 0;
        }

        /// <summary>
        /// True only for an existing pit whose timer has run out.
        /// </summary>
        public bool IsMiningOver()
        {
            return !IsEmpty() && !IsMiningPit();
        }

        public bool IsMiningPit()
        {
            return this.GetRemainTime_MiningPit().Ticks > 0;
        }

        public int GetCount_HaveMiningPit() // 是否进行采矿 开大洞还是投入原先的洞中
        {
            return m_count_HaveMiningPit;
        }

        /// <summary>
        /// Five miners count as full; OnSuccessMiningPit can push the list past that.
        /// </summary>
        public bool IsFullMiner()
        {
            return m_list_miner.Count >= 5;
        }

        public TimeSpan GetRemainTime_MiningPit()
        {
            return m_endTime_MiningPit - Singleton<TimeModule>.Ins.ServerTime;
        }

        public List<IconClass> List_Miner
        {
            get {
                return m_list_miner;
            }
        }

        public void OnSuccessMiningPit()
        {
            m_list_miner.Add(Singleton<PlayerModule>.Ins.iconClass);
        }

        /// <summary>
        /// Finds the local player by the leader role's SID inside each miner icon.
        /// </summary>
        public bool IsMinging_Self()
        {
            int mySID = Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleSid;
            foreach(IconClass iconClz in m_list_miner)
            {
                if (iconClz.leaderRole.roleSid == mySID)
                {
                    return true;
                }
            }

            return false;
        }

        public static implicit operator MinePit(AlliancePitRes iPitRes)
        {
            return new MinePit(iPitRes);
        }
    }

    /// <summary>
    /// In member-list mode it carries donation-ranked members; otherwise it carries the server's
    /// alliance ranking plus our own row.
    /// </summary>
    public class RankBoardReq : PacketDataBase<GetRankListPacket> 
    {
        private bool m_isMemberListReq;
        private List<Member> m_list_Member;

        private bool m_isParseRankBoard;
        private List<RankBoard> m_list_RankBoard;
        private RankBoard m_myAlliance;
        
        /// <summary>
        /// The default state is m_isMemberListReq false, which means a server alliance ranking whose
        /// first row is taken as our own entry.
        /// </summary>
        private RankBoardReq()
        {
            // m_isParseRankBoard true keeps the other rows; ToRankReq clears it so only our own
            // row is stored.
            m_isParseRankBoard = true;
            Packet.actionType = (int)ChatOperateCode.AllianceRank;
        }

        public static class eState { public const int Request_Member_List = 0, Request_Alliance_List = 1; }

        /// <summary>
        /// Only the value 0 (eState.Request_Member_List) selects member-list mode.
        /// </summary>
        public void SetState(int iStateCode)
        {
            m_isMemberListReq = iStateCode == 0;
        }

        /// <summary>
        /// Numbers ranks densely and needs the list sorted by descending donation, as RankMember
        /// sorting gives. Example: 500, 500, 300 become ranks 1, 1, 2. A first donation of
        /// int.MaxValue would get rank 0.
        /// </summary>
        public void SetList_Member(List<Member> iList_Member)
        {
            m_list_Member = iList_Member;

            int count = 0;
            int record_DonateValue = int.MaxValue;
            foreach(Member member in iList_Member)
            {
                if(member.DonateValue < record_DonateValue)
                {
                    record_DonateValue = member.DonateValue;
                    count++;
                }

                member.Rank = count;
            }
        }

        public void SetGetRankListRes(GetRankListRes iResPacket)
        {
            // The first row is taken as ours; ToRankBoard swaps in a substitute with ranking
            // int.MaxValue when its SID differs. An empty list fails here.
            m_myAlliance = Singleton<AllianceNetWorkModule>.Ins.ToRankBoard(iResPacket.alliacneList[0]);

            if (m_isParseRankBoard)
            {
                // The first row is removed from the response list itself before the rest is
                // wrapped and sorted.
                iResPacket.alliacneList.RemoveAt(0);
                m_list_RankBoard = RankBoard.ToListBy(iResPacket.alliacneList);
            }
        }

        public bool IsMemberListReq()
        {
            return m_isMemberListReq;
        }

        public int GetRank_MyAlliance()
        {
            return m_myAlliance.Rank;
        }

        /// <summary>
        /// Returns the member list or the board list as a non-generic IList, following
        /// IsMemberListReq.
        /// </summary>
        public System.Collections.IList GetList_AllianceOrMember()
        {
            System.Collections.IList redult = null;

            if(IsMemberListReq())
            {
                redult = m_list_Member;
            }
            else
            {
                redult = m_list_RankBoard;
            }

            return redult;
        }

        public RankBoard GetMyAlliance()
        {
            return m_myAlliance;
        }

        public bool IsMyRankValid()
        {
            return GetRank_MyAlliance() < int.MaxValue;
        }

        public void ToClear()
        {
            m_list_RankBoard = null;
            m_list_Member = null;
        }

        public static RankBoardReq ToDefault()
        {
            return new RankBoardReq();
        }

        /// <summary>
        /// Alliance mode without parsing: only our own row and its rank are kept.
        /// </summary>
        public static RankBoardReq ToRankReq()
        {
            var _req = new RankBoardReq();
            _req.SetState(1);
            _req.m_isParseRankBoard = false;
            return _req;
        }
    }

    /// <summary>
    /// Copies the rank row's display fields, which leaves out sid. The name joins the server name
    /// and the alliance name, and the member cap comes from level configuration.
    /// </summary>
    public class RankBoard : IComparable<RankBoard>
    {
        private AllianceRankClass m_rankClz;
        private BadgeInfo m_badge;
        private string m_name;
        private int m_maxMembers;

        private RankBoard(AllianceRankClass iRankClz)
        {
            m_rankClz = new AllianceRankClass()
            {
                alliacneIcon = iRankClz.alliacneIcon,
                name = iRankClz.name,
		        ranking = iRankClz.ranking,
				teamNumber = iRankClz.teamNumber,
				level = iRankClz.level,
				exp = iRankClz.exp,
		        serverId = iRankClz.serverId
            };
            m_badge = Singleton<AllianceModule>.Ins.SearchBadgeInfoBy(m_rankClz.alliacneIcon);
            m_maxMembers = Singleton<AllianceModule>.Ins.GetCount_AllianceMembersBy(Lv);
            m_name = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.money_format), Singleton<AccountModule>.Ins.GetServerName(m_rankClz.serverId), m_rankClz.name);
        }

        public int CompareTo(RankBoard iOther_RankBoard)
        {
            // Sorts by ranking ascending, so rank 1 comes first.
            return this.Rank.CompareTo(iOther_RankBoard.Rank);
        }

        public string Name
        {
            get
            {
                return m_name;
            }
        }

        public int Rank
        {
            get
            {
                return m_rankClz.ranking;
            }
        }

        public BadgeInfo Badge
        {
            get
            {
                return m_badge;
            }
        }

        public int Members
        {
            get
            {
                return m_rankClz.teamNumber;
            }
        }

        public int MaxMembers
        {
            get
            {
                return m_maxMembers;
            }
        }

        public int Lv
        {
            get
            {
                return m_rankClz.level;
            }
        }

        public int Exp
        {
            get
            {
                return m_rankClz.exp;
            }
        }

        public static implicit operator RankBoard(AllianceRankClass iRankClz)
        {
            return new RankBoard(iRankClz);
        }

        public static List<RankBoard> ToListBy(List<AllianceRankClass> iList_RankClz)
        {
            List<RankBoard> redultList = new List<RankBoard>(20);

            foreach (AllianceRankClass rankClz in iList_RankClz)
            {
                redultList.Add(rankClz);
            }

            redultList.Sort();

            return redultList;
        }
    }

    /// <summary>
    /// The lobby flag is triggerTimes equal to 1. The other flags are decimal digits of expireTimes
    /// above CONST_INVALID: hundreds for Donate, tens for Box, ones for Pit. Example: 9110 parses
    /// to Donate and Box on, Pit off.
    /// </summary>
    public class RedDotParse
    {
        private RedDotHomePageClass m_redDotClz;
        /// <summary>
        /// Indexed by eType from Lobby (0) to Donate (3); it is allocated inside SetRedDotValue.
        /// </summary>
        private bool[] m_ary_IsRedDot;

        private const int CONST_REDDOT_DONATE = 100;
        private const int CONST_REDDOT_BOX = 10;
        private const int CONST_REDDOT_PIT = 1;

        private const int CONST_INVALID = 9000;

        public enum eType 
        {
            Err = -1,
            Lobby = 0,
            Pit = 1,
            Box = 2,
            Donate = 3,
        }

        /// <summary>
        /// Builds data with only the given flag set; for Donate expireTimes becomes CONST_INVALID
        /// plus 100.
        /// </summary>
        private RedDotParse(eType ieType)
            : this(new RedDotHomePageClass() { systemId = 8, triggerTimes = 0, expireTimes = CONST_INVALID + ToCheckValue(ieType)})
        {

        }

        public RedDotParse(RedDotHomePageClass iRedDotClz) 
        {
            m_redDotClz = iRedDotClz;
            // Parsing must come first because it allocates the array that SetLobbyRedDot writes
            // into.
            OnUpdateRedDotValue();
            SetLobbyRedDot(m_redDotClz.triggerTimes);
        }

        /// <summary>
        /// Walks from Donate down to Pit, subtracting each digit's weight when the remainder covers
        /// it. The array is allocated at the bottom and flags are set on the way back. Example: 101
        /// sets Donate (rest 1), skips Box since 10 exceeds 1, then sets Pit.
        /// </summary>
        private void SetRedDotValue(int iValue, out bool[] iOut_AryIsRedDot, eType ieType = eType.Donate)
        {
            int checkValue = ToCheckValue(ieType);
            if (checkValue <= iValue)
            {
                SetRedDotValue(iValue - checkValue,out iOut_AryIsRedDot, ieType - 1);
                iOut_AryIsRedDot[(int)ieType] = true;
            }
            else 
            {
                if (ieType > eType.Pit)
                {
                    SetRedDotValue(iValue, out iOut_AryIsRedDot, ieType - 1);
                }
                else
                {
                    iOut_AryIsRedDot = new bool[4];
                }
            }
        }

        private static int ToCheckValue(eType ieRedDot)
        {
            if(ieRedDot == eType.Donate)
            {
                return CONST_REDDOT_DONATE;
            }
            else if(ieRedDot == eType.Box)
            {
                return CONST_REDDOT_BOX;
            }

            return CONST_REDDOT_PIT;
        }

        /// <summary>
        /// Reads the type's digit counting from the right (Pit is the last digit, Box the second
        /// from last, Donate the third from last) and adds or subtracts that weight only when the
        /// flag changes. Example: 9010 with Pit switched on becomes 9011; Box on again stays 9010.
        /// </summary>
        private long ToValidRedDotValue(eType ieRedDot, bool iIsRedDot)
        {
            string _strValue = m_redDotClz.expireTimes.ToString();
            int unit = int.Parse(_strValue.Substring(_strValue.Length - (int)ieRedDot, 1));
            
            if(iIsRedDot)
            {
                if (unit == 1)
                {
                    return m_redDotClz.expireTimes;
                }
                else
                {
                    return m_redDotClz.expireTimes + ToCheckValue(ieRedDot);
                }
            }
            else
            {
                if (unit == 0 )
                {
                    return m_redDotClz.expireTimes;
                }
                else 
                {
                    return m_redDotClz.expireTimes - ToCheckValue(ieRedDot);
                }
            }
        }

        /// <summary>
        /// A positive value turns the flag on and anything else turns it off, then expireTimes is
        /// adjusted to match.
        /// </summary>
        private void SetRedDotBy(eType ieType, int iValue)
        {
            m_ary_IsRedDot[(int)ieType] = iValue > 0;
            m_redDotClz.expireTimes = ToValidRedDotValue(ieType, m_ary_IsRedDot[(int)ieType]);
        }

        private void SetLobbyRedDot(long iValue)
        {
            m_redDotClz.triggerTimes = iValue;
            m_ary_IsRedDot[(int)eType.Lobby] = m_redDotClz.triggerTimes == 1 ? true : false;
        }

        public void OnUpdateRedDotValue()
        {
            SetRedDotValue((int)(m_redDotClz.expireTimes - CONST_INVALID), out m_ary_IsRedDot, eType.Donate);
        }

        /// <summary>
        /// Lobby changes triggerTimes; Pit, Box and Donate change their digit; Err is ignored.
        /// </summary>
        public void AddRedDot(eType ieRedDot)
        {
            if(ieRedDot == eType.Lobby)
            {
                SetLobbyRedDot(1);
            }
            else if(ieRedDot != eType.Err)
            {
                SetRedDotBy(ieRedDot, ToCheckValue(ieRedDot));
            }
        }

        public void CloseRedDot(eType ieRedDot)
        {
            if (ieRedDot == eType.Lobby)
            {
                SetLobbyRedDot(0);
            }
            else if (ieRedDot != eType.Err)
            {
                SetRedDotBy(ieRedDot, -1 * ToCheckValue(ieRedDot));
            }
        }

        public long ToLobbyValue()
        {
            return m_redDotClz.triggerTimes;
        }

        public long ToOtherValue()
        {
            return m_redDotClz.expireTimes;
        }

        public bool IsRedDot(eType ieType)
        {
            return m_ary_IsRedDot[(int)ieType];
        }

        /// <summary>
        /// The lobby flag counts too, so a set triggerTimes alone is enough for OnAddRedDot to
        /// push.
        /// </summary>
        public bool IsExistRedDot() 
        {
            foreach(bool redDot in m_ary_IsRedDot)
            {
                if(redDot)
                {
                    return true;
                }
            }

            return false;
        }

        public static RedDotParse ToDefault()
        {
            // expireTimes equal to CONST_INVALID leaves every digit zero, so every flag is off.
            return new RedDotParse(new RedDotHomePageClass() { systemId = 8, triggerTimes = 0, expireTimes = CONST_INVALID });
        }

        public static RedDotParse ToRedDot_Donate()
        {
            return new RedDotParse(eType.Donate);
        }
    }

    /// <summary>
    /// Raw codes of the alliance-data-to-other-system response; any other value takes the default
    /// branch.
    /// </summary>
    private enum eOtherSysPacketResErrCode
    {
        Success = 0,
        HaveNotBeen_ExitedMyAlliance = -7,
    }


    /// <summary>
    /// Client-side result codes; None marks a server code that TransErrBy did not map, and Success
    /// is the only value IsOnErrorSituation accepts.
    /// </summary>
    public enum eResErrCode 
    {
        None = 0,
        Success = 1,
        SuccessApply =2,
        NonAchieve_CreateAllianceLvRequest = 3,
        NonAchieve_ApplyAllianceLvRequest = 4,
        NonAchieve_ResourceRequest = 5,
        NonAchieve_DiamondRequest = 6,
        NonAchieve_CoinRequest = 7,
        NonAchieve_ApplyRequest = 8,
        NonAchieve_Sovereignty = 9,
        NonAchieve_EnoughDonateCount = 10,
        NonAchieve_EnoughAmountOfVocations = 11,
        DoubleName = 12,
        DirtyText = 13,
        HaveBeen_AlliancePresident = 14,
        HaveBeen_RejectPlayer = 15,
        HaveBeen_JoinedAlliance = 16,
        HaveBeen_JoinedAllianceForApplayPlayer = 17,
        HaveNotBeen_ExistedAlliance = 18,
        HaveNotBeen_ExistedMyAlliance = 19,
        HaveNotBeen_ExistedTargetMember = 20,
        HaveBeen_AppliendAlliance = 21,
        HaveBeen_FullMember = 22,
        HaveBeen_FullMemberMyAlliance = 23,
        HaveBeen_ExcessContent = 24,
        Error_Operate = 25,
        Error_Data = 26,
        Cant_Quicky_Join_Alliance = 27,
        OverSetting_AllianceName = 28,
        Error_Time = 29,
        HaveBeen_Receive = 30,
        NonAchieve_HV_Lv = 31,
        Cant_Send_BonusBox = 32,
        Re_Request_MiningPit = 33,
    }
}
