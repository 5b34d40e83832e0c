using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The alliance battle: its entry on the alliance domain is switched off in this edition by the first commit's own flag
// (RPS_ProjectSettings.isVersion_OnlyCoBattle is always false, and only under it does the domain ask for the battle's
// state and wire its button), so the tests make the exact calls the domain and its button would make.
[Collection("engine")]
public class CoBattleTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // The alliance domain as the alliance's tests reach it (a level-10 player quick-joins), then the battle's state as
    // the domain would ask for it: the fake server's boss 610000001, waiting to start.
    static AllianceBattleState TheDomainsBattleState()
    {
        AllianceTests.JoinAnAlliance();
        Assert.Contains("Alliance_SubUI_Domain", Player.Screen());
        Scene.Await(checkedState => Singleton<CoBattleNetWorkModule>.Ins.RequestCheckAllianceBattleState(checkedState));
        return Assert.Single(Singleton<CoBattleModule>.Ins.m_AllianceBattleStateList);
    }

    // The domain's battle button (Alliance_SubUI_Domain.SetCoBattlesUI): the difficulty screen with the boss's level
    // and stars (CoBattleBossData), the countdown to the start the server gave, the boss group's difficulties
    // (shown and hidden by the list button).
    [Fact]
    public void The_domains_battle_button_shows_the_boss_its_difficulties_and_the_countdown_to_the_start()
    {
        AllianceBattleState state = TheDomainsBattleState();
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<CoBattle_SetDifficulty_UIView>("CoBattle_SetDifficulty",
            view => Singleton<LoadingViewModule>.Ins.Loading(false), state);
        Player.RunUntilIdle();
        string screen = Player.Screen();
        Assert.Contains("CoBattle_SetDifficulty_UIView (CoBattle_SetDifficulty(Clone))\n", screen);
        string boss = Singleton<CoBattleModule>.Ins.GetCoBattleBossDataByBossID(state.bossId).boss1_Info.info.name;
        Assert.Contains("  BossName: " + boss + "\n", screen);
        Assert.Contains("  Text: Alliance battle opens in\n  CountDownTime: 02:59:5", screen);
        Assert.Contains("  DayText: Every day\n  Time: 19:00\n  OpenText: Open\n  Cm_Text: Role bonus\n  Cm_Text: Joint attack\n", screen);
        Assert.Contains("  ehText: Difficulty\n  SingleNum_Text: Alliance Lv.1\n", screen);
        Assert.DoesNotContain("levelText", screen);
        // One star for the boss (the template stays off).
        Assert.Equal(1, GameObject.Find("Star_Grid").GetComponentsInChildren<Image>().Length);

        Player.Tap("ListBtn");
        screen = Player.Screen();
        Assert.Contains("  Text: Difficulty\n  levelText: Alliance Lv.1\n  Text: Difficulty\n  levelText: Alliance Lv.3\n", screen);
        Transform rows = GameObject.Find("Degree_Root").transform;
        Assert.Equal(new[] { 1, 2 }, Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).Find("Star_Root").GetComponentsInChildren<Image>().Length));
        Player.Tap("ListBtn");
        Assert.DoesNotContain("levelText", Player.Screen());

        // The tip tabs: the one tapped shows its checkmark.
        Player.Tap("TabBtn_Point");
        Assert.False(GameObject.Find("TabBtn_Plus").transform.Find("Checkmark").gameObject.activeSelf);
        Assert.True(GameObject.Find("TabBtn_Point").transform.Find("Checkmark").gameObject.activeSelf);
    }

    // The fight (Battle.NewCoBattleFight has no caller in this edition: the difficulty screen has no fight button): the
    // team against the boss (CoBattleBossData: its role, stars and level) on its map (the placeholder CoBattle_Scene),
    // with the HUD and its hero buttons, in the frame loop to its end (the team beats the level-20 boss before the time
    // runs out), then the result view; it sends nothing in this edition (BattleResultModule.SetCoBattleResult).
    [Fact]
    public void The_alliance_battle_fights_the_boss_to_its_defeat_and_shows_its_result()
    {
        AllianceBattleState state = TheDomainsBattleState();
        CoBattleBossData bossData = Singleton<CoBattleModule>.Ins.GetCoBattleBossDataByBossID(state.bossId);
        RoleMain boss = RPSUtility.Convert.ToElite(bossData.boss1_Info.roleMainID, bossData.boss1_StarRank, bossData.boss1_Lv,
            new int[9], new List<EnemyTypeData>());
        RoleMain[] team = Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember().ToArray();
        Singleton<Battle>.Ins.NewCoBattleFight(0, null, state.bossId, 999, team, new[] { boss }, null, (go, win, back) => { });
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_CoBattleUIView>() != null && battle.GetBattleState() == BattleState.Fighting);
        Assert.Equal(eBattleType.NewCoBattle, battle.thisBattleType);
        Assert.Contains("Battle_CoBattleUIView (CoBattle_Main_V7.0R(Clone))\n", Player.Screen());
        Assert.Contains("  buttons: HeroMain, HeroMain, HeroMain, HeroMain, HeroMain, Btn_AutoFight\n", Player.Screen());
        Actor foe = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them).Single();
        Assert.Equal(20, foe.memberData.Level);

        EngineHost.Run(StageFight.FrameLimit * 5, () => UnityEngine.Object.FindObjectOfType<BattleResult_CoBattle_UIView>() != null);
        Player.RunUntilIdle();
        Assert.True(foe.IsDead && battle.GetBattleTime() < battle.battleLimitTime);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Battle_CoBattleUIView>());
        Assert.Contains("BattleResult_CoBattle_UIView (CoBattle_Result_Main_V7.0R(Clone))", Player.Screen());
    }
}
