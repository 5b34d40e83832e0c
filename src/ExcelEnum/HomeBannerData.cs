/*
 * Names eight constants; id is 0 and homebannerID is 1, so they are distinct values despite their
 * similar names.
 */
namespace ExcelEnum
{
     public enum HomeBannerData{
        id,
        homebannerID,
        bannertype,
        value,
        stringValue,
        bannerOrder,
        bannerStartDate,
        bannerEndDate,
    }
}
