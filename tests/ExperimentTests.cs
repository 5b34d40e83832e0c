using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The experiment (research rounds): from the adventure hub through its fight, then its module's rules on the fake server.
[Collection("engine")]
public class ExperimentTests
{
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        // Two normal stages (group 2) and the final one (group 1), listed final first.
        ["ExperimentSectionData"] = "experimentSectionID|sectionName|sectionGroup┤\n671000099|魔王|1┤\n671000000|第一關|2┤\n671000001|第二關|2┤\n",
        ["ExperimentBuffData"] = "experimentBuffID┤\n673000001┤\n",
        ["ExperimentLineupData"] = "experimentLineupID┤\n672000033┤\n",
        // As the base rows, plus 121 (restores a day) and 125 (the enemies' starting energy).
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n"
            + "121|3|NULL|NULL|NULL┤\n125|2000|NULL|NULL|NULL┤\n",
    };

    static ExperimentModule Experiment { get { return Singleton<ExperimentModule>.Ins; } }

    // What CallExperimentUI sends before it opens "Experiment_Main": the week's stages, then the player's progress.
    static void LoadTheWeek()
    {
        FakeServerBoot.Boot(s_Tables);
        bool done = false;
        Experiment.SendExperimentSectionListPacket(() => Experiment.SendExperimentInfoPacket(() => done = true));
        EngineHost.Run(FrameLimit, () => done);
        Assert.True(done);
    }

    // From the home: the adventure hub's laboratory, its rooms, the team editor, "Go" and the fight in the frame loop
    // to its result.
    [Fact]
    public void The_laboratory_from_the_adventure_hub_sends_the_team_to_its_room_fights_to_the_result()
    {
        try
        {
            Home();
            ClosePopUps();
            Player.Tap("Adventure_Btn");
            Player.Tap("Experiment");
            // The week's auto-pass reward shows first.
            Assert.Contains("message_content_Text: " + Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_experiment_auto_pass_reward), Player.Screen());
            Player.Tap("black");
            string lab = Player.Screen();
            Assert.Contains("Experiment_Main_UIView (Experiment_Main(Clone))", lab);
            Assert.Contains("SectionTilteText: 第一實驗室", lab);
            // The rooms in the scroll, numbered.
            Assert.True(lab.Contains("TilteText: 第1室") && lab.Contains("TilteText: 第2室"), lab);

            Player.Tap("Ready_Btn");
            string team = Player.Screen();
            Assert.Contains("LevelText: 第一實驗室", team);
            Assert.Equal(new[] { 1222321, 1222323, 1222325, 1222326 }, Experiment.GetNowExperimentTeam());
            Player.Tap("Experiment_Btn");
            for (int i = 0; i < 40 && UnityEngine.Object.FindObjectOfType<BattleResult_ExperimentFail>() == null
                && UnityEngine.Object.FindObjectOfType<BattleResult_ExperimentUIView>() == null; i++)
                Player.Wait(500);

            // The team, sent in at the health the fake server kept, beats the level 10 lab: the win view, and the result
            // the fake server took kept the health its fighters had left.
            // The win's coins are counted from the totals the reply set (the fake server's 500 more).
            Assert.Contains("BattleResult_ExperimentUIView (BattleExp_Result_Main(Clone))\n  Text: 隊伍狀態\n  SpText: 3\n  ItemText: Items won\n  Text: 500\n", Player.Screen());
            Assert.Contains(new[] { 1222321, 1222323, 1222325, 1222326 }, sid => Experiment.GetOneRoleHpRate(sid) > 0);
        }
        finally { Player.Stop(); }
    }

    // A fight that runs out of time is lost: the fail view shows the team's health and its own energy.
    [Fact]
    public void A_lost_laboratory_fight_shows_the_teams_own_energy_on_the_fail_view()
    {
        try
        {
            Home();
            ClosePopUps();
            Player.Tap("Adventure_Btn");
            Player.Tap("Experiment");
            Player.Tap("black");
            Player.Tap("Ready_Btn");
            Player.Tap("Experiment_Btn");
            BattleCenter battle = Singleton<BattleCenter>.Ins;
            EngineHost.Run(StageFight.FrameLimit, () => battle.GetBattleState() == BattleState.Fighting);
            // A hero's skill spends the team's energy (the hero buttons stand right to left: the last one is the first hero's).
            ActorController actors = Singleton<ActorController>.Ins;
            Actor hero = actors.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our)[0];
            EngineHost.Run(StageFight.FrameLimit, () => actors.GetNowMana(eBattleTeam.T_Player) >= 1000 && hero.GetNowUseSkillType() == SkillEnum.eSkillType.none);
            UnityEngine.Object.FindObjectsOfType<BtnClickEvent>().Last(b => b.name == "HeroMain").OnPointerClick(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
            battle.battleLimitTime = battle.GetBattleTime() + 1f;
            EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<BattleResult_ExperimentFail>() != null);
            Player.RunUntilIdle();

            // The energy in thousands, as the view shows it.
            int enemyEnergy = BattleFormula.FloatToInt(actors.GetNowMana(eBattleTeam.T_Enemy) / 1000f);
            int teamEnergy = BattleFormula.FloatToInt(actors.GetNowMana(eBattleTeam.T_Player) / 1000f);
            Assert.NotEqual(enemyEnergy, teamEnergy);
            Assert.Contains("SpText: " + teamEnergy + "\n", Player.Screen());
        }
        finally { Player.Stop(); }
    }

    [Fact]
    public void A_stage_with_no_recorded_fight_starts_every_enemy_at_full_health_and_no_restores_clear_the_red_dot()
    {
        EngineHost.Reset();
        LoadTheWeek();
        Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Experiment);

        bool done = false;
        Experiment.SendExperimentInfoPacket(() => done = true);
        // The server's answer for a fresh stage: no monster list, no restores left.
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.ExperimentInfoRes,
            ExperimentInfoRes = new ExperimentInfoRes { sectionID = 671000001, role_mana = 10, restoreCount = 0 },
        });
        EngineHost.Run(FrameLimit, () => done);

        Assert.Equal(671000001, Experiment.GetNowExperimentSection());
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Experiment.GetEnemyTeamHpRate().TeamBloodList.Keys);
        Assert.True(Experiment.GetEnemyTeamHpRate().TeamBloodList.Values.All(hp => hp == 1f));
        Assert.Equal(2000, Experiment.GetEnemyTeamHpRate().TeamEnergy);
        Assert.Empty(Experiment.GetNowExperimentTeam());
        Assert.False(Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.Experiment));
    }

    [Fact]
    public void A_stage_reported_again_with_a_living_enemy_after_an_all_clear_is_no_longer_all_clear()
    {
        EngineHost.Reset();
        LoadTheWeek();
        foreach (int hp in new[] { 0, 100 })
        {
            bool done = false;
            Experiment.SendExperimentInfoPacket(() => done = true);
            ExperimentInfoRes info = new ExperimentInfoRes { sectionID = 671000001 };
            info.monsterHpList.Add(new ExperimentTeamClass { position = 1, hp = hp });
            Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.ExperimentInfoRes, ExperimentInfoRes = info });
            EngineHost.Run(FrameLimit, () => done);
            Assert.Equal(hp == 0, Experiment.IsAllClear);
        }
    }

    [Fact]
    public void The_version_check_reports_the_state_before_its_reply_so_a_second_check_finds_the_week_unchanged()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        List<Tuple<bool, bool>> answers = new List<Tuple<bool, bool>>();
        for (int i = 0; i < 2; i++)
        {
            Experiment.SendExperimentVersionPacket((open, sameVersion) => answers.Add(Tuple.Create(open, sameVersion)));
            EngineHost.Run(FrameLimit, () => answers.Count > i);
        }

        Assert.Equal(new[] { Tuple.Create(true, false), Tuple.Create(true, true) }, answers);
        Assert.Equal(1, Experiment.GetNowVersion());
        Assert.True(Experiment.GetNoewSystemIsOpen());
    }
}
