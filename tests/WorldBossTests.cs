using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The world boss from the coliseum: its screen, the team, the fight and its result, the rank page, the chests, a
// friend's buff request; the state's attempt recovery; on the project's fake server VirtualPacket.
[Collection("engine")]
public class WorldBossTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // From the coliseum: the world boss's own button is hidden by the coliseum's Start in this edition, so the
    // screen opens by the call that button makes.
    internal static void OpenWorldBoss()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Assert.True(Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.WorldBoss));
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WorldBoss_UIView_CBT2>("WorldFight_Main_OB", (iUIView) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
        Player.RunUntilIdle();
    }

    // The boss of the activity's group (WorldBossGroupData 1, its first boss in WorldBossData), the attempts the fake
    // server's state leaves, the player's rank title (WorldBossRankData), the two modes from their levels, the week's
    // countdown from the fake server's activity time.
    [Fact]
    public void The_world_boss_screen_shows_the_boss_the_attempts_the_rank_and_the_activity_time()
    {
        OpenWorldBoss();
        string screen = Player.Screen();
        Assert.Contains("WorldBoss_UIView_CBT2 (WorldFight_Main_OB(Clone))\n  ActivtyTitle_Text: Event\n  Text: Ends in\n  ActivityTime_Text: 14", screen);
        Assert.Matches("  ActivityTime_Text: [0-9]+:[0-9]{2}:[0-9]{2}\n", screen);
        Assert.Contains("  BossName_Text: Warden\n", screen);
        Assert.Contains("  BattleCountTitle_Text: Fights left\n  BattleCount_Text: 1/", screen);
        Assert.Contains("  Title_Text: Rank title\n  TitleName_Text: 見習\n  Att_Text: Rank bonus\n  AttNum_Text: 攻擊加成 0%\n  RankExp_Text: 0/100\n", screen);
        Assert.True(Singleton<WorldBossModule>.Ins.IsOpenActivity);
        Assert.Equal(new[] { 1, 30 }, Singleton<WorldBossModule>.Ins.WorldBoss_DataDef.Select(b => b.boss1_LimitLv));

        // With every fight of the day left the fake server sells none: the count-full button and its message.
        Player.Tap("AddImageOff");
        Assert.Equal("重置次數已滿", Scene.DialogText());
    }

    // Mode 2 asks level 30 of a new player: the code's hint. Mode 1: the team screen with the leader in the team, its start
    // button fights the boss (WorldBossData 100100: the Warden at level 10) on the scene's attack map in the frame loop to
    // the time limit; the score sent, the result shown (the fake server's rank); next goes back with the day's fight used.
    [Fact]
    public void Mode_1s_team_fights_the_boss_to_the_time_limit_and_shows_the_score_mode_2_below_its_level_hints()
    {
        OpenWorldBoss();
        Player.Tap("Mode2_Btn");
        Assert.Equal("等級30開放", Scene.LastHint());
        Player.Tap("Mode1_Btn");
        Assert.Contains("WorldBoss_EditTeamUIView_CBT2 (Role0_team_Fight(Clone))\n", Player.Screen());
        Assert.Contains("  StartText: 開始戰鬥\n  NumText: 1/1\n", Player.Screen());
        Assert.Equal(new[] { 1222321 }, Singleton<WorldBossModule>.Ins.MyTeam);

        Player.Tap("World_Btn");
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_Global_UIVIew_CBT2>() != null && battle.GetBattleState() == BattleState.Fighting);
        Assert.Equal(eBattleType.Global_Attack, battle.thisBattleType);
        Actor boss = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our).Single();
        Assert.Equal("Warden", boss.Name);
        Assert.Equal(10, boss.memberData.Level);
        EngineHost.Run(StageFight.FrameLimit * 5, () => UnityEngine.Object.FindObjectOfType<Global_BattleResult_UIVIew_CBT2>() != null);
        Player.RunUntilIdle();

        Assert.Equal(battle.battleLimitTime, battle.GetBattleTime());
        ChallegneResult sent = StageFight.Sent<ChallegneResult>();
        Assert.Equal(50, sent.fightToken);
        // The Warden strikes the team; the score is the boss's base score (1) a second and a point for each damage the
        // team dealt (WB_AtkPointRate 10000).
        Dictionary<RoleMain, BattleCountData> counts = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);
        Assert.True(counts.Values.Sum(c => c.TotalTank) > 0);
        int dealt = counts.Values.Sum(c => c.TotalDmg);
        Assert.True(dealt > 0);
        Assert.Equal(30 + dealt, sent.totalValue);
        string screen = Player.Screen();
        Assert.Contains("Global_BattleResult_UIVIew_CBT2 (Battle_Global_Result_Main(Clone))\n  RankExpText: +0\n  ClearingTime_Text: 00:30\n", screen);
        Assert.Contains("  NumText: " + sent.totalValue + "\n  NumText: " + sent.totalValue + "\n  NumText: 5\n  buttons: detailed_Btn, NextLevel_Btn\n", screen);
        // The fake server's reward roles come with serials of their own, as the result's icons read them.
        Assert.Equal(2, Singleton<BattleResultModule>.Ins.GetRoles().Count(r => r.serialID > 0));

        Player.Tap("NextLevel_Btn");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_BattleResult_UIVIew_CBT2>());
        Assert.Contains("  BattleCount_Text: 0/", Player.Screen());
        Assert.False(ArenaRedDot());

        // An extra fight for 50 diamonds: the code's dialog, the fight back and the diamonds the fake server took.
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("AddImageON");
        Assert.EndsWith("x50重置次數？", Scene.DialogText());
        Player.Tap("Btn_diamond");
        Assert.Contains("  BattleCount_Text: 1/", Player.Screen());
        Assert.Equal(diamonds - 50, Singleton<PlayerModule>.Ins.diamond.amount);

        // The fight's score puts the player on the attack board: its own row, and first among the others.
        Player.Tap("Ranking_Btn");
        Player.Tap("Btn_Dps");
        string mine = "  PlayerName_Text: 小明\n  InfoText: " + sent.totalValue + "\n";
        Assert.Contains(mine + mine + "  PlayerName_Text: 玩家1\n  InfoText: 400\n", Player.Screen());
    }

    // The rank page from the screen's Ranking_Btn: the defence board's best fights from the fake server (the player, with
    // no score there, not on it: the code's message), the roles its players lead, the rank rewards' bands
    // (WorldBossSeasonRewardData); the screen's two rotating top players come from the same boards.
    [Fact]
    public void The_rank_page_shows_the_boards_the_roles_used_and_the_rewards_the_player_without_a_score_is_not_on_rank()
    {
        OpenWorldBoss();
        WorldBossModule boss = Singleton<WorldBossModule>.Ins;
        Assert.Equal(new[] { "玩家1", "玩家2", "玩家3", "玩家4" }, boss.DpsRanks.Select(r => r.icon[0].accNickName));
        Assert.Equal(new[] { "玩家4", "玩家3", "玩家2", "玩家1" }, boss.TankRanks.Select(r => r.icon[0].accNickName));
        Assert.Matches("  ScoreText: Score\n  NameText: 玩家[1-4]\n  NowScoreText: [0-9]+00\n", Player.Screen());

        // An attack board shorter than the defence board: both top players still rotate, round the shorter board.
        boss.DpsRanks.RemoveAt(3);
        UnityEngine.UI.Text tankTop = Child(UnityEngine.Object.FindObjectOfType<WorldBoss_UIView_CBT2>(), "RankList_Connet_Mode1").GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "NameText");
        Player.Wait(300);
        HashSet<string> shown = new HashSet<string>();
        EngineHost.Run(300, () => { shown.Add(tankTop.text); return false; });
        Assert.True(shown.Count > 1);

        Player.Tap("Ranking_Btn");
        string screen = Player.Screen();
        Assert.Contains("WorldBoss_Rank_CBT2 (WorldFightRank_main(Clone))\n  Text: 攻擊\n  Text: 防守\n", screen);
        Assert.Contains("  Mode_NotOnRank: 沒有排名資料\n  PlayerName_Text: 玩家4\n  InfoText: 400\n  PlayerName_Text: 玩家3\n  InfoText: 300\n", screen);
        Assert.DoesNotContain("小明", screen);

        Player.Tap("Btn_FightRate");
        Assert.Contains("  PlayerName_Text: 艾琳\n  InfoText: 2\n  PlayerName_Text: 席拉\n  InfoText: 1\n  PlayerName_Text: 布蘭\n  InfoText: 1\n", Player.Screen());

        Player.Tap("Btn_TotalReward");
        screen = Player.Screen();
        Assert.Contains("  Text: 4\n  Text: 10\n  Text: 11\n  Text: and below\n", screen);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(screen, "and below"));
        Assert.Contains("ItemIcon (ItemIcon(Clone))\n  chip_Text_NormalNum: x10000\n", screen);
    }

    // The chests from the screen's Rule_Btn: the boxes of WorldBossIntegralRewardData against the week's score the fake
    // server keeps (0: only the first box opens, the others are locked; nothing to reset yet; the button's red dot from
    // the state's waiting box); open it (ten others
    // around its prize), open it again for the box store's 100 diamonds, take the prize; once a box is taken the
    // reset (OtherSettingsData 146: 1 diamond) closes every box again.
    [Fact]
    public void A_chest_within_the_weeks_score_opens_again_for_diamonds_gives_its_prize_and_the_reset_closes_the_taken_box()
    {
        OpenWorldBoss();
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        GameObject newTip = Scene.Child(UnityEngine.Object.FindObjectOfType<WorldBoss_UIView_CBT2>(), "NewTip");
        Assert.True(newTip.activeSelf);
        Player.Tap("Rule_Btn");
        WorldBoss_ChestSubUIView chests = UnityEngine.Object.FindObjectOfType<WorldBoss_ChestSubUIView>();
        Assert.Contains("WorldBoss_ChestSubUIView (ChestInfo)\n  Text: Ends in\n  Frequency2_Num: 5天23:59:5", Player.Screen());
        Assert.Contains("  Text: Total score\n  Frequency2_Num: 0\n  Text: Reset\n  moneyText: 1\n  List_Text1: 自選材料箱\n  number_Text: 0\n", Player.Screen());
        Assert.Equal(new[] { true, false, false }, Boxes(chests).Select(b => b.Find("btn_on").gameObject.activeSelf));
        Assert.True(Boxes(chests)[1].Find("btn_off").gameObject.activeSelf);
        Assert.True(chests.transform.Find("Reset_Btn/Unavailale").gameObject.activeSelf);

        Player.Tap("btn_on");
        Assert.Contains("  moneyText: 100\n  buttons: Home_Btn, AddImageOff, Mode1_Btn, Mode2_Btn, Btn_change, Rule_Btn, Ranking_Btn, Store_Btn, Again_Btn, Confirm_Btn\n", Player.Screen());
        Player.Tap("Again_Btn");
        Assert.Equal(diamonds - 100, Singleton<PlayerModule>.Ins.diamond.amount);
        Player.Tap("Confirm_Btn");
        ItemClass prize = Singleton<WorldBossModule>.Ins.AllBox[0].ServerBoxData.getObjClass.itemList[0];
        Assert.Contains((prize.itemID, prize.itemAmount), new[] { (200000030, 50), (200000031, 10) });
        Assert.Contains("Global_CongratulationGet_UIView (Global_CongratulationGet_Frame(Clone))\n", Player.Screen());
        Assert.Contains("  List_Text1: " + new Item(prize.itemID, 1).Name + "\n  number_Text: 0\n", Player.Screen());
        Assert.True(Boxes(chests)[0].Find("Complete").gameObject.activeSelf);

        Player.Tap("black");
        Player.Back();
        Assert.False(newTip.activeSelf);
        Player.Tap("Rule_Btn");
        Assert.False(chests.transform.Find("Reset_Btn/Unavailale").gameObject.activeSelf);
        Player.Tap("Reset_Btn");
        Assert.Equal(diamonds - 101, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Contains("  List_Text1: 自選材料箱\n  number_Text: 0\n", Player.Screen());
        Assert.Equal(new[] { true, false, false }, Boxes(chests).Select(b => b.Find("btn_on").gameObject.activeSelf));

        // A box opened and the panel left before its prize is taken (as a stop of the game leaves it): the box state
        // resumes the opened box with one open request.
        Player.Tap("btn_on");
        Player.Back();
        List<OpenIntegralBoxPacket> opens = new List<OpenIntegralBoxPacket>();
        Click(UnityEngine.Object.FindObjectOfType<WorldBoss_UIView_CBT2>(), "Rule_Btn");
        EngineHost.Run(300, () =>
        {
            if (StageFight.Sent<object>() is OpenIntegralBoxPacket open && !opens.Contains(open)) opens.Add(open);
            return false;
        });
        Player.RunUntilIdle();
        Assert.Single(opens);
    }

    // The friend buff: a friend's world boss fight asks the player for a buff (the server's broadcast, as the network hands
    // it on): the tip shows the friend and the buffs of its group (WorldBossFriendBuffData 1: one free, one for 50
    // diamonds); too few diamonds: the code's hint; the free one: the fake server's rank exp (the buff's rank, 10), the
    // code's hint, the tip gone.
    [Fact]
    public void A_friends_buff_request_shows_its_buffs_one_too_dear_hints_and_the_free_one_earns_rank_exp()
    {
        OpenWorldBoss();
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.Broadcast_WorldBossBuffNoticeBC,
            WorldBossBuffNoticeBC = new WorldBossBuffNoticeBC { battlePlayerID = 7, battlePlayerName = "玩家1", buffGroup = 1, token = 3 },
        });
        Player.RunUntilIdle();
        Assert.Contains("Global_WorldFight_Tip (WorldFight_Tip(Clone))\n  FriendName_Text: 玩家1\n  SkillDesc_Text: 全隊生命提升5%\n  SkillDesc_Text: 全隊物理防禦提升5%\n  Num_Text: 50\n  buttons: Btn_Close, Btn_1, Btn_2\n", Player.Screen());

        Singleton<ItemModule>.Ins.SetItemAmmount(-1, 200000001, 10);
        Player.Tap("Btn_2");
        Assert.Equal("鑽石不足", Scene.LastHint());

        int rankExp = Math.Max(Singleton<PlayerModule>.Ins.RankExp, 0);
        Player.Tap("Btn_1");
        Assert.Equal(rankExp + 10, Singleton<PlayerModule>.Ins.RankExp);
        Assert.Equal("軍銜經驗 +10", Scene.LastHint());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_WorldFight_Tip>());
    }

    // The chest panel's box cells, in the loop scroll's order.
    static List<Transform> Boxes(WorldBoss_ChestSubUIView iChests)
    {
        Transform content = iChests.transform.Find("mask/Content");
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i)).Where(c => c.gameObject.activeSelf).ToList();
    }

    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n43|3|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n"
            + "99|60|NULL|NULL|NULL┤\n148|30|NULL|NULL|NULL┤\n",
        ["ItemData"] = "itemID┤\n200000017┤\n200000048┤\n200000050┤\n200000001┤\n200000002┤\n200000014┤\n200000003┤\n200000004┤\n200000005┤\n200000006┤\n200000007┤\n",
        ["EquipData"] = "equipID┤\n110000001┤\n",
        ["RoleMainData"] = "roleMainID┤\n130000101┤\n",
        ["GemTypeData"] = "gemTypeID┤\n1┤\n",
        ["CostumesData"] = "costumesID┤\n1┤\n",
    };

    static WorldBossModule BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        return Singleton<WorldBossModule>.Ins;
    }

    static bool ArenaRedDot()
    {
        return Singleton<RedDotModule>.Ins.coliseumPageRedDotList.Any(r => r.systemId == (int)eSystemIDData.WorldBoss);
    }

    [Fact]
    public void The_state_sync_opens_the_fight_lights_the_arena_red_dot_and_past_recovery_times_refill_attempts_to_the_most()
    {
        WorldBossModule boss = BootOnFakeServer();
        bool synced = false;
        boss.SyncWorldBossState(() => synced = true);
        EngineHost.Run(FrameLimit, () => synced);
        Assert.True(synced);
        Assert.True(boss.IsOpenGlobalFight);
        Assert.True(ArenaRedDot());

        // The server's recovery time (0) plus 30 minutes lies long past: one attempt comes back each frame, up to 3.
        Assert.InRange(boss.nowTimes, 1, 3);
        EngineHost.Run(10);
        Assert.Equal(3, boss.nowTimes);
    }
}
