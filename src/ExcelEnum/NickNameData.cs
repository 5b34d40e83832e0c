/*
 * Names two constants, key as 0 and text as 1.
 */
namespace ExcelEnum
{
     public enum NickNameData{
        key,
        text,
    }
}
