/// <summary>
/// Runs the base effect once, and only while the target is in the Spell state or is using a skill
/// whose SkillKeepTime is above zero; with no EndEffect override, ending uses the base behavior.
/// </summary>
internal class BreakEffect : ActorDoEffect
{
	public BreakEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (iEffect.TargetActor.GetActorState() == eActorState.Spell || (iEffect.TargetActor.GetNowUseSkillType() != SkillEnum.eSkillType.none && iEffect.TargetActor.SkillKeepTime > 0f))
		{
			if (!iEffect.ShowedBuffTextAndEffectDone)
			{
				base.DoEffect(iEffect);
				iEffect.ShowedBuffTextAndEffectDone = true;
			}
		}
	}
}
