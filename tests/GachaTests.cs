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
