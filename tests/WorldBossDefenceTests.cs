using System;
using System.Linq;
using UnityEngine;
using Xunit;
using com.teldatia.game.protobuf;

// The defence mode: the world boss screen's second mode (WorldBossGroupData 1's second boss, WorldBossData 200100,
// its type 1: a defence fight) for a player of level 30, its team, the fight on s010_01's defence map, the score and the
// result; on the project's fake server VirtualPacket.
[Collection("engine")]
public class WorldBossDefenceTests : IDisposable
{
    // The world boss screen for a player the fake server's items put at level 30 (43500 experience, PlayerLevelData),
    // then mode 2's button: its team screen, titled with the boss's level text.
    static void DefenceTeam()
    {
        WorldBossTests.OpenWorldBoss();
        Singleton<ItemModule>.Ins.SetItemAmmount(new ItemClass { itemID = RPS_Const.PLAYER_EXP_ID, itemAmount = 43500 });
        Assert.Equal(30, Singleton<PlayerModule>.Ins.lv);
        Player.Tap("Mode2_Btn");
        Assert.Contains("  SysTitle_Text: Lv.30\n  buttons: Return_Btn\nWorldBoss_EditTeamUIView_CBT2 (Role0_team_Fight(Clone))\n", Player.Screen());
    }

    // The start button fights the level-40 Warden as a defence (its start tip), on the map's defence path, to the time
    // limit: the team holds out 30 s and scores by time, the boss's base score (2) a second; the score sent, the result
    // shown with its details. Next: back with the day's fight used; the team's start is then the paid one.
    [Fact]
    public void Mode_2_defends_against_the_boss_to_the_time_limit_scores_by_time_then_buys_the_next_fight_at_its_start()
    {
        DefenceTeam();
        Player.Tap("World_Btn");
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_Global_UIVIew_CBT2>() != null && battle.GetBattleState() == BattleState.Fighting);
        Assert.Equal(eBattleType.Global_Defense, battle.thisBattleType);
        Assert.Equal(1, StageFight.Sent<ChallegneRequest>().mode);
        Actor boss = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our).Single();
        Assert.Equal("Warden", boss.Name);
        Assert.Equal(40, boss.memberData.Level);
        UnityEngine.UI.Text tip = UnityEngine.Object.FindObjectOfType<Battle_Global_UIVIew_CBT2>().transform.Find("Battle_Tip/Text").GetComponent<UnityEngine.UI.Text>();
        EngineHost.Run(StageFight.FrameLimit, () => tip.text != "");
        Assert.Equal("Hold out against the boss until the time runs out!", tip.text);

        EngineHost.Run(StageFight.FrameLimit * 5, () => UnityEngine.Object.FindObjectOfType<Global_BattleResult_UIVIew_CBT2>() != null);
        Player.RunUntilIdle();
        Assert.Equal(battle.battleLimitTime, battle.GetBattleTime());
        ChallegneResult sent = StageFight.Sent<ChallegneResult>();
        Assert.Equal(60, sent.totalValue);
        Assert.Contains("Global_BattleResult_UIVIew_CBT2 (Battle_Global_Result_Main(Clone))\n  RankExpText: +0\n  ClearingTime_Text: 00:30\n", Player.Screen());
        Assert.Contains("  NumText: 60\n  NumText: 60\n  NumText: 5\n  buttons: detailed_Btn, NextLevel_Btn\n", Player.Screen());

        // The details: the team's damage dealt, then its damage taken (the defence's tab), as the fight counted them; close.
        Player.Tap("detailed_Btn");
        Assert.Contains("BattleResultCountInfo_UIView (BattleResultInfo(Clone))\n", Player.Screen());
        Assert.Contains("  List_Text_Title: DPS\n", Player.Screen());
        Player.Tap("Btn_Injury");
        int taken = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player).Values.Sum(c => c.TotalTank);
        Assert.Contains("  AllCountValue_Text: " + taken + "\n  Mian_Text: 總受傷\n  AllPerValue_title: TPS\n", Player.Screen());
        Player.Tap("Close_Btn");
        Assert.Null(UnityEngine.Object.FindObjectOfType<BattleResultCountInfo_UIView>());

        Player.Tap("NextLevel_Btn");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Battle_Global_UIVIew_CBT2>());
        Assert.Contains("  BattleCount_Text: 0/", Player.Screen());
        // The defence fight counts on the defence board alone.
        Assert.Equal(new[] { 60, 0 }, new[] { Singleton<WorldBossModule>.Ins.MyTankRank.sumScore, Singleton<WorldBossModule>.Ins.MyDpsRank.sumScore });

        // With no fight left the team's start is the paid one (the fake server's price): bought, the fight starts.
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("Mode2_Btn");
        Assert.Contains("  StartText: 開始戰鬥\n  NumText: 50\n", Player.Screen());
        Player.Tap("World_Money_Btn");
        Assert.EndsWith("x50重置次數？", Scene.DialogText());
        Player.Tap("Btn_diamond");
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_Global_UIVIew_CBT2>() != null && battle.GetBattleState() == BattleState.Fighting);
        Assert.Equal(diamonds - 50, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Equal(eBattleType.Global_Defense, battle.thisBattleType);
    }

    // The team screen's start with nobody in the team: the code's message, no request.
    [Fact]
    public void Mode_2s_start_with_an_empty_team_shows_the_codes_message()
    {
        DefenceTeam();
        Player.Tap("ROLEHUD_0");
        Assert.Empty(Singleton<WorldBossModule>.Ins.MyTeam);
        Player.Tap("World_Btn");
        Assert.Equal("至少要有一名角色參與世界王戰鬥", Scene.DialogText());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Battle_Global_UIVIew_CBT2>());
    }

    // The world boss's info button on its return bar: the rule page (Global_MainUI_Rule) with the world boss's rules;
    // back closes it.
    [Fact]
    public void The_world_boss_info_button_shows_its_rules_and_back_closes_them()
    {
        WorldBossTests.OpenWorldBoss();
        Player.Tap("Info_Btn");
        Assert.Contains("Global_MainUI_Rule (Global_MainUI_Rule(Clone))\n  Text_Title: 規則說明\n  content_Text: 每天可挑戰世界王：", Player.Screen());
        Player.Tap("Btn_back");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_MainUI_Rule>());
        Assert.Contains("WorldBoss_UIView_CBT2 (WorldFight_Main_OB(Clone))\n", Player.Screen());
    }

    public void Dispose() { Player.Stop(); }
}
