/*
 * Holds one battle actor's combat state. Seat, team, wave and timers are plain fields, while HP,
 * barriers and most stats go through properties that read and write BattleCenter's value store
 * under a key built from TimeGroupID plus the property name. The constructor loads an AI asset and
 * attaches an AI_Controller; InitActorData must then run to pull the actor's stats from
 * BattleFormula, fill HP and clear barriers, flags and immunities. The Hp setter is where damage
 * and healing land: it applies battle-mode and skill rules, may start a step2 skill instead of
 * dying, runs death-triggered effects and finally calls SetActorDead, which asks ActorController
 * whether either side is wiped out. Emptying a barrier cancels its matching skill effects through
 * SkillEffectManager, and the immunity table feeds GetImmunePercent.
 */
using System.Collections.Generic;

public class ActorData
{
	/// <summary>
	/// The actor these stats belong to; every BattleFormula call receives it, and the Hp setter
	/// reads its skill state and memberData.
	/// </summary>
	private Actor mActor;
	/// <summary>
	/// Read once from BattleCenter at construction; the Hp setter compares it against
	/// Global_Defense and Global_Attack.
	/// </summary>
	private eBattleType mThisBattleType;
	public int SeatNumber;
	/// <summary>
	/// Also the source of AESKey, so it decides which store keys this instance's stats live under;
	/// AESKey is cached on first read, so changing this field afterwards does not move the stored
	/// values.
	/// </summary>
	public int TimeGroupID;
	public eBattleTeam TeamType;
	public int wave;
	public bool HaveChest;
	/// <summary>
	/// Cache from short property name to full store key, filled lazily by GetAESKet.
	/// </summary>
	private Dictionary<string, string> mAESKeys = new Dictionary<string, string>();
	/// <summary>
	/// Empty until AESKey is first read.
	/// </summary>
	private string mAESKey = string.Empty;
	public float BodySize = 1f;
	public float LastHurtTime;
	public bool IsSilentActive;
	/// <summary>
	/// Starts true, but InitActorData sets it to false together with IsSilentActive, IsFreeze and
	/// IsStone.
	/// </summary>
	public bool IsSilentAwake = true;
	public float NowActiveSkillTime;
	public float NextActiveSkillTime;
	public float NowLoopAtkTime;
	public float NextLoopAtkTime;
	public float NowAwakeAtkTime;
	public float NextAwakeAtkTime;
	public bool IsFreeze;
	public bool IsStone;
	public bool IsInvincible;
	/// <summary>
	/// When set, the Hp setter accepts only increases, so no further damage lands.
	/// </summary>
	public bool IsEndBattle;
	private AI_Controller mAI;
	/// <summary>
	/// Immunities keyed by skill effectID; null until InitActorData or AddImmuneStatus creates it,
	/// and InitActorData replaces it with an empty table each time.
	/// </summary>
	private Dictionary<int, ImmuneMember> CanImmuneStatus;

	/// <summary>
	/// Stores placement data and the actor, then loads the AI asset named by the elite data's
	/// aiNum. A name that is null, empty, two characters or shorter, or "-1" skips AI loading and
	/// only logs, so the actor gets no AI_Controller from here.
	/// </summary>
	public ActorData(int iSeatNum, int iTimeGroupID, eBattleTeam iTeamType, int iWave, Actor iActor)
	{
		this.SeatNumber = iSeatNum;
		this.TimeGroupID = iTimeGroupID;
		this.TeamType = iTeamType;
		this.wave = iWave;
		this.mActor = iActor;
		this.mThisBattleType = Singleton<BattleCenter>.Ins.thisBattleType;
		this.mAESKeys = new Dictionary<string, string>();
		string name = string.Empty;
		if (this.mActor != null && this.mActor.memberData != null && this.mActor.memberData.EliteData != null)
		{
			name = this.mActor.memberData.EliteData.aiNum;
		}
		if (string.IsNullOrEmpty(name) || name.Length <= 2 || name.Equals("-1"))
		{
			UnityEngine.Debug.Log("NoAI");
		}
		else
		{
			// The callback runs when the loader delivers the object. Only an object whose exact
			// runtime type is AI_StateManager is used, and the controller receives an instantiated
			// copy rather than the loaded asset itself.
			Singleton<AssetCreatorModule>.Ins.Load(name, delegate (UnityEngine.Object iO)
			{
				if (iO != null && iO.GetType() == typeof(AI_StateManager))
				{
					AI_StateManager iAiManager = UnityEngine.Object.Instantiate(iO) as AI_StateManager;
					this.AddAIManager(iAiManager);
				}
			}, true);
		}
	}

	/// <summary>
	/// Reuses an AI_Controller already on the actor's GameObject or adds one, then hands it the
	/// actor and the state manager; a second call passes the new manager to the same controller.
	/// </summary>
	public void AddAIManager(AI_StateManager iAiManager)
	{
		this.mAI = this.mActor.gameObject.GetorAddComponent<AI_Controller>();
		this.mAI.InitAiSys(this.mActor, iAiManager);
	}

	/// <summary>
	/// Full reset, then HP is set to a fraction of MaxHP when iNowHp lies in (0, 1]. For example,
	/// MaxHP 1000 and iNowHp 0.35 gives FloatToInt(350). Any other value, including 0, negatives
	/// and anything above 1, leaves the actor at full MaxHP.
	/// </summary>
	public void InitActorData(float iNowHp)
	{
		// Must run first: it recomputes stats and sets mHp to MaxHP, which the lines below then
		// overwrite.
		this.InitActorData();
		if (iNowHp > 0f && iNowHp <= 1f)
		{
			this.mHp = BattleFormula.FloatToInt((float)this.MaxHP * iNowHp);
		}
		else
		{
			this.mHp = this.MaxHP;
		}
	}

	/// <summary>
	/// Recomputes every stored base stat, empties Barrier and HpBarrier, restores full HP and
	/// clears status flags and immunities.
	/// </summary>
	public void InitActorData()
	{
		this.ResetRoleDataForBaseValue();
		// Going through the setters means that if a max value was recorded, matching skill effects
		// are flagged as cancelled and the max is zeroed too.
		this.Barrier = 0;
		this.HpBarrier = 0;
		this.mHp = this.MaxHP;
		this.IsSilentActive = false;
		this.IsSilentAwake = false;
		this.IsFreeze = false;
		this.IsStone = false;
		// Replacing the table drops every immunity registered before the reset.
		this.CanImmuneStatus = new Dictionary<int, ImmuneMember>();
	}

	/// <summary>
	/// Copies each base stat from BattleFormula into the store. MaxHP and the Total properties are
	/// not written here; they are recomputed on every read.
	/// </summary>
	public void ResetRoleDataForBaseValue()
	{
		this.HP_AmpPer = BattleFormula.Get_Final_HPAmp_Per(this.mActor);
		this.HP_Amp = BattleFormula.Get_Final_HPAmp(this.mActor);
		this.pAtk = BattleFormula.Get_Final_pAtk(this.mActor);
		this.mAtk = BattleFormula.Get_Final_mAtk(this.mActor);
		this.pDef = BattleFormula.Get_Final_pDef(this.mActor);
		this.mDef = BattleFormula.Get_Final_mDef(this.mActor);
		this.DmgAmp = BattleFormula.Get_Final_DmgAmp(this.mActor);
		this.DmgRdc = BattleFormula.Get_Final_DmgRdc(this.mActor);
		this.pDmgAmp = BattleFormula.Get_Final_pNm_DmgAmp(ePropertyTypeData.pAtk, this.mActor);
		this.pDmgRdc = BattleFormula.Get_Final_pNm_DmgRdc(ePropertyTypeData.pDef, this.mActor);
		this.pDefPen = BattleFormula.Get_Final_pNm_DefPen(ePropertyTypeData.pDefPen, this.mActor);
		this.mDmgAmp = BattleFormula.Get_Final_pNm_DmgAmp(ePropertyTypeData.mAtk, this.mActor);
		this.mDmgRdc = BattleFormula.Get_Final_pNm_DmgRdc(ePropertyTypeData.mDef, this.mActor);
		this.mDefPen = BattleFormula.Get_Final_pNm_DefPen(ePropertyTypeData.mDefPen, this.mActor);
		this.AllElemAmp = BattleFormula.Get_All_EleDmgPer(this.mActor);
		this.DarkElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Dark, this.mActor);
		this.EarthElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Earth, this.mActor);
		this.FireElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Fire, this.mActor);
		this.LightElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Light, this.mActor);
		this.WaterElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Water, this.mActor);
		this.WindElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Wind, this.mActor);
		this.AllElemRes = BattleFormula.Get_All_EleDmgRes(this.mActor);
		this.DarkElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Dark, this.mActor);
		this.EarthElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Earth, this.mActor);
		this.FireElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Fire, this.mActor);
		this.LightElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Light, this.mActor);
		this.WaterElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Water, this.mActor);
		this.WindElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Wind, this.mActor);
		this.Hit = BattleFormula.Get_Hit_Fixed(this.mActor);
		this.Hit_Pre = BattleFormula.Get_Hit_Per(this.mActor);
		this.Dodge = BattleFormula.Get_Final_ddg_Fixed(this.mActor);
		this.Dodge_Pre = BattleFormula.Get_Final_ddg_Per(this.mActor);
		this.Critcal = BattleFormula.Get_Final_crit_Fixed(this.mActor);
		this.Critcal_Pre = BattleFormula.Get_Final_crit_Per(this.mActor);
		this.CritAmp = BattleFormula.Get_Final_critAmp_Fixed(this.mActor);
		this.CritAmp_Pre = BattleFormula.Get_Final_critAmp_Per(this.mActor);
		this.Blk = BattleFormula.Get_Final_blk_Fixed(this.mActor);
		this.Blk_Pre = BattleFormula.Get_Final_blk_Per(this.mActor);
		this.BlkRdc = BattleFormula.Get_Final_blkRdc_Fixed(this.mActor);
		this.BlkRdc_Pre = BattleFormula.Get_Final_blkRdc_Per(this.mActor);
		this.HealAmp = BattleFormula.Get_Final_healAmp_Fixed(this.mActor);
		this.HealAmp_Pre = BattleFormula.Get_Final_healAmp_Per(this.mActor);
		this.ManaAmp = BattleFormula.Get_Final_manaAmp_Fixed(this.mActor);
		this.ManaAmp_Pre = BattleFormula.Get_Final_manaAmp_Per(this.mActor);
		this.ManaQcr = BattleFormula.Get_Final_manaQcr(this.mActor);
		// These four go through barrier setters, so a formula result of 0 or less clears both the
		// current and the max value and cancels matching skill effects; mActor is passed as both
		// arguments.
		this.PhyBarrier = BattleFormula.Get_Final_PhyBarrier(this.mActor, this.mActor);
		this.PhyHpBarrier = BattleFormula.Get_Final_PhyHpBarrier(this.mActor, this.mActor);
		this.MagicBarrier = BattleFormula.Get_Final_MagicBarrier(this.mActor, this.mActor);
		this.MagicHpBarrier = BattleFormula.Get_Final_MagicHpBarrier(this.mActor, this.mActor);
		this.HPRcv = BattleFormula.Get_Final_ChangeWave_RestoreHP_Fixed(this.mActor);
		this.HPRcv_Pre = BattleFormula.Get_Final_ChangeWave_RestoreHP_Per(this.mActor);
		this.MPRcv = BattleFormula.Get_Final_ChangeWave_RestoreMP_Fixed(this.mActor);
		this.MPRcv_Pre = BattleFormula.Get_Final_ChangeWave_RestoreMP_Per(this.mActor);
		this.CC_Rdc = BattleFormula.Get_Final_CCRes_Fixed(this.mActor);
		this.CC_Rdc_Pre = BattleFormula.Get_Final_CCRes_Per(this.mActor);
		this.CCTime_Rdc_Pre = BattleFormula.Get_Final_CCTimeRes(this.mActor);
		this.AtkSpeed_Pre = BattleFormula.Get_Final_AttackCount_Per(this.mActor);
		this.AtkSpeed_Fixed = BattleFormula.Get_Final_AttackCount_Fixed(this.mActor);
		// Placed after AtkSpeed_Pre and AtkSpeed_Fixed are written; moving it earlier would run it
		// before those two are refreshed.
		this.mActor.SetActorAtkSpd(null);
		this.CD_Haste = BattleFormula.Get_Final_CDHaste_Fixed(this.mActor);
		this.CD_Haste_Per = BattleFormula.Get_Final_CDHaste_Per(this.mActor);
	}

	/// <summary>
	/// Does not remove anything. It flags every effect of the actor whose ToEffectType().effect
	/// equals the numeric value of iType with BeOtherSkillCancle and leaves the list itself
	/// untouched. A null actor, or one with no entry in ActorEffects, changes nothing.
	/// </summary>
	private void RemoveTargetSkillEffect(Actor iActor, eSkillEffectTypeData iType)
	{
		if (iActor != null)
		{
			if (!Singleton<SkillEffectManager>.Ins.ActorEffects.ContainsKey(iActor))
			{
				return;
			}
			foreach (TimeToEffect effect in Singleton<SkillEffectManager>.Ins.ActorEffects[iActor])
			{
				if ((int)iType == effect.ToEffectType().effect)
				{
					effect.BeOtherSkillCancle = true;
				}
			}
		}
	}

	/// <summary>
	/// Plays a sound for elite units with eliteDisplay above 0 and marks the actor dead. It then
	/// checks the player side first; the enemy side is checked only when CheckPlayerAllDead returns
	/// false.
	/// </summary>
	private void SetActorDead()
	{
		if (this.mActor.memberData.EliteData != null && this.mActor.memberData.EliteData.eliteDisplay > 0)
		{
			Singleton<SoundModule>.Ins.PlaySE("se_battle_boss_die", string.Empty);
		}
		this.mActor.SetIsDead();
		if (!Singleton<ActorController>.Ins.CheckPlayerAllDead(true))
		{
			Singleton<ActorController>.Ins.CheckEnemyAllDead();
		}
	}

	/// <summary>
	/// Builds the store key by prefixing iKey with the AESKey read through mActor.actorData; for
	/// example, AESKey "7" turns "mHp" into "7mHp". The result is cached per name, and instances
	/// whose AESKey matches resolve to the same keys.
	/// </summary>
	private string GetAESKet(string iKey)
	{
		if (this.mAESKeys == null)
		{
			this.mAESKeys = new Dictionary<string, string>();
		}
		if (!this.mAESKeys.ContainsKey(iKey))
		{
			string fullKey = this.mActor.actorData.AESKey + iKey;
			this.mAESKeys.Add(iKey, fullKey);
			return fullKey;
		}
		return this.mAESKeys[iKey];
	}

	/// <summary>
	/// Every int stat setter funnels through here. A property's type decides which overload stores
	/// it and which Get method reads it back.
	/// </summary>
	private void SetValueToAES(string iKey, int iValue)
	{
		Singleton<BattleCenter>.Ins.SetValueToAES(this.GetAESKet(iKey), iValue);
	}

	private void SetValueToAES(string iKey, float iValue)
	{
		Singleton<BattleCenter>.Ins.SetValueToAES(this.GetAESKet(iKey), iValue);
	}

	private int GetIntFromAES(string iKey)
	{
		return Singleton<BattleCenter>.Ins.GetIntFromAES(this.GetAESKet(iKey));
	}

	private float GetFloatFromAES(string iKey)
	{
		return Singleton<BattleCenter>.Ins.GetFloatFromAES(this.GetAESKet(iKey));
	}

	/// <summary>
	/// Computed once from TimeGroupID on first read and then fixed for this instance.
	/// </summary>
	public string AESKey
	{
		get
		{
			if (string.IsNullOrEmpty(this.mAESKey))
			{
				this.mAESKey = this.TimeGroupID.ToString();
			}
			return this.mAESKey;
		}
	}

	/// <summary>
	/// Raw HP in the store with no rules applied; code in this class writes it directly, while
	/// outside code goes through Hp.
	/// </summary>
	private int mHp
	{
		get
		{
			return this.GetIntFromAES("mHp");
		}
		set
		{
			this.SetValueToAES("mHp", value);
		}
	}

	public int Hp
	{
		get
		{
			return this.mHp;
		}
		set
		{
			// Dead actors ignore every HP change, heals included.
			if (this.mActor.IsDead)
			{
				return;
			}
			// skipWrite skips the whole write; canDie false means this write may not kill, so HP is held
			// at 1 or more.
			bool skipWrite = false;
			bool canDie = true;
			if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
			{
				// Tutorial rule: during the teaching step with this ID, elite units with
				// eliteDisplay 1 or more cannot be killed by this write.
				if (Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000101 && this.mActor.memberData.EliteData != null && this.mActor.memberData.EliteData.eliteDisplay >= 1)
				{
					canDie = false;
				}
			}
			else if (this.mActor != null && (this.mThisBattleType == eBattleType.Global_Defense || this.mThisBattleType == eBattleType.Global_Attack) && (this.mActor.actorData.TeamType == eBattleTeam.T_Enemy || this.mActor.actorData.TeamType == eBattleTeam.T_NPC))
			{
				// In Global_Defense and Global_Attack battles, enemy and NPC units take no HP
				// change through this setter; the write is dropped before any clamping.
				skipWrite = true;
				canDie = false;
			}
			if (skipWrite)
			{
				return;
			}
			// While the actor is using an awake, awakeSub or step2 skill, this write cannot kill
			// it, so HP is held at 1 or more.
			if (this.mActor != null && (this.mActor.GetNowUseSkillType() == SkillEnum.eSkillType.awake || this.mActor.GetNowUseSkillType() == SkillEnum.eSkillType.awakeSub || this.mActor.GetNowUseSkillType() == SkillEnum.eSkillType.step2))
			{
				canDie = false;
			}
			// InfinityHP writes the current value back, so damage and healing are both ignored.
			if (Singleton<BattleCenter>.Ins.InfinityHP)
			{
				this.mHp = this.mHp;
			}
			else if (this.IsEndBattle)
			{
				// At battle end only heals apply, clamped to 1..MaxHP. With HP 200 and MaxHP 400,
				// value 500 becomes 400, while value 150 keeps 200.
				if (value > this.mHp)
				{
					this.mHp = UnityEngine.Mathf.Clamp(value, 1, this.MaxHP);
				}
				else
				{
					this.mHp = this.mHp;
				}
			}
			else if (canDie)
			{
				// Normal path, clamped to 0..MaxHP: value -50 gives 0, and value 5000 with MaxHP
				// 4000 gives 4000.
				this.mHp = UnityEngine.Mathf.Clamp(value, 0, this.MaxHP);
				// A unit whose P2Trigger is DeadCast and that has not yet entered step 2 survives
				// lethal damage once. HP is held at 1, thorns, counter and spell are stopped and
				// the skill keep times zeroed before the step2 skill is attempted. If that skill
				// starts, HP refills to MaxHP; otherwise HP stays at 1.
				if (this.mHp <= 0 && this.mActor.memberData.P2Trigger == eP2TriggerType.DeadCast && !this.mActor.IsStep2)
				{
					this.mHp = 1;
					this.mActor.StopThorns();
					this.mActor.StopCounterState();
					this.mActor.StopSpell();
					this.mActor.SkillKeepTime = 0f;
					this.mActor.SkillCanKeepTime = 0f;
					if (this.mActor.UseActiveOrAwakeSkill(SkillEnum.eSkillType.step2, true, false, false))
					{
						this.mHp = this.MaxHP;
					}
				}
			}
			else
			{
				// A write that may not kill is clamped to 1..MaxHP, so lethal damage leaves
				// exactly 1 HP.
				this.mHp = UnityEngine.Mathf.Clamp(value, 1, this.MaxHP);
			}
			// Death handling runs only when the write was allowed to kill and HP ended at 0 or
			// less; an actor with no effect list dies at once.
			if (this.mHp <= 0 && canDie)
			{
				List<TimeToEffect> actorEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(this.mActor);
				if (actorEffectList == null)
				{
					this.SetActorDead();
					return;
				}
				List<TimeToEffect> deathTriggers = new List<TimeToEffect>();
				// Scanning a ToArray copy keeps this loop independent of later changes to the live
				// effect list.
				TimeToEffect[] effects = actorEffectList.ToArray();
				for (int i = 0; i < effects.Length; i++)
				{
					TimeToEffect timeToEffect = effects[i];
					if (timeToEffect != null)
					{
						if (timeToEffect.skillEffect.targetHasEffect != null)
						{
							// Only the first 17 or 12 in targetHasEffect decides. A 17 ends the
							// scan without collecting the effect, and a 12 collects it; entries
							// [3, 12, 17] collect it, while [17, 12] do not.
							for (int j = 0; j < timeToEffect.skillEffect.targetHasEffect.Length; j++)
							{
								if (timeToEffect.skillEffect.targetHasEffect[j] == 17)
								{
									break;
								}
								if (timeToEffect.skillEffect.targetHasEffect[j] == 12)
								{
									deathTriggers.Add(timeToEffect);
									break;
								}
							}
						}
					}
				}
				if (deathTriggers.Count > 0)
				{
					// Each extraEffect of a collected effect is rolled separately with
					// GetIsInChance against that effect's TargetActor. On success it is applied
					// from this actor to that target, passing the collected effect's hash code.
					for (int k = 0; k < deathTriggers.Count; k++)
					{
						for (int l = 0; l < deathTriggers[k].skillEffect.extraEffect.Length; l++)
						{
							bool isInChance = Singleton<SkillEffectManager>.Ins.GetIsInChance(deathTriggers[k].skillEffect.extraEffect[l], deathTriggers[k].TargetActor);
							if (isInChance)
							{
								Singleton<SkillEffectManager>.Ins.SetEffect(this.mActor, deathTriggers[k].TargetActor, deathTriggers[k].skillEffect.extraEffect[l], deathTriggers[k].skillType, false, false, false, false, deathTriggers[k].GetHashCode(), 0, false);
							}
						}
					}
				}
				// With no collected effects the actor dies; otherwise it dies only if HP is still
				// 0 or less after the extra effects were applied.
				if (deathTriggers.Count <= 0)
				{
					this.SetActorDead();
				}
				else if (this.mHp <= 0)
				{
					this.SetActorDead();
				}
			}
		}
	}

	/// <summary>
	/// Recomputed through BattleFormula on every read rather than stored, so the clamps in Hp use
	/// the current value.
	/// </summary>
	public int MaxHP
	{
		get
		{
			return BattleFormula.Get_Final_HP(this.mActor);
		}
	}

	/// <summary>
	/// From here on, most stats are plain store slots under their own name;
	/// ResetRoleDataForBaseValue fills them, and nothing in these accessors checks ranges.
	/// </summary>
	public float HP_AmpPer
	{
		get
		{
			return this.GetFloatFromAES("HP_AmpPer");
		}
		set
		{
			this.SetValueToAES("HP_AmpPer", value);
		}
	}

	public int HP_Amp
	{
		get
		{
			return this.GetIntFromAES("HP_Amp");
		}
		set
		{
			this.SetValueToAES("HP_Amp", value);
		}
	}

	public int pAtk
	{
		get
		{
			return this.GetIntFromAES("pAtk");
		}
		set
		{
			this.SetValueToAES("pAtk", value);
		}
	}

	public int mAtk
	{
		get
		{
			return this.GetIntFromAES("mAtk");
		}
		set
		{
			this.SetValueToAES("mAtk", value);
		}
	}

	public int pDef
	{
		get
		{
			return this.GetIntFromAES("pDef");
		}
		set
		{
			this.SetValueToAES("pDef", value);
		}
	}

	public int mDef
	{
		get
		{
			return this.GetIntFromAES("mDef");
		}
		set
		{
			this.SetValueToAES("mDef", value);
		}
	}

	public float DmgAmp
	{
		get
		{
			return this.GetFloatFromAES("DmgAmp");
		}
		set
		{
			this.SetValueToAES("DmgAmp", value);
		}
	}

	public float DmgRdc
	{
		get
		{
			return this.GetFloatFromAES("DmgRdc");
		}
		set
		{
			this.SetValueToAES("DmgRdc", value);
		}
	}

	public float pDmgAmp
	{
		get
		{
			return this.GetFloatFromAES("pDmgAmp");
		}
		set
		{
			this.SetValueToAES("pDmgAmp", value);
		}
	}

	public float pDmgRdc
	{
		get
		{
			return this.GetFloatFromAES("pDmgRdc");
		}
		set
		{
			this.SetValueToAES("pDmgRdc", value);
		}
	}

	public float pDefPen
	{
		get
		{
			return this.GetFloatFromAES("pDefPen");
		}
		set
		{
			this.SetValueToAES("pDefPen", value);
		}
	}

	public float mDmgAmp
	{
		get
		{
			return this.GetFloatFromAES("mDmgAmp");
		}
		set
		{
			this.SetValueToAES("mDmgAmp", value);
		}
	}

	public float mDmgRdc
	{
		get
		{
			return this.GetFloatFromAES("mDmgRdc");
		}
		set
		{
			this.SetValueToAES("mDmgRdc", value);
		}
	}

	public float mDefPen
	{
		get
		{
			return this.GetFloatFromAES("mDefPen");
		}
		set
		{
			this.SetValueToAES("mDefPen", value);
		}
	}

	public float AllElemAmp
	{
		get
		{
			return this.GetFloatFromAES("AllElemAmp");
		}
		set
		{
			this.SetValueToAES("AllElemAmp", value);
		}
	}

	public float WaterElemAmp
	{
		get
		{
			return this.GetFloatFromAES("WaterElemAmp");
		}
		set
		{
			this.SetValueToAES("WaterElemAmp", value);
		}
	}

	public float EarthElemAmp
	{
		get
		{
			return this.GetFloatFromAES("EarthElemAmp");
		}
		set
		{
			this.SetValueToAES("EarthElemAmp", value);
		}
	}

	public float WindElemAmp
	{
		get
		{
			return this.GetFloatFromAES("WindElemAmp");
		}
		set
		{
			this.SetValueToAES("WindElemAmp", value);
		}
	}

	public float FireElemAmp
	{
		get
		{
			return this.GetFloatFromAES("FireElemAmp");
		}
		set
		{
			this.SetValueToAES("FireElemAmp", value);
		}
	}

	public float LightElemAmp
	{
		get
		{
			return this.GetFloatFromAES("LightElemAmp");
		}
		set
		{
			this.SetValueToAES("LightElemAmp", value);
		}
	}

	public float DarkElemAmp
	{
		get
		{
			return this.GetFloatFromAES("DarkElemAmp");
		}
		set
		{
			this.SetValueToAES("DarkElemAmp", value);
		}
	}

	public float AllElemRes
	{
		get
		{
			return this.GetFloatFromAES("AllElemRes");
		}
		set
		{
			this.SetValueToAES("AllElemRes", value);
		}
	}

	public float WaterElemRes
	{
		get
		{
			return this.GetFloatFromAES("WaterElemRes");
		}
		set
		{
			this.SetValueToAES("WaterElemRes", value);
		}
	}

	public float EarthElemRes
	{
		get
		{
			return this.GetFloatFromAES("EarthElemRes");
		}
		set
		{
			this.SetValueToAES("EarthElemRes", value);
		}
	}

	public float WindElemRes
	{
		get
		{
			return this.GetFloatFromAES("WindElemRes");
		}
		set
		{
			this.SetValueToAES("WindElemRes", value);
		}
	}

	public float FireElemRes
	{
		get
		{
			return this.GetFloatFromAES("FireElemRes");
		}
		set
		{
			this.SetValueToAES("FireElemRes", value);
		}
	}

	public float LightElemRes
	{
		get
		{
			return this.GetFloatFromAES("LightElemRes");
		}
		set
		{
			this.SetValueToAES("LightElemRes", value);
		}
	}

	public float DarkElemRes
	{
		get
		{
			return this.GetFloatFromAES("DarkElemRes");
		}
		set
		{
			this.SetValueToAES("DarkElemRes", value);
		}
	}

	/// <summary>
	/// Computed by BattleFormula on each read; Hit and Hit_Pre below are the stored parts set
	/// during reset.
	/// </summary>
	public float TotalHit
	{
		get
		{
			return BattleFormula.Get_Final_hit(this.mActor);
		}
	}

	public float Hit
	{
		get
		{
			return this.GetFloatFromAES("Hit");
		}
		set
		{
			this.SetValueToAES("Hit", value);
		}
	}

	public float Hit_Pre
	{
		get
		{
			return this.GetFloatFromAES("Hit_Pre");
		}
		set
		{
			this.SetValueToAES("Hit_Pre", value);
		}
	}

	public float TotalDodge
	{
		get
		{
			return BattleFormula.Get_Final_ddg(this.mActor);
		}
	}

	public float Dodge
	{
		get
		{
			return this.GetFloatFromAES("Dodge");
		}
		set
		{
			this.SetValueToAES("Dodge", value);
		}
	}

	public float Dodge_Pre
	{
		get
		{
			return this.GetFloatFromAES("Dodge_Pre");
		}
		set
		{
			this.SetValueToAES("Dodge_Pre", value);
		}
	}

	/// <summary>
	/// Sum of the member's TotalCrit and the stored Critcal_Pre and Critcal read through
	/// mActor.actorData; for example, 0.6 + 0.2 + 0.1 gives 0.9.
	/// </summary>
	public float TotalCrit
	{
		get
		{
			return this.mActor.memberData.TotalCrit + this.mActor.actorData.Critcal_Pre + this.mActor.actorData.Critcal;
		}
	}

	public float Critcal
	{
		get
		{
			return this.GetFloatFromAES("Critcal");
		}
		set
		{
			this.SetValueToAES("Critcal", value);
		}
	}

	public float Critcal_Pre
	{
		get
		{
			return this.GetFloatFromAES("Critcal_Pre");
		}
		set
		{
			this.SetValueToAES("Critcal_Pre", value);
		}
	}

	public float TotalCritAmp
	{
		get
		{
			// The crit chance above 1 is passed on, for example 1.3 gives 0.3; otherwise 0 is
			// passed.
			if (this.TotalCrit > 1f)
			{
				return BattleFormula.Get_Final_critAmp(this.mActor, this.TotalCrit - 1f);
			}
			return BattleFormula.Get_Final_critAmp(this.mActor, 0f);
		}
	}

	public float CritAmp
	{
		get
		{
			return this.GetFloatFromAES("CritAmp");
		}
		set
		{
			this.SetValueToAES("CritAmp", value);
		}
	}

	public float CritAmp_Pre
	{
		get
		{
			return this.GetFloatFromAES("CritAmp_Pre");
		}
		set
		{
			this.SetValueToAES("CritAmp_Pre", value);
		}
	}

	/// <summary>
	/// Summed the same way as TotalCrit: the member total plus the stored Blk_Pre and Blk.
	/// </summary>
	public float TotalBlk
	{
		get
		{
			return this.mActor.memberData.TotalBlk + this.mActor.actorData.Blk_Pre + this.mActor.actorData.Blk;
		}
	}

	public float Blk
	{
		get
		{
			return this.GetFloatFromAES("Blk");
		}
		set
		{
			this.SetValueToAES("Blk", value);
		}
	}

	public float Blk_Pre
	{
		get
		{
			return this.GetFloatFromAES("Blk_Pre");
		}
		set
		{
			this.SetValueToAES("Blk_Pre", value);
		}
	}

	public float TotalBlkRdc
	{
		get
		{
			// Same overflow rule as TotalCritAmp: TotalBlk 1.25 passes 0.25 to Get_Final_blkRdc,
			// while 0.8 passes 0.
			if (this.TotalBlk > 1f)
			{
				return BattleFormula.Get_Final_blkRdc(this.mActor, this.TotalBlk - 1f);
			}
			return BattleFormula.Get_Final_blkRdc(this.mActor, 0f);
		}
	}

	public float BlkRdc
	{
		get
		{
			return this.GetFloatFromAES("BlkRdc");
		}
		set
		{
			this.SetValueToAES("BlkRdc", value);
		}
	}

	public float BlkRdc_Pre
	{
		get
		{
			return this.GetFloatFromAES("BlkRdc_Pre");
		}
		set
		{
			this.SetValueToAES("BlkRdc_Pre", value);
		}
	}

	public float HealAmp
	{
		get
		{
			return this.GetFloatFromAES("HealAmp");
		}
		set
		{
			this.SetValueToAES("HealAmp", value);
		}
	}

	public float HealAmp_Pre
	{
		get
		{
			return this.GetFloatFromAES("HealAmp_Pre");
		}
		set
		{
			this.SetValueToAES("HealAmp_Pre", value);
		}
	}

	public float ManaAmp
	{
		get
		{
			return this.GetFloatFromAES("ManaAmp");
		}
		set
		{
			this.SetValueToAES("ManaAmp", value);
		}
	}

	public float ManaAmp_Pre
	{
		get
		{
			return this.GetFloatFromAES("ManaAmp_Pre");
		}
		set
		{
			this.SetValueToAES("ManaAmp_Pre", value);
		}
	}

	public int ManaQcr
	{
		get
		{
			return this.GetIntFromAES("ManaQcr");
		}
		set
		{
			this.SetValueToAES("ManaQcr", value);
		}
	}

	/// <summary>
	/// Raw barrier value; outside code writes through Barrier, so emptying it also resets
	/// MaxBarrier.
	/// </summary>
	private int mBarrier
	{
		get
		{
			return this.GetIntFromAES("mBarrier");
		}
		set
		{
			this.SetValueToAES("mBarrier", value);
		}
	}

	public int Barrier
	{
		get
		{
			return this.mBarrier;
		}
		set
		{
			// Any value of 0 or less, including negatives left over from heavy damage, stores 0
			// and zeroes MaxBarrier. Matching skill effects are flagged as cancelled only if
			// MaxBarrier was above 0, so clearing an empty barrier does nothing more. Positive
			// values are stored as given, with no cap at MaxBarrier.
			if (value <= 0)
			{
				if (this.MaxBarrier > 0)
				{
					this.RemoveTargetSkillEffect(this.mActor, eSkillEffectTypeData.Barrier);
				}
				this.mBarrier = 0;
				this.MaxBarrier = 0;
			}
			else
			{
				this.mBarrier = value;
			}
		}
	}

	/// <summary>
	/// The Barrier setter only ever zeroes this. Setting it above 0 when a barrier is granted is
	/// what lets an emptied barrier cancel its effects.
	/// </summary>
	public int MaxBarrier
	{
		get
		{
			return this.GetIntFromAES("MaxBarrier");
		}
		set
		{
			this.SetValueToAES("MaxBarrier", value);
		}
	}

	private int mPhyBarrier
	{
		get
		{
			return this.GetIntFromAES("mPhyBarrier");
		}
		set
		{
			this.SetValueToAES("mPhyBarrier", value);
		}
	}

	public int PhyBarrier
	{
		get
		{
			return this.mPhyBarrier;
		}
		set
		{
			// Same rule as Barrier, using MaxPhyBarrier and the PhyBarrier effect type.
			if (value <= 0)
			{
				if (this.MaxPhyBarrier > 0)
				{
					this.RemoveTargetSkillEffect(this.mActor, eSkillEffectTypeData.PhyBarrier);
				}
				this.mPhyBarrier = 0;
				this.MaxPhyBarrier = 0;
			}
			else
			{
				this.mPhyBarrier = value;
			}
		}
	}

	public int MaxPhyBarrier
	{
		get
		{
			return this.GetIntFromAES("MaxPhyBarrier");
		}
		set
		{
			this.SetValueToAES("MaxPhyBarrier", value);
		}
	}

	private int mMagicBarrier
	{
		get
		{
			return this.GetIntFromAES("mMagicBarrier");
		}
		set
		{
			this.SetValueToAES("mMagicBarrier", value);
		}
	}

	public int MagicBarrier
	{
		get
		{
			return this.mMagicBarrier;
		}
		set
		{
			// Same rule as Barrier, using MaxMagicBarrier and the MagicBarrier effect type.
			if (value <= 0)
			{
				if (this.MaxMagicBarrier > 0)
				{
					this.RemoveTargetSkillEffect(this.mActor, eSkillEffectTypeData.MagicBarrier);
				}
				this.mMagicBarrier = 0;
				this.MaxMagicBarrier = 0;
			}
			else
			{
				this.mMagicBarrier = value;
			}
		}
	}

	public int MaxMagicBarrier
	{
		get
		{
			return this.GetIntFromAES("MaxMagicBarrier");
		}
		set
		{
			this.SetValueToAES("MaxMagicBarrier", value);
		}
	}

	private int mHpBarrier
	{
		get
		{
			return this.GetIntFromAES("mHpBarrier");
		}
		set
		{
			this.SetValueToAES("mHpBarrier", value);
		}
	}

	public int HpBarrier
	{
		get
		{
			return this.mHpBarrier;
		}
		set
		{
			// Same rule as Barrier, using MaxHpBarrier and the HpBarrier effect type.
			if (value <= 0)
			{
				if (this.MaxHpBarrier > 0)
				{
					this.RemoveTargetSkillEffect(this.mActor, eSkillEffectTypeData.HpBarrier);
				}
				this.mHpBarrier = 0;
				this.MaxHpBarrier = 0;
			}
			else
			{
				this.mHpBarrier = value;
			}
		}
	}

	public int MaxHpBarrier
	{
		get
		{
			return this.GetIntFromAES("MaxHpBarrier");
		}
		set
		{
			this.SetValueToAES("MaxHpBarrier", value);
		}
	}

	private int mPhyHpBarrier
	{
		get
		{
			return this.GetIntFromAES("mPhyHpBarrier");
		}
		set
		{
			this.SetValueToAES("mPhyHpBarrier", value);
		}
	}

	public int PhyHpBarrier
	{
		get
		{
			return this.mPhyHpBarrier;
		}
		set
		{
			// Same rule as Barrier, using MaxPhyHpBarrier and the PhyHpBarrier effect type.
			if (value <= 0)
			{
				if (this.MaxPhyHpBarrier > 0)
				{
					this.RemoveTargetSkillEffect(this.mActor, eSkillEffectTypeData.PhyHpBarrier);
				}
				this.mPhyHpBarrier = 0;
				this.MaxPhyHpBarrier = 0;
			}
			else
			{
				this.mPhyHpBarrier = value;
			}
		}
	}

	public int MaxPhyHpBarrier
	{
		get
		{
			return this.GetIntFromAES("MaxPhyHpBarrier");
		}
		set
		{
			this.SetValueToAES("MaxPhyHpBarrier", value);
		}
	}

	private int mMagicHpBarrier
	{
		get
		{
			return this.GetIntFromAES("mMagicHpBarrier");
		}
		set
		{
			this.SetValueToAES("mMagicHpBarrier", value);
		}
	}

	public int MagicHpBarrier
	{
		get
		{
			return this.mMagicHpBarrier;
		}
		set
		{
			// Same rule as Barrier, using MaxMagicHpBarrier and the MagicHpBarrier effect type.
			if (value <= 0)
			{
				if (this.MaxMagicHpBarrier > 0)
				{
					this.RemoveTargetSkillEffect(this.mActor, eSkillEffectTypeData.MagicHpBarrier);
				}
				this.mMagicHpBarrier = 0;
				this.MaxMagicHpBarrier = 0;
			}
			else
			{
				this.mMagicHpBarrier = value;
			}
		}
	}

	public int MaxMagicHpBarrier
	{
		get
		{
			return this.GetIntFromAES("MaxMagicHpBarrier");
		}
		set
		{
			this.SetValueToAES("MaxMagicHpBarrier", value);
		}
	}

	/// <summary>
	/// Computed on each read; AtkSpeed_Pre and AtkSpeed_Fixed below are the stored values refreshed
	/// during reset.
	/// </summary>
	public float AtkSpeed
	{
		get
		{
			return BattleFormula.Get_Final_AttackCount(this.mActor);
		}
	}

	public float AtkSpeed_Pre
	{
		get
		{
			return this.GetFloatFromAES("AtkSpeed_Pre");
		}
		set
		{
			this.SetValueToAES("AtkSpeed_Pre", value);
		}
	}

	public float AtkSpeed_Fixed
	{
		get
		{
			return this.GetFloatFromAES("AtkSpeed_Fixed");
		}
		set
		{
			this.SetValueToAES("AtkSpeed_Fixed", value);
		}
	}

	public int Total_HPRcv
	{
		get
		{
			// Passes the current MaxHP into the formula, so the restore amount is recomputed from
			// it on every read.
			return BattleFormula.Get_Final_ChangeWave_RestoreHP(this.MaxHP, this.mActor);
		}
	}

	public float HPRcv
	{
		get
		{
			return this.GetFloatFromAES("HPRcv");
		}
		set
		{
			this.SetValueToAES("HPRcv", value);
		}
	}

	public float HPRcv_Pre
	{
		get
		{
			return this.GetFloatFromAES("HPRcv_Pre");
		}
		set
		{
			this.SetValueToAES("HPRcv_Pre", value);
		}
	}

	public int Total_MPRcv
	{
		get
		{
			return BattleFormula.Get_Final_ChangeWave_RestoreMP(this.mActor);
		}
	}

	public float MPRcv
	{
		get
		{
			return this.GetFloatFromAES("MPRcv");
		}
		set
		{
			this.SetValueToAES("MPRcv", value);
		}
	}

	public float MPRcv_Pre
	{
		get
		{
			return this.GetFloatFromAES("MPRcv_Pre");
		}
		set
		{
			this.SetValueToAES("MPRcv_Pre", value);
		}
	}

	public float Total_CC
	{
		get
		{
			// Clamped to 0..1: a formula result of 1.4 reads as 1, and -0.2 reads as 0.
			return UnityEngine.Mathf.Clamp01(BattleFormula.Get_Final_CCRes(this.mActor));
		}
	}

	public float CC_Rdc
	{
		get
		{
			return this.GetFloatFromAES("CC_Rdc");
		}
		set
		{
			this.SetValueToAES("CC_Rdc", value);
		}
	}

	public float CC_Rdc_Pre
	{
		get
		{
			return this.GetFloatFromAES("CC_Rdc_Pre");
		}
		set
		{
			this.SetValueToAES("CC_Rdc_Pre", value);
		}
	}

	public float CCTime_Rdc_Pre
	{
		get
		{
			return this.GetFloatFromAES("CCTime_Rdc_Pre");
		}
		set
		{
			this.SetValueToAES("CCTime_Rdc_Pre", value);
		}
	}

	public float Total_CD_Haste
	{
		get
		{
			return BattleFormula.Get_Final_CDHaste(this.mActor);
		}
	}

	public float CD_Haste
	{
		get
		{
			return this.GetFloatFromAES("CD_Haste");
		}
		set
		{
			this.SetValueToAES("CD_Haste", value);
		}
	}

	public float CD_Haste_Per
	{
		get
		{
			return this.GetFloatFromAES("CD_Haste_Per");
		}
		set
		{
			this.SetValueToAES("CD_Haste_Per", value);
		}
	}

	/// <summary>
	/// Unlike the stats above, ResetRoleDataForBaseValue never writes the AwakeAddDmg values or
	/// AwakeAddMana, so they keep whatever was last stored until other code overwrites them.
	/// </summary>
	public float AwakeAddDmg_All
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_All");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_All", value);
		}
	}

	public float AwakeAddDmg_Fire
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_Fire");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_Fire", value);
		}
	}

	public float AwakeAddDmg_Water
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_Water");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_Water", value);
		}
	}

	public float AwakeAddDmg_Earth
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_Earth");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_Earth", value);
		}
	}

	public float AwakeAddDmg_Wind
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_Wind");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_Wind", value);
		}
	}

	public float AwakeAddDmg_Dark
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_Dark");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_Dark", value);
		}
	}

	public float AwakeAddDmg_Light
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_Light");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_Light", value);
		}
	}

	public float AwakeAddDmg_None
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddDmg_None");
		}
		set
		{
			this.SetValueToAES("AwakeAddDmg_None", value);
		}
	}

	public float AwakeAddMana
	{
		get
		{
			return this.GetFloatFromAES("AwakeAddMana");
		}
		set
		{
			this.SetValueToAES("AwakeAddMana", value);
		}
	}

	/// <summary>
	/// Null until the AI asset has loaded and AddAIManager has run; it stays null for actors
	/// without a usable AI name.
	/// </summary>
	public AI_Controller AI
	{
		get
		{
			return this.mAI;
		}
	}

	/// <summary>
	/// Registers one immunity per skill effectID; a second call with the same effectID is ignored,
	/// so the first chance and status list stay. The chance is kept as an integer percent, and
	/// targetHasEffect is copied entry by entry into a new StatusList.
	/// </summary>
	public void AddImmuneStatus(TimeToEffect iEffect)
	{
		if (iEffect == null || iEffect.skillEffect == null)
		{
			return;
		}
		if (this.CanImmuneStatus == null)
		{
			this.CanImmuneStatus = new Dictionary<int, ImmuneMember>();
		}
		if (this.CanImmuneStatus.ContainsKey(iEffect.skillEffect.effectID))
		{
			return;
		}
		ImmuneMember immuneMember = new ImmuneMember();
		immuneMember.ImmunePercent = iEffect.skillEffect.chance;
		immuneMember.StatusList = new List<int>();
		for (int i = 0; i < iEffect.skillEffect.targetHasEffect.Length; i++)
		{
			immuneMember.StatusList.Add(iEffect.skillEffect.targetHasEffect[i]);
		}
		this.CanImmuneStatus.Add(iEffect.skillEffect.effectID, immuneMember);
	}

	/// <summary>
	/// Removes by effectID only, undoing whichever registration exists for that ID; an unknown ID
	/// leaves the table unchanged.
	/// </summary>
	public void RemoveImmuneStatus(TimeToEffect iEffect)
	{
		if (iEffect == null || iEffect.skillEffect == null || this.CanImmuneStatus == null)
		{
			return;
		}
		this.CanImmuneStatus.Remove(iEffect.skillEffect.effectID);
	}

	/// <summary>
	/// Returns the highest percent among immunities whose StatusList holds iEffectTypeNum, as a
	/// fraction from 0 to 1. Entries of 30 and 50 give 0.5, 150 gives 1, and no match gives 0. A
	/// matching entry with a negative percent returns -1 at once, ahead of every other entry.
	/// </summary>
	public float GetImmunePercent(int iEffectTypeNum)
	{
		if (this.CanImmuneStatus == null)
		{
			return 0f;
		}
		// Starting at 0 means matching entries with percent 0 leave the result at 0.
		int maxPercent = 0;
		foreach (ImmuneMember immuneMember in this.CanImmuneStatus.Values)
		{
			if (immuneMember != null && immuneMember.StatusList != null && immuneMember.StatusList.Contains(iEffectTypeNum))
			{
				if (immuneMember.ImmunePercent < 0)
				{
					return -1f;
				}
				if (immuneMember.ImmunePercent > maxPercent)
				{
					maxPercent = immuneMember.ImmunePercent;
				}
			}
		}
		return UnityEngine.Mathf.Clamp01((float)maxPercent / 100f);
	}

	/// <summary>
	/// One immunity: ImmunePercent is a whole percent, where a negative value produces the -1
	/// result in GetImmunePercent, and StatusList holds the effect type numbers it covers.
	/// </summary>
	public class ImmuneMember
	{
		public int ImmunePercent;

		public List<int> StatusList = new List<int>();
	}
}
