using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The battle engine's core as the game calls it: fighters added by ActorController, skill effects ticked by
// SkillEffectManager into their *Effect classes, the BattleFormula stats that read them, and BattleCenter's state,
// clock, speed and pause through the SWP time groups.
[Collection("engine")]
public class BattleTests
{
    const int FrameLimit = 600;

    // A vector and itself, or one twice as long: their normalized dot product rounds to just over 1.
    [Fact]
    public void The_angle_between_two_vectors_of_one_direction_is_zero()
    {
        Assert.Equal(0f, MathFormula.GetTwoVectorAngle(new Vector3(1f, 0f, 4f), new Vector3(1f, 0f, 4f)));
        Assert.Equal(0f, MathFormula.GetTwoVectorAngle(new Vector3(1f, 0f, 4f), new Vector3(2f, 0f, 8f)));
        Assert.Equal(90f, MathFormula.GetTwoVectorAngle(Vector3.right, Vector3.forward), 3);
    }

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
        // True damage is the sum alone, its flat 100 counted once.
        Assert.Equal(1600, BattleFormula.Get_Final_trueDmg(hit, false));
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
    public void An_instant_damage_effect_hits_once_though_its_effect_is_checked_again()
    {
        // 31: the damage of 30 with no extra effect and no target effect to check.
        Dictionary<string, string> tables = new Dictionary<string, string>(s_Tables);
        tables["SkillEffectData"] += "31|3|1|10000|2|1|3|15000|100|0|0|1|0|NULL|-1|-1|0|NULL|-1|0┤\n";
        tables["DataRelative"] = tables["DataRelative"].Replace("1|2|3|4\n", "1|2|3|4|3\n");
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: tables));
        Actor from = AddFighter(0), target = AddFighter(1);
        from.memberData.TotalPhysicalAtk = 100;
        from.memberData.TotalHit = 10f;
        target.memberData.TotalHP = 100000;
        target.memberData.RoleMain = new RoleMain(130000100);
        from.actorData.InitActorData();
        target.actorData.InitActorData();
        // The damage numbers' holder, as the battle's load makes it.
        FieldInfo dmgInfo = typeof(ActorController).GetField("m_dmgInfo", BindingFlags.Instance | BindingFlags.NonPublic);
        dmgInfo.SetValue(Singleton<ActorController>.Ins, System.Activator.CreateInstance(dmgInfo.FieldType, true));
        Singleton<BattleCenter>.Ins.ChangeBattleState(BattleState.Fighting);

        Singleton<SkillEffectManager>.Ins.SetEffect(from, target, new SkillEffect(31), SkillEnum.eSkillType.active);
        int afterHit = target.actorData.Hp;
        Assert.True(afterHit < 100000);
        // The hit came at the battle's time 0, which the effects' check on the next frames takes for a hit not made yet.
        EngineHost.Run(3);
        Assert.Equal(afterHit, target.actorData.Hp);
    }

    static T Find<T>() where T : Component { return Object.FindObjectOfType<T>(); }

    // The fight of the first stage (two waves, the boss last) from its request to its result, then back.
    [Fact]
    public void A_stage_fight_runs_from_its_request_through_both_waves_to_the_result_view_and_back()
    {
        ShopHome.Home();
        int coins = Singleton<PlayerModule>.Ins.coins.amount;
        StageFight.Request(102000001);
        EngineHost.Run(StageFight.FrameLimit, () => Find<Battle_PVEUIView>() != null);
        Assert.Equal(2, Singleton<BattleCenter>.Ins.TotalWave);
        EngineHost.Run(StageFight.FrameLimit, () => Find<BattleResult_UIView>() != null);
        Player.RunUntilIdle();

        Assert.True(Singleton<BattleCenter>.Ins.WinTheBattle);
        FightingResultPacket sent = StageFight.Sent<FightingResultPacket>();
        Assert.Equal(1, sent.winLose);
        Assert.Equal(new List<int> { 1, 1, 1 }, sent.starCount);
        Assert.Equal(coins + 500, Singleton<PlayerModule>.Ins.coins.amount);
        string screen = Player.Screen();
        Assert.Contains("BattleResult_UIView (BattleResult_Main(Clone))", screen);
        Assert.Contains("Win within 60 seconds", screen);

        Player.Tap("Btn_Leave");
        ClosePopUps();
        Assert.Null(Find<BattleResult_UIView>());
        Assert.Null(Find<Battle_PVEUIView>());
        // The fighters are gone; the map stays as the home screen's backdrop (the last stage's map), its hero stand back.
        Assert.Empty(Object.FindObjectsOfType<Actor>());
        Assert.True(GameObject.Find("home_hero").activeInHierarchy);
        Assert.NotNull(Find<Home_UIView>());
    }

    // A win's reply brings the team's roles with the experience they now have: the result counts each role's gain from
    // the experience it had before, and shows the team from there.
    [Fact]
    public void A_won_stage_fight_credits_each_role_with_the_experience_its_reply_brings()
    {
        StageFight.Fighting(102000001);
        RoleMain role = Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMember()[0];
        int before = role.Exp;
        EngineHost.Run(StageFight.FrameLimit, () => StageFight.Sent<object>() is FightingResultPacket);
        RoleClass gained = RPSUtility.Convert.ToRoleClass(role);
        gained.roleExp = before + 100;
        FightingResultRes res = new FightingResultRes();
        res.rewardList.Add(new GetObjClass());
        res.rewardList[0].roleList.Add(gained);
        res.costList.Add(new GetObjClass());
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.FightingResultRes,
            FightingResultPacket = StageFight.Sent<FightingResultPacket>(),
            FightingResultRes = res,
        });
        EngineHost.Run(StageFight.FrameLimit, () => Find<BattleResult_UIView>() != null);
        Player.RunUntilIdle();

        Assert.Equal(before + 100, role.Exp);
        Assert.Equal(100, Singleton<BattleResultModule>.Ins.RoleExp[role.serialID]);
        Assert.Equal(before, Singleton<BattleResultModule>.Ins.RoleListExp[0]);
    }

    // The HUD's buttons: pause and continue, the speed, auto, and a hero's active skill cast by a tap on its button.
    [Fact]
    public void The_fights_HUD_pauses_and_resumes_speeds_up_turns_auto_on_and_casts_a_heros_skill_on_a_tap()
    {
        BattleCenter battle = StageFight.Fighting(102000001);

        // The HUD's buttons are clicked at once and the frames run on (Player.Tap waits for an idle game, which the home
        // screen's login pop-ups without views keep from coming).
        Battle_PVEUIView hud = Find<Battle_PVEUIView>();
        Scene.Click(hud, "Btn_Pause");
        EngineHost.Run(2);
        float paused = battle.GetBattleTime();
        EngineHost.Run(30);
        Assert.True(Scene.Child(hud, "PausePage_Root").activeSelf);
        Assert.Equal(paused, battle.GetBattleTime());
        Scene.Click(hud, "Btn_Continue");
        EngineHost.Run(30);
        Assert.False(Scene.Child(hud, "PausePage_Root").activeSelf);
        Assert.True(battle.GetBattleTime() > paused);

        Scene.Click(hud, "Btn_X1Speed");
        Assert.Equal(1.5f, Time.timeScale);
        Scene.Click(hud, "Btn_AutoFight");
        Assert.True(battle.AutoFight);
        Scene.Click(hud, "Btn_AutoOn");
        Assert.False(battle.AutoFight);

        // The hero buttons stand right to left: the last one is the first hero's.
        Actor hero = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our)[0];
        EngineHost.Run(StageFight.FrameLimit, () => Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player) >= 1000 && hero.GetNowUseSkillType() == SkillEnum.eSkillType.none);
        int mana = Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player);
        Find<Battle_PVEUIView>().GetComponentsInChildren<BtnClickEvent>().Last(b => b.name == "HeroMain").OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.Equal(SkillEnum.eSkillType.active, hero.GetNowUseSkillType());
        Assert.Equal(mana - 1000, Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player));
    }

    // A fight that runs out of time is lost: the fail view, and the result sent as the code's time-out value.
    [Fact]
    public void A_stage_fight_that_runs_out_of_time_ends_in_the_fail_view()
    {
        BattleCenter battle = StageFight.Fighting(102000001);
        battle.battleLimitTime = battle.GetBattleTime() + 1f;
        EngineHost.Run(StageFight.FrameLimit, () => Find<BattleResult_Fail_UIView>() != null);
        Player.RunUntilIdle();

        // The clock stops at the limit.
        Assert.Equal(battle.battleLimitTime, battle.GetBattleTime());
        Assert.False(battle.WinTheBattle);
        Assert.Equal(2, battle.FailType);
        Assert.Equal(-3, StageFight.Sent<FightingResultPacket>().winLose);
        Assert.Contains("buttons: Btn_info, Btn_Leave, Btn_Replay", Player.Screen());
    }

    // Auto on: the heroes cast their skills on their own, each cut-in pausing the others until its effect has played
    // (with this seed a hero's cut-in once used a strike effect left still in its pool, and held the pause to the time
    // limit), and the fight is won in time.
    [Fact]
    public void A_stage_fight_with_auto_on_goes_through_the_heros_cut_ins_to_its_result()
    {
        BattleCenter battle = StageFight.Fighting(102000001);
        UnityEngine.Random.InitState(10);
        Scene.Click(Find<Battle_PVEUIView>(), "Btn_AutoFight");
        EngineHost.Run(StageFight.FrameLimit, () => Find<BattleResult_UIView>() != null || Find<BattleResult_Fail_UIView>() != null);

        Assert.True(battle.WinTheBattle);
    }

    [Fact]
    public void A_dodge_buff_raises_the_targets_dodge()
    {
        Dictionary<string, string> tables = new Dictionary<string, string>(s_Tables);
        tables["SkillEffectTypeData"] += "5|128|ddg_Per_Up|5|NULL|NULL|-1|-1|0|0|0|5|0|NULL|NULL┤\n";
        tables["SkillEffectData"] += "50|5|1|10000|1|1|0|2500|0|0|5000|0|0|NULL|NULL|NULL|0|NULL|-1|0┤\n";
        tables["DataRelative"] = tables["DataRelative"].Replace("1|2|3|4\n", "1|2|3|4|5\n");
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: tables));
        Actor from = AddFighter(0), target = AddFighter(1);
        Singleton<BattleCenter>.Ins.ChangeBattleState(BattleState.Fighting);
        Assert.Equal(0f, BattleFormula.Get_Final_ddg_Per(target));

        Singleton<SkillEffectManager>.Ins.SetEffect(from, target, new SkillEffect(50), SkillEnum.eSkillType.active);
        Assert.Equal(0.25f, BattleFormula.Get_Final_ddg_Per(target), 4);
    }

    // The tutorial battle (Battle.PVE_ForTutorial): a new player who takes the first battle gets the words before it, the
    // opening scene OPScenes_00, then the fight on the tutorial section, where BattleTurtoise's steps (the teaching
    // 890000101) pause for the first hero's skill, the second's, then the third's awakening; the Warden's awakening ends
    // the lesson and the fight, and the scene after it leads to the naming window.
    [Fact]
    public void A_new_player_who_takes_the_first_battle_plays_its_lesson_to_the_naming_window()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        foreach (string name in new[] { "Btn_Traditional", "Btn_yes", "Toggle_CheckBox", "Toggle_agree", "Btn_Visitor", "AlphaCoverBG", "Btn_EnterGame", "Btn_ok" })
            Player.Tap(name);

        // The words, a plain prefab of the UI creator; their full-screen area takes a tap after 1.5 s. The opening scene
        // plays before the fight: at its end its control's callback logs the 2D camera's return.
        Assert.Contains("BeforeBattleTutorial(Clone)\n  DialogText: Monsters ahead! Show them what you can do.\n  buttons: bg", Player.Screen().Replace("\r", ""));
        List<string> logs = new List<string>();
        Application.LogCallback listen = (text, stack, type) => logs.Add(text);
        Application.logMessageReceivedThreaded += listen;
        Player.Tap("bg");
        Application.logMessageReceivedThreaded -= listen;
        Assert.Contains("設定2D Camera為true", logs);

        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => battle.GetBattleState() == BattleState.Fighting);
        Assert.True(battle.GetIsTurtorial());
        Assert.Null(Object.FindObjectOfType<BattleTurtoise_SceneControl>());
        Assert.Equal(4, Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them).Length);

        TeachingModule teaching = Singleton<TeachingModule>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => battle.GetTurtorial().IsCanTouchUI);
        // The HUD takes the step's teach button on its next frames.
        EngineHost.Run(30);
        Assert.Equal("23_01", teaching.GetCurrentEnableTeachingInputID());
        // The first hero's skill button, the fifth HeroMain on screen.
        Player.Tap("HeroMain", 5);
        Assert.Equal("23_02", teaching.GetCurrentEnableTeachingInputID());
        Assert.False(battle.GetTurtorial().IsCanTouchUI);

        // The first hero's skill guards him; when his barrier ends the next step waits for the second hero's skill, then
        // the third step for the third hero's awakening, a swipe up on his button.
        EngineHost.Run(StageFight.FrameLimit, () => battle.GetTurtorial().IsCanTouchUI);
        Player.Tap("HeroMain", 4);
        Assert.Equal("23_03", teaching.GetCurrentEnableTeachingInputID());
        EngineHost.Run(StageFight.FrameLimit, () => battle.GetTurtorial().IsCanTouchUI);
        Player.Swipe("HeroMain", 3);
        Assert.Equal(TeachingModule.FighttingBtnID, teaching.GetCurrentEnableTeachingInputID());

        // The Warden's awakening, forced by the last step, ends the lesson and the fight before its time runs out; the
        // scene after it (OPScenes_01) leads home, to the naming window.
        EngineHost.Run(StageFight.FrameLimit, () => !teaching.isTeachingID_CanBeTrigger(890000101));
        Assert.True(battle.GetBattleTime() < battle.GetBattleSettingValue(eBattleSettingsData.BattleLimitTime) / 1000f);
        EngineHost.Run(StageFight.FrameLimit, () => Object.FindObjectOfType<Global_MainUI_ChangeName>() != null);
        Player.RunUntilIdle();
        // The naming window on top, its name field where the player types the name.
        string screen = Player.Screen();
        Assert.StartsWith("Global_MainUI_ChangeName (Global_MainUI_ChangeName(Clone))", screen);
        Assert.Contains("  Bg_blackcontent: ", screen);
    }
}

// The stage fight as the game starts it: a new player at the home screen (the start's taps), the stage's last section
// synced, the section chosen, and its fight requested as the team screen's fight button does.
static class StageFight
{
    public const int FrameLimit = 6000;

    public static void Request(int sectionID)
    {
        StageModule stage = Singleton<StageModule>.Ins;
        Scene.Await(done => stage.SyncGetLastSection(done));
        stage.nowSection = stage.GetSectionBySectionID(sectionID);
        stage.SyncFightingRequest(sectionID, code => Assert.Equal(0, code));
    }

    // From the home screen into the section's fight, until its HUD shows and the fighting has begun.
    public static BattleCenter Fighting(int sectionID)
    {
        ShopHome.Home();
        Request(sectionID);
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_PVEUIView>() != null && battle.GetBattleState() == BattleState.Fighting);
        return battle;
    }

    // The request the fake server took last (NetWorkModule keeps it to copy it into the reply).
    public static T Sent<T>() where T : class
    {
        FieldInfo sent = typeof(NetWorkModule).GetField("m_lastSendSubPacket_WitchWaittingForRes", BindingFlags.Instance | BindingFlags.NonPublic);
        return (T)sent.GetValue(Singleton<NetWorkModule>.Ins);
    }
}
