/// <summary>
/// SystemActivitiesClass.activityID of the activities the fake server lists at login. The client
/// compares activityID with eActivityType, so the month card uses its value there; the others have
/// no eActivityType member and take values that none uses.
/// </summary>
public enum E_SystemActivitiesClassID
{
    newPlayer = 1001,
    missionActivity,
    noviceLeveling,
    everydaySigned,
    eventSign,
    countdownGift,
    firstPurchase,
    vipLevelUpFirstGift,
    purchaseMidasGift,
    monthCard = eActivityType.MonthCard,
}
