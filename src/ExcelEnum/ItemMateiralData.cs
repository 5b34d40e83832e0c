/*
 * Declares one constant, itemID, with implicit value 0.
 */
namespace ExcelEnum
{
     public enum ItemMateiralData{
        itemID,
    }
}
