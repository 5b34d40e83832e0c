/*
 * Runs the base effect, then heals through ActorController. With a zero effect time it heals once;
 * otherwise every call heals again.
 */
using UnityEngine;

internal class HealEffect : ActorDoEffect
{

    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);
            Singleton<ActorController>.Ins.HealToActor(iEffect);

            if (iEffect.skillEffect.GetEffectTime() == 0)
            {
                iEffect.ShowedBuffTextAndEffectDone = true;
            }
        }
    }
}
