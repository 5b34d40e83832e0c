/*
 * Names eleven constants: jointAttackID is 0, triggerSkill 6 and finishDesc 10, each one more than
 * the member before it.
 */
namespace ExcelEnum
{
     public enum CoBattleJointAttackData{
        jointAttackID,
        jointAttackGroupID,
        typeLimit,
        type,
        effectGroup,
        value,
        triggerSkill,
        jointAttackType,
        jointAttackPoint,
        restrainDesc,
        finishDesc,
    }
}
