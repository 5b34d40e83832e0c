using System;
using System.Linq;
using System.Reflection;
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
        typeof(AllianceTests).GetMethod("JoinAnAlliance", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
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
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<CoBattle_SetDifficulty_UIView>("CoBattle_SetDifficulty", null, state);
        Player.RunUntilIdle();
        string screen = Player.Screen();
        Assert.Contains("CoBattle_SetDifficulty_UIView (CoBattle_SetDifficulty(Clone))\n", screen);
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
    }
}
