/*
 * Names fourteen constants. Material slot N spans three values starting at 3N−1, so materialID2 is
 * 5, equipID2 6 and materialAmount2 7.
 */
namespace ExcelEnum
{
     public enum ComposeData{
        composeID,
        type,
        materialID1,
        equipID1,
        materialAmount1,
        materialID2,
        equipID2,
        materialAmount2,
        materialID3,
        equipID3,
        materialAmount3,
        outputTargetItem,
        outputTargetEquip,
        outputTargetAmount,
    }
}
