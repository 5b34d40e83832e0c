/*
 * Produces simulated server replies for the WuDou PvP, Yimo boss and Experiment features, so the
 * client can run without a real server. Each coroutine receives the request object (or a bare int
 * packet id) in iObjs[0] and a NetWorkModule in iObjs[1]. It builds a RootPacket through
 * GetDefault_RootPacket, fills the matching reply field from constants, random values or the
 * player's current modules, waits, and then hands the packet to OnReceive_Virtual_RootPacket. The
 * fields yimohp and bossLv persist between calls: state queries lower yimohp and battle results
 * raise bossLv, so later Yimo replies show progress.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using ProtoBuf;
using com.teldatia.game.protobuf;
using static RPSUtility;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Builds the reply to a WuDou challenge result from WuDouPvPNetWorkModule's current counters,
    /// so each value is that counter after one more challenge.
    /// </summary>
    IEnumerator Get_WuDouChallengeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        WuDouPvPNetWorkModule _wu_dou_netModule = WuDouPvPNetWorkModule.Ins;
        // The request is read back from the root packet, where GetDefault_RootPacket stored it by
        // reflection; a result of 0 counts as a win.
        bool _isWin = _rootPacket.WuDouChallenge.result == 0;
        bool _isChallengeNPC = _wu_dou_netModule.IsChallengeNPC( );
        // The rank changes only when the player wins against a real opponent; an NPC win or any
        // loss keeps the current rank.
        bool _isResetRank = _isWin && ( ! _isChallengeNPC );

        WuDouChallengeRes _challengeRes = new WuDouChallengeRes( );
        _rootPacket.WuDouChallengeRes = _challengeRes;

        // The next allowed challenge time is server time plus the battle cooldown from RPS_Const,
        // converted to the server's long format.
        _challengeRes.challenge_time = Utility.DateTimeToServerLong( TimeModule.Ins.ServerTime.AddSeconds( RPS_Const.WUDOU_BATTLE_CD_TIME ) );
        // One challenge is spent, so 5 remaining becomes 4; nothing clamps it, so 0 would become
        // -1.
        _challengeRes.challenge_times = _wu_dou_netModule.RemainChallengeCount - 1;
        // The NPC counter only grows when this challenge was against an NPC.
        _challengeRes.npc_times = _isChallengeNPC ? (_wu_dou_netModule.ChallengeCount_NPC + 1) : _wu_dou_netModule.ChallengeCount_NPC;
        // On a reset the player takes the target opponent's rank; otherwise MyCurrentRank is
        // echoed.
        _challengeRes.myRanking = _isResetRank ? _wu_dou_netModule.GetRank_TargetOpponent( ) : _wu_dou_netModule.MyCurrentRank;
        GetObjClass _getObj = new GetObjClass( );

        // Each reward entry carries the player's current amount plus 1000, so 2500 coins are sent
        // as 3500.
        Item _coin = PlayerModule.Ins.coins;
        _getObj.itemList.Add( new ItemClass
        {
            itemSid  = _coin.serialID,
            itemAmount  = _coin.amount + 1000,
            itemID  = _coin.itemID
        } );

        Item _diamond = PlayerModule.Ins.diamond;
        _getObj.itemList.Add( new ItemClass
        {
            itemSid = _diamond.serialID,
            itemAmount = _diamond.amount + 1000,
            itemID = _diamond.itemID,
        } );

        _challengeRes.gotList.Add( _getObj );

        // The reply is delivered after the configured network delay rather than within the calling
        // frame.
        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );

        // iObjs[1] must be a NetWorkModule, or this cast throws InvalidCastException.
        NetWorkModule _netWorkModule = ( NetWorkModule ) iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    /// <summary>
    /// Builds the battle-ready reply: a random fight token, the player's chosen team as fighters
    /// and a random three-role opponent.
    /// </summary>
    IEnumerator Get_WuDouChallengeReadyRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WuDouChallengeReadyRes _challengeRes = new WuDouChallengeReadyRes();
        _rootPacket.WuDouChallengeReadyRes = _challengeRes;

        // Unity's integer Random.Range excludes its maximum, so the token lies between 10 and 999.
        _challengeRes.fightToken = UnityEngine.Random.Range(10, 1000);
        // The player's fighters are the team the challenge names; the opponent fields three of the other players' roles.
        foreach (RoleMain _role in Singleton<TeamModule>.Ins.GetTeam((TeamType)_rootPacket.WuDouChallengeReady.teamID).GetAllMember())
            if (_role != null) _challengeRes.battleClass.Add(Fighter(_role));
        // Each opponent role is picked at random from m_ary_RoleMainID at level 1, star 1, default
        // skills and costume -1; the array must not be empty or the index throws.
        for (int i = 0; i < 3; i++)
            _challengeRes.opponentData.Add(new RoleBattleOrDetailClass() { roleClassData = new RoleClass() { roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)], roleLV = 1, roleStar = 1, skillsLV = RPSUtility.Convert.ToDefaultSkillClz() }, roleCostumeID = -1 });

        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );

        NetWorkModule _netWorkModule = ( NetWorkModule ) iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    /// <summary>
    /// Fills an opponent-detail reply with random level, server and team data.
    /// </summary>
    IEnumerator Get_WuDouDetailRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WuDouDetailRes _res = new WuDouDetailRes();
        _rootPacket.WuDouDetailRes = _res;

        // The level falls in 10–49 and the server id in 1–14, because the integer maximum is
        // exclusive.
        _res.level = UnityEngine.Random.Range(10, 50);
        _res.server_id = UnityEngine.Random.Range(1,15);
        // The team holds 1 to 5 members, each with a random role, a level of 10–49 and a star of
        // 1–6.
        FriendTeamClass[] _aryTeam = new FriendTeamClass[UnityEngine.Random.Range(1,6)];
        for (int i = 0; i < _aryTeam.Length; i++)
        {
            _aryTeam[i] = new FriendTeamClass()
            {
                roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
                roleLV = UnityEngine.Random.Range(10,50),
                starLV = UnityEngine.Random.Range(1,7),
            };
        }
        _res.team.AddRange(_aryTeam);

        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );

        NetWorkModule _netWorkModule = ( NetWorkModule ) iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    /// <summary>
    /// Returns five random battle reports for the report list.
    /// </summary>
    IEnumerator Get_WuDouReportRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WuDouReportRes _res = new WuDouReportRes();
        _rootPacket.WuDouReportRes = _res;

        WuDouReportClass[] _aryReport = new WuDouReportClass[5];
        for (int i = 0; i < _aryReport.Length; i++)
        {
            // Each report is a loss with even odds, and that choice sets its score.
            bool _isLoss = UnityEngine.Random.Range(0, 2) == 0 ? true : false;

            // Power is 10000–99998 and the previous rank is 1–199; player_id and sid both equal
            // the index 0–4, and every report shares one fixed nickname.
            WuDouReportClass _report = new WuDouReportClass()
            {
                fighting = UnityEngine.Random.Range(10000,99999),
                score = _isLoss ? 0 : UnityEngine.Random.Range(-10,-500),
                before_ranking = UnityEngine.Random.Range(1, 200),
                player_id = i,
                sid = i,
                icon = new IconClass()
                {
                    accNickName = "金正恩複製人B4",
                    accLV = UnityEngine.Random.Range(10, 50),
                    leaderRole = new RoleClass()
                    {
                        roleStar = UnityEngine.Random.Range(1, 6),
                        roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
                    }
                },
                createDate = Utility.DateTimeToServerLong( Singleton<TimeModule>.Ins.ServerTime - new System.TimeSpan( UnityEngine.Random.Range( 0, 50 ),
                                                                                           UnityEngine.Random.Range( 0, 24 ),
                                                                                           UnityEngine.Random.Range( 0, 60 ),
                                                                                           0 ) )
            };
            // The icon's main role id is copied after construction, because the initializer cannot
            // read leaderRole while it is being built.
            _report.icon.roleMainID = _report.icon.leaderRole.roleID;
            _aryReport[i] = _report;
        }
        _res.reportList.AddRange(_aryReport);

        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );

        NetWorkModule _netWorkModule = ( NetWorkModule ) iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    /// <summary>
    /// Builds a report detail with two random teams and per-role battle statistics.
    /// </summary>
    IEnumerator Get_WuDouReportDetailRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WuDouReportDetailRes _res = new WuDouReportDetailRes();
        _rootPacket.WuDouReportDetailRes = _res;

        #region myTeam
        // The team array and the record array share one length, so record i describes member i;
        // each side has 2 to 5 members.
        FriendTeamClass[] _aryMyTeam = new FriendTeamClass[UnityEngine.Random.Range(2,6)];
        WuDouResultRecord[] _aryMyRecord = new WuDouResultRecord[_aryMyTeam.Length];
        for (int i = 0; i < _aryMyTeam.Length; i++)
        {
            FriendTeamClass _ft = new FriendTeamClass()
            {
                roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
                roleLV = UnityEngine.Random.Range(10,50),
                starLV = UnityEngine.Random.Range(1,7),
            };
            _aryMyTeam[i] = _ft;

            // The record is keyed by the member's roleID through role_sid, and its dps, heal and
            // tank values each fall in 10000–499999.
            _aryMyRecord[i] = new WuDouResultRecord()
            {
                role_sid = _ft.roleID,
                dps = UnityEngine.Random.Range(10000, 500000),
                heal = UnityEngine.Random.Range(10000, 500000),
                tank = UnityEngine.Random.Range(10000, 500000),
            };
        }
        _res.myTeam.AddRange(_aryMyTeam);
        _res.myTeamRecord.AddRange(_aryMyRecord);
        #endregion

        #region targetTeam
        // The enemy side is generated exactly like the player's side, with its own random size.
        FriendTeamClass[] _aryTargetTeam = new FriendTeamClass[UnityEngine.Random.Range(2, 6)];
        WuDouResultRecord[] _aryTargetRecord = new WuDouResultRecord[_aryTargetTeam.Length];
        for (int i = 0; i < _aryTargetTeam.Length; i++)
        {
            FriendTeamClass _ft = new FriendTeamClass()
            {
                roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
                roleLV = UnityEngine.Random.Range(10, 50),
                starLV = UnityEngine.Random.Range(1, 7),
            };
            _aryTargetTeam[i] = _ft;

            _aryTargetRecord[i] = new WuDouResultRecord()
            {
                role_sid = _ft.roleID,
                dps = UnityEngine.Random.Range(10000, 500000),
                heal = UnityEngine.Random.Range(10000, 500000),
                tank = UnityEngine.Random.Range(10000, 500000),
            };
        }
        _res.targetTeam.AddRange(_aryTargetTeam);
        _res.enemyTeamRecord.AddRange(_aryTargetRecord);
        #endregion

        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );

        NetWorkModule _netWorkModule = ( NetWorkModule ) iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    /// <summary>
    /// Answers a purchase of one extra WuDou challenge by charging diamonds and returning the new
    /// challenge count.
    /// </summary>
    IEnumerator Get_WuDouBuyChallengeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        WuDouBuyChallengeRes _buyChallengeRes = new WuDouBuyChallengeRes();
        _buyChallengeRes.costList = new GetObjClass();
        _buyChallengeRes.gotList = new GetObjClass();
        _rootPacket.WuDouBuyChallengeRes = _buyChallengeRes;

        Item _diamond = PlayerModule.Ins.diamond;
        int _buyCount = 1;
        // The price is the purchase count times the module's per-challenge diamond cost.
        int _costDiamond = _buyCount * Singleton<WuDouPvPNetWorkModule>.Ins.GetCostDiamond_ChallengeCount();
        // The cost entry carries the balance after payment: 500 diamonds and a cost of 50 send
        // 450.
        int _nowDiamond = _diamond.amount - _costDiamond;
        _buyChallengeRes.costList.itemList.Add( new ItemClass()
        {
            itemID = _diamond.itemID,
            itemSid = _diamond.serialID,
            itemAmount = _nowDiamond,
        } );

        // The gained entry carries the remaining challenge count after the purchase, so 2
        // remaining become 3.
        _buyChallengeRes.gotList.itemList.Add( new ItemClass()
        {
            itemID = 200000043,
            itemSid = 0,
            itemAmount = _buyCount + Singleton<WuDouPvPNetWorkModule>.Ins.RemainChallengeCount,
        } );

        yield return new WaitForSeconds( TeldatiaDefineStatic.delaySecNetWork );

        NetWorkModule _netWorkModule = ( NetWorkModule ) iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket( _rootPacket );
    }

    /// <summary>
    /// Reports the Yimo boss state: fixed counters, a cost, the boss with its HP, pop-up entries
    /// and three daily rewards.
    /// </summary>
    IEnumerator Get_GetYimoStateRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetYimoStateRes resPacket = new GetYimoStateRes()
        {
            remainCount = 3,
            nowRank = 0,
            nowScore = 30,
            buyExtraCount = 1
        };

        ItemClass item = new ItemClass();
        item.itemID = 200000008;
        // The next diamond cost is the amount of item 200000008 the player holds plus a random
        // 0–99.
        item.itemAmount = Singleton<ItemModule>.Ins.GetItem(item.itemID).amount + UnityEngine.Random.Range(0, 100);

        resPacket.nextDiamondCost = item;
        // Each query lowers the shared yimohp by 100 while it is above 100: 350 becomes 250, and
        // 150 becomes 50 and then stays at 50.
        if (yimohp > 100)
        {
            yimohp -= 100;
        }
        // This week's boss (YimoBossData) at its level and strength (a part's HP scales by its lvPlus times bossRate / 3),
        // its two parts (YimoPartData) at that HP in ten-thousandths.
        resPacket.bossData = new YimoBossDataClass() { bossID = 661000001, bossLv = bossLv, bossRate = 3 };
        resPacket.bossData.bossPart.Add(new YimoBossPartDataClass() { bossPartID = 663000001, bossPartHp = yimohp });
        resPacket.bossData.bossPart.Add(new YimoBossPartDataClass() { bossPartID = 663000002, bossPartHp = yimohp });

        // Each pop-up entry is a text and a number joined by a semicolon.
        resPacket.popUpInfo.Add("打我阿笨蛋;5000");
        resPacket.popUpInfo.Add("打你阿笨蛋;6000");
        resPacket.popUpInfo.Add("打他阿笨蛋;1");

        // Three daily reward entries are all sent with rewardState 0.
        YimoBossDailyRewardClass dailyReward = new YimoBossDailyRewardClass() { rewardID = 662000001, rewardState = 0 };
        resPacket.rewardData.Add(dailyReward);
        dailyReward = new YimoBossDailyRewardClass() { rewardID = 662000002, rewardState = 0 };
        resPacket.rewardData.Add(dailyReward);
        dailyReward = new YimoBossDailyRewardClass() { rewardID = 662000003, rewardState = 0 };
        resPacket.rewardData.Add(dailyReward);

        _rootPacket.GetYimoStateRes = resPacket;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers a request to buy an extra Yimo attempt with fixed counts, an errorCode of -1 and
    /// random costs.
    /// </summary>
    IEnumerator Get_BuyYimoCountRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BuyYimoCountRes resPacket = new BuyYimoCountRes()
        {
            errorCode = -1,
            nowBuyCount = 1,
            remainCount = 9,
        };

        ItemClass item = new ItemClass();
        item.itemID = 200000008;
        // The next cost is a random 0–99 of item 200000008, while the diamond cost below adds the
        // player's held amount of that item.
        item.itemAmount = UnityEngine.Random.Range(0, 100);
        resPacket.nextCost = item;

        item = new ItemClass();
        item.itemID = 200000008;
        item.itemAmount = Singleton<ItemModule>.Ins.GetItem(item.itemID).amount + UnityEngine.Random.Range(0, 100);
        resPacket.diamondCost = item;

        _rootPacket.BuyYimoCountRes = resPacket;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    
    /// <summary>
    /// Answers opening a Yimo reward with one item of id 200000008 at a random 0–99 amount.
    /// </summary>
    IEnumerator Get_OpenYimoRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        OpenYimoRewardRes resPacket = new OpenYimoRewardRes()
            {
                errorCode = 0,
            };

        ItemClass item = new ItemClass();
        item.itemID = 200000008;
        item.itemAmount = UnityEngine.Random.Range(0, 100);
                
        GetObjClass getObjClass = new GetObjClass();
        getObjClass.itemList.Add(item);
        resPacket.getList.Add(getObjClass);

        _rootPacket.OpenYimoRewardRes = resPacket;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers a Yimo battle request with a fixed fight token and HP rate and no error.
    /// </summary>
    IEnumerator Get_YimoBattleRequestRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        YimoBattleRequestRes resPacket = new YimoBattleRequestRes()
        {
            errorCode = 0,
            fightToken = 999,
            hpRate = 19000
        };
        _rootPacket.YimoBattleRequestRes = resPacket;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    /// <summary>
    /// Answers a Yimo battle result with a fixed rank, total and remaining count, plus one reward
    /// from SetReward.
    /// </summary>
    IEnumerator Get_YimoBattleResultRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        YimoBattleResultRes resPacket = new YimoBattleResultRes()
        {
            errorCode = 0,
            rank = 8,
            totalValue = 19999,
            remainCount = 2
        };
        resPacket.rewardList.Add(SetReward());
        _rootPacket.YimoBattleResultRes = resPacket;
        // Raising bossLv after building this reply means the next state query reports the boss one
        // level higher.
        bossLv++;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns a single world-boss activity whose window is currently open.
    /// </summary>
    IEnumerator Get_GetYimoActivityRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetYimoActivityRes resPacket = new GetYimoActivityRes();

        // The window runs from one hour before to one hour after the local clock, not TimeModule's
        // server time, so it is active when queried.
        WorldBossActivityClass activity = new WorldBossActivityClass()
        {
            groupID = 210,
            startDate = Utility.DateTimeToServerLong(System.DateTime.Now.AddHours(-1)),
            endDate = Utility.DateTimeToServerLong(System.DateTime.Now.AddHours(1)),
            bannerUrl = "https://p2.bahamut.com.tw/M/2KU/69/0001548869.JPG",
            restrainDesc = "活動描述",
            sex = 0,
            attributeType = -1,
            specialEnemyType = -1,
        };
        // The role and element filter lists each get the single value -1.
        activity.roleInfoIDs.Add(-1);
        activity.element.Add(-1);
        resPacket.worldBossActivityClass.Add(activity);

        _rootPacket.GetYimoActivityRes = resPacket;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds a Yimo ranking with the player's own entry at rank 5 and five other entries ranked 1
    /// to 5.
    /// </summary>
    IEnumerator Get_GetYimoRankListRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetYimoRankListRes resPacket = new GetYimoRankListRes();

        // Power falls in 10000–9999998, the score in 1–14 and the account level in 20–49, each
        // with a random leader role.
        PVPListClass myRank = new PVPListClass() {
            playerID = 0,
            fighting = UnityEngine.Random.Range(10000, 9999999),
            integral = UnityEngine.Random.Range(1, 15),
            name = "你的名字",
            ranking = 5,
            icon = new IconClass()
            {
                accLV = UnityEngine.Random.Range(20, 50),
                leaderRole = new RoleClass()
                {
                    roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
                    roleLV = UnityEngine.Random.Range(10, 50),
                    roleStar = UnityEngine.Random.Range(1, 7),
                    skillsLV = Convert.ToDefaultSkillClz(),
                }
            }            
        };
        resPacket.myRankList = myRank;

        // Each entry's name gets its index as a suffix, and its rank is the index plus one.
        for (int i = 0; i < 5; i++) {
            PVPListClass rank = new PVPListClass()
            {
                playerID = 0,
                fighting = UnityEngine.Random.Range(10000, 9999999),
                integral = UnityEngine.Random.Range(1, 15),
                name = "別人的名字_" + i,
                ranking = i + 1,
                icon = new IconClass()
                {
                    accLV = UnityEngine.Random.Range(20, 50),
                    leaderRole = new RoleClass()
                    {
                        roleID = m_ary_RoleMainID[UnityEngine.Random.Range(0, m_ary_RoleMainID.Length)],
                        roleLV = UnityEngine.Random.Range(10, 50),
                        roleStar = UnityEngine.Random.Range(1, 7),
                        skillsLV = Convert.ToDefaultSkillClz(),
                    }
                }
            };
            resPacket.rankList.Add(rank);
        }

        // The ranking end time is set one hour before the local clock.
        resPacket.rank_endDate = Utility.DateTimeToServerLong(System.DateTime.Now.AddHours(-1));

        _rootPacket.GetYimoRankListRes = resPacket;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    /// <summary>
    /// Lazily creates one VirtualPacket on a new GameObject named after the type and returns it on
    /// later calls.
    /// </summary>
    public static VirtualPacket ins
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so a destroyed
            // instance is recreated here.
            if (m_ins == null )
            {
                m_ins = new GameObject( typeof( VirtualPacket ).ToString( ) ).AddComponent<VirtualPacket>( );
            }
            return m_ins;
        }
    }


    /// <summary>
    /// 根據傳入的封包名稱, 賦值RootPacket
    /// 此方法 用來產生Server回包
    /// </summary>
    public RootPacket GetDefault_RootPacket(object iPacket)
    {
        // PacketId = 0回包, 強制傳入PacketId
        if (iPacket.GetType( ).ToString( ) == "System.Int32" )
        {
            // A bare int is taken as the reply id itself; it skips the +1, the teaching step and
            // the log.
            return new RootPacket( ) { packetID = ( int ) iPacket };
        }

        // Turns the request object into a RootPacket: its type name, with the package prefix
        // removed, gives both the enum name and the RootPacket property name.
        string _pName = iPacket.GetType( ).ToString( ).Replace( NetWorkModule.ProtobufPackagePath, string.Empty );

        // Enum.Parse throws ArgumentException when the name is not a member of ePacketFormat_RPS,
        // so every request type needs a matching enum entry.
        int _PacketID = ( int ) System.Enum.Parse( typeof( ePacketFormat_RPS ), _pName );
        
        RootPacket Root_Packet = new RootPacket();
        // The request is stored on the property of the same name, which is how coroutines later
        // read fields such as WuDouChallengeReady.teamID; GetProperty returns null for an unknown
        // name, and SetValue then throws.
        Root_Packet.GetType().GetProperty(_pName).SetValue(Root_Packet, iPacket, null);  // Reflection
        // The request id is set first so the "Send" log shows the request's own id.
        Root_Packet.packetID = _PacketID;
        // The teaching step the request carried is recorded and sent back with the reply, as the server does.
        if (TeachingInfo.teachingActionID != 0 && TeachingInfo.teachingCheckID != 0)
        {
            KeepTeachingStep(TeachingInfo.teachingCheckID, TeachingInfo.teachingActionID);
            Root_Packet.teachingActionID = TeachingInfo.teachingActionID;
            Root_Packet.teachingCheckID = TeachingInfo.teachingCheckID;
            // TeachingInfo is replaced after use so the same step's ids are not attached again by
            // this object.
            TeachingInfo = new RootPacket();
        }
        #region Log
        Utility.ShowPacketLog( Root_Packet, "Send" );
        #endregion

        // Replies take the id after their request: a request parsed to N is answered as N + 1.
        Root_Packet.packetID = _PacketID + 1;

        return Root_Packet;
    }

     /// <summary>
     /// Answers the experiment version query with version 1 and isClose 0.
     /// </summary>
     IEnumerator Get_ExperimentVersionRes(object[] iObjs)
    {
         RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
         ExperimentVersionRes ResPacket = new ExperimentVersionRes()
        {
            version = 1,
            isClose = 0,
        };

        _rootPacket.ExperimentVersionRes = ResPacket;
        // The experiment replies wait a fixed second instead of
        // TeldatiaDefineStatic.delaySecNetWork.
        yield return new WaitForSeconds(1.0f);
        // The reply is serialized with Newtonsoft.Json only for the debug log; the packet itself
        // is delivered unchanged.
        var _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(ResPacket);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Lists experiment sections, one for each ExperimentSectionData settings row, plus an
    /// automatic reward.
    /// </summary>
    IEnumerator Get_ExperimentSectionListRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ExperimentSectionListRes ResPacket = new ExperimentSectionListRes()
        {
            isAutoReward = 1,
        };
        // With no settings rows the section list stays empty, while the reward is still sent.
        List<ExperimentSectionClass> SectionList = new List<ExperimentSectionClass>();
        // One section a row of the week's stages, each with the same lineup and buff ids.
        for (int i = 0; i < Singleton<SettingsModule>.Ins.GetSettingsData<ExperimentSectionData>().Count; i++)
        {
            ExperimentSectionClass m_ExperimentSection = new ExperimentSectionClass
            {
                lineUpID = 672000033,
                buffID = 673000001,
            };
            SectionList.Add(m_ExperimentSection);
        }
        // The automatic reward holds two fixed items with amounts 123 and 456.
        GetObjClass AutoReward = new GetObjClass();
        ItemClass[] m_ItemClass = new ItemClass[2];
        m_ItemClass[0] = ( new ItemClass{itemSid = 0, itemID = 200000050, itemAmount = 123 });
        m_ItemClass[1] =( new ItemClass { itemSid = 1, itemID = 200000001, itemAmount = 456 });
        AutoReward.itemList.AddRange(m_ItemClass);
        ResPacket.getRewardList.Add(AutoReward);
        ResPacket.sectionList.AddRange(SectionList);
        _rootPacket.ExperimentSectionListRes = ResPacket;
        yield return new WaitForSeconds(1.0f);
        var _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(ResPacket);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns a fixed experiment state: the section id, mana values, counts and HP lists for
    /// monsters and roles.
    /// </summary>
    IEnumerator Get_ExperimentInfoRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ExperimentInfoRes ResPacket = new ExperimentInfoRes()
        {
            sectionID = 671000000,
            monster_mana = 4250,
            role_mana = 3300,
            finalTestCount = 1,
            restoreCount = 1,
        };

        // Monster positions run 1 to 5 with HP rising by 10, from 30 to 70.
        ExperimentTeamClass[] EnemyData = new ExperimentTeamClass[5];
        EnemyData[0] = new ExperimentTeamClass { position = 1, hp = 30 };
        EnemyData[1] = new ExperimentTeamClass { position = 2, hp = 40 };
        EnemyData[2] = new ExperimentTeamClass { position = 3, hp = 50 };
        EnemyData[3] = new ExperimentTeamClass { position = 4, hp = 60 };
        EnemyData[4] = new ExperimentTeamClass { position = 5, hp = 70 };

        // Five roles use fixed serial ids; the first four are marked as team members and the last
        // is not.
        ExperimentRoleClass[] RoleData = new ExperimentRoleClass[5];
        RoleData[0] = new ExperimentRoleClass { role_sid = 1222321, hp = 30, isTeam = 1 };
        RoleData[1] = new ExperimentRoleClass { role_sid = 1222323, hp = 40, isTeam = 1};
        RoleData[2] = new ExperimentRoleClass { role_sid = 1222325, hp = 50, isTeam = 1};
        RoleData[3] = new ExperimentRoleClass { role_sid = 1222326, hp = 60, isTeam = 1};
        RoleData[4] = new ExperimentRoleClass { role_sid = 1222327, hp = 70, isTeam = 0 };


        ResPacket.monsterHpList.AddRange(EnemyData);
        ResPacket.roleHpList.AddRange(RoleData);
        _rootPacket.ExperimentInfoRes = ResPacket;
        yield return new WaitForSeconds(1.0f);
        var _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(ResPacket);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers an experiment fight request with token 1 and fighters built from the roles the
    /// request lists.
    /// </summary>
    IEnumerator Get_ExperimentFightingRequestRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ExperimentFightingRequestRes ResPacket = new ExperimentFightingRequestRes()
        {
            fightToken = 1,
            errorCode = 0,
        };
        // The team that fights: the roles the request names, as the player holds them.
        foreach (int _sid in _rootPacket.ExperimentFightingRequest.teamSid)
        {
            // Roles whose serial id RoleMainModule does not find are skipped, so the fighter list
            // can be shorter than teamSid.
            RoleMain _role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_sid);
            if (_role != null) ResPacket.battleClass.Add(Fighter(_role));
        }
        _rootPacket.ExperimentFightingRequestRes = ResPacket;
        yield return new WaitForSeconds(1.0f);
        var _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(ResPacket);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers an experiment fight result with one reward group of two items.
    /// </summary>
    IEnumerator Get_ExperimentFightingResultRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ExperimentFightingResultRes ResPacket = new ExperimentFightingResultRes()
        {
            errorCode = 0,
        };
        GetObjClass AutoReward = new GetObjClass();
        ItemClass[] m_ItemClass = new ItemClass[2];
        // The amounts are the player's new totals, as the client sets them.
        m_ItemClass[0] = (new ItemClass { itemSid = 0, itemID = 200000050, itemAmount = Singleton<ItemModule>.Ins.GetItem(200000050).amount + 500 });
        // Each amount is the held amount of that item plus 500, so holding 1200 sends 1700.
        m_ItemClass[1] = (new ItemClass { itemSid = 1, itemID = 200000001, itemAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount + 500 });
        AutoReward.itemList.AddRange(m_ItemClass);
        ResPacket.rewardList.Add(AutoReward);
        _rootPacket.ExperimentFightingResultRes = ResPacket;
        yield return new WaitForSeconds(1.0f);
        var _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(ResPacket);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

}
