using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J42: the experiment (research rounds) on the fake server.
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

    [Fact]
    public void The_section_list_and_info_set_the_weeks_stages_both_sides_health_the_team_and_the_restores()
    {
        EngineHost.Reset();
        LoadTheWeek();

        // Normal stages come first, then the final one, each paired in order with the server's lineup and buff.
        Assert.Equal(new[] { 671000000, 671000001, 671000099 }, Experiment.GetAllWeekEnemyData().Select(s => s.ExPerimentSectionID));
        Assert.Equal(672000033, Experiment.GetAllWeekEnemyData()[2].ExPerimentLineUpID);
        Assert.Equal(3, Experiment.GetSectionIsNumber(671000099));
        Assert.Equal(671000000, Experiment.GetNowExperimentSection());
        Assert.Equal(1, Experiment.ExperimentAutoReward);
        Assert.Equal(456, Experiment.AllAutoReward[0].itemList[1].itemAmount);

        // Health comes as whole percentages.
        Assert.Equal(0.5f, Experiment.GetOneEnemyTeamHpRate(3));
        Assert.Equal(4250, Experiment.GetEnemyTeamHpRate().TeamEnergy);
        Assert.Equal(0.7f, Experiment.GetOneRoleHpRate(1222327));
        Assert.Equal(0f, Experiment.GetOneRoleHpRate(42));
        // Only roles flagged as in the team make the team.
        Assert.Equal(new[] { 1222321, 1222323, 1222325, 1222326 }, Experiment.GetNowExperimentTeam());
        Assert.Equal(1, Experiment.GetAllReset());
        Assert.Equal(3, Experiment.GetMaxRestCount());
        Assert.Equal(1, Experiment.GetFinallyCount());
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
