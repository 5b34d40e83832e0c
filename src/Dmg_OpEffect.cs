/*
 * Runs the base effect, then calls DmgToActor with true. A zero effect time hits once; any other
 * time hits on every call.
 */
using UnityEngine;

internal class Dmg_OpEffect : ActorDoEffect
{

    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {

            base.DoEffect(iEffect);

            Singleton<ActorController>.Ins.DmgToActor(iEffect, true);
            if (iEffect.skillEffect.GetEffectTime() == 0)
            {
                iEffect.ShowedBuffTextAndEffectDone = true;
            }
        }
    }
}
