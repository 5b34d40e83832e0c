/*
 * Drives the battle screen's interactive widgets and the boss bar for the Battle_BaseUIView class.
 * Init methods look up child objects by name and cache them, add click handlers, and hide widgets
 * that the current battle type does not use. At runtime, player input (taps, long presses, swipes
 * and camera drags) reaches BattleCenter and ActorController through the UI_ and Drag handlers.
 * The boss bar shows HP and mana, with a second HP fill that drains behind the first in a
 * coroutine and shares the ShowHp value. Floating battle numbers are spaced out per target using
 * the mLastShowDmgTime table. SetNeedEliteBar must be called before InitEliteInfo, because the
 * boss bar methods use the widgets it caches without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Teldatia;
using UnityEngine;
using UnityEngine.UI;

public partial class Battle_BaseUIView : MainUIBase
{
	/// <summary>
	/// Creates the player and enemy awake banners from their prefabs, places them stretched under
	/// AwakeTip_Root and hides them, then caches their name text fields so later code only sets
	/// text. If the root is missing, it logs an error and returns before loading anything, so every
	/// awake tip field stays unset.
	/// </summary>
	private void InitAwakeTip()
	{
		GameObject go = base.GetGO("AwakeTip_Root");
		if (go == null)
		{
			Debug.LogError("AwakeTip == NULL~!! 請檢查");
			return;
		}
		GameObject awakeTipPrefab = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle("AwakeTip", null);
		// The far-off spawn position keeps the new instance out of view until AddChild_Stretch
		// moves it under the root.
		this.AwakeTip = UnityEngine.Object.Instantiate(awakeTipPrefab, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
		if (this.AwakeTip != null)
		{
			this.AwakeTip.SetActive(false);
			Utility.AddChild_Stretch(this.AwakeTip, go, true, false);
			this.AwakeTipBar_Root = base.GetGO(this.AwakeTip.transform, "AwakeTipBar_Root").GetComponent<RectTransform>();
			this.AwakeName_Text = base.GetGO(this.AwakeTip.transform, "AwakeName_Text").GetComponent<Text>();
			// The back text layer is optional in the prefab; when it is missing,
			// AwakeName_TextBack is not assigned here.
			if (base.GetGO(this.AwakeTip.transform, "AwakeName_TextBack") != null)
			{
				this.AwakeName_TextBack = base.GetGO(this.AwakeTip.transform, "AwakeName_TextBack").GetComponent<Text>();
			}
		}
		// For the enemy banner only the name texts are cached, with no bar root.
		GameObject awakeTipEnemyPrefab = (GameObject)Singleton<AssetCreatorModule>.Ins.LoadForBattle("AwakeTipEnemy", null);
		this.AwakeTipEnemy = UnityEngine.Object.Instantiate(awakeTipEnemyPrefab, new Vector3(2000f, 2000f, 2000f), Quaternion.identity);
		if (this.AwakeTipEnemy != null)
		{
			this.AwakeTipEnemy.SetActive(false);
			Utility.AddChild_Stretch(this.AwakeTipEnemy, go, true, false);
			this.AwakeNameEnemy_Text = base.GetGO(this.AwakeTipEnemy.transform, "AwakeName_Text").GetComponent<Text>();
			if (base.GetGO(this.AwakeTipEnemy.transform, "AwakeName_TextBack") != null)
			{
				this.AwakeNameEnemy_TextBack = base.GetGO(this.AwakeTipEnemy.transform, "AwakeName_TextBack").GetComponent<Text>();
			}
		}
	}

	/// <summary>
	/// Caches the three camera angle buttons under BattleCamera and wires each of them to
	/// SwitchCameraNum. Global fights and the YiMoBattle and NewCoBattle types hide the whole
	/// widget and skip this setup, so the mCameraSetting fields stay unassigned in those battles.
	/// </summary>
	private void InitCameraBtn(GameObject iGo)
	{
		if (iGo == null)
		{
			return;
		}
		this.mCameraBtn = base.GetGO(iGo.transform, "BattleCamera");
		if (this.mCameraBtn != null)
		{
			if (Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
			{
				this.mCameraBtn.SetActive(false);
			}
			else
			{
				this.mCameraBtn.SetActive(true);
				this.mCameraSetting1 = base.GetGO(this.mCameraBtn.transform, "Btn_Camera1");
				this.mCameraSetting2 = base.GetGO(this.mCameraBtn.transform, "Btn_Camera2");
				this.mCameraSetting3 = base.GetGO(this.mCameraBtn.transform, "Btn_Camera3");
				// The button that matches the camera's current angle is shown before the click
				// handlers are added, so the widget shows the right state from the start.
				int cameraAngleNum = Singleton<BattleCenter>.Ins.BattleCamera.GetCameraAngleNum();
				this.SetCameraNumStatus(cameraAngleNum);
				// All three buttons call the same handler, and SetCameraNumStatus shows at most
				// one of them, so tapping the visible button moves to the next angle.
				this.mCameraSetting1.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.SwitchCameraNum);
				this.mCameraSetting2.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.SwitchCameraNum);
				this.mCameraSetting3.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.SwitchCameraNum);
			}
		}
	}

	/// <summary>
	/// Activates the global event button only in global fights that are neither NewCoBattle nor
	/// YiMoBattle. In NewCoBattle the root is never looked up, so mGlobalEventBtnRoot stays null
	/// and CastGlobalEvent skips its BtnOff step.
	/// </summary>
	private void InitGlobalEventBtn(GameObject iGo)
	{
		if (iGo == null)
		{
			return;
		}
		if (Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.NewCoBattle)
		{
			this.mGlobalEventBtnRoot = base.GetGO(iGo.transform, "GlobalEventBtn");
			if (this.mGlobalEventBtnRoot != null)
			{
				if (!Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
				{
					this.mGlobalEventBtnRoot.SetActive(false);
				}
				else
				{
					this.mGlobalEventBtnRoot.SetActive(true);
					this.mGlobalEventBtn = base.GetGO(this.mGlobalEventBtnRoot.transform, "SkillRoot");
					this.mGlobalEventBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.CastGlobalEvent);
					// The skill icon is created asynchronously; the callback parents it under the
					// SkillRoot button once it exists.
					Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(Singleton<BattleCenter>.Ins.Global_UseSkill.skillIcon, delegate(GameObject iSkillIcon)
					{
						if (iGo != null)
						{
							Utility.AddChild(iSkillIcon, this.mGlobalEventBtn, false);
						}
					}, false);
				}
			}
		}
	}

	private void InitCoBattleChatBtn(GameObject iGo)
	{
	}

	/// <summary>
	/// Shows one of the three angle buttons for the given index, or none for -1. Index 0 maps to
	/// the first button and 1 to the second; 2 and any other value fall to the third, so _num = 5
	/// shows only Btn_Camera3. The null checks let this run even when InitCameraBtn never cached
	/// the buttons.
	/// </summary>
	private void SetCameraNumStatus(int _num)
	{
		if (_num == -1)
		{
			if (this.mCameraSetting1 != null)
			{
				this.mCameraSetting1.SetActive(false);
			}
			if (this.mCameraSetting2 != null)
			{
				this.mCameraSetting2.SetActive(false);
			}
			if (this.mCameraSetting3 != null)
			{
				this.mCameraSetting3.SetActive(false);
			}
		}
		else
		{
			if (this.mCameraSetting1 != null)
			{
				this.mCameraSetting1.SetActive(_num == 0);
			}
			if (this.mCameraSetting2 != null)
			{
				this.mCameraSetting2.SetActive(_num == 1);
			}
			if (this.mCameraSetting3 != null)
			{
				this.mCameraSetting3.SetActive(_num == 2 || (_num != 0 && _num != 1));
			}
		}
	}

	/// <summary>
	/// Casts the global NPC's active skill. It returns early while a world boss event is already
	/// being cast or while the NPC's script speed is zero. Only a successful cast sets the cast
	/// flag, turns on the awake UI state and shows BtnOff; the flag then blocks repeat clicks
	/// through the first check.
	/// </summary>
	private void CastGlobalEvent()
	{
		if (Singleton<BattleCenter>.Ins.IsCastWorldBossEvent)
		{
			return;
		}
		if (Singleton<ActorController>.Ins.Actor_GlobalNpc.ScriptRunSpeed == 0f)
		{
			return;
		}
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		if (Singleton<ActorController>.Ins.Actor_GlobalNpc.UseActiveOrAwakeSkill(SkillEnum.eSkillType.active, true, true, false))
		{
			Singleton<BattleCenter>.Ins.SetCastWorldBossEvent(true);
			Singleton<BattleCenter>.Ins.SetIsOnAwakeForUI(true);
			if (this.mGlobalEventBtnRoot != null)
			{
				GameObject btnOff = base.GetGO(this.mGlobalEventBtnRoot.transform, "BtnOff");
				if (btnOff != null)
				{
					btnOff.SetActive(true);
				}
			}
		}
	}

	private void SwitchCameraNum()
	{
		// The camera changes angle first and the UI then reads the angle back, so the visible
		// button follows the angle SwitchCameraAngle chose rather than a local counter.
		Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
		Singleton<BattleCenter>.Ins.BattleCamera.SwitchCameraAngle();
		int cameraAngleNum = Singleton<BattleCenter>.Ins.BattleCamera.GetCameraAngleNum();
		this.SetCameraNumStatus(cameraAngleNum);
	}

	/// <summary>
	/// Builds the long-press skill panel by cloning the Skill_Copy template into three hidden slots
	/// under the content node, caching each slot's child lookups. If the template or its parent is
	/// missing, SkillContents stays null. SPbar1 is switched on in every slot.
	/// </summary>
	private void InitSkillDetailInfo(GameObject iGo)
	{
		if (iGo == null)
		{
			return;
		}
		this.m_LongPressSkill = new Battle_BaseUIView.SkillDetailInfo();
		this.m_LongPressSkill.SkillInfoRoot = base.GetGO(iGo.transform, "SkillInfo");
		this.m_LongPressSkill.Skill_Copy = base.GetGO(this.m_LongPressSkill.SkillInfoRoot.transform, "Skill_Copy");
		this.m_LongPressSkill.Skill_CopyFather = base.GetGO(this.m_LongPressSkill.SkillInfoRoot.transform, "content");
		this.m_LongPressSkill.HeroIconRoot = base.GetGO(this.m_LongPressSkill.SkillInfoRoot.transform, "IconRoot");
		if (this.m_LongPressSkill.Skill_Copy != null && this.m_LongPressSkill.Skill_CopyFather != null)
		{
			this.m_LongPressSkill.SkillContents = new Battle_BaseUIView.SkillDetailInfoMember[3];
			for (int i = 0; i < this.m_LongPressSkill.SkillContents.Length; i++)
			{
				GameObject skillContentRoot = UnityEngine.Object.Instantiate<GameObject>(this.m_LongPressSkill.Skill_Copy);
				Utility.AddChild(skillContentRoot, this.m_LongPressSkill.Skill_CopyFather, false);
				skillContentRoot.SetActive(false);
				this.m_LongPressSkill.SkillContents[i] = new Battle_BaseUIView.SkillDetailInfoMember();
				this.m_LongPressSkill.SkillContents[i].SkillContentRoot = skillContentRoot;
				this.m_LongPressSkill.SkillContents[i].SkillIconRoot = base.GetGO(this.m_LongPressSkill.SkillContents[i].SkillContentRoot.transform, "SkillIconRoot");
				this.m_LongPressSkill.SkillContents[i].SkillName = base.GetGO(this.m_LongPressSkill.SkillContents[i].SkillContentRoot.transform, "Skill_Name_Text");
				this.m_LongPressSkill.SkillContents[i].SkillLv = base.GetGO(this.m_LongPressSkill.SkillContents[i].SkillContentRoot.transform, "Skill_LV_Text");
				this.m_LongPressSkill.SkillContents[i].SKillContent = base.GetGO(this.m_LongPressSkill.SkillContents[i].SkillContentRoot.transform, "Skill_Comtent_Text");
				this.m_LongPressSkill.SkillContents[i].SkillCast = base.GetGO(this.m_LongPressSkill.SkillContents[i].SkillContentRoot.transform, "SPbar1");
				this.m_LongPressSkill.SkillContents[i].SkillCastText = base.GetGO(this.m_LongPressSkill.SkillContents[i].SkillContentRoot.transform, "SpCost").GetComponent<Text>();
				this.m_LongPressSkill.SkillContents[i].SkillCast.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The deadly-boss warning is always cached and hidden, because the Show and Stop warning
	/// methods use it directly. The boss bar widgets are cached only when SetNeedEliteBar(true) ran
	/// earlier; otherwise they stay null.
	/// </summary>
	public void InitEliteInfo()
	{
		this.DeadlyBossModGoj = base.GetGO("DeadlyBossMod_Root");
		this.TipWordGoj = base.GetGO(this.DeadlyBossModGoj.transform, "TipWord_Text");
		this.DeadlyBossModGoj.SetActive(false);
		if (!this.mIsNeedShowElite)
		{
			return;
		}
		this.Boss_RootGoj = base.GetGO("Boss_Root");
		this.BossSp = base.GetGO("BossSpell").GetComponent<Image>();
		this.BossSlowHp = base.GetGO("BossSlowHp").GetComponent<Image>();
		this.BossHp = base.GetGO("BossHp").GetComponent<Image>();
		this.BossIcon = base.GetGO(this.Boss_RootGoj.transform, "BossIcon_Root");
		this.BossSpNum = base.GetGO(this.Boss_RootGoj.transform, "BossSpNum").GetComponent<Text>();
		this.BossTalkBar = base.GetGO(this.Boss_RootGoj.transform, "TalkBar");
		// TalkBar is optional; when present it starts hidden, and its text is cached.
		if (this.BossTalkBar != null)
		{
			this.BossTalkBarText = base.GetGO(this.BossTalkBar.transform, "TalkText");
			this.BossTalkBar.SetActive(false);
		}
		this.Boss_RootGoj.SetActive(false);
	}

	/// <summary>
	/// Resets the bar to full HP, empty mana and the label "0". It sets ShowHp, the value the slow
	/// bar drains from, to the boss's max HP.
	/// </summary>
	public void InitBossBarInfo(float iBossMaxHP)
	{
		this.BossSlowHp.fillAmount = 1f;
		this.BossHp.fillAmount = 1f;
		this.BossSp.fillAmount = 0f;
		this.BossSpNum.text = "0";
		this.ShowHp = iBossMaxHP;
	}

	public void SetBossBarEnableStatic(bool iEnable)
	{
		this.Boss_RootGoj.SetActive(iEnable);
	}

	/// <summary>
	/// Sets the main HP fill straight to now over max and lets the slow fill lag behind. A heal
	/// above ShowHp raises ShowHp with no animation, and a drop starts ShowSlowHp. Exactly zero HP
	/// returns before any fill changes. Example: max 1000, ShowHp 1000, now 800 gives a main fill
	/// of 0.8 and starts a drain from 1.0.
	/// </summary>
	public void SetBossHP(float iNowHp, float iMaxHp)
	{
		if (!base.gameObject.activeInHierarchy || base.gameObject == null)
		{
			return;
		}
		base.StopCoroutine("ShowSlowHp");
		if (iNowHp == 0f)
		{
			return;
		}
		this.BossHp.fillAmount = iNowHp / iMaxHp;
		if (this.ShowHp < iNowHp)
		{
			this.ShowHp = iNowHp;
		}
		if (this.ShowHp > iNowHp)
		{
			base.StartCoroutine(this.ShowSlowHp(iNowHp, iMaxHp));
		}
	}

	/// <summary>
	/// After waiting mShowEliteHpTime, lowers ShowHp by DeleteHpPers ten-thousandths of max HP each
	/// tick and writes it to the slow fill, until ShowHp drops below the target. Example: max
	/// 10000, DeleteHpPers 50 and a target of 9800 takes five ticks: the last fill written is 0.98
	/// and ShowHp ends at 9750.
	/// </summary>
	private IEnumerator ShowSlowHp(float iNowHp, float iMaxHp)
	{
		yield return new WaitForSeconds(this.mShowEliteHpTime);
		while (this.ShowHp >= iNowHp)
		{
			this.BossSlowHp.fillAmount = this.ShowHp / iMaxHp;
			this.ShowHp -= iMaxHp * (this.DeleteHpPers / 10000f);
			// The very short wait in practice yields about once per frame.
			yield return new WaitForSeconds(0.0001f);
		}
		yield break;
	}

	/// <summary>
	/// Updates the boss bar from an actor. A dead actor only hides the deadly warning. Otherwise
	/// the bar is shown, HP is pushed, and the enemy mana fill and label are set. IsSpell acts as a
	/// latch, so the warning text is set only when the actor enters the Spell state and is hidden
	/// when it leaves that state.
	/// </summary>
	public void SetBossBarStatic(Actor iActor)
	{
		if (iActor == null)
		{
			return;
		}
		if (iActor.IsDead)
		{
			this.StopShowSkillDeadlyModInfo();
		}
		else
		{
			this.SetBossBarEnableStatic(true);
			this.SetBossHP(iActor.actorData.Hp, iActor.actorData.MaxHP);
			// The fill is now over max enemy mana, while the label uses a separate
			// GetNowManaByCost value rounded by FloatToInt.
			this.BossSp.fillAmount = (float)Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Enemy) / (float)Singleton<ActorController>.Ins.GetMaxMana(eBattleTeam.T_Enemy);
			this.BossSpNum.text = BattleFormula.FloatToInt(Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Enemy)).ToString();
			SkillData_Catch nowUseSkillData = iActor.GetNowUseSkillData();
			if (nowUseSkillData != null)
			{
				// A remind of "-1" or an empty string means no warning; in that case IsSpell and
				// the warning are left as they are.
				if (nowUseSkillData.remind != "-1" && nowUseSkillData.remind.Length > 0)
				{
					if (iActor.GetActorState() == eActorState.Spell)
					{
						if (!this.IsSpell)
						{
							this.IsSpell = true;
							if (iActor != null && iActor.GetNowUseSkillData() != null)
							{
								this.ShowSkillDeadlyModInfo(nowUseSkillData.remind, iActor.NeedToSpellTime);
							}
						}
					}
					else if (iActor.GetActorState() != eActorState.Spell && this.IsSpell)
					{
						this.StopShowSkillDeadlyModInfo();
						this.IsSpell = false;
					}
				}
			}
			else
			{
				// When there is no current skill, the warning is hidden and the latch is reset, so
				// the next spell can show it again.
				this.StopShowSkillDeadlyModInfo();
				this.IsSpell = false;
			}
		}
	}

	/// <summary>
	/// Sets the text only while the panel is hidden, so repeat calls while it is visible keep the
	/// first text. iAnimatorShowTime is not read.
	/// </summary>
	public void ShowSkillDeadlyModInfo(string iInfoText, float iAnimatorShowTime)
	{
		if (!this.DeadlyBossModGoj.activeInHierarchy)
		{
			this.TipWordGoj.GetComponent<Text>().text = iInfoText;
			this.DeadlyBossModGoj.SetActive(true);
		}
	}

	public void StopShowSkillDeadlyModInfo()
	{
		if (this.DeadlyBossModGoj.activeInHierarchy)
		{
			this.DeadlyBossModGoj.SetActive(false);
		}
	}

	/// <summary>
	/// Treats a quick upward swipe on hero button i as an awake request. The vertical part must be
	/// larger than the horizontal part and above 0.06, and the swipe must take under one second. In
	/// a tutorial, the tutorial must allow UI touch and awake; outside one, the hero's script speed
	/// must be nonzero. Cost, alive, skill presence, not already awakening and awake cooldown
	/// checks must all pass before UseAwake starts.
	/// </summary>
	private void DragingHeroBtn(Vector2 v2, float time, int i)
	{
		if (!base.gameObject.activeInHierarchy || base.gameObject == null)
		{
			return;
		}
		if (Mathf.Abs(v2.y) > Mathf.Abs(v2.x) && v2.y > 0.06f && time < 1f)
		{
			bool canAwake = false;
			if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
			{
				BattleTurtoise turtorial = Singleton<BattleCenter>.Ins.GetTurtorial();
				if (turtorial != null && turtorial.IsCanTouchUI && turtorial.IsCanAwake)
				{
					canAwake = true;
				}
			}
			else if (this.m_Players[i].ScriptRunSpeed != 0f)
			{
				canAwake = true;
			}
			if (this.GetIsEnoughtForSkill(SkillEnum.eSkillType.awake, this.m_Players[i]) && !this.m_Players[i].IsDead && canAwake && this.m_Players[i].GetSkill(SkillEnum.eSkillType.awake) != null && !this.m_Players[i].Awakening && this.mBC.GetBattleTime() >= this.m_Players[i].actorData.NextAwakeAtkTime)
			{
				base.StartCoroutine(this.UseAwake(i));
			}
		}
	}

	/// <summary>
	/// Returns whether the player team can pay for the skill now. Active skills also fail while on
	/// cooldown. Mana comes from the player team's shared pool. When there is an HP cost, current
	/// HP must be strictly above subCost ten-thousandths of TotalHP.
	/// </summary>
	public bool GetIsEnoughtForSkill(SkillEnum.eSkillType iSkill, Actor iActor)
	{
		if (iActor == null)
		{
			return false;
		}
		if (iActor.memberData.ActorSkills == null || iActor.GetSkill(iSkill) == null || iActor.GetSkill(iSkill).SkillData == null)
		{
			return false;
		}
		if (iSkill == SkillEnum.eSkillType.active)
		{
			if (iActor.actorData.NextActiveSkillTime - this.mBC.GetBattleTime() > 0f)
			{
				return false;
			}
		}
		bool result = false;
		if (iSkill == SkillEnum.eSkillType.awake)
		{
			SkillData_Catch skillData = iActor.GetSkill(iSkill).SkillData;
			SkillData_Catch awakeSubSkillData = null;
			if (iActor.GetSkill(SkillEnum.eSkillType.awakeSub) != null)
			{
				awakeSubSkillData = iActor.GetSkill(SkillEnum.eSkillType.awakeSub).SkillData;
			}
			int manaCost = 0;
			int hpCost = 0;
			manaCost = skillData.mainCost;
			hpCost = skillData.subCost;
			// With an awakeSub skill, the mana costs add up but the sub skill's HP cost replaces
			// the awake one. Example: awake 30 mana and 0 HP, sub 20 mana and 2000 HP: the hero
			// needs 50 mana and, with TotalHP 5000, HP above 1000.
			if (awakeSubSkillData != null)
			{
				manaCost += awakeSubSkillData.mainCost;
				hpCost = awakeSubSkillData.subCost;
			}
			if (hpCost == 0)
			{
				result = (Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player) >= manaCost);
			}
			else
			{
				result = (Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player) >= manaCost && iActor.actorData.Hp > BattleFormula.FloatToInt((float)iActor.memberData.TotalHP * ((float)hpCost / 10000f)));
			}
		}
		else
		{
			SkillData_Catch skillData = iActor.GetSkill(iSkill).SkillData;
			if (skillData.subCost == 0)
			{
				result = (Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player) >= skillData.mainCost);
			}
			else
			{
				result = (Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player) >= skillData.mainCost && iActor.actorData.Hp > BattleFormula.FloatToInt((float)iActor.memberData.TotalHP * ((float)skillData.subCost / 10000f)));
			}
		}
		return result;
	}

	/// <summary>
	/// Waits about one frame's deltaTime, then calls UI_UseAwakeSkill, which checks its own
	/// conditions again at that point.
	/// </summary>
	private IEnumerator UseAwake(int i)
	{
		yield return new WaitForSeconds(Time.deltaTime);
		this.UI_UseAwakeSkill(i);
		yield break;
	}

	/// <summary>
	/// The click sound plays even when i is out of range or the cast is refused; the bool argument
	/// is not read.
	/// </summary>
	public void UI_UseSkill(bool b, int i)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		if (i < this.m_Players.Length)
		{
			this.UI_UseSkill(this.m_Players[i], i);
		}
	}

	/// <summary>
	/// Casts the actor's active skill when auto is not forced, the battle is in Fighting, the
	/// cooldown has passed and the actor is not silenced. The actor must also be controllable or
	/// busy with an action that can be cut off: loop, critical, normal or none. In tutorials only
	/// IsCanTouchUI is needed.
	/// </summary>
	private void UI_UseSkill(Actor iActor, int iNum)
	{
		if (this.IsForceAuto)
		{
			return;
		}
		if (iActor == null)
		{
			return;
		}
		bool canUse = false;
		if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
		{
			if (Singleton<BattleCenter>.Ins.GetTurtorial() != null && Singleton<BattleCenter>.Ins.GetTurtorial().IsCanTouchUI)
			{
				canUse = true;
			}
		}
		else if (iActor.ScriptRunSpeed != 0f)
		{
			canUse = true;
		}
		if (canUse && this.mBC.GetBattleTime() >= iActor.actorData.NextActiveSkillTime && this.mBC.GetBattleState() == BattleState.Fighting && !iActor.actorData.IsSilentActive && !iActor.Silence)
		{
			bool canInterrupt = iActor.GetNowUseSkillType() == SkillEnum.eSkillType.loop || iActor.GetNowUseSkillType() == SkillEnum.eSkillType.CriticalAtk || iActor.GetNowUseSkillType() == SkillEnum.eSkillType.normal || iActor.GetNowUseSkillType() == SkillEnum.eSkillType.none;
			if (iActor.GetCanControllActor(true, SkillEnum.eSkillType.none) || canInterrupt)
			{
				if (Singleton<BattleCenter>.Ins.GetIsTurtorial() && Singleton<BattleCenter>.Ins.GetTurtorial() != null)
				{
					Singleton<BattleCenter>.Ins.GetTurtorial().SetClickSkill();
				}
				// The tutorial pause flag is cleared before the cast attempt, so it stays cleared
				// even if callActorUseActiveSkill refuses.
				if (this.mIsNeedPauseTime && this.mBC.GetIsTurtorial())
				{
					this.mIsNeedPauseTime = false;
				}
				if (Singleton<ActorController>.Ins.callActorUseActiveSkill(iActor, SkillEnum.eSkillType.active))
				{
					if (Singleton<BattleCenter>.Ins.GetIsTurtorial() && Singleton<BattleCenter>.Ins.GetTurtorial() != null)
					{
						Singleton<BattleCenter>.Ins.GetTurtorial().CloseSpecialHero();
					}
					// The UI changes only after the controller accepts the cast.
					this.SetActorActiveUI(iActor);
				}
			}
		}
	}

	public void UI_UseAwakeSkill(int i)
	{
		if (this.IsForceAuto)
		{
			return;
		}
		Actor actor = this.m_Players[i];
		if (actor == null)
		{
			return;
		}
		// The && chain short-circuits, so callActorUseActiveSkill runs only after every UI-side
		// check passes. Any tutorial skips the script speed rule here, without checking
		// IsCanTouchUI.
		if ((actor.ScriptRunSpeed != 0f || Singleton<BattleCenter>.Ins.GetIsTurtorial()) && !actor.Awakening && this.mBC.GetBattleState() == BattleState.Fighting && !actor.actorData.IsSilentAwake && !actor.Silence && actor.GetCanControllActor(true, SkillEnum.eSkillType.none) && Singleton<ActorController>.Ins.callActorUseActiveSkill(actor, SkillEnum.eSkillType.awake))
		{
			// Unlike UI_UseSkill, this closes the special hero whenever a tutorial object exists,
			// without checking GetIsTurtorial.
			if (Singleton<BattleCenter>.Ins.GetTurtorial() != null)
			{
				Singleton<BattleCenter>.Ins.GetTurtorial().CloseSpecialHero();
			}
			this.SetActorAwakeUI(actor);
		}
	}

	private void UI_ShowSkillDetail(bool iStatue, int iNum)
	{
		Actor actor = this.m_Players[iNum];
		// A press shows the long-press panel for that hero, and a release hides it.
		if (iStatue)
		{
			this.m_LongPressSkill.ShowActorSkill(actor);
		}
		else
		{
			this.m_LongPressSkill.StopShowActorSkill();
		}
	}

	/// <summary>
	/// Opens the buff pause panel. It refuses after or outside battle, during any tutorial step
	/// except the one teaching ID checked, and while an awake is in use. Time is frozen except in
	/// WuDouPVP, and CloseBuffCallBack resumes it under the same condition, so the pair stays
	/// matched. The sub UI is created once and reused.
	/// </summary>
	private void UI_AutoTipClick()
	{
		if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle || Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.NULL)
		{
			return;
		}
		if (Singleton<BattleCenter>.Ins.GetIsTurtorial() && Singleton<TeachingModule>.Ins.GetCurrentTeachingID() != 890000103)
		{
			return;
		}
		if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
		{
			return;
		}
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		if (Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.WuDouPVP)
		{
			this.mBC.SetTimeScale(0f, false);
		}
		if (this.mBuff_SubUI == null)
		{
			Singleton<UIPrefabCreatorModule>.Ins.CreateSubUI("Buff_Pause", delegate(GameObject iGo)
			{
				if (iGo != null)
				{
					this.mBuff_SubUI = iGo.AddComponent<Battle_BuffSubUIView>();
				}
				GameObject buffPageRoot = this.GetGO("BuffPage_Root");
				buffPageRoot.SetActive(true);
				this.mBuff_SubUI.SetUnderWhichMainUI(this);
				Utility.AddChild(this.mBuff_SubUI.gameObject, buffPageRoot, false);
				// ShowBuffInfo is called inside the callback, because the sub UI exists only after
				// creation finishes.
				this.ShowBuffInfo(new Action(this.CloseBuffCallBack));
			}, false);
		}
		else
		{
			this.ShowBuffInfo(new Action(this.CloseBuffCallBack));
		}
	}

	private void ShowBuffInfo(Action iCancelCallBack)
	{
		if (this.mBuff_SubUI != null)
		{
			this.mBuff_SubUI.gameObject.SetActive(true);
			this.mBuff_SubUI.ShowBuff(iCancelCallBack);
		}
	}

	private void CloseBuffCallBack()
	{
		// mBuff_SubUI is set here because this callback is handed over only by ShowBuffInfo, which
		// checks it first.
		this.mBuff_SubUI.gameObject.SetActive(false);
		if (Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.WuDouPVP)
		{
			this.mBC.ResumeTimeScale();
		}
	}

	private void StartDragCamera(Vector2 v2, float time, int i)
	{
		this.mBC.BattleCamera.StartDragCamera();
	}

	private void EndDragCamera(Vector2 v2, float time, int i)
	{
	}

	private void DragingCamera(Vector2 v2, float time, int i)
	{
		// The horizontal drag amount goes straight to the camera's horizontal control; the
		// vertical part is not used.
		this.mBC.BattleCamera.CameraHorizontalCtrl(v2.x);
	}

	private void DragCameraClickEvent(bool b, int i)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// Detects a double tap: a tap within dragGapTime of the last one returns the camera to its
		// default. The timestamp updates on every tap, so three quick taps reset the camera twice.
		if (Time.time - this.preTouchTimeForDragCamera < this.dragGapTime)
		{
			this.mBC.BattleCamera.CameraGoBackDefault();
		}
		this.preTouchTimeForDragCamera = Time.time;
	}

	public void SetNeedEliteBar(bool iStatus)
	{
		// This must be set before InitEliteInfo, or the boss bar widgets are not cached.
		this.mIsNeedShowElite = iStatus;
	}

	public void SetEnemyIsNeedHud(bool iStatus)
	{
		this.mEnemyIsNeedHUD = iStatus;
	}

	public Color GetDeadColor()
	{
		return this.mHeroIconDeadColor;
	}

	public BattleCenter GetBC()
	{
		return this.mBC;
	}

	/// <summary>
	/// Spaces out floating numbers for each target by mTextGapTime of battle time. The first number
	/// for a target shows at once. A later number shows at once if its slot time has passed or the
	/// target is dead, and a dead target's slot is reset to now. Otherwise, a wait of mShowMaxTime
	/// or more shows the number at once with its slot unchanged, and a shorter wait delays the
	/// number until the slot.
	/// </summary>
	public void CreatBattleNumberTextOnUI(Actor iTarget, BattleNumberType iType, string iValue, eAttributes iEleType = eAttributes.None, bool iNeedEleEffect = false)
	{
		if (iTarget == null)
		{
			return;
		}
		if (!this.mLastShowDmgTime.ContainsKey(iTarget))
		{
			this.DoBattleNumberTextOnUI(iTarget, iType, iValue, iEleType, iNeedEleEffect);
			this.mLastShowDmgTime.Add(iTarget, this.mBC.GetBattleTime() + this.mTextGapTime);
		}
		else
		{
			float nextShowTime = this.mLastShowDmgTime[iTarget];
			if (this.mBC.GetBattleTime() > nextShowTime || iTarget.IsDead)
			{
				if (!iTarget.IsDead)
				{
					this.DoBattleNumberTextOnUI(iTarget, iType, iValue, iEleType, iNeedEleEffect);
					this.mLastShowDmgTime[iTarget] = this.mBC.GetBattleTime() + this.mTextGapTime;
				}
				else
				{
					this.DoBattleNumberTextOnUI(iTarget, iType, iValue, iEleType, iNeedEleEffect);
					this.mLastShowDmgTime[iTarget] = this.mBC.GetBattleTime() + 0f;
				}
			}
			else
			{
				float waitTime = nextShowTime - this.mBC.GetBattleTime();
				if (waitTime >= this.mShowMaxTime)
				{
					this.DoBattleNumberTextOnUI(iTarget, iType, iValue, iEleType, iNeedEleEffect);
				}
				else
				{
					TeldatiaThread.Start(this.DelayTime_DoBattleNumberTextOnUI(waitTime, iTarget, iType, iValue, iEleType, false));
					// Example: gap 0.2, next slot 5.0 and battle time 4.9 give a wait of 0.1. If
					// mShowMaxTime is above 0.1, the number shows at 5.0 and the next slot becomes
					// 5.2, so a burst of hits is spread 0.2 apart.
					this.mLastShowDmgTime[iTarget] = nextShowTime + this.mTextGapTime;
				}
			}
		}
	}

	/// <summary>
	/// The caller passes false for the element effect, so delayed numbers never show it.
	/// WaitForSeconds uses scaled time, so a frozen time scale holds them back.
	/// </summary>
	private IEnumerator DelayTime_DoBattleNumberTextOnUI(float iTime, Actor iTarget, BattleNumberType iType, string iValue, eAttributes iEleType = eAttributes.None, bool iNeedEleEffect = false)
	{
		yield return new WaitForSeconds(iTime);
		this.DoBattleNumberTextOnUI(iTarget, iType, iValue, iEleType, iNeedEleEffect);
		yield break;
	}
}
