/*
 * Names two constants, ceremonyPageID as 0 and pageName as 1.
 */
namespace ExcelEnum
{
     public enum CeremonyPageData{
        ceremonyPageID,
        pageName,
    }
}
