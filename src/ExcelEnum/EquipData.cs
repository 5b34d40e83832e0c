/*
 * Names thirty-four int constants numbered 0 to 33. Property slot N is a triple starting at 3N+11,
 * in the order propertyN, baseValueN, strenValueN, so property1 is 14 and strenValue5 is 28. The
 * members from bonusCPPercent to equipExtraText follow at 29 to 33.
 */
namespace ExcelEnum
{
     public enum EquipData{
        equipID,
        equipGroup,
        name,
        descriptionText,
        armorPart,
        partCPPercent,
        equipTier,
        quality,
        attributeType,
        equipElement,
        nextRankID,
        iconAssetID,
        unloadPriceMoney,
        unloadPriceECoin,
        property1,
        baseValue1,
        strenValue1,
        property2,
        baseValue2,
        strenValue2,
        property3,
        baseValue3,
        strenValue3,
        property4,
        baseValue4,
        strenValue4,
        property5,
        baseValue5,
        strenValue5,
        bonusCPPercent,
        equipSkill,
        equipExtraLineup,
        equipExtraSkill,
        equipExtraText,
    }
}
