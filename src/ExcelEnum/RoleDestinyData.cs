/*
 * Names twenty-seven int constants. roleID1 to roleID5 take 3 to 7, and equipID1 to equipID5 take
 * 8 to 12. Property block N starts at 3N+10, so propertyType2 is 16 and propertyValue3 is 21.
 */
namespace ExcelEnum
{
     public enum RoleDestinyData{
        roleDestinyID,
        name,
        destinyType,
        roleID1,
        roleID2,
        roleID3,
        roleID4,
        roleID5,
        equipID1,
        equipID2,
        equipID3,
        equipID4,
        equipID5,
        propertyType1,
        propertyPercentValue1,
        propertyValue1,
        propertyType2,
        propertyPercentValue2,
        propertyValue2,
        propertyType3,
        propertyPercentValue3,
        propertyValue3,
        skillPart,
        skillID,
        skillDesc,
        costumesCPBonusPercent,
        costumesCPBonus,
    }
}
