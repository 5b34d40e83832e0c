/*
 * Battle number categories combining critical, block, skill, heal, miss and combo variants.
 */
using UnityEngine;

public enum BattleNumberType
{
    Normal,

    Critical,

    Critical_Block,

    SkillNormal,

    SkillCritical,

    Heal,

    Block,

    Miss,

    Combo,
    Combo_Block,
    Combo_Critical,
    Combo_Critical_Block
}
