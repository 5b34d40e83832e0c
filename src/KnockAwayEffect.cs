/// <summary>
/// Runs the base effect once, with its end time pushed back by a battle setting, and when the last
/// effect of this type ends it applies a further skill effect to the same target.
/// </summary>
internal class KnockAwayEffect : ActorDoEffect
{
	public KnockAwayEffect()
	{
	}

	public override void DoEffect(TimeToEffect iEffect)
	{
		if (!iEffect.ShowedBuffTextAndEffectDone)
		{
			// The setting is divided by 1000 and added to EndTime before the base effect runs; for
			// example, 500 extends the effect by 0.5.
			float delaySeconds = (float)Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.KnockAwayDelayTime) / 1000f;
			iEffect.EndTime += delaySeconds;
			base.DoEffect(iEffect);
			iEffect.ShowedBuffTextAndEffectDone = true;
		}
	}

	public override void EndEffect(TimeToEffect iEffect)
	{
		if (!this.HaveSameTypeEffect(iEffect))
		{
			// A new SkillEffect with fixed arguments goes from the same source actor to the same
			// target and is tagged with this object's hash code.
			SkillEffect iEffect2 = new SkillEffect(151000003, 1);
			Singleton<SkillEffectManager>.Ins.SetEffect(iEffect.FromActor, iEffect.TargetActor, iEffect2, SkillEnum.eSkillType.active, false, false, false, false, base.GetHashCode(), 0, false);
			base.EndEffect(iEffect);
		}
	}
}
