using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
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
}
