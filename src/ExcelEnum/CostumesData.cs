/*
 * Names seventeen constants numbered 0 to 16. The paired unlock members alternate credit then
 * price, giving unlockCredit0 8, unlockPrice0 9, unlockCredit1 10 and unlockPrice1 11.
 */
namespace ExcelEnum
{
     public enum CostumesData{
        costumesID,
        name,
        belongRoleInfo,
        qualityStar,
        iconID,
        assetID,
        battleAssetID,
        unlockPrice,
        unlockCredit0,
        unlockPrice0,
        unlockCredit1,
        unlockPrice1,
        productSalesType,
        unlockConditon,
        propertyID,
        costumesCPBonusPercent,
        costumesCPBonus,
    }
}
