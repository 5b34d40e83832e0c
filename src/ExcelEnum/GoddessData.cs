/*
 * Names twelve constants; the unlock members take 4 to 7, and each goddessBuffNID equals N+7, so
 * goddessBuff4ID is 11.
 */
namespace ExcelEnum
{
     public enum GoddessData{
        goddessID,
        goddessName,
        goddessIcon,
        goddesssPic,
        unlockgoddessLv,
        unlockPlayerLv,
        unlockStage,
        unlockOwnRoles,
        goddessBuff1ID,
        goddessBuff2ID,
        goddessBuff3ID,
        goddessBuff4ID,
    }
}
