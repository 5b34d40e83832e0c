/// <summary>
/// Gives the target the burn color on the first DoEffect call, then runs the base effect and deals
/// damage on every call.
/// </summary>
internal class BURN_SEffect : ActorDoEffect
{
	public BURN_SEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			iEffect.TargetActor.ChangeBaseColor(eActorBodyColorType.burn);
			iEffect.ShowedBuffTextAndEffectDone = true;
		}
		base.DoEffect(iEffect);
		Singleton<ActorController>.Ins.DmgToActor(iEffect, false);
	}

	public override void EndEffect(TimeToEffect iEffect)
	{
		// The color reset and base cleanup are skipped while HaveSameTypeEffect finds another
		// effect of this kind, so overlapping effects keep the tint.
		if (!this.HaveSameTypeEffect(iEffect))
		{
			iEffect.TargetActor.ChangeBaseColor(eActorBodyColorType.normal);
			base.EndEffect(iEffect);
		}
	}
}
