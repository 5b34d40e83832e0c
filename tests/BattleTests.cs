using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J55: the battle engine's core as the game calls it: fighters added by ActorController, skill effects ticked by
// SkillEffectManager into their *Effect classes, the BattleFormula stats that read them, and BattleCenter's state,
// clock, speed and pause through the SWP time groups.
[Collection("engine")]
public class BattleTests
{
    const int FrameLimit = 600;

    // Effect 10: pAtk_Up +50 for 2 s (class pAtk_UpEffect); 20: pAtk_Down 30 for 2 s (no pAtk_DownEffect class).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["SkillEffectTypeData"] = "effectTypeID|effect|effectEnum|effectGroupID|content|showWord|effectVfx|effectEndVfx|vfxAnchor|vfxDelTime|actionBreak|skillGroup|skillStackType|buffIcon|skillHitAssort┤\n"
            + "1|102|pAtk_Up|1|NULL|NULL|-1|-1|0|0|0|1|0|NULL|NULL┤\n2|-102|pAtk_Down|2|NULL|NULL|-1|-1|0|0|0|2|0|NULL|NULL┤\n"
            + "3|0|Dmg|3|NULL|NULL|-1|-1|0|0|0|3|0|NULL|NULL┤\n4|106|hit_Up|4|NULL|NULL|-1|-1|0|0|0|4|0|NULL|NULL┤\n",
        ["SkillEffectData"] = "effectID|effectType|effectLv|chance|effectTargetTeam|effectTargetType|effectReference|effectValuePercent|effectValue|lvValue|effectTime|effectAttributes|eleAttributes|showWord|extraEffect|targetHasEffect|extraEffectCDTime|needRemoveEffect|vfxObjStr|vfxObjAnchor┤\n"
            + "10|1|1|10000|1|1|0|0|50|0|2000|0|0|NULL|NULL|NULL|0|NULL|-1|0┤\n"
            + "20|2|1|10000|1|1|0|0|30|0|2000|0|0|NULL|NULL|NULL|0|NULL|-1|0┤\n"
            // 30: physical damage of 150% pAtk + 100; 40: hit +500 for 5 s.
            + "30|3|1|10000|2|1|3|15000|100|0|0|1|0|NULL|NULL|NULL|0|NULL|-1|0┤\n"
            + "40|4|1|10000|1|1|0|0|500|0|5000|0|0|NULL|NULL|NULL|0|NULL|-1|0┤\n",
        ["DataRelative"] = "SkillEffectData|effectType|SkillEffectTypeData|effectTypeID\n1|2|3|4\n",
    };

    // A fighter as ActorController adds one to its GameObject, in its own time group: the hidden-NPC seat, the one
    // AddActorToGO path that needs no team list (the tests set the member stats they need, then InitActorData).
    static Actor AddFighter(int timeGroup)
    {
        Actor actor = Singleton<ActorController>.Ins.AddActorToGO(new GameObject("fighter" + timeGroup), eBattleTeam.T_HidenNpc, 0, timeGroup);
        actor.memberData.Level = 1;
        return actor;
    }

    [Fact]
    public void A_timed_skill_effect_made_by_its_class_raises_the_targets_final_stat_until_its_time_runs_out()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: s_Tables));
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        Actor from = AddFighter(0), target = AddFighter(1);
        int before = BattleFormula.Get_Final_pAtk(target);
        battle.ChangeBattleState(BattleState.Fighting);

        TimeToEffect effect = Singleton<SkillEffectManager>.Ins.SetEffect(from, target, new SkillEffect(10), SkillEnum.eSkillType.active);
        Assert.IsType<pAtk_UpEffect>(effect.MyEffect);
        Assert.Equal(before + 50, BattleFormula.Get_Final_pAtk(target));

        EngineHost.Run(FrameLimit, () => battle.GetBattleTime() > 2.1f);
        Assert.Equal(before, BattleFormula.Get_Final_pAtk(target));
        Assert.Empty(Singleton<SkillEffectManager>.Ins.GetActorEffectList(target));
    }

    [Fact]
    public void An_effect_type_with_no_class_makes_no_effect_and_leaves_the_stat_alone()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: s_Tables));
        Actor from = AddFighter(0), target = AddFighter(1);
        int before = BattleFormula.Get_Final_pAtk(target);
        Singleton<BattleCenter>.Ins.ChangeBattleState(BattleState.Fighting);

        // pAtk_Down has no pAtk_DownEffect class.
        TimeToEffect effect = Singleton<SkillEffectManager>.Ins.SetEffect(from, target, new SkillEffect(20), SkillEnum.eSkillType.active);
        Assert.Null(effect);
        Assert.Equal(before, BattleFormula.Get_Final_pAtk(target));
        Assert.Empty(Singleton<SkillEffectManager>.Ins.GetActorEffectList(target));
    }

    [Fact]
    public void A_paused_battle_stops_its_clock_and_time_groups_and_fighting_again_restores_the_players_speed()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: s_Tables));
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        // As the battle's root gets it when the map has loaded.
        battle.TimeGroupController = new GameObject("BattleResRoot").AddComponent<SWP_TimeGroupController>();
        Actor first = AddFighter(0), second = AddFighter(1);
        SWP_TimedGameObject firstTime = Singleton<ActorController>.Ins.AddTimeGroupToGO(first.gameObject, first, true);
        SWP_TimedGameObject secondTime = Singleton<ActorController>.Ins.AddTimeGroupToGO(second.gameObject, second, true);
        battle.ChangeBattleState(BattleState.Fighting);
        battle.SetTimeScale(2f, true);
        EngineHost.Run(30);
        float running = battle.GetBattleTime();
        Assert.InRange(running, 1.9f, 2.1f);

        battle.SetTimeScale(0f);
        battle.SetIsPause(true);
        EngineHost.Run(30);
        Assert.True(battle.GamePause);
        Assert.Equal(running, battle.GetBattleTime());
        Assert.Equal(0f, firstTime.fCurrentSpeedPercent);
        Assert.Equal(0f, secondTime.fCurrentSpeedPercent);

        battle.SetIsPause(false);
        battle.ChangeBattleState(BattleState.Fighting);
        Assert.False(battle.GamePause);
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(1f, firstTime.fCurrentSpeedPercent);
        EngineHost.Run(15);
        Assert.InRange(battle.GetBattleTime() - running, 0.9f, 1.1f);
    }

    [Fact]
    public void Damage_grows_by_level_gap_and_a_hit_buff_on_the_target_lowers_the_attackers_real_hit_and_crit()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: s_Tables));
        Actor from = AddFighter(0), target = AddFighter(1);
        from.memberData.Level = 3;
        from.memberData.TotalPhysicalAtk = 1000;
        from.memberData.TotalHit = 0.9f;
        from.memberData.TotalCrit = 0.2f;
        target.memberData.TotalHit = 0.3f;
        from.actorData.InitActorData();
        target.actorData.InitActorData();
        Singleton<BattleCenter>.Ins.ChangeBattleState(BattleState.Fighting);

        // A hit as SkillCheck's effect is built. Physical: the sum 1000 * 150% + 100 over (1 - the attack diminished at
        // level 3, 1000 / (1000 + 3 * 2^(2 * 0.00536) * 100 + 900)) gives 2930; the level gap then gives * 1.07^2.
        TimeToEffect hit = new TimeToEffect { FromActor = from, TargetActor = target };
        hit.SetSkillEffect(new SkillEffect(30));
        Assert.Equal(2930, BattleFormula.Get_Final_pDmg(hit, false));
        Assert.Equal(3354, BattleFormula.Get_Final_Dmg(hit, false));
        float overflow;
        Assert.Equal(0.6f, BattleFormula.Get_RealHit(hit, out overflow), 4);

        // +500 hit at level 1 diminishes to 500 / 1500; the target's stats are worked out again a frame later.
        Singleton<SkillEffectManager>.Ins.SetEffect(from, target, new SkillEffect(40), SkillEnum.eSkillType.active);
        EngineHost.Run(2);
        float realHit = BattleFormula.Get_RealHit(hit, out overflow);
        Assert.Equal(0.9f - 0.3f - 1f / 3f, realHit, 4);
        Assert.Equal(0.2f + realHit, BattleFormula.Get_Final_crit(from, realHit, out overflow), 4);
    }

    [Fact]
    public void A_fight_outside_PVP_that_reaches_its_time_limit_stops_the_clock_there_and_ends_as_a_timeout_loss()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: s_Tables));
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        AddFighter(0);
        battle.battleLimitTime = 1f;
        battle.ChangeBattleState(BattleState.Fighting);

        EngineHost.Run(FrameLimit, () => battle.GetBattleState() == BattleState.AfterBattle);
        Assert.Equal(BattleState.AfterBattle, battle.GetBattleState());
        Assert.Equal(1f, battle.GetBattleTime());
        Assert.False(battle.WinTheBattle);
        Assert.Equal(2, battle.FailType);
    }
}
