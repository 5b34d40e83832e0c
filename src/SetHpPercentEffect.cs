/*
 * Once per TimeToEffect, runs the base effect, marks it done, then sets the target's HP by calling
 * SetHPToActor with false.
 */
using UnityEngine;

internal class SetHpPercentEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);

            iEffect.ShowedBuffTextAndEffectDone = true;

            Singleton<ActorController>.Ins.SetHPToActor(iEffect, false);
        }


    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }
}
