/*
 * Names six constants, from itemID at 0 to outputTargetItem at 5.
 */
namespace ExcelEnum
{
     public enum ItemComposeBookData{
        itemID,
        materialID1,
        materialAmount1,
        materialID2,
        materialAmount2,
        outputTargetItem,
    }
}
