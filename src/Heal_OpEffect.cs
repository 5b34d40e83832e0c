/*
 * Runs the base effect, then calls HealToActor with true. A zero effect time heals once; any other
 * time heals on every call.
 */
using UnityEngine;

internal class Heal_OpEffect : ActorDoEffect
{

    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {

            base.DoEffect(iEffect);

            Singleton<ActorController>.Ins.HealToActor(iEffect, true);
            if (iEffect.skillEffect.GetEffectTime() == 0)
            {
                iEffect.ShowedBuffTextAndEffectDone = true;
            }
        }
    }
}
