/*
 * Names twenty-three int constants, from skillID at 0 to skillSpecialSetting at 22; for example,
 * cooldown is 6, mainTarget 14 and skillEffects 18, and any insertion shifts all later values.
 */
namespace ExcelEnum
{
     public enum SkillData{
        skillID,
        skillName,
        desc,
        descDetail,
        targetDetail,
        remind,
        cooldown,
        mainCost,
        subCost,
        startType,
        singingTime,
        keepCount,
        keepTime,
        targetTeam,
        mainTarget,
        mainCount,
        subTarget,
        subCount,
        skillEffects,
        skillIcon,
        bonusCPPercent,
        effectProperty,
        skillSpecialSetting,
    }
}
