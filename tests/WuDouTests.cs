using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// WuDou PvP from the coliseum to a fight's result; then its challenge page's rules (the list, counts, cool-downs, rank
// change and the price of more attempts), where the fake server's replies pick ranks at random, so the replies are the
// server's, given through the network module's receive path.
[Collection("engine")]
public class WuDouTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // From the home screen (the server's json switches WuDou on): the coliseum's WuDou button, its home page, the fight
    // page with the fake server's opponents, a challenge through the team screen's start button, the fight in the frame
    // loop to its end, the result sent and the rank shown; back on the fight page a second challenge waits for the
    // cool-down (OtherSettingsData 163).
    [Fact]
    public void A_WuDou_challenge_from_the_coliseum_fights_the_opponent_to_the_end_and_shows_the_rank()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Player.Tap("bounce_Btn03");
        Assert.Contains("WuDouPvP_MainUI (WuDouPVP_MainUI(Clone))\n  Text: 武鬥商店\n  Text: 排名獎勵\n  Text_MyServer: Server\n  Text_MyServer_Num: Virtual-天\n"
            + "  Text_MyName: 編組隊伍\n  Text_Battle: Defence power\n", Player.Screen());
        // The fake server picks the player's rank at random, and a rank in the top 20 lists the top players instead of
        // the opponents, none of them ranked below the player to be challenged, under the trainer of the player's rank
        // (WuDouTrainerData, its challenges less the fake server's 2 used): seed 146 gives rank 1.
        UnityEngine.Random.InitState(146);
        Player.Tap("Btn_PVP");
        string top = Player.Screen();
        Assert.Contains("  PVPname_Text: 金正恩複製人Top_0\n", top);
        Assert.Matches("  PVPname_Text: 訓練師\n  FightingForce_Text: Defence power\n  FightingForce_Num_Text: \\d+\n"
            + "  Text_Player_Server: 剩餘次數\n  Text_Num_Player_Server: 3\n  buttons: Frame_Gold, challenge_btn\n", top);
        Assert.Equal(2, top.Split("challenge_btn").Length);
        Player.Back();
        Player.Tap("bounce_Btn03");
        // This seed gives rank 125.
        UnityEngine.Random.InitState(1);
        Player.Tap("Btn_PVP");
        string page = Player.Screen();
        Assert.True(page.Split("PVPname_Text: 金正恩複製人2_").Length > 2);
        Assert.Contains("  Frequency_Text: Challenges left\n  Frequency1_Num: 2\n  Frequency2_Num: /2\n", page);

        Player.Tap("challenge_btn");
        Player.Tap("PVP_Btn");
        // The fake server's opponent fields three roles; the HUD is the arena's.
        Func<bool> fighting = () => UnityEngine.Object.FindObjectOfType<Battle_PVPUIView>() != null
            && Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1).Length == 3;
        EngineHost.Run(StageFight.FrameLimit, fighting);
        Assert.True(fighting());
        Assert.Equal(eBattleType.WuDouPVP, Singleton<BattleCenter>.Ins.thisBattleType);
        EngineHost.Run(StageFight.FrameLimit * 5, () => UnityEngine.Object.FindObjectOfType<PVP_BattleResult_UIView>() != null);
        Player.RunUntilIdle();
        bool won = Singleton<BattleCenter>.Ins.WinTheBattle;
        WuDouChallenge sent = StageFight.Sent<WuDouChallenge>();
        Assert.Equal(won ? 0 : 1, sent.result);
        Assert.Equal(WuDou.Token_Fighting, sent.fightToken);
        Assert.Contains("PVP_BattleResult_UIView (Battle_PVP_Result_Main(Clone))\n" + (won ? "  Rank_Text: Rank\n  RankNumber_Text: " + WuDou.MyCurrentRank + "\n"
            : "  Title_Text: Defeated! Grow your team and try again.\n  Rank_Text: Rank\n"), Player.Screen());

        Player.Tap("NextLevel_Btn");
        Assert.Contains("  Frequency1_Num: 1\n", Player.Screen());
        Player.Tap("challenge_btn");
        Assert.Equal("Wait for the cool-down before your next challenge.", Scene.LastHint());
    }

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
        Assert.Equal(new[] { "小華", "阿明" }, WuDou.GetList_ChallengePlayer().Select(p => p.Name));
        Assert.Equal(new[] { "S_8", "北境" }, WuDou.GetList_ChallengePlayer().Select(p => p.Server));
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

    // A report's battle numbers: the server keys each record by the role's id, the one its team entry carries (the fake
    // server's reply does the same), so each role of either team gets its own record's numbers.
    [Fact]
    public void A_reports_battle_numbers_give_each_role_its_own_record()
    {
        EngineHost.Reset();
        Boot();
        var request = new WuDouPvPNetWorkModule.BattleNumericalRequest(new WuDouReportClass { sid = 7, icon = new IconClass() });
        Dictionary<RoleMain, BattleCountData> mine = null, target = null;
        request.ResponseAction += () => { mine = request.BattleNumerical_Mine; target = request.BattleNumerical_Target; };
        WuDou.Request_BattleNumerical(request);
        WuDouReportDetailRes detail = new WuDouReportDetailRes();
        detail.myTeam.Add(new FriendTeamClass { roleID = 130000101, roleLV = 10, starLV = 1 });
        detail.myTeam.Add(new FriendTeamClass { roleID = 130000200, roleLV = 12, starLV = 2 });
        detail.myTeamRecord.Add(new WuDouResultRecord { role_sid = 130000200, dps = 200, heal = 20, tank = 2 });
        detail.myTeamRecord.Add(new WuDouResultRecord { role_sid = 130000101, dps = 100, heal = 10, tank = 1 });
        detail.targetTeam.Add(new FriendTeamClass { roleID = 130000300, roleLV = 11, starLV = 1 });
        detail.enemyTeamRecord.Add(new WuDouResultRecord { role_sid = 130000300, dps = 300, heal = 30, tank = 3 });
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.WuDouReportDetailRes, WuDouReportDetailRes = detail });
        EngineHost.Run(FrameLimit, () => mine != null);
        EngineHost.Run(300);
        Assert.NotNull(mine);

        Assert.Equal(new[] { "130000101 100 10 1", "130000200 200 20 2" },
            mine.Select(r => r.Key.RoleMainID + " " + r.Value.TotalDmg + " " + r.Value.TotalHeal + " " + r.Value.TotalTank));
        Assert.Equal("130000300 300", string.Join(",", target.Select(r => r.Key.RoleMainID + " " + r.Value.TotalDmg)));
    }
}
