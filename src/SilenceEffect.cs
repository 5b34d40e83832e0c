/// <summary>
/// Silences the target and sets its control time on the first DoEffect call; EndEffect lifts the
/// silence once no other effect of this type remains.
/// </summary>
internal class SilenceEffect : ActorDoEffect
{
	public SilenceEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			// With a null target the flag and control time are skipped, but the base effect still
			// runs and the effect is still marked done.
			if (iEffect.TargetActor != null)
			{
				iEffect.TargetActor.Silence = true;
				iEffect.TargetActor.SetCanControlTime(iEffect.EndTime, iEffect.skillEffect.effectTime);
			}
			base.DoEffect(iEffect);
			iEffect.ShowedBuffTextAndEffectDone = true;
		}
	}

	public override void EndEffect(TimeToEffect iEffect)
	{
		if (!this.HaveSameTypeEffect(iEffect))
		{
			if (iEffect.TargetActor != null)
			{
				iEffect.TargetActor.Silence = false;
			}
			base.EndEffect(iEffect);
		}
	}
}
