/*
 * Names twelve constants numbered 0 to 11; recommendGift_1 is 7, recommendGift_2 8, and introduce
 * 11.
 */
namespace ExcelEnum
{
     public enum RecommendData{
        recommendID,
        enumName,
        condition,
        priority,
        isSubscribe,
        isCheckAgain,
        againTime,
        recommendGift_1,
        recommendGift_2,
        choiceOne,
        countdownTime,
        introduce,
    }
}
