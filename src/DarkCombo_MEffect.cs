/*
 * Once per TimeToEffect, consumes the target's DarkStart effects, then runs the base effect and
 * deals one hit of damage.
 */
using UnityEngine;

internal class DarkCombo_MEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            // DarkStart marks are removed before the base effect and the damage run.
            RemoveTargetSkillEffect(eSkillEffectTypeData.DarkStart, iEffect.TargetActor);

            base.DoEffect(iEffect);


            Singleton<ActorController>.Ins.DmgToActor(iEffect);


            iEffect.ShowedBuffTextAndEffectDone = true;
        }
       

    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}
