/*
 * Names six constants, from amount at 0 to down3Chance at 5.
 */
namespace ExcelEnum
{
     public enum DrawCardShowData{
        amount,
        maskChance,
        maskAmountChance,
        down1Chance,
        down2Chance,
        down3Chance,
    }
}
