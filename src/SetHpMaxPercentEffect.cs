/*
 * Once per TimeToEffect, runs the base effect, marks it done, then sets the target's HP by calling
 * SetHPToActor with true.
 */
using UnityEngine;

internal class SetHpMaxPercentEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);

            iEffect.ShowedBuffTextAndEffectDone = true;

            Singleton<ActorController>.Ins.SetHPToActor(iEffect, true);
        }


    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}
