/*
 * Base class for the AI's condition checks, which are kept as ScriptableObject assets. Subclasses
 * call the base DoCondition first so that mAI_StateManager is stored before they use it or the
 * helpers; the base on its own always reports false. GetNeedCheckTarget turns a target choice into
 * the actors to test, and SimpleValueCompare applies a configured relation between two numbers.
 */
using System;
using UnityEngine;

[Serializable]
public class AI_BaseCondition : ScriptableObject
{
    protected AI_StateManager mAI_StateManager;

    [SerializeField]
    public string Name = string.Empty;
    protected float PercentValue = 10000f;

    public virtual bool DoCondition(AI_StateManager iAI_StateManager)
    {
        mAI_StateManager = iAI_StateManager;
        return false;
    }

    /// <summary>
    /// Returns null when no state manager has been stored or the actor is null. Self, and any
    /// choice other than the two teams, yields a one-element array holding the actor. SelfTeam and
    /// EnemyTeam ask the actor controller for the actors on the actor's own or opposite side, based
    /// on its TeamType.
    /// </summary>
    protected Actor[] GetNeedCheckTarget(Actor iActor , AI_Enum.eCheckTarget iTargetType)
    {
        if (mAI_StateManager == null)
        {
            return null;
        }

        if (iActor == null)
        {
            return null;
        }

        if (iTargetType == AI_Enum.eCheckTarget.Self)
        {
            return new Actor[]{ iActor };
        }
        else if (iTargetType == AI_Enum.eCheckTarget.SelfTeam)
        {
            return mAI_StateManager.AI_Controller.AC.GetActorsByTeamType( iActor.actorData.TeamType , eTargetTeam.Our );
        }
        else if (iTargetType == AI_Enum.eCheckTarget.EnemyTeam)
        {
            return mAI_StateManager.AI_Controller.AC.GetActorsByTeamType( iActor.actorData.TeamType , eTargetTeam.Them );
        }
        else
        {
            return new Actor[]{ iActor };
        }
    }

    /// <summary>
    /// True only when iSource relates to iTarget as iCompare says, with the source on the left:
    /// source 3, target 5 and LessThan gives true, while MoreThan gives false. Equal compares the
    /// floats exactly, and an unrecognized relation returns false.
    /// </summary>
    protected bool SimpleValueCompare(float iSource , float iTarget , AI_Enum.eCompareFuc iCompare)
    {
        if (iCompare == AI_Enum.eCompareFuc.Equal)
        {
            if (iSource == iTarget)
            {
                return true;
            }
        }
        else if (iCompare == AI_Enum.eCompareFuc.LessAndEqual)
        {
            if (iSource <= iTarget)
            {
                return true;
            }
        }
        else if (iCompare == AI_Enum.eCompareFuc.LessThan)
        {
            if (iSource < iTarget)
            {
                return true;
            }
        }
        else if (iCompare == AI_Enum.eCompareFuc.MoreAndEqual)
        {
            if (iSource >= iTarget)
            {
                return true;
            }
        }
        else if (iCompare == AI_Enum.eCompareFuc.MoreThan)
        {
            if (iSource > iTarget)
            {
                return true;
            }
        }
        else if (iCompare == AI_Enum.eCompareFuc.NotEqual)
        {
            if (iSource != iTarget)
            {
                return true;
            }
        }
        else
        {
            return false;
        }
        return false;
    }
}
