/// <summary>
/// Runs the base effect once on the first DoEffect call, and runs the base end only when no other
/// effect of this type remains.
/// </summary>
internal class StunEffect : ActorDoEffect
{
	public StunEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			base.DoEffect(iEffect);
			iEffect.ShowedBuffTextAndEffectDone = true;
		}
	}

	public override void EndEffect(TimeToEffect iEffect)
	{
		if (!this.HaveSameTypeEffect(iEffect))
		{
			base.EndEffect(iEffect);
		}
	}
}
