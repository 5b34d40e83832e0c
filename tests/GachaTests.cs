using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J27: gacha (draw card): the machine list from the server joined with its settings, a draw on the project's fake
// server VirtualPacket, and the reward box the result screen reads.
[Collection("engine")]
public class GachaTests
{
    const int FrameLimit = 200000;
    const int HeroMachine = 252000002;

    // The hero machine: single and ten draws open, 3 free draws 10 minutes apart, in group 1.
    static readonly Dictionary<string, string> s_Machines = new Dictionary<string, string>
    {
        ["DrawMachineGroupData"] = "drawMachineGroupID|groupIcon|activityName|activityTip|groupPriority|groupBackground|activityScheduleStartDate|activityScheduleEndDate|stringValue|reset|needItemID┤\n"
            + "1|NULL|NULL|-1|1|NULL|NULL|NULL|NULL|0|-1┤\n",
        ["DrawMachineData"] = "drawMachineID|drawMachineGroupID|groupTopCap|drawPlanBSwitch|machineType|featureList|drawSinglePhase1|drawSinglePhase2|drawSinglePhase3|phase3UpperBound|drawTenReward|drawGainBonusA|drawBonusAmountA|drawBonusTipA|drawGainBonusB|drawBonusAmountB|drawBonusTipB|drawCoin0PlanA|drawRequire0PlanA|drawCoinPlanA|drawRequirePlanA|drawTimesPlanA|drawGuaranteeTipPlanA|drawFreeTimes|drawFreeTimesCD|drawCoin0PlanB|drawRequire0PlanB|drawCoinPlanB|drawRequirePlanB|drawTimesPlanB|drawGuaranteeTipPlanB┤\n"
            + HeroMachine + "|1|1|3|1|-1|0|0|0|0|0|NULL|0|-1|NULL|0|-1|NULL|0|NULL|100|1|-1|3|600|NULL|0|NULL|1000|10|-1┤\n",
    };
    const string MachineLinks = "DrawMachineData|drawMachineGroupID|DrawMachineGroupData|drawMachineGroupID\n1\n";

    static List<DrawMachine> Machines(DrawCardModule draw)
    {
        List<DrawMachine> machines = null;
        draw.RequestDrawMachineData(list => machines = list);
        EngineHost.Run(FrameLimit, () => machines != null);
        Assert.NotNull(machines);
        return machines;
    }

    [Fact]
    public void A_single_draw_on_the_fake_server_gives_the_new_role_and_uses_up_a_free_draw()
    {
        FeatureTables.LoadOnFakeServer(s_Machines, MachineLinks);
        DrawCardModule draw = Singleton<DrawCardModule>.Ins;
        DrawMachine hero = Assert.Single(Machines(draw));
        Assert.Equal(HeroMachine, hero.MachineID);
        Assert.Equal(1, hero.GetRemainFreeDrawCount());     // 3 free draws, 2 used, the last long ago: the home icon shows a dot
        Assert.True(Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.DrawCard));

        DrawExpense expense = new DrawExpense { DrawMachineId = HeroMachine, eDrawType = eDrawPlane.SingleDraw };
        GetObjClass got = null;
        bool failed = false;
        draw.RequestDrawReward(expense, obj => got = obj, () => failed = true);
        EngineHost.Run(FrameLimit, () => got != null || failed);

        Assert.False(failed);
        Assert.Equal(130002600, Assert.Single(got.roleList).roleID);
        Assert.True(expense.UnknowBox.IsGetNewRole());
        Assert.Equal(new[] { 130002600 }, expense.UnknowBox.ToRole_Display().Select(r => r.RoleMainID));
        Assert.Equal(0, draw.GetDrawMachine(HeroMachine).GetRemainFreeDrawCount());
    }

    [Fact]
    public void A_machine_the_server_lists_without_a_settings_row_is_left_out_and_shows_no_dot()
    {
        Dictionary<string, string> tables = new Dictionary<string, string>(s_Machines);
        tables["DrawMachineData"] = s_Machines["DrawMachineData"].Replace(HeroMachine.ToString(), "252000099");
        FeatureTables.LoadOnFakeServer(tables, MachineLinks);

        Assert.Empty(Machines(Singleton<DrawCardModule>.Ins));
        Assert.False(Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.DrawCard));
    }
}

// Tables and the fake-server start shared by the feature tests (gacha, team, role growth, equipment, backpack, gems):
// two roles (130002600 and 130000100) with just the settings a role needs to be built and rated, and the
// OtherSettingsData rows those read (2: gem bag size, 5: most skill points, 6: top role level, 86: the "not set"
// mark, 88: the skill display mask).
static class FeatureTables
{
    static readonly Dictionary<string, string> s_Roles = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n2|3|NULL|NULL|NULL┤\n5|20|NULL|NULL|NULL┤\n6|60|NULL|NULL|NULL┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n86|-1|NULL|NULL|NULL┤\n88|111111111|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["RoleExpData"] = "LV|expSum┤\n1|100┤\n2|300┤\n3|-1┤\n",
        ["RoleStarGrowData"] = "ID|starGrow1|starGrow2|starGrow3|starGrow4|starGrow5|starGrow6┤\n1|100|200|300|400|500|600┤\n",
        ["RoleAbilityData"] = "ID|baseDmg|baseDmgGrow|HP|HPGrow|physicalAtk|physicalAtkGrow|magicAtk|magicAtkGrow|physicalDef|physicalDefGrow|magicDef|magicDefGrow┤\n"
            + "1|10|NULL|100|NULL|10|NULL|10|NULL|10|NULL|10|NULL┤\n",
        ["RoleElementData"] = "elementID|elementType|elementName|elementAssetId|windAtk_per|earthAtk_per|waterAtk_per|fireAtk_per|lightAtk_per|darkAtk_per|windDef_per|earthDef_per|waterDef_per|fireDef_per|lightDef_per|darkDef_per┤\n"
            + "1|1|wind|NULL|0|0|0|0|0|0|0|0|0|0|0|0┤\n",
        ["RoleStarPlusData"] = "roleStarValue|roleStarGroup|roleNowStar|roleStarPlus_per┤\n1|1|1|0┤\n",
        ["RoleStarUpData"] = "starLV|roleQualification|costItemID|costItemAmount|moneyCost┤\n1|NULL|NULL|10|100┤\n2|NULL|NULL|20|200┤\n",
        ["RoleQualificationData"] = "roleQualificationID|qualificationPrint|roleStatePowerRate|expDemandRate|skillCoinDemandRate┤\n1|1|100|100|100┤\n",
        ["RoleInfoData"] = "roleID|jobType|starPlusGroup|sex|attributeType|roleAttributeType|bodySize|roleShred|initialStar|initialRoleMainID┤\n"
            + "130002|NULL|NULL|1|1|NULL|1|0|1|130002600┤\n130000|NULL|NULL|1|1|NULL|1|0|1|130000100┤\n",
        ["RoleMainData"] = "roleMainID|qualityUpMaterial|info|tipInfo|roleAbility|element|quality|miniLvQualityUp|maxiLvQualityUp|miniStarQualityUp|qualityUpRoleSubID|givingSkin|roleModelID|roleModelID_Battle|roleModelID_Story|qualityTitle|radarHP|radarDMG_star1|radarDMG_star2|radarDMG_star3|radarDMG_star4|radarDMG_star5|radarDMG_star6|radarPATK|radarPDEF|radarMDEF|roleQualification|bonusCPPercent┤\n"
            + "130002600|NULL|NULL|NULL|NULL|NULL|1|1|1|1|0|NULL|m|m|m|t|0|0|0|0|0|0|0|0|0|0|NULL|0┤\n"
            + "130000100|NULL|NULL|NULL|NULL|NULL|1|1|1|1|0|NULL|m|m|m|t|0|0|0|0|0|0|0|0|0|0|NULL|0┤\n",
    };

    const string RoleLinks = "AstrolabeInlayData|colorID|AstrolabeColorLimitData|colorID\n2|3|9\n"
        + "RoleMainData|info|RoleInfoData|roleID\n130002|130000\n"
        + "RoleMainData|roleQualification|RoleQualificationData|roleQualificationID\n1|1\n"
        + "RoleMainData|roleAbility|RoleAbilityData|ID\n1|1\n"
        + "RoleStarUpData|roleQualification|RoleQualificationData|roleQualificationID\n1|1\n"
        + "RoleInfoData|starPlusGroup|RoleStarPlusData|roleStarGroup\n1|1\n"
        + "RoleMainData|element|RoleElementData|elementID\n1|1\n"
        + "RoleAbilityData|baseDmgGrow|RoleStarGrowData|ID\n1\nRoleAbilityData|HPGrow|RoleStarGrowData|ID\n1\n"
        + "RoleAbilityData|physicalAtkGrow|RoleStarGrowData|ID\n1\nRoleAbilityData|magicAtkGrow|RoleStarGrowData|ID\n1\n"
        + "RoleAbilityData|physicalDefGrow|RoleStarGrowData|ID\n1\nRoleAbilityData|magicDefGrow|RoleStarGrowData|ID\n1\n";

    // Loads the role tables, the area's own tables and links through the game, then connects to the project's fake
    // server as the game does on the virtual server.
    public static void LoadOnFakeServer(IDictionary<string, string> tables = null, string links = "")
    {
        Dictionary<string, string> all = new Dictionary<string, string>(s_Roles);
        if (tables != null)
            foreach (KeyValuePair<string, string> table in tables) all[table.Key] = table.Value;
        all["DataRelative"] = RoleLinks + links;
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: all));
        bool? connected = null;
        Singleton<NetWorkModule>.Ins.Connect(NetWorkModule.VirtualServer_IP, NetWorkModule.VirtualServer_Port, false, (ok, message) => connected = ok);
        Assert.True(connected);
        EngineHost.Run(2);      // the modules made after the load get their Start
    }
}
