/*
 * Names thirty-two int constants numbered 0 to 31. The plan A block runs from drawCoin0PlanA at 17
 * to drawGuaranteeTipPlanA at 22. The plan B block mirrors it at 25 to 30, offset by eight because
 * drawFreeTimes (23) and drawFreeTimesCD (24) sit between the two blocks.
 */
namespace ExcelEnum
{
     public enum DrawMachineData{
        drawMachineID,
        drawMachineGroupID,
        groupTopCap,
        drawPlanBSwitch,
        machineType,
        featureList,
        drawSinglePhase1,
        drawSinglePhase2,
        drawSinglePhase3,
        phase3UpperBound,
        drawTenReward,
        drawGainBonusA,
        drawBonusAmountA,
        drawBonusTipA,
        drawGainBonusB,
        drawBonusAmountB,
        drawBonusTipB,
        drawCoin0PlanA,
        drawRequire0PlanA,
        drawCoinPlanA,
        drawRequirePlanA,
        drawTimesPlanA,
        drawGuaranteeTipPlanA,
        drawFreeTimes,
        drawFreeTimesCD,
        drawCoin0PlanB,
        drawRequire0PlanB,
        drawCoinPlanB,
        drawRequirePlanB,
        drawTimesPlanB,
        drawGuaranteeTipPlanB,
        gCDrawTip,
    }
}
