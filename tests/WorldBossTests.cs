using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J40: the world boss from the coliseum: its screen, the team, the fight and its result; the state's attempt recovery;
// on the project's fake server VirtualPacket.
[Collection("engine")]
public class WorldBossTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // J40 from the coliseum: the world boss's own button is hidden by the coliseum's Start in this edition, so the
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
        string screen = Player.Screen();
        Assert.Contains("Global_BattleResult_UIVIew_CBT2 (Battle_Global_Result_Main(Clone))\n  RankExpText: +0\n  ClearingTime_Text: 00:30\n", screen);
        Assert.Contains("  NumText: " + sent.totalValue + "\n  NumText: " + sent.totalValue + "\n  NumText: 5\n  buttons: detailed_Btn, NextLevel_Btn\n", screen);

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
