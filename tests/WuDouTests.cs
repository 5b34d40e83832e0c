using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J39: WuDou PvP's challenge page (the list, counts, cool-downs, rank change and the price of more attempts).
// The fake server's WuDou replies pick ranks and roles at random (and the home page needs owned roles), so the
// replies here are the server's, given through the network module's receive path.
[Collection("engine")]
public class WuDouTests
{
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        // Store 570000009: the price of the 1st, 2nd-3rd and later extra attempts.
        ["StepTollSystemData"] = "storeID|purchaseTimes|itemID|itemCost┤\n570000001|1|200000001|5┤\n570000009|1|200000001|20┤\n570000009|3|200000001|50┤\n570000009|5|200000001|100┤\n",
    };

    static WuDouPvPNetWorkModule WuDou { get { return Singleton<WuDouPvPNetWorkModule>.Ins; } }

    static void Boot()
    {
        FakeServerBoot.Boot(s_Tables);
        // The server names come from the account login's server list.
        AccountClientInfoLoginRes account = new AccountClientInfoLoginRes();
        account.allServerList.Add(new ServerListClass { serverID = 3, serverName = "北境 12:00" });
        Singleton<AccountModule>.Ins.Set_LastRes_AccountClientInfoLoginRes(account);
    }

    static WuDouChallengeHomeRes Page(int myRank, int remain, int bought, double coolDownMinutes)
    {
        WuDouChallengeHomeRes page = new WuDouChallengeHomeRes
        {
            myRanking = myRank, challenge_times = remain, buyedCount = bought, npc_times = 1,
            challenge_time = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddMinutes(coolDownMinutes)),
            reflash_time = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddMinutes(-1)),
        };
        page.challengeList.Add(new PVPListClass { playerID = 901, name = "阿明", ranking = myRank - 10, fighting = 5000, integral = 3, icon = new IconClass() });
        page.challengeList.Add(new PVPListClass { playerID = 902, name = "小華", ranking = myRank - 30, fighting = 7000, integral = 8, icon = new IconClass() });
        return page;
    }

    static void EnterChallengePage(WuDouChallengeHomeRes page)
    {
        bool done = false;
        WuDou.Request_WuDouPlayerList(() => done = true);
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.WuDouChallengeHomeRes, WuDouChallengeHomeRes = page });
        EngineHost.Run(FrameLimit, () => done);
        // The fake server's own answer still comes; let it pass.
        EngineHost.Run(300);
        Assert.True(done);
    }

    [Fact]
    public void The_challenge_page_keeps_the_opponents_counts_and_cool_downs_and_the_rank_change_since_the_last_entry()
    {
        EngineHost.Reset();
        Boot();
        EnterChallengePage(Page(myRank: 150, remain: 4, bought: 0, coolDownMinutes: 5));

        // Opponents are listed best rank first; a server not in the list shows by its id.
        Assert.Equal(new[] { "小華", "阿明" }, WuDou.GetLanrerel_ChallengePlayer().Select(p => p.Name));
        Assert.Equal(new[] { "S_8", "北境" }, WuDou.GetLanrerel_ChallengePlayer().Select(p => p.Server));
        Assert.Equal(150, WuDou.MyCurrentRank);
        Assert.Equal(4, WuDou.RemainChallengeCount);
        Assert.True(WuDou.IsInChallengeCD());
        Assert.False(WuDou.IsInRefreshCD());
        Assert.False(WuDou.IsTopPlayerForMe());
        // The first entry has nothing to compare with.
        Assert.False(WuDou.IsRankChange());

        EnterChallengePage(Page(myRank: 170, remain: 3, bought: 0, coolDownMinutes: -1));
        Assert.Equal(20, WuDou.GetRankDiff());
        Assert.True(WuDou.IsRankDown());
        Assert.False(WuDou.IsInChallengeCD());

        EnterChallengePage(Page(myRank: 120, remain: 3, bought: 0, coolDownMinutes: -1));
        Assert.Equal(-50, WuDou.GetRankDiff());
        Assert.False(WuDou.IsRankDown());
    }

    [Fact]
    public void More_attempts_are_bought_only_when_none_remain_at_the_step_price_for_the_next_purchase()
    {
        EngineHost.Reset();
        Boot();
        int cost;

        EnterChallengePage(Page(myRank: 150, remain: 1, bought: 0, coolDownMinutes: 0));
        Assert.False(WuDou.IsNeedBuyCountToStartFight(out cost));
        Assert.Equal(0, cost);

        EnterChallengePage(Page(myRank: 150, remain: 0, bought: 0, coolDownMinutes: 0));
        Assert.True(WuDou.IsNeedBuyCountToStartFight(out cost));
        Assert.Equal(20, cost);

        EnterChallengePage(Page(myRank: 150, remain: 0, bought: 2, coolDownMinutes: 0));
        Assert.Equal(50, WuDou.GetCostDiamond_ChallengeCount());
        EnterChallengePage(Page(myRank: 150, remain: 0, bought: 4, coolDownMinutes: 0));
        Assert.Equal(100, WuDou.GetCostDiamond_ChallengeCount());
        // Past the last step the last price holds.
        EnterChallengePage(Page(myRank: 150, remain: 0, bought: 9, coolDownMinutes: 0));
        Assert.Equal(100, WuDou.GetCostDiamond_ChallengeCount());
    }
}
