/*
 * Names four constants, from itemID at 0 to jobMatchEffectPercent at 3.
 */
namespace ExcelEnum
{
     public enum ExpBooksData{
        itemID,
        bookJobType,
        baseValue,
        jobMatchEffectPercent,
    }
}
