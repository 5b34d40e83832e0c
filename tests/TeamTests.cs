using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Team editing on the team screen (CharacterGrowth_Steam_UIView, Role0_team) over the project's fake server
// VirtualPacket: a role taken out and put back, the last one kept, the team saved on leaving (SetTeamPacket), a team
// tab choosing the team in use (SetUseTeamIDPacket), the filter window; and the teams' own rules as the login loads them.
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
    public void A_team_of_the_wrong_size_or_a_second_team_of_the_same_number_is_refused()
    {
        TeamModule teams = LoadWithTeams();
        teams.AddPVETeam(3, new[] { 11, 12 }, 0);
        teams.AddPVETeam(1, new[] { 12, -1, -1, -1, -1 }, 0);

        Assert.False(teams.IsTeamExist(TeamType.PVE3));
        Assert.Equal(2, teams.GetAllPVETeamCount());
        Assert.Equal(new[] { 11, 12, -1, -1, -1 }, teams.GetTeam(TeamType.PVE1).GetAllMemberID());
    }

    // A role looked up before it is owned (a seat's role, say) is found once the server sends it, and updated in place.
    [Fact]
    public void A_role_looked_up_before_the_server_sends_it_is_then_found_and_updated()
    {
        FeatureTables.LoadOnFakeServer();
        RoleMainModule roles = Singleton<RoleMainModule>.Ins;
        Assert.Null(roles.GetRoleBySerialID(11));
        RoleMain added = roles.SetServerRole(Role(11, 130002600));
        RoleClass starUp = Role(11, 130002600);
        starUp.roleStar = 2;
        Assert.Same(added, roles.SetServerRole(starUp));
        Assert.Equal(2, added.StarLv);
    }

    // From the start's way in to the home, by the home's adventure button to the story stages, back to the first area,
    // its first section's page and its Ready button: the team screen for that stage.
    static void OnTheTeamScreen(Action<CharacterGrowth_Steam_UIView> test)
    {
        using (FromTheHome.Start())
        {
            Player.Tap("Adventure_Btn");
            Player.Tap("Level");
            while (Singleton<StageModule>.Ins.nowArea.areaID != 101000001) Player.Tap("PreArea_btn");
            Player.Tap("Touch");
            Player.Tap("Ready_Btn");
            Assert.Equal(102000001, Singleton<StageModule>.Ins.nowSection.sectionID);
            test(FromTheHome.Until<CharacterGrowth_Steam_UIView>());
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
            Assert.Equal("5", RoleScreens.Text(view, "NumText"));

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
