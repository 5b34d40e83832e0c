/*
 * Names ten constants numbered 0 to 9; startDate is 4, endDate 5 and goddessTxt 9.
 */
namespace ExcelEnum
{
     public enum GoddessWishData{
        goddessID,
        type,
        createStartDay,
        createShowDay,
        startDate,
        endDate,
        goddessStoreID,
        goddessRewardID,
        goddessRewardGroup,
        goddessTxt,
    }
}
