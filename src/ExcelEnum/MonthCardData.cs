/*
 * Names fifteen constants numbered 0 to 14; daysExpired is 6, waysExpired 7, coinRequired 8, and
 * listOrder is last at 14.
 */
namespace ExcelEnum
{
     public enum MonthCardData{
        monthCardID,
        requireUnluckCardID,
        name,
        monthCardPromote,
        monthCardDescribe,
        cardRewardID,
        daysExpired,
        waysExpired,
        coinRequired,
        coinAmount,
        requireRank,
        playerLvVisibleLower,
        vipVisibleLower,
        banner,
        listOrder,
    }
}
