using UnityEngine;

/// <summary>
/// Deals damage while not done; with an effect time of zero it hits exactly once.
/// </summary>
internal class DmgEffect : ActorDoEffect
{
    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);

            Singleton<ActorController>.Ins.DmgToActor(iEffect);
            // With an effect time of zero it is marked done; timed effects keep it clear.
            if (iEffect.skillEffect.GetEffectTime() == 0)
            {
                iEffect.ShowedBuffTextAndEffectDone = true;
            }
        }
    }
}
