/*
 * Names seven constants, from menuID at 0 to itemAmount at 6.
 */
namespace ExcelEnum
{
     public enum ExtraEnergyData{
        menuID,
        number,
        assetID,
        selfReward,
        friendReward,
        useItemID,
        itemAmount,
    }
}
