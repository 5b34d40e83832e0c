/*
 * Passes when the state manager's counter of type CounterType compares to NeedCheckCount as
 * CompareFuc says. With the defaults, it passes only while the count equals 1.
 */
using System;

[System.Serializable]
public class AI_C_Counter : AI_BaseCondition
{
    public AI_Enum.eCounterType CounterType;
    public int NeedCheckCount = 1;
    public AI_Enum.eCompareFuc CompareFuc = AI_Enum.eCompareFuc.Equal;

    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);

        if ( mAI_StateManager != null)
        {
            int _count = mAI_StateManager.GetCounterCount( CounterType );
            return SimpleValueCompare(_count, NeedCheckCount, CompareFuc);
        }

        return false;
    }
}
