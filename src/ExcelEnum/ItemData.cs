/*
 * Names eight constants, from itemID at 0 to soldPrice at 7.
 */
namespace ExcelEnum
{
     public enum ItemData{
        itemID,
        name,
        itemDescription,
        useType,
        quality,
        iconAssetID,
        uiAssetID,
        soldPrice,
    }
}
