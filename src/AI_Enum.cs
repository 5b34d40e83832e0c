/*
 * Holds the enum sets that configure AI conditions, plus the counter and flag keys that the state
 * manager stores for each AI.
 */
using UnityEngine;

public class AI_Enum
{
    public enum eCheckTarget
    {
        Self,
        SelfTeam,
        EnemyTeam,
    }

    /// <summary>
    /// Each value is a key into AI_StateManager's flag dictionary, where a flag that was never set
    /// reads as false.
    /// </summary>
    public enum eStateFlagType
    {
        Flag_1,
        Flag_2,
        Flag_3,
        Flag_4,
        Flag_5,
        Flag_6,
        Flag_7,
        Flag_8,
        Flag_9,
        Flag_10,
        Flag_11,
        Flag_12,
        Flag_13,
        Flag_14,
        Flag_15,
        Flag_16,
        Flag_17,
        Flag_18,
        Flag_19,
        Flag_20,
    }

    /// <summary>
    /// Each value is a key into AI_StateManager's counter dictionary, where counters start at 0 and
    /// are never stored below it.
    /// </summary>
    public enum eCounterType
    {
        Counter_1,
        Counter_2,
        Counter_3,
        Counter_4,
        Counter_5,
        Counter_6,
        Counter_7,
        Counter_8,
        Counter_9,
        Counter_10,
        Counter_11,
        Counter_12,
        Counter_13,
        Counter_14,
        Counter_15,
        Counter_16,
        Counter_17,
        Counter_18,
        Counter_19,
        Counter_20,
    }

    public enum eNeedCheckSkillType
    {
        SkillEffect,
        SkillEffectType
    }

    public enum eTrueOrFlaseType
    {
        True,
        False,
    }

    public enum eStatusCondtions
    {
        Dead,
        SingingOrSpelling,
    }

    /// <summary>
    /// In the list checks, Equal passes when some checked target's value is in the list, and
    /// NotEqual passes when some target's value is outside it.
    /// </summary>
    public enum eSimpleCompareFuc
    {
        Equal,
        NotEqual,
    }

    public enum eCompareFuc
    {
        LessThan,
        LessAndEqual,
        Equal,
        NotEqual,
        MoreThan,
        MoreAndEqual,
    }
}
