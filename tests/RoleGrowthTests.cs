using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J29: role growth: a skill upgrade as the skill view (RoleGrowth_Skill) sends it, answered by the project's fake server
// VirtualPacket, and what the reply changes in the role and the backpack.
[Collection("engine")]
public class RoleGrowthTests
{
    const int SkillPoints = 200000014;

    // One active skill (slot 2) for both roles, open from quality 1.
    static readonly Dictionary<string, string> s_Skills = new Dictionary<string, string>
    {
        ["SkillData"] = "skillID|skillName|desc|descDetail|targetDetail|remind|cooldown|mainCost|subCost|startType|singingTime|keepCount|keepTime|targetTeam|mainTarget|mainCount|subTarget|subCount|skillEffects┤\n"
            + "1|Strike|hit|hit|one|NULL|0|0|0|0|0|0|0|0|0|0|0|0|0┤\n",
        ["SkillGroupData"] = "skillGroupID|normalAtk|critAtk|activeSkill┤\n1|NULL|NULL|NULL┤\n",
        ["SkillOpenStateData"] = "skillOpenID|normalAtk|activeSkill|loopSkill|passive1Skill|passive2Skill|phase2|awakeningSkill┤\n1|1|1|1|1|1|1|1┤\n",
    };
    const string SkillLinks = "SkillGroupData|activeSkill|SkillData|skillID\n1\n"
        + "RoleInfoData|skillGroup|SkillGroupData|skillGroupID\n1|1\n"
        + "RoleInfoData|skillOpenID|SkillOpenStateData|skillOpenID\n1|1\n";

    // As LoginModule stores the login reply: the backpack, then the roles.
    static RoleMain LoadWithRole(int skillPoints)
    {
        FeatureTables.LoadOnFakeServer(s_Skills, SkillLinks);
        Singleton<ItemModule>.Ins.AddItemInLogin(new ItemClass { itemSid = 501, itemID = SkillPoints, itemAmount = skillPoints });
        Singleton<RoleMainModule>.Ins.InitialAllRole(new List<RoleClass>
        {
            new RoleClass { roleSid = 11, roleID = 130002600, roleLV = 1, roleStar = 1, skillsLV = RPSUtility.Convert.ToDefaultSkillClz() },
        });
        return Singleton<RoleMainModule>.Ins.GetRoleBySerialID(11);
    }

    [Fact]
    public void A_skill_upgrade_on_the_fake_server_raises_the_skill_and_takes_a_skill_point()
    {
        RoleMain role = LoadWithRole(5);
        Assert.Equal(1, role.GetSkill(SkillEnum.eSkillType.active).Level);

        // As the skill view's "+" builds it: the role, the skill, the levels to add.
        RoleGrowthNetWorkModule.SkillUpgradeReq request = RoleGrowthNetWorkModule.SkillUpgradeReq.ToCreate(role);
        request.SetType(SkillEnum.eSkillType.active);
        request.SetImproveLv(1);
        bool answered = false;
        request.ResponseAction += () => answered = true;
        Singleton<RoleGrowthNetWorkModule>.Ins.UpgradeSkill(request);
        Assert.Equal(1, request.Packet.skillPlace);                 // server places start at 0 for the first upgradable skill
        Assert.Equal(new[] { 2 }, request.Packet.targetLV);
        EngineHost.Run(FrameLimit, () => answered);

        Assert.True(answered);
        Assert.Equal(2, role.GetSkill(SkillEnum.eSkillType.active).Level);
        Assert.Equal(4, Singleton<ItemModule>.Ins.GetItem(SkillPoints).amount);
    }
}
