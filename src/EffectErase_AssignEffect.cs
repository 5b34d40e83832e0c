/*
 * Once per TimeToEffect, runs the base effect, then clears from the target the effect ids listed
 * in targetHasEffect.
 */
using UnityEngine;
using System.Collections.Generic;

internal class EffectErase_AssignEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {

        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {

            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;


            if (iEffect != null && iEffect.TargetActor != null)
            {
                // A fresh copy is passed, so whatever ClearActorEffect does to the list leaves
                // targetHasEffect untouched.
                List<int> mList = new List<int>();
                mList.AddRange(iEffect.skillEffect.targetHasEffect);

                Singleton<SkillEffectManager>.Ins.ClearActorEffect(iEffect.TargetActor, mList);


            }
        }

    }

    public override void EndEffect(TimeToEffect iEffect)
    {

        base.EndEffect(iEffect);
    }
}
