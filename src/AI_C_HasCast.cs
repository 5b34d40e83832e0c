/*
 * Always passes. It does not call the base, so mAI_StateManager stays unset.
 */
using System;

[Serializable]
public class AI_C_HasCast : AI_BaseCondition
{
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        return true;
    }
}
