/*
 * Effect type whose DoEffect runs the base ActorDoEffect behaviour once, then sets
 * ShowedBuffTextAndEffectDone to skip later calls; EndEffect just defers to base.
 */
using UnityEngine;

class darkAtk_Per_DownEffect : ActorDoEffect
{
    public darkAtk_Per_DownEffect() : base()
    {
    }

    public override void DoEffect(TimeToEffect iEffect)
    {
        if (iEffect.ShowedBuffTextAndEffectDone == false)
        {
            base.DoEffect(iEffect);

            iEffect.ShowedBuffTextAndEffectDone = true;
        }
    }

    public override void EndEffect(TimeToEffect iEffect)
    {
        base.EndEffect(iEffect);
    }

}
