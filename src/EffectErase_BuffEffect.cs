/*
 * Once per TimeToEffect, runs the base effect, then has SkillEffectManager clear the target's
 * buffs. The done flag is set before the clearing.
 */
using UnityEngine;

internal class EffectErase_BuffEffect : ActorDoEffect
{

    public override void DoEffect(TimeToEffect iEffect)
    {

        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {

            base.DoEffect(iEffect);
            iEffect.ShowedBuffTextAndEffectDone = true;


            // With no target, the clearing is skipped.
            if (iEffect != null && iEffect.TargetActor != null)
            {
                Singleton<SkillEffectManager>.Ins.ClearActorBuff(iEffect.TargetActor);

            }
        }


    }

    public override void EndEffect(TimeToEffect iEffect)
    {

        base.EndEffect(iEffect);
    }
}
