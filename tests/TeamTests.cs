using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J28: team editing: the teams the login reply gives, saving an edited team (SetTeamPacket) and choosing the team in use
// (SetUseTeamIDPacket) on the project's fake server VirtualPacket, as the team view (CharacterGrowth_Steam_UIView) does.
[Collection("engine")]
public class TeamTests
{
    static RoleClass Role(int sid, int id)
    {
        return new RoleClass { roleSid = sid, roleID = id, roleLV = 1, roleStar = 1, skillsLV = RPSUtility.Convert.ToDefaultSkillClz() };
    }

    // As LoginModule stores the login reply: the roles, then each team with -1 for an empty seat.
    static TeamModule LoadWithTeams()
    {
        FeatureTables.LoadOnFakeServer();
        Singleton<RoleMainModule>.Ins.InitialAllRole(new List<RoleClass> { Role(11, 130002600), Role(12, 130000100) });
        TeamModule teams = Singleton<TeamModule>.Ins;
        teams.AddPVETeam(1, new[] { -1, 11, -1, 12, -1 }, 1);
        teams.AddPVETeam(2, new[] { -1, -1, -1, -1, -1 }, 0);
        return teams;
    }

    [Fact]
    public void A_saved_team_goes_to_the_fake_server_and_its_roles_then_count_as_in_a_team()
    {
        TeamModule teams = LoadWithTeams();
        Assert.Equal(new[] { 11, 12, -1, -1, -1 }, teams.GetPVE_InUseTeam().GetAllMemberID());   // packed to the front
        Assert.True(teams.IsRoleInTeamBy(12));

        // The view edits the team in use, then sends its seats.
        SetTeam edit = teams.Get_SetTeam(eEditTeamType.PVE);
        edit.Arr_TeamRole = new[] { 11, -1, -1, -1, -1 };
        Team team = teams.SetTeam(edit);
        Assert.Null(team.GetAllMember()[1]);
        SetTeamPacket packet = new SetTeamPacket { teamID = (int)team.teamType };
        packet.roleSid.AddRange(team.GetAllMemberID());
        RootPacket reply = null;
        Singleton<NetWorkModule>.Ins.SendPacket(packet, root => reply = root);
        EngineHost.Run(FrameLimit, () => reply != null);

        Assert.Equal(0, reply.SetTeamRes.errorCode);
        Assert.True(teams.IsRoleInTeamBy(12));            // the cache still holds the old seats until the reply is applied
        teams.SetCacheLanrerel_InTeamRole();
        Assert.False(teams.IsRoleInTeamBy(12));
        Assert.True(teams.IsRoleInTeamBy(11));
    }

    [Fact]
    public void Choosing_another_team_on_the_fake_server_leaves_only_that_team_in_use()
    {
        TeamModule teams = LoadWithTeams();
        SetTeam edit = teams.Get_SetTeam(eEditTeamType.PVE);
        int? code = null;
        Singleton<RoleGrowthNetWorkModule>.Ins.SetUseTeamID((int)TeamType.PVE2, c => code = c);
        EngineHost.Run(FrameLimit, () => code != null);

        Assert.Equal(0, code);
        Assert.Equal(TeamType.PVE2, teams.GetPVE_InUseTeam().teamType);
        Assert.False(teams.GetTeam(TeamType.PVE1).isInUse);
        Assert.Equal(TeamType.PVE2, edit.eTeamType);      // the open edit follows the team in use
    }

    [Fact]
    public void A_team_of_the_wrong_size_or_a_second_team_of_the_same_number_is_refused()
    {
        TeamModule teams = LoadWithTeams();
        teams.AddPVETeam(3, new[] { 11, 12 }, 0);
        teams.AddPVETeam(1, new[] { 12, -1, -1, -1, -1 }, 0);

        Assert.False(teams.IsTeamExist(TeamType.PVE3));
        Assert.Equal(2, teams.GetAllPVETeamCount());
        Assert.Equal(new[] { 11, 12, -1, -1, -1 }, teams.GetTeam(TeamType.PVE1).GetAllMemberID());
    }

    // The first section (on the home's forest map) with its star conditions, as the stages will ship them (J37): a
    // section's Ready button opens the team screen for it. The test adds them to the shipped tables until then.
    static readonly Dictionary<string, string> s_Section = new Dictionary<string, string>
    {
        ["StageSectionData"] = "sectionID|sectionName|areaID|next|unlockSectionID|mapBonus|sectionBubbleTip|sectionIcon|mapAssetID|beforeMovieID|"
            + "beforeMovieEasterEggID|beforeMovieEasterEgg2ID|afterMovieID|afterMovieEasterEggID|afterMovieEasterEgg2ID|useMapPath|enemyGroup1|"
            + "enemyGroup2|enemyGroup3|suggestCP|energyCost|rewardID|chgToObjID|limitItemMax|limitRefresh|sweepRequireItemAmount|"
            + "sweepRequireItem|sweepRewardID|bonusGroupExp|bonusExp|starCondition1|starCondition2|starCondition3|camera|bgm|sectionPassTip|"
            + "sectionPassRoleRCMD|beneficial|adverse┤\n"
            + "102000001|森林入口|NULL|NULL|NULL|NULL|0|1|Stage_Forest|-1|-1|-1|-1|-1|-1|1|NULL|NULL|NULL|100|6|NULL|0|5|0|0|NULL|0|10|10|"
            + "NULL|NULL|NULL|NULL|A-Fight1|-1|-1|NULL|NULL┤\n",
        ["StageStarConditionData"] = "starConditionID|conditionType|depiction|value┤\n1|1|通過關卡|0┤\n2|2|三名以上角色存活|3┤\n3|3|30秒內通過關卡|30┤\n",
        // Its links: the shipped area, and the star conditions.
        ["DataRelative"] = "StageSectionData|areaID|StageAreaData|areaID\n101000001\n" + string.Concat(Enumerable.Range(1, 3).Select(i => "StageSectionData|starCondition" + i + "|StageStarConditionData|starConditionID\n" + i + "\n")),
    };

    // From the start's way in to the home, then as the first section's Ready button does (SectionReady_OB): the section
    // chosen, the team screen called for a stage team, on the section's map (the home's backdrop).
    static void OnTheTeamScreen(Action<CharacterGrowth_Steam_UIView> test)
    {
        using (new RoleScreens(s_Section))
        {
            Singleton<StageModule>.Ins.nowSection = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(ExcelEnum.StageSectionData.sectionID, 102000001);
            Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, ui => { }, eEditTeamType.PVE);
            RoleScreens.Idle();
            test(RoleScreens.Find<CharacterGrowth_Steam_UIView>());
        }
    }

    static int[] InUse() { return Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMemberID(); }

    // A tap on the list's cell of that role, the list scrolled down to it (it shows only the cells in view).
    static void TapRole(CharacterGrowth_Steam_UIView view, int sid)
    {
        LoopVerticalScrollRect list = Child(view, "FriendMask").GetComponent<LoopVerticalScrollRect>();
        for (int first = 0; first < list.totalCount; first++)
        {
            list.RefillCells(first);
            EditTeamUIView_Base.MyHeroMember cell = view.GetComponentsInChildren<EditTeamUIView_Base.MyHeroMember>().FirstOrDefault(c => c.RoleMain.serialID == sid);
            if (cell == null) continue;
            RoleScreens.Tap(cell, "Image_Btn");
            return;
        }
        Assert.Fail("no cell for role " + sid);
    }

    [Fact]
    public void The_team_screen_takes_roles_out_and_back_keeps_the_last_one_and_saves_the_team_on_leaving()
    {
        OnTheTeamScreen(view =>
        {
            int[] team = InUse();
            Assert.Equal(5, team.Count(sid => sid != -1));
            Assert.Equal("開始戰鬥", RoleScreens.Text(view, "StartText"));
            Assert.Equal("6", RoleScreens.Text(view, "NumText"));

            TapRole(view, team[1]);
            Assert.DoesNotContain(team[1], InUse());
            TapRole(view, team[1]);
            Assert.Contains(team[1], InUse());

            foreach (int sid in team.Skip(1)) TapRole(view, sid);
            Assert.Equal(new[] { team[0], -1, -1, -1, -1 }, InUse());
            TapRole(view, team[0]);
            Assert.Equal("隊伍至少要有一名角色", DialogText());
            Assert.Contains(team[0], InUse());
            RoleScreens.Tap(RoleScreens.Find<Global_TextDialog_UIView>(), "Btn_confirm");

            // Leaving sends the team (SetTeamPacket); the screen closes once the fake server has taken it, and a role
            // left out (in no other team) is in no team.
            Player.Tap("Return_Btn");
            Assert.False(Singleton<TeamModule>.Ins.IsRoleInTeamBy(team[4]));
            Assert.True(Singleton<TeamModule>.Ins.IsRoleInTeamBy(team[0]));
            Assert.Null(RoleScreens.Find<CharacterGrowth_Steam_UIView>());
        });
    }

    [Fact]
    public void A_team_number_tab_makes_that_team_the_one_in_use()
    {
        OnTheTeamScreen(view =>
        {
            RoleScreens.Tap(Child(view, "select_off_2").transform, "Btn");
            Assert.Equal(TeamType.PVE2, Singleton<TeamModule>.Ins.GetPVE_InUseTeam().teamType);
            Assert.Equal(2, InUse().Count(sid => sid != -1));
        });
    }

    [Fact]
    public void The_filter_window_narrows_the_list_to_the_attack_type_picked()
    {
        OnTheTeamScreen(view =>
        {
            LoopVerticalScrollRect list = Child(view, "FriendMask").GetComponent<LoopVerticalScrollRect>();
            Assert.Equal(Singleton<RoleMainModule>.Ins.GetAllRole().Count, list.totalCount);

            // The roles' attack type (RoleAttributeTypeData 1) is not the physical one.
            Player.Tap("Select_Btn");
            RoleSequence_UIView_CBT2 filter = RoleScreens.Find<RoleSequence_UIView_CBT2>();
            RoleScreens.Tap(filter, "Phy_Btn");
            RoleScreens.Tap(filter, "ok_btn");
            Assert.Null(RoleScreens.Find<RoleSequence_UIView_CBT2>());
            Assert.Equal(0, list.totalCount);
        });
    }
}
