/// <summary>
/// Freezes the target for the length of the effect. The first DoEffect call stops its animator,
/// sets IsFreeze, gives it the freeze color and sets its control time from EndTime and the effect
/// time. EndEffect undoes all of this once no other effect of the same type remains.
/// </summary>
internal class Freeze_LEffect : ActorDoEffect
{
	public Freeze_LEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			if (iEffect.TargetActor.myAnimator != null)
			{
				iEffect.TargetActor.myAnimator.speed = 0f;
			}
			iEffect.TargetActor.actorData.IsFreeze = true;
			base.DoEffect(iEffect);
			iEffect.ShowedBuffTextAndEffectDone = true;
			iEffect.TargetActor.ChangeBaseColor(eActorBodyColorType.freeze);
			iEffect.TargetActor.SetCanControlTime(iEffect.EndTime, iEffect.skillEffect.effectTime);
		}
	}

	public override void EndEffect(TimeToEffect iEffect)
	{
		if (!this.HaveSameTypeEffect(iEffect))
		{
			iEffect.TargetActor.actorData.IsFreeze = false;
			// The time group and animator resume only when the target is not also stoned, so an
			// active stone effect keeps it paused.
			if (iEffect.TargetActor != null && !iEffect.TargetActor.actorData.IsStone)
			{
				Singleton<BattleCenter>.Ins.TimeGroupController.ResumeGroupTimeForRPS(iEffect.TargetActor.actorData.TimeGroupID, false);
				if (iEffect.TargetActor.myAnimator != null)
				{
					iEffect.TargetActor.myAnimator.speed = 1f;
				}
			}
			iEffect.TargetActor.ChangeBaseColor(eActorBodyColorType.normal);
			base.EndEffect(iEffect);
		}
	}
}
