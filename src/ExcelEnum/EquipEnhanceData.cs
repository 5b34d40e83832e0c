/*
 * Names thirteen constants. The five enhnCostCoin members take 3 to 7 and the five enhnCost
 * members take 8 to 12, both in the same color order.
 */
namespace ExcelEnum
{
     public enum EquipEnhanceData{
        equipTier,
        enhnLV,
        playerLvRequire,
        enhnCostCoinWhite,
        enhnCostCoinGreen,
        enhnCostCoinBlue,
        enhnCostCoinPurp,
        enhnCostCoinGold,
        enhnCostWhite,
        enhnCostGreen,
        enhnCostBlue,
        enhnCostPurp,
        enhnCostGold,
    }
}
