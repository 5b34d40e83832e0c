/*
 * Builds simulated server replies for PvP and stage requests and delivers them to the client's
 * network module. Each coroutine passes iObjs[0] to GetDefault_RootPacket and fills one response
 * field on that root packet. It then waits TeldatiaDefineStatic.delaySecNetWork seconds, casts
 * iObjs[1] to NetWorkModule and hands the packet to OnReceive_Virtual_RootPacket. Every reply is
 * built before the wait, so it reflects game state when the coroutine starts, not when the reply
 * arrives. The class fields m_pvpFightsToday, m_sectionStars and m_lastSectionID carry state
 * between calls, and the buy-challenge and challenge-result replies move m_pvpFightsToday in
 * opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Builds a random PvP battle report list, a different length and content on each call, and
    /// delivers it after the network delay.
    /// </summary>
    private IEnumerator Get_PVPReportRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        PVPReportRes _pvpReportRes = new PVPReportRes();
        _rootPacket.PVPReportRes = _pvpReportRes;

        // Integer Random.Range excludes its upper bound, so this gives 1 to 20 reports.
        int _length = UnityEngine.Random.Range(1, 21);
        ReportClass[] _aryReportData = new ReportClass[_length];

        // A byte counter is enough here because the length never exceeds 20.
        for (byte i = 0; i < _length; ++i)
        {
            // playerID adds 0 to 9 to the index, so two reports can share an ID (index 0 plus 5
            // and index 5 plus 0 both give 5). result is 0 or 1. createDate moves back by whole
            // hours, since 36,000,000,000 ticks of 100 ns make one hour: report 3 is dated 0 to 3
            // hours before the local clock's now, not TimeModule's server time. fighting and
            // integral fall in 1000 to 4999.
            ReportClass reportClass = new ReportClass
            {
                playerID = i + UnityEngine.Random.Range(0, 10),
                name = string.Format("金正恩複製人{0}", i),
                icon = new IconClass()
                {
                    leaderRole = new RoleClass()
                    {
                        roleID = 130000101,
                        roleStar = 1,
                        skillsLV = new SkillClass(),
                    },
                },
                fighting = UnityEngine.Random.Range(1000, 5000),
                result = UnityEngine.Random.Range(0, 2),
                createDate = Utility.DateTimeToServerLong(new DateTime(DateTime.Now.Ticks - 36000000000 * UnityEngine.Random.Range(0, i + 1))),
                allianceName = string.Format("北韓自衛隊{0}", i),
                integral = UnityEngine.Random.Range(1000, 5000),
            };
            // Every slot from 0 to _length - 1 is filled, so the array handed to AddRange holds no
            // null entries.
            _aryReportData[i] = reportClass;
        }

        // AddRange copies the filled entries into the response's report list after the loop has
        // built all of them.
        _pvpReportRes.report.AddRange(_aryReportData);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        // The cast happens only after the wait, so a wrong iObjs[1] surfaces one delay later, not
        // when the coroutine starts.
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds a fixed-size opponent list of 15 players with partly random stats for the PvP refresh
    /// reply.
    /// </summary>
    private IEnumerator Get_ReflashRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        ReflashRes _reflashRes = new ReflashRes();
        _rootPacket.ReflashRes = _reflashRes;

        // The array size and the loop bound are both 15 and must change together, or the loop runs
        // past the array or leaves null slots.
        PVPListClass[] _reflashList = new PVPListClass[15];

        for (byte i = 0; i < 15; ++i)
        {
            // playerID is the index 0 to 14. Indexes 0 to 9 get rankings 1 to 10, and indexes 10
            // to 14 get a random 20 to 59, so rankings 11 to 19 never appear. worship is 0 or 1,
            // fighting is 10000 to 99998 and integral is 1000 to 9998.
            PVPListClass pvpListClass = new PVPListClass
            {
                playerID = i,
                name = string.Format("玩家{0}", i),
                icon = new IconClass()
                {
                    leaderRole = new RoleClass()
                    {
                        roleID = 130000101,
                        roleStar = 1,
                        skillsLV = new SkillClass(),
                    },
                },
                allianceName = string.Format("聯盟{0}", i),
                fighting = UnityEngine.Random.Range(10000, 99999),
                integral = UnityEngine.Random.Range(1000, 9999),
                worship = UnityEngine.Random.Range(0, 2),
                ranking = i < 10 ? i + 1 : UnityEngine.Random.Range(20, 60),
            };
            _reflashList[i] = pvpListClass;
        }

        _reflashRes.pvpList.AddRange(_reflashList);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Produces one daily PvP reward entry per PVPAchieveData row in the settings, each with a
    /// random claimed flag.
    /// </summary>
    private IEnumerator Get_DailyRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        DailyRewardRes _dailyRewordRes = new DailyRewardRes();
        _rootPacket.DailyRewardRes = _dailyRewordRes;

        // The reward list follows the settings data, so with no PVPAchieveData rows the reply
        // still goes out, carrying an empty dailyReward list.
        PVPAchieveData[] _aryPVPAchieveData = Singleton<SettingsModule>.Ins.GetSettingsData<PVPAchieveData>().ToArray();
        int _length = _aryPVPAchieveData.Length;

        PVPDailyRewardClass[] _aryPVPDailyReword = new PVPDailyRewardClass[_length];

        for (int i = 0; i < _length; ++i)
        {
            PVPAchieveData achieveData = _aryPVPAchieveData[i];

            PVPDailyRewardClass pvpDailyRewardClz = new PVPDailyRewardClass();
            // misID takes the achievement's pvpAchieveID, which ties each reply entry to a
            // settings row.
            pvpDailyRewardClz.misID = achieveData.pvpAchieveID;
            // isGotReward is a fresh 0 or 1 on every call, so the same entry can flip between
            // requests.
            pvpDailyRewardClz.isGotReward = UnityEngine.Random.Range(0, 2);

            _aryPVPDailyReword[i] = pvpDailyRewardClz;
        }


        _dailyRewordRes.dailyReward.AddRange(_aryPVPDailyReword);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Replies to a reward claim with errorCode 0 and a single empty GetObjClass as the items
    /// received.
    /// </summary>
    private IEnumerator Get_ReceiveRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        ReceiveRewardRes _receiveRewordRes = new ReceiveRewardRes();
        _rootPacket.ReceiveRewardRes = _receiveRewordRes;
        _receiveRewordRes.errorCode = 0;

        GetObjClass _getObjClass = new GetObjClass();
        _receiveRewordRes.items.Add(_getObjClass);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Replies to buying one extra PvP challenge. costList carries the diamond total after payment,
    /// and gotList carries the challenge count after the purchase.
    /// </summary>
    private IEnumerator Get_BuyChallengeRes(object[] iObjs)
    {
        int cost=-1;

        if (Singleton<PvPNetWorkModule>.Ins.IsNeedBuyCountToStartFight(out cost))
        {
        }
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        BuyChallengeRes _buyChallengeRes = new BuyChallengeRes();
        _buyChallengeRes.costList = new GetObjClass();
        _buyChallengeRes.gotList = new GetObjClass();
        _rootPacket.BuyChallengeRes = _buyChallengeRes;

        Item _diamond = Singleton<PlayerModule>.Ins.diamond;
        // One challenge is bought per request. Both the price and the counter change below scale
        // with this value.
        int _buyCount = 1;
        // Lowers the shared m_pvpFightsToday by the purchase; Get_ChallengeResultRes raises it by
        // one per fight.
        m_pvpFightsToday -= _buyCount;
        // Price per challenge comes from PvPNetWorkModule. For example, a price of 50 with
        // _buyCount 1 costs 50 diamonds.
        int _costDiamond = _buyCount * Singleton<PvPNetWorkModule>.Ins.GetCostDiamond_ChallengeCount();
        // The new diamond total, not the amount spent: with 500 diamonds and a cost of 50 this is
        // 450.
        int _nowDiamond = _diamond.amount - _costDiamond;

        // The cost entry reuses the player's diamond itemID and serialID so the receiver can match
        // it to the existing item, and it reports the remaining total as itemAmount.
        _buyChallengeRes.costList.itemList.Add
            (
            new ItemClass
                {
                    itemID = _diamond.itemID,
                    itemSid = _diamond.serialID,
                    itemAmount = _nowDiamond
                }
            );

        // The granted item uses the fixed id 200000024 with itemSid 0. Its amount is the challenge
        // count after buying: with 2 remaining and _buyCount 1 it reports 3.
        _buyChallengeRes.gotList.itemList.Add
            (
            new ItemClass
                {
                    itemID = 200000024,
                    itemSid = 0,

                    itemAmount = _buyCount + Singleton<PvPNetWorkModule>.Ins.PvP_RemainChallengeCount
                }
            );

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers a finished PvP fight. The score shifts by 10 according to the request's result, and
    /// the ranking and streak figures are random.
    /// </summary>
    private IEnumerator Get_ChallengeResultRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        ChallengeResultRes _challengeResultRes = new ChallengeResultRes();
        _rootPacket.ChallengeResultRes = _challengeResultRes;

        PVPResultsClass _resultClz = new PVPResultsClass();
        // Reads the request's ChallengeResultPacket from the same root packet: result 0 adds 10
        // and any other value subtracts 10, so a score of 1200 becomes 1210 or 1190.
        _resultClz.myIntegral = Singleton<PvPNetWorkModule>.Ins.PvP_Score + (_rootPacket.ChallengeResultPacket.result == 0 ? 1 : -1) * 10;
        // Ranking is 1 to 9, victory is 10 to 19 and winning_streak is 0 to 7, because
        // Random.Range excludes the upper bound.
        _resultClz.myRanking = UnityEngine.Random.Range(1, 10);

        _resultClz.victory = UnityEngine.Random.Range(10, 20);
        _resultClz.winning_streak = UnityEngine.Random.Range(0, 8);

        _challengeResultRes.myResults = _resultClz;
        // Counts the fight in m_pvpFightsToday before the delay, so the counter is already raised
        // while the reply is still pending.
        m_pvpFightsToday++;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Sends an empty battle-data result with no fields set, after the usual delay.
    /// </summary>
    private IEnumerator Get_BattleDataResultRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        BattleDataResultRes _battleDataResultRes = new BattleDataResultRes();
        _rootPacket.BattleDataResultRes = _battleDataResultRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Sends an empty PvP achievement broadcast with no fields set, after the usual delay.
    /// </summary>
    private IEnumerator Get_PVPAchieveSuccessBC(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        PVPAchieveSuccessBC _pvpAchieveSuccessBC = new PVPAchieveSuccessBC();
        _rootPacket.PVPAchieveSuccessBC = _pvpAchieveSuccessBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns a fixed set of home-page red-dot entries, three of which expire relative to
    /// TimeModule's server time.
    /// </summary>
    private IEnumerator Get_GetHomePageRedDotRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        GetHomePageRedDotRes _getHomePageRedDotRes = new GetHomePageRedDotRes();
        // Nine entries in all. The server time is read separately for each of the three timed
        // entries.
        _getHomePageRedDotRes.homePageRedDotList.AddRange
            (
                   new List<RedDotHomePageClass>
                   {
                        new RedDotHomePageClass
                        {
                            // Systems 1, 3, 5, 17 and 21 get -1 for both triggerTimes and
                            // expireTimes. System 7 gets 1 and 1. Systems 35, 38 and 39 expire
                            // 3600000 past the server time as converted by
                            // Utility.DateTimeToServerLong.
                            systemId = 1,
                            triggerTimes = -1,
                            expireTimes = -1,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 3,
                            triggerTimes = -1,
                            expireTimes = -1,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 5,
                            triggerTimes = -1,
                            expireTimes = -1,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 17,
                            triggerTimes = -1,
                            expireTimes = -1,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 21,
                            triggerTimes = -1,
                            expireTimes = -1,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 7,
                            triggerTimes = 1,
                            expireTimes = 1,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 35,
                            triggerTimes = -1,
                            expireTimes = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime) + 3600000,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 38,
                            triggerTimes = -1,
                            expireTimes = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime) + 3600000,
                        },
                        new RedDotHomePageClass
                        {
                            systemId = 39,
                            triggerTimes = -1,
                            expireTimes = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime) + 3600000,
                        }
                   }
             );
        // The response is attached only after its list is complete, so the root packet never holds
        // a half-filled list.
        _rootPacket.GetHomePageRedDotRes = _getHomePageRedDotRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns area states for a difficulty request: sixty fixed areas, or only today's daily area
    /// when the request asks for the daily difficulty.
    /// </summary>
    private IEnumerator Get_GetAreaByDifficultyRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);


        GetAreaByDifficultyRes getAreaByDifficultyRes = new GetAreaByDifficultyRes();
        // Areas 101000001 to 101000060 all have areaState 1 and receiveStarReward { 0, 0, -1 }.
        // Only the first 26 set areaStars to 20, and areas 27 to 60 leave it at its default. The
        // braces after receiveStarReward add to the existing list rather than assigning a new one.
        getAreaByDifficultyRes.areaStateList.AddRange(new List<AreaStateClass> {
            new AreaStateClass
            {
                areaID = 101000001,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000002,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000003,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000004,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000005,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
           new AreaStateClass
            {
                areaID = 101000006,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000007,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000008,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000009,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000010,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000011,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000012,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000013,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000014,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000015,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000016,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
           new AreaStateClass
            {
                areaID = 101000017,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000018,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000019,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000020,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000021,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000022,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000023,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
           new AreaStateClass
            {
                areaID = 101000024,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000025,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000026,
                areaState = 1,
                areaStars = 20,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000027,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000028,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000029,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000030,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
           new AreaStateClass
            {
                areaID = 101000031,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000032,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000033,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000034,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000035,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000036,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000037,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000038,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000039,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000040,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000041,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000042,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000043,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000044,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000045,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000046,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000047,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000048,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000049,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000050,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000051,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000052,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000053,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000054,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000055,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000056,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000057,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000058,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
             new AreaStateClass
            {
                areaID = 101000059,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
            new AreaStateClass
            {
                areaID = 101000060,
                areaState = 1,
                receiveStarReward = { 0, 0, -1, },
            },
        });
        // The daily special stages ask with difficulty -1: they get today's daily area, no play used yet.
        if (_rootPacket.GetAreaByDifficultyPacket.difficultyType == (int)eStageDifficulty.Daily)
        {
            // Clearing drops all sixty fixed entries, so a daily request gets exactly one area.
            getAreaByDifficultyRes.areaStateList.Clear();
            // The daily area's receiveStarReward is { -1, -1, -1 }, unlike the { 0, 0, -1 } of the
            // fixed list.
            getAreaByDifficultyRes.areaStateList.Add(new AreaStateClass { areaID = TodaysDailyArea().areaID, areaState = 1, receiveStarReward = { -1, -1, -1 } });
        }

        // The area list is attached after the daily branch, so the response carries whichever list
        // that branch left.
        _rootPacket.GetAreaByDifficultyRes = getAreaByDifficultyRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// The daily special stages: today's weekday and its area's sections, each open (a level requirement may still lock
    /// one), none played.
    /// </summary>
    private IEnumerator Get_GetAllSpecialStageRes(object[] iObjs)
    {
        // Built the same way as the other replies, but the section list comes from StageModule
        // rather than from fixed data.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAllSpecialStageRes _res = new GetAllSpecialStageRes();
        // TodaysDailyArea is called once so that weekDay and the section list come from the same
        // area, even if the server date rolls over during the call.
        SpecialAreaData _today = TodaysDailyArea();
        _res.weekDay = _today.weekDay;
        // One entry per section, in the order StageModule returns them. An area with no sections
        // still gets a reply with weekDay set and an empty list. extraRefreshCoin is an empty
        // ItemClass instead of being left unset.
        foreach (SpecialSectionData _section in Singleton<StageModule>.Ins.GetSpecialSectionListByAreaID(_today.areaID))
            _res.sectionStateList.Add(new SectionStateClass { sectionID = _section.sectionID, sectionState = 0, mapBonusState = -2, colorEgg = -2, starCount = { 0, 0, 0 }, extraRefreshCoin = new ItemClass() });
        _rootPacket.GetAllSpecialStageRes = _res;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        ((NetWorkModule)iObjs[1]).OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// The daily special area open on today's weekday (eWeekType: Monday 1 to Sunday 7).
    /// </summary>
    SpecialAreaData TodaysDailyArea()
    {
        // Reads TimeModule's server time, not the local clock. DayOfWeek numbers Sunday as 0 and
        // Monday to Saturday as 1 to 6.
        int _weekDay = (int)Singleton<TimeModule>.Ins.ServerTime.DayOfWeek;
        // Sunday's 0 becomes 7 to match weekDay, so Sunday looks for area weekDay 7 and Wednesday
        // stays 3. The first matching daily area is returned.
        return Singleton<StageModule>.Ins.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily).Find(_area => _area.weekDay == (_weekDay == 0 ? 7 : _weekDay));
    }

    /// <summary>
    /// Returns the sections of an area: a fixed sample of eight, or, for a special area, states
    /// derived from the stars recorded in m_sectionStars.
    /// </summary>
    private IEnumerator Get_GetSectionByAreaRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);


        GetSectionByAreaRes getSectionByAreaRes = new GetSectionByAreaRes();
        // Sections 102000001 to 102000008 have sectionState 2, except the fourth and eighth, which
        // have 0. limitItemCount runs 3, 2, 1, 0 twice. mapBonusState takes -2, -1, 0 and 1 on the
        // first four sections and -2 after that.
        getSectionByAreaRes.sectionStateList.AddRange(new List<SectionStateClass> {
            new SectionStateClass
            {
                sectionID = 102000001,
                sectionState = 2,
                limitItemCount = 3,
                mapBonusState = -2,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000002,
                sectionState = 2,
                limitItemCount = 2,
                mapBonusState = -1,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000003,
                sectionState = 2,
                limitItemCount = 1,
                mapBonusState = 0,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000004,
                sectionState = 0,
                limitItemCount = 0,
                mapBonusState = 1,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000005,
                sectionState = 2,
                limitItemCount = 3,
                mapBonusState = -2,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000006,
                sectionState = 2,
                limitItemCount = 2,
                mapBonusState = -2,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000007,
                sectionState = 2,
                limitItemCount = 1,
                mapBonusState = -2,
                colorEgg = -2,
            },
            new SectionStateClass
            {
                sectionID = 102000008,
                sectionState = 0,
                limitItemCount = 0,
                mapBonusState = -2,
                colorEgg = -2,
            },
        });

        // Stars are attached by index, so these lines depend on the list's order; inserting an
        // entry above shifts every pattern. The eight patterns cover every combination of three
        // 0/1 stars, from { 1, 1, 1 } down to { 0, 0, 0 }.
        getSectionByAreaRes.sectionStateList[0].starCount.AddRange(new List<int> { 1, 1, 1, });
        getSectionByAreaRes.sectionStateList[1].starCount.AddRange(new List<int> { 1, 1, 0, });
        getSectionByAreaRes.sectionStateList[2].starCount.AddRange(new List<int> { 1, 0, 1, });
        getSectionByAreaRes.sectionStateList[3].starCount.AddRange(new List<int> { 1, 0, 0, });
        getSectionByAreaRes.sectionStateList[4].starCount.AddRange(new List<int> { 0, 1, 1, });
        getSectionByAreaRes.sectionStateList[5].starCount.AddRange(new List<int> { 0, 1, 0, });
        getSectionByAreaRes.sectionStateList[6].starCount.AddRange(new List<int> { 0, 0, 1, });
        getSectionByAreaRes.sectionStateList[7].starCount.AddRange(new List<int> { 0, 0, 0, });
        // A special (activity) area asks for its own sections: those won finished with the stars they keep, the first one
        // and the one after a won one open, the others not yet.
        List<SpecialSectionData> _specialSections = Singleton<StageModule>.Ins.GetAllSpecialSectionList().FindAll(_section => _section.areaID != null && _section.areaID.areaID == _rootPacket.GetSectionByAreaPacket.areaID);
        // With no matching special sections, the eight fixed sections above are sent unchanged.
        if (_specialSections.Count > 0)
        {
            getSectionByAreaRes.sectionStateList.Clear();
            // _open starts true so that the first section in the list is playable even if nothing
            // has been won.
            bool _open = true;
            foreach (SpecialSectionData _section in _specialSections)
            {
                List<int> _stars;
                // A section counts as won exactly when m_sectionStars holds an entry for its ID,
                // whatever stars that entry records.
                bool _won = m_sectionStars.TryGetValue(_section.sectionID, out _stars);
                // State 2 means won, 0 means open and -1 means locked. With sections A, B and C
                // where only A is won, they get 2, 0 and -1; if A and C are won but B is not, they
                // get 2, 0 and 2.
                SectionStateClass _state = new SectionStateClass { sectionID = _section.sectionID, sectionState = _won ? 2 : _open ? 0 : -1, mapBonusState = -2, colorEgg = -2, extraRefreshCoin = new ItemClass() };
                // AddRange copies the stored stars' elements into the reply, so the entry in
                // m_sectionStars is not shared with the packet.
                _state.starCount.AddRange(_won ? _stars : new List<int> { 0, 0, 0 });
                getSectionByAreaRes.sectionStateList.Add(_state);
                // Only a won section opens the next one, so the order returned by
                // GetAllSpecialSectionList decides the unlock chain.
                _open = _won;
            }
        }
        _rootPacket.GetSectionByAreaRes = getSectionByAreaRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers a map bonus claim with errorCode 0 and one reward built by SetReward.
    /// </summary>
    private IEnumerator Get_ReceiveMapBonusRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ReceiveMapBonusRes receiveMapBonusRes = new ReceiveMapBonusRes();

        receiveMapBonusRes.errorCode = 0;
        receiveMapBonusRes.rewardList.Add(SetReward());

        _rootPacket.ReceiveMapBonusRes = receiveMapBonusRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers a star reward claim with errorCode 0 and one reward built by SetReward.
    /// </summary>
    private IEnumerator Get_ReceiveStarRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ReceiveStarRewardRes receiveStarRewardRes = new ReceiveStarRewardRes();

        receiveStarRewardRes.errorCode = 0;
        receiveStarRewardRes.rewardList.Add(SetReward());

        _rootPacket.ReceiveStarRewardRes = receiveStarRewardRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Simulates sweeping a section. It grants one reward per sweep, raises the player's 200000050
    /// item in ItemModule as it goes, and reports the remaining 200000002 amount after a cost of 5
    /// per sweep.
    /// </summary>
    private IEnumerator Get_SweepSectionRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        // The sweep count is the request's times plus one, so times 4 yields 5 rewards and an
        // energy cost of 25.
        int _times = _rootPacket.SweepSectionPacket.times + 1;

        Debug.Log("------------------------times = (" + _times);

        SweepSectionRes _sweepSectionRes = new SweepSectionRes();

        _sweepSectionRes.errorCode = 0;

        // rewardList starts empty and gains exactly one entry per pass, which keeps rewardList[i]
        // below pointing at this pass's reward.
        for (int i = 0; i < _times; ++i)
        {
            _sweepSectionRes.rewardList.Add(SetReward());
            Debug.Log("------------------------Singleton<ItemModule>.Ins.GetItem(RPS_Const.COINS_ID).amount = (" + Singleton<ItemModule>.Ins.GetItem(200000050).amount);

            // itemAmount is a new total, the current amount plus 0 to 99, not the amount gained.
            ItemClass itemClz = new ItemClass()
            {
                itemID = 200000050,

                itemAmount = Singleton<ItemModule>.Ins.GetItem(200000050).amount + UnityEngine.Random.Range(0, 100),
            };

            _sweepSectionRes.rewardList[i].itemList.Add(itemClz);

            // Writes the raised total straight into ItemModule, so the next pass builds on it and
            // the change stands before the reply is delivered. For example, 1000 plus 40 then plus
            // 25 reports 1040 and then 1065.
            Singleton<ItemModule>.Ins.SetItemAmmount(itemClz);
        }

        _sweepSectionRes.costList.Add(new GetObjClass());
        // Item 200000002 is only reported here, never written back. With 10 held and _times 3 the
        // reported total is -5.
        int _energyAmount = Singleton<ItemModule>.Ins.GetItem(200000002).amount - _times * 5;

        // A single cost entry carries the remaining total as itemAmount, in the same way as the
        // diamond cost in Get_BuyChallengeRes.
        _sweepSectionRes.costList[0].itemList.Add
            (
                    new ItemClass()
                    {
                        itemID = 200000002,
                        itemAmount = _energyAmount
                    }
            );

        _rootPacket.SweepSectionRes = _sweepSectionRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns only the player's last section (VirtualPacket.FightingStoreAndTeaching's progress) as unplayed: no stars, no items and no bonus.
    /// receiveStarReward is { 1, 0, -1 }.
    /// </summary>
    private IEnumerator Get_GetLastSectionRes(object[] iObjs)
    {
        // Builds the reply around a single section entry.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        GetLastSectionRes getLastSectionRes = new GetLastSectionRes();


        // This list sits on the reply itself, separate from the per-section starCount below.
        getLastSectionRes.receiveStarReward.AddRange(new List<int> { 1, 0, -1 });

        getLastSectionRes.sectionStateList.AddRange(new List<SectionStateClass> {
            new SectionStateClass
            {
                // m_lastSectionID is read when the coroutine starts, so a change during the delay
                // does not reach this reply. extraRefreshCoin names item 200000001 with amount
                // 300, and limitItemCount and extraRefreshCount are 0.
                sectionID = m_lastSectionID,
                sectionState = 0,
                
                starCount = { 0, 0, 0, },

                limitItemCount = 0,
                mapBonusState = -2,
                colorEgg = -2,
                extraRefreshCount = 0,

                extraRefreshCoin = new ItemClass()
                {
                    itemID = 200000001,
                    itemAmount = 300,
                },
            },
        });

        // The section list is complete before it is attached to the root packet.
        _rootPacket.GetLastSectionRes = getLastSectionRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];

        netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
}
