/*
 * Names twenty int constants numbered 0 to 19; effectValuePercent is 7, effectValue 8, extraEffect
 * 14, and vfxObjAnchor closes the list at 19, each one more than the member before it.
 */
namespace ExcelEnum
{
     public enum SkillEffectData{
        effectID,
        effectType,
        effectLv,
        chance,
        effectTargetTeam,
        effectTargetType,
        effectReference,
        effectValuePercent,
        effectValue,
        lvValue,
        effectTime,
        effectAttributes,
        eleAttributes,
        showWord,
        extraEffect,
        targetHasEffect,
        extraEffectCDTime,
        needRemoveEffect,
        vfxObjStr,
        vfxObjAnchor,
    }
}
