/*
 * Passes when the flag FlagType matches NeedCheckStatus. The flag's bool is mapped to True or
 * False before comparing, so a NeedCheckStatus outside those two never passes.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_C_Flag : AI_BaseCondition
{
    public AI_Enum.eStateFlagType FlagType;
    public AI_Enum.eTrueOrFlaseType NeedCheckStatus;

    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);

        if (mAI_StateManager != null)
        {
            bool _status = mAI_StateManager.GetFlagStatus( FlagType );
            AI_Enum.eTrueOrFlaseType _realStatus = _status == true ? AI_Enum.eTrueOrFlaseType.True : AI_Enum.eTrueOrFlaseType.False;
            return ( _realStatus == NeedCheckStatus );
        }

        return false;
    }
}
