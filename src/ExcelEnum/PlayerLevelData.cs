/*
 * Names seven constants, from playerLV at 0 to coinBuyAmount at 6.
 */
namespace ExcelEnum
{
     public enum PlayerLevelData{
        playerLV,
        playerEXPSum,
        maxEnergy,
        energyFeedback,
        roleLVMax,
        allowSystem1,
        coinBuyAmount,
    }
}
