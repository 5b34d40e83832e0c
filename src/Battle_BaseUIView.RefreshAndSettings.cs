/*
 * Refreshes the battle UI on each call and prepares its data when a battle starts.
 * Refresh_HerosBtn draws the hero buttons in m_Hero_Btns from the actors in m_Players: HP,
 * cooldown, skill-ready glow, control lock and awake state. Refresh_CharacterHUD draws the
 * head-top HUDs in CharacterHUDs for our-side actors. SetInitValue caches mBC and turns battle
 * settings into timing, color and pool fields. It then calls SetInitActorData, which fills
 * m_Players and sorts players into interrupt, combo-start and chase-combo tip tables, and
 * InitObjectPool, which empties the floating number and buff pools that the refresh code relies
 * on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Battle_BaseUIView
{
    #region 血條&技能頭像設置

    /// <summary>
    /// Walks m_Players and m_Hero_Btns in parallel by index, so button i always shows player i.
    /// Dead heroes get the dead tint, an empty cooldown, no skill-ready glow and the idle awake
    /// animation. Living heroes get the cooldown fill, and the glow whenever the active skill can
    /// be afforded. After that, every hero gets the HP bar, the control-lock banner and, if it owns
    /// an awake skill, the awake tip and the awake timer.
    /// </summary>
    void Refresh_HerosBtn()
    {
        // m_Players is filled by SetInitActorData; until both arrays exist there is nothing to
        // draw.
        if (m_Players == null)
            return;

        if (m_Hero_Btns == null)
            return;

        for (int i = 0; i < m_Players.Length; i++)
        {
            // The button array is read with the player index, so it needs at least as many slots
            // as m_Players; a null slot is skipped without shifting the mapping.
            if (m_Hero_Btns[i] == null)
                continue;

            //死亡處理
            if (m_Players[i].IsDead == true)
            {
                if (m_Hero_Btns[i].Hero_Icon != null)
                    m_Hero_Btns[i].Hero_Icon.color = mHeroIconDeadColor;

                // IsShowCanNotControl records which state the Control_Skill animator was last sent
                // to. Each Start or Close cross-fade is therefore issued once per change instead
                // of restarting on every refresh.
                if (m_Hero_Btns[i].IsShowCanNotControl == true)
                {
                    m_Hero_Btns[i].Control_Skill.CrossFade("Close", 0.2f);
                    m_Hero_Btns[i].IsShowCanNotControl = false;
                }

                // GetCDFillment returns 0 for a dead actor, so this empties the cooldown overlay.
                m_Hero_Btns[i].cd.fillAmount = GetCDFillment(m_Players[i]);
                m_Hero_Btns[i].FullSPObj.SetActive(false);
                // A zero-length cross-fade snaps the awake button straight to NoAwake.
                m_Hero_Btns[i].AwakeCastAni.CrossFade("NoAwake", 0f);
            }
            else
            {
                if (m_Hero_Btns[i].cd != null)
                    m_Hero_Btns[i].cd.fillAmount = GetCDFillment(m_Players[i]);

                // The glow follows whether the active skill's cost is currently met.
                m_Hero_Btns[i].FullSPObj.SetActive(GetIsEnoughtForSkill( SkillEnum.eSkillType.active, m_Players[i]));
            }

            // HP fill is mapped into 0.145 to 1 rather than 0 to 1. Full HP gives 0.145 + 0.855 =
            // 1, half HP gives 0.145 + 0.4275 = 0.5725, and zero HP still leaves 0.145. The float
            // multiply runs before the divide, so the ratio is not integer division.
            m_Hero_Btns[i].hp.fillAmount = 0.145f + (0.855f * m_Players[i].actorData.Hp / m_Players[i].actorData.MaxHP);

            // In tutorial mode the lock banner is only ever closed. Otherwise it opens while
            // CanCastSkill is false and closes again once it turns true.
            if (Singleton<BattleCenter>.Ins.GetIsTurtorial() == false)
            {
                if (m_Players[i].CanCastSkill == false)
                {
                    // The remaining lock time text is rewritten on every refresh while the hero is
                    // locked.
                    m_Hero_Btns[i].Control_SkillTime.text = m_Players[i].GetCanControlTimeStr();

                    if (m_Hero_Btns[i].IsShowCanNotControl == false)
                    {
                        m_Hero_Btns[i].Control_Skill.CrossFade("Start", 0.2f);
                        m_Hero_Btns[i].IsShowCanNotControl = true;
                    }
                }
                else
                {
                    if (m_Hero_Btns[i].IsShowCanNotControl == true)
                    {
                        m_Hero_Btns[i].Control_Skill.CrossFade("Close", 0.2f);
                        m_Hero_Btns[i].IsShowCanNotControl = false;
                    }
                }
            }
            else
            {
                if (m_Hero_Btns[i].IsShowCanNotControl == true)
                {
                    m_Hero_Btns[i].Control_Skill.CrossFade("Close", 0.2f);
                    m_Hero_Btns[i].IsShowCanNotControl = false;
                }
            }

            // Awake handling only applies to heroes that own an awake skill.
            if (m_Players[i].GetSkill(SkillEnum.eSkillType.awake) != null)
            {
                bool isEnoughToCastSkill = GetIsEnoughtForSkill( SkillEnum.eSkillType.awake, m_Players[i]);
                // The tip may show only when the awake cost is met and the hero is alive, not
                // already awakening and not awake-silenced.
                bool isCanShowAwakeSkill = isEnoughToCastSkill && !m_Players[i].IsDead && !m_Players[i].Awakening && !m_Players[i].actorData.IsSilentAwake;
                if (m_Hero_Btns[i].AwakeCastAni)
                {
                    if (isCanShowAwakeSkill)
                    {
                        // IsShowAwakeTip keeps HeroAwakeOpen from replaying on every refresh. Both
                        // opening the tip and resetting it wait until Time.time has passed
                        // LastShowAwakeTime.
                        if (!m_Hero_Btns[i].IsShowAwakeTip)
                        {
                            if (Time.time > m_Hero_Btns[i].LastShowAwakeTime)
                            {
                                m_Hero_Btns[i].IsShowAwakeTip = true;
                                m_Hero_Btns[i].AwakeCastAni.CrossFade("HeroAwakeOpen", 0f);
                            }
                        }
                    }
                    else
                    {
                        // The reset to HasAwake is skipped while the hero is awakening or dead, so
                        // in those states the animator keeps whatever it last played.
                        if (m_Players[i].Awakening == false && Time.time > m_Hero_Btns[i].LastShowAwakeTime && !m_Players[i].IsDead)
                        {
                            m_Hero_Btns[i].IsShowAwakeTip = false;
                            m_Hero_Btns[i].AwakeCastAni.CrossFade("HasAwake", 0f);
                        }
                    }
                }
                // While awakening, AwakePoint drains to show how much awake time is left.
                if (m_Players[i].Awakening == true)
                {
                    //計算覺醒剩餘時間
                    TimeToEffect myAwakeTime = Singleton<SkillEffectManager>.Ins.GetMyAwakeTime(m_Players[i]);
                    if (myAwakeTime != null)
                    {
                        float totalTime = myAwakeTime.skillEffect.GetEffectTime();
                        // Remaining time is the total minus the time elapsed since StartTime,
                        // measured on SkillEffectManager's clock rather than the battle clock.
                        // Example: total 10, started at 4, now 9 gives 5 left and a fill of 0.145
                        // + 0.5 * 0.855 = 0.5725, using the same 0.145 floor as the HP bar.
                        float leftTime = totalTime - (Singleton<SkillEffectManager>.Ins.GetNowTime() - myAwakeTime.StartTime);
                        m_Hero_Btns[i].AwakePoint.fillAmount = 0.145f + (leftTime / totalTime) * 0.855f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the share of the active-skill cooldown still to run: 1 right after the window
    /// starts, 0 when the skill is ready. Example: NowActiveSkillTime 10, NextActiveSkillTime 20
    /// and battle time 15 give 5 / 10 = 0.5.
    /// </summary>
    float GetCDFillment(Actor iActor)
    {
        if (iActor == null)
            return 0f;

        if (iActor.IsDead == true)
            return 0f;

        // Once battle time passes the ready time, the skill is available and the overlay is empty.
        if (mBC.GetBattleTime() > iActor.actorData.NextActiveSkillTime)
            return 0f;

        float iNowLeftTime = iActor.actorData.NextActiveSkillTime - mBC.GetBattleTime();
        float iMaxTime = iActor.actorData.NextActiveSkillTime - iActor.actorData.NowActiveSkillTime;

        // A window of zero or less counts as ready, and this also guards the division below.
        if (iMaxTime <= 0)
            return 0f;

        // If battle time is still before NowActiveSkillTime, the ratio exceeds 1 and is clamped to
        // a full bar.
        return Mathf.Clamp01(iNowLeftTime / iMaxTime);
    }

    #endregion 血條&技能頭像設置

    #region 角色頭頂資訊設置

    /// <summary>
    /// For each our-side actor that already has a HUD, sets the life bar, the skill/spell/counter
    /// bars and the barrier bar. Entries are dropped or closed first and the life bar comes next.
    /// The skill and barrier sections are skipped while an awake sequence is in use. This method
    /// never creates a HUD; it only updates existing entries.
    /// </summary>
    void Refresh_CharacterHUD()
    {
        // Takes both team types on our side; the NPC team types are filtered out just below.
        Actor[] iOurActors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Both, eTargetTeam.Our);

        for (int i = 0; i < iOurActors.Length; i++)
        {
            bool isEliteBoss = false;

            if (iOurActors[i] == null)
                continue;

            //不做敵方任何物件
            if (iOurActors[i].actorData.TeamType == eBattleTeam.T_NPC || iOurActors[i].actorData.TeamType == eBattleTeam.T_HidenNpc)
                continue;

            if (!CharacterHUDs.ContainsKey(iOurActors[i]))
                continue;

            // A null HUD entry is removed so later refreshes stop at the ContainsKey check.
            // Removing it during the loop is fine because the loop walks the actor array, not the
            // dictionary.
            if (CharacterHUDs[iOurActors[i]] == null)
            {
                CharacterHUDs.Remove(iOurActors[i]);
                continue;
            }

            // Dead actors have their HUD, and any elite boss bar, closed through CloseHUDorElite.
            if (iOurActors[i].IsDead == true)
            {
                CloseHUDorElite(iOurActors[i]);
                continue;
            }

            // Actors with wave 0 stay visible in every wave; any other actor is closed while its
            // wave is not the current one.
            if (iOurActors[i].actorData.wave != mBC.GetCurrentWave() && iOurActors[i].actorData.wave != 0)
            {
                CloseHUDorElite(iOurActors[i]);
                continue;
            }

            bool isNeedShowLifeBar = false;
            // The life bar stays up for mCloseHpBarTime seconds after LastHurtTime. Example: with
            // 3 s and a hit at 10, battle time 12.5 shows the bar. At 13.2 the bar hides and
            // LastHurtTime becomes -1, so later refreshes skip the comparison until LastHurtTime
            // is set above 0 again.
            if (iOurActors[i].actorData.LastHurtTime > 0)
            {
                if (mBC.GetBattleTime() - iOurActors[i].actorData.LastHurtTime < mCloseHpBarTime)
                    isNeedShowLifeBar = true;
                else
                {
                    isNeedShowLifeBar = false;
                    iOurActors[i].actorData.LastHurtTime = -1f;
                }
            }
            else
                isNeedShowLifeBar = false;

            // Actors flagged for elite display, while mIsNeedShowElite is on, are drawn through
            // SetBossBarStatic instead of the head-top life bar. isEliteBoss also keeps the
            // barrier section below hidden for them.
            if (iOurActors[i].memberData.EliteData != null && iOurActors[i].memberData.EliteData.eliteDisplay >= 1 && mIsNeedShowElite == true)
            {
                isEliteBoss = true;
                SetBossBarStatic(iOurActors[i]);
            }
            else
            {
                isEliteBoss = false;
                // The profession icon shows and hides together with the life bar.
                CharacterHUDs[iOurActors[i]].CharacterLifeBar.SetActive(isNeedShowLifeBar);
                CharacterHUDs[iOurActors[i]].RoleProfessionIcon.SetActive(isNeedShowLifeBar);
                // A MaxHP of 0 or less would make the ratio below divide by zero, so all bars are
                // emptied instead.
                if (iOurActors[i].actorData.MaxHP <= 0)
                {
                    SetImageFillment(CharacterHUDs[iOurActors[i]].LifeBar, 0f);
                    SetImageFillment(CharacterHUDs[iOurActors[i]].LifeBar_Flash, 0f);
                    SetImageFillment(CharacterHUDs[iOurActors[i]].LifeBar_Hurt, 0f);

                    if (CharacterHUDs[iOurActors[i]].CharacterLifeBar_Anima.gameObject.activeInHierarchy)
                        CharacterHUDs[iOurActors[i]].CharacterLifeBar_Anima.SetFloat("Fill", 0f);
                }
                else
                {
                    // The same HP ratio goes to the main, flash and hurt images. Hp and MaxHP are
                    // cast to float first so the division keeps fractions. The animator's Fill
                    // parameter is only set while its object is active in the hierarchy.
                    float hudfill = (float)(iOurActors[i].actorData.Hp) / (float)(iOurActors[i].actorData.MaxHP);
                    SetImageFillment(CharacterHUDs[iOurActors[i]].LifeBar, hudfill);
                    SetImageFillment(CharacterHUDs[iOurActors[i]].LifeBar_Flash, hudfill);
                    SetImageFillment(CharacterHUDs[iOurActors[i]].LifeBar_Hurt, hudfill);

                    if (CharacterHUDs[iOurActors[i]].CharacterLifeBar_Anima.gameObject.activeInHierarchy)
                        CharacterHUDs[iOurActors[i]].CharacterLifeBar_Anima.SetFloat("Fill", hudfill);
                }
            }

            // While an awake sequence is in use, the skill bars and barrier bar of every actor
            // keep their current state for this refresh.
            if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
                continue;

            // Read once before the branches. Skill_Name is only rewritten when this is non-null;
            // otherwise the name from an earlier refresh stays.
            SkillData_Catch mNowUseSkill = iOurActors[i].GetNowUseSkillData();


            // The branches are in priority order: control-locked, spelling, countering, holding a
            // kept skill, looping, then idle. Only the first match runs.
            if (iOurActors[i].CanCastSkill == false)
            {
                CharacterHUDs[iOurActors[i]].CharacterSpellBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].CharacterCounterBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].SkillNameBar.SetActive(false);
            }
            else if (iOurActors[i].IsSpelling() == true || iOurActors[i].GetActorState() == eActorState.Spell)
            {
                CharacterHUDs[iOurActors[i]].CharacterSpellBar.SetActive(true);
                CharacterHUDs[iOurActors[i]].CharacterCounterBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].SkillNameBar.SetActive(true);

                // The spell title uses the fight_Spell phrase; the hold branch below reuses the
                // same text field for its own phrases.
                CharacterHUDs[iOurActors[i]].SpellTitle_Text.text = GetGameText(eGameText.UIPhrase.Global.fight_Spell);

                if (mNowUseSkill != null)
                    CharacterHUDs[iOurActors[i]].Skill_Name.text = mNowUseSkill.skillName;

                // A spell time of zero or less shows a full bar and avoids dividing by it.
                // Otherwise, for example, SpellTime 1.5 of NeedToSpellTime 3 gives 0.5 on both the
                // image and the animator.
                if (iOurActors[i].NeedToSpellTime <= 0f)
                {
                    SetImageFillment(CharacterHUDs[iOurActors[i]].SpellBar, 1f);
                    CharacterHUDs[iOurActors[i]].CharacterSpellBar_Anima.SetFloat("Fill", 1f);
                }
                else
                {
                    SetImageFillment(CharacterHUDs[iOurActors[i]].SpellBar, iOurActors[i].SpellTime / iOurActors[i].NeedToSpellTime);
                    CharacterHUDs[iOurActors[i]].CharacterSpellBar_Anima.SetFloat("Fill", iOurActors[i].SpellTime / iOurActors[i].NeedToSpellTime);
                }
            }
            else if (iOurActors[i].GetActorState() == eActorState.Counter)
            {
                CharacterHUDs[iOurActors[i]].CharacterSpellBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].CharacterCounterBar.SetActive(true);
                CharacterHUDs[iOurActors[i]].SkillNameBar.SetActive(true);

                CharacterHUDs[iOurActors[i]].CounterTitle_Text.text = GetGameText(eGameText.UIPhrase.Global.fight_Counter);

                if (mNowUseSkill != null)
                    CharacterHUDs[iOurActors[i]].Skill_Name.text = mNowUseSkill.skillName;

                // Same rule for the counter bar: a hold limit of zero or less shows full,
                // otherwise CounterHoldTime 2 of CounterCanHoldTime 4 gives 0.5.
                if (iOurActors[i].CounterCanHoldTime <= 0f)
                {
                    SetImageFillment(CharacterHUDs[iOurActors[i]].CounterBar, 1f);
                }
                else
                {
                    SetImageFillment(CharacterHUDs[iOurActors[i]].CounterBar, iOurActors[i].CounterHoldTime / iOurActors[i].CounterCanHoldTime);
                }
            }
            else if (iOurActors[i].SkillCanKeepTime != 0f)
            {
                // Any non-zero SkillCanKeepTime takes this branch, including negative values,
                // which the fill below shows as full. The bar itself only shows while
                // SkillKeepTime is positive and the battle is not changing area. The title
                // switches between the thorn and hold-on phrases according to IsThorns.
                CharacterHUDs[iOurActors[i]].CharacterSpellBar.SetActive(iOurActors[i].SkillKeepTime > 0f && !(mBC.GetBattleState()== BattleState.ChangeArea));
                CharacterHUDs[iOurActors[i]].SkillNameBar.SetActive(true);
                CharacterHUDs[iOurActors[i]].CharacterCounterBar.SetActive(false);

                if (mNowUseSkill != null)
                    CharacterHUDs[iOurActors[i]].Skill_Name.text = mNowUseSkill.skillName;

                if (iOurActors[i].IsThorns)
                {
                    CharacterHUDs[iOurActors[i]].SpellTitle_Text.text = GetGameText(eGameText.UIPhrase.Global.fight_Thorn);
                }
                else
                {
                    CharacterHUDs[iOurActors[i]].SpellTitle_Text.text = GetGameText(eGameText.UIPhrase.Global.fight_HoldOn);
                }

                if (iOurActors[i].SkillCanKeepTime <= 0f)
                    SetImageFillment(CharacterHUDs[iOurActors[i]].SpellBar, 1f);
                else
                    SetImageFillment(CharacterHUDs[iOurActors[i]].SpellBar, iOurActors[i].SkillKeepTime / iOurActors[i].SkillCanKeepTime);
            }
            else if (iOurActors[i].GetNowUseSkillType() == SkillEnum.eSkillType.loop)
            {
                // A loop skill only turns the name bar on; spell and counter bar visibility stay
                // as an earlier refresh left them.
                CharacterHUDs[iOurActors[i]].SkillNameBar.SetActive(true);

                if (mNowUseSkill != null)
                    CharacterHUDs[iOurActors[i]].Skill_Name.text = mNowUseSkill.skillName;
            }
            else
            {
                // No skill activity: all three skill bars are hidden.
                CharacterHUDs[iOurActors[i]].CharacterSpellBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].CharacterCounterBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].SkillNameBar.SetActive(false);
            }


            // The barrier bar is only drawn together with a visible head-top life bar, never for
            // elite boss actors.
            if (isNeedShowLifeBar == true && isEliteBoss == false)
            {
                float BarrierFillment = 0f;
                float BarrierFillment1 = 0f;
                // Only the first barrier family with a positive maximum is read, in the order
                // general, physical, magic. An actor with both a general and a magic barrier
                // therefore shows only the general one. Each ratio is 0 when its own maximum is
                // not positive.
                if (iOurActors[i].actorData.MaxBarrier > 0 || iOurActors[i].actorData.MaxHpBarrier > 0)
                {
                    BarrierFillment = (iOurActors[i].actorData.MaxBarrier <= 0) ? 0f : ((float)(iOurActors[i].actorData.Barrier) / (float)(iOurActors[i].actorData.MaxBarrier));
                    BarrierFillment1 = (iOurActors[i].actorData.MaxHpBarrier <= 0) ? 0f : ((float)(iOurActors[i].actorData.HpBarrier) / (float)(iOurActors[i].actorData.MaxHpBarrier));
                }
                else if (iOurActors[i].actorData.MaxPhyBarrier > 0 || iOurActors[i].actorData.MaxPhyHpBarrier > 0)
                {
                    BarrierFillment = (iOurActors[i].actorData.MaxPhyBarrier <= 0) ? 0f : ((float)(iOurActors[i].actorData.PhyBarrier) / (float)(iOurActors[i].actorData.MaxPhyBarrier));
                    BarrierFillment1 = (iOurActors[i].actorData.MaxPhyHpBarrier <= 0) ? 0f : ((float)(iOurActors[i].actorData.PhyHpBarrier) / (float)(iOurActors[i].actorData.MaxPhyHpBarrier));
                }
                else if (iOurActors[i].actorData.MaxMagicBarrier > 0 || iOurActors[i].actorData.MaxMagicHpBarrier > 0)
                {
                    BarrierFillment = (iOurActors[i].actorData.MaxMagicBarrier <= 0) ? 0f : ((float)(iOurActors[i].actorData.MagicBarrier) / (float)(iOurActors[i].actorData.MaxMagicBarrier));
                    BarrierFillment1 = (iOurActors[i].actorData.MaxMagicHpBarrier <= 0) ? 0f : ((float)(iOurActors[i].actorData.MagicHpBarrier) / (float)(iOurActors[i].actorData.MaxMagicHpBarrier));
                }


                if (BarrierFillment > 0f || BarrierFillment1 > 0f)
                {
                    CharacterHUDs[iOurActors[i]].GO_BarrierBar.SetActive(true);
                    CharacterHUDs[iOurActors[i]].GO_BarrierBarFront.SetActive(true);
                    CharacterHUDs[iOurActors[i]].BarrirerBar.gameObject.SetActive(true);
                    // The larger of the two ratios is shown: Barrier 30/100 and HpBarrier 50/100
                    // display 0.5.
                    SetImageFillment(CharacterHUDs[iOurActors[i]].BarrirerBar, (BarrierFillment >= BarrierFillment1) ? BarrierFillment : BarrierFillment1, false);
                }
                else
                {
                    CharacterHUDs[iOurActors[i]].GO_BarrierBar.SetActive(false);
                    CharacterHUDs[iOurActors[i]].GO_BarrierBarFront.SetActive(false);
                    CharacterHUDs[iOurActors[i]].BarrirerBar.gameObject.SetActive(false);
                    // Hidden barrier bars are left with a fill of 1.
                    SetImageFillment(CharacterHUDs[iOurActors[i]].BarrirerBar, 1f, false);
                }
            }
            else
            {
                CharacterHUDs[iOurActors[i]].GO_BarrierBar.SetActive(false);
                CharacterHUDs[iOurActors[i]].GO_BarrierBarFront.SetActive(false);
                CharacterHUDs[iOurActors[i]].BarrirerBar.gameObject.SetActive(false);
                SetImageFillment(CharacterHUDs[iOurActors[i]].BarrirerBar, 1f, false);
            }
        }
    }

    /// <summary>
    /// Closes the actor's head-top HUD through CloseActorHUD. For an actor that uses the elite boss
    /// bar, using the same test as Refresh_CharacterHUD, it also hides the boss bar and stops the
    /// deadly-mod info, so they go away together with the HUD when the actor dies or leaves the
    /// wave.
    /// </summary>
    private void CloseHUDorElite(Actor iActor)
    {
        if (iActor == null)
            return;

        CloseActorHUD(iActor);

        if (iActor.memberData.EliteData != null && iActor.memberData.EliteData.eliteDisplay >= 1 && mIsNeedShowElite == true)
        {
            SetBossBarEnableStatic(false);
            StopShowSkillDeadlyModInfo();
        }
    }

    #endregion 角色頭頂資訊設置

    #region 自動戰鬥設置

    /// <summary>
    /// Prepares the view for a battle. It caches the BattleCenter in mBC before any setting is read
    /// and converts settings into timing, pool, color and auto-play fields. It then rebuilds the CG
    /// pool, hands the skill mask to the camera, and finally builds the actor tip tables and
    /// empties the floating-text pools.
    /// </summary>
    void SetInitValue()
    {
        UIInitEnd();
        mBC = Singleton<BattleCenter>.Ins;
        mIsNeedShowTipSkill = mBC.AutoSkillTip;

        //血條相關
        mCloseHpBarTime = mBC.GetBattleSettingValue(eBattleSettingsData.UI_CloseHpBarTime) / 1000f;

        //中斷相關
        mInterrupTime = mBC.GetBattleSettingValue(eBattleSettingsData.UI_InterrupTime) / 1000f;

        //數字物件相關
        mNumObjectLifeTime = mBC.GetBattleSettingValue(eBattleSettingsData.UI_NumObjectLifeTime) / 1000f;

        //BUFF數字相關
        mBuffTextLifeTIme = mBC.GetBattleSettingValue(eBattleSettingsData.UI_BuffTextLifeTIme) / 1000f;

        //戰鬥對話顯示時間
        mDialogShowTime = mBC.GetBattleSettingValue(eBattleSettingsData.Toturise_DialogTime) / 1000f;

        //反擊圖飄顯示時間
        mCounterIconShowTime = mBC.GetBattleSettingValue(eBattleSettingsData.CounterSpecialIconTime) / 1000f;

        //數字/Buff延遲顯示時間
        mTextGapTime = mBC.GetBattleSettingValue(eBattleSettingsData.DelayShowWord) / 1000f;
        // Time settings are stored in milliseconds and divided by 1000 into seconds, so 3000
        // becomes 3f.
        mBuffGapTime = mBC.GetBattleSettingValue(eBattleSettingsData.DelayShowWord_Buff) / 1000f;
        mShowMaxTime = mBC.GetBattleSettingValue(eBattleSettingsData.DelayShowWordMaxTime) / 1000f;

        //數量池的總大小數量
        mNumberPoolMax = mBC.GetBattleSettingValue(eBattleSettingsData.NumberObjectPoolMax);
        // Pool sizes are plain counts and are not divided.
        mBuffPoolMax = mBC.GetBattleSettingValue(eBattleSettingsData.BuffObjectPoolMax);

        //以敵方等級作為池上限的相依性
        Actor[] enemys = ActorController.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);
        // enemylv starts at -1 and ends as the highest level among enemy actors that have member
        // data. With no enemies it stays -1 and the pools keep their configured size.
        int enemylv = -1;
        if (enemys != null)
        {
            for (int i = 0; i < enemys.Length; i++)
            {
                if (enemys[i] != null && enemys[i].memberData != null && enemys[i].memberData.Level > enemylv)
                    enemylv = enemys[i].memberData.Level;
            }
        }
        if (enemylv > 0)
        {
            // Pools grow with enemy level only above level 15. Level 30 gives 30 / 15 = 2 and
            // turns a pool max of 20 into 40. Level 12 gives 0.8 and leaves the sizes alone, so
            // the pools never shrink.
            float showPer = (float)enemylv / 15f;
            if (showPer > 1f)
            {
                mNumberPoolMax = BattleFormula.FloatToInt(mNumberPoolMax * showPer);
                mBuffPoolMax = BattleFormula.FloatToInt(mBuffPoolMax * showPer);
            }
        }

        //血條顏色
        mMyHpColor = mBC.GetColorByBattleSetting(mBC.GetBattleSettingValue(eBattleSettingsData.UI_MyHP_Color));
        // Color settings are read as values and turned into colors by GetColorByBattleSetting; the
        // dead color is the tint Refresh_HerosBtn gives dead heroes.
        mEnemyHpColor = mBC.GetColorByBattleSetting(mBC.GetBattleSettingValue(eBattleSettingsData.UI_EnemyHP_Color));

        //詠唱條顏色
        mMySpellColor = mBC.GetColorByBattleSetting(mBC.GetBattleSettingValue(eBattleSettingsData.UI_MySpellText_Color));
        mEnemySpellColor = mBC.GetColorByBattleSetting(mBC.GetBattleSettingValue(eBattleSettingsData.UI_EnemySpellText_Color));

        //已死亡角色icon顏色
        mHeroIconDeadColor = mBC.GetColorByBattleSetting(mBC.GetBattleSettingValue(eBattleSettingsData.UI_Dead_Color));

        mShowEliteHpTime = GetBC().GetBattleSettingValue(eBattleSettingsData.UI_ShowEliteHpTime) / 1000f;

        // Forced auto only applies to WuDouPVP battles, where any non-zero WuDouNeedAutoPVP
        // setting turns it on; every other battle type clears it.
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
            IsForceAuto = (Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.WuDouNeedAutoPVP)) == 0 ? false : true;
        else
            IsForceAuto = false;

        // 重置表演GO池
        if (mCG_Pool != null)
        {
            // CG objects left from an earlier run are destroyed, skipping null entries, before the
            // pool is replaced with an empty dictionary.
            foreach (var item in mCG_Pool.Values)
            {
                if (item != null)
                {
                    GameObject.Destroy(item);
                }
            }
        }
        mCG_Pool = new Dictionary<string, GameObject>();

        // Hands the BlackMaskForActiveSkill object to the battle camera as its active-skill mask.
        mBC.BattleCamera.ActiveSkillMask = GetGO("BlackMaskForActiveSkill");

        mIsNeedPauseTime = false;
        // SetInitActorData refills m_Players and the tip tables. InitObjectPool then clears the
        // number and buff pools, with the leftover warning on.
        SetInitActorData();
        InitObjectPool();
    }

    /// <summary>
    /// Builds three tables keyed by player actor: m_CanInterupActor for active skills that can
    /// break an action, m_CanStartComboActor for skills that start a combo, and m_CanComboActor for
    /// skills that chase a combo. It then marks combo starters whose effect types some chaser can
    /// follow. The tables are recreated on every call, so entries from an earlier battle are gone.
    /// </summary>
    private void SetInitActorData()
    {
        m_Players = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
        m_CanInterupActor = new Dictionary<Actor, AutoSkillTipMember>();
        m_CanStartComboActor = new Dictionary<Actor, AutoSkillTipMember>();
        m_CanComboActor = new Dictionary<Actor, AutoSkillTipMember>();

        foreach (Actor iActor in m_Players)
        {
            // Only players with an active skill are scanned; its effect list drives all three
            // searches.
            if (iActor != null && iActor.memberData.ActorSkills != null && iActor.GetSkill(SkillEnum.eSkillType.active) != null)
            {
                Skill mActiveSkill = iActor.GetSkill(SkillEnum.eSkillType.active);
                SkillEffect[] mSkillEffectDatas = mActiveSkill.GetSkillEffectData();

                // Each flag ends one search for this actor once it has a hit: IsAotu_FindToCombo
                // ends the interrupt search, IsAuto_FindToComboed the start-combo search and
                // IsAotu_FindToInterup the chase-combo search. The effect loop breaks early once
                // all three are set.
                bool IsAotu_FindToCombo = false;
                bool IsAotu_FindToInterup = false;
                bool IsAuto_FindToComboed = false;

                for (int j = 0; j < mSkillEffectDatas.Length; j++)
                {
                    if (mSkillEffectDatas[j] == null)
                        continue;

                    if (IsAuto_FindToComboed && IsAotu_FindToCombo && IsAotu_FindToInterup)
                        break;

                    //找中斷控制
                    if (!IsAotu_FindToCombo)
                    {
                        // Interrupt entries are only sought when the active skill's main target is
                        // the Spelling target type or the skill starts as a counterattack.
                        if (mActiveSkill.SkillData.mainTarget == SkillEnum.eTargetType.Spelling.GetHashCode() || mActiveSkill.SkillData.GetStartType() == SkillEnum.eStartType.CounterAttack)
                        {
                            // A counterattack skill qualifies on its first non-null effect even
                            // without actionBreak; any other skill needs an effect that itself
                            // breaks actions.
                            if ((mSkillEffectDatas[j].effectType.actionBreak > 0) || (mActiveSkill.SkillData.GetStartType() == SkillEnum.eStartType.CounterAttack))
                            {
                                if (!m_CanInterupActor.ContainsKey(iActor))
                                {
                                    AutoSkillTipMember data = new AutoSkillTipMember();
                                    data.ActiveSkill = iActor.GetSkill(SkillEnum.eSkillType.active);
                                    data.TypeName = mSkillEffectDatas[j].effectType.content;
                                    data.CanComboEffectType = null;
                                    // A negative chance is shown as 100; otherwise the configured
                                    // chance is formatted with the percent phrase.
                                    data.InterupChance = GetGameText(eGameText.UIPhrase.Global.percent, mSkillEffectDatas[j].chance < 0 ? "100" : mSkillEffectDatas[j].chance.ToString());
                                    data.TargetActor = iActor;
                                    m_CanInterupActor.Add(iActor, data);
                                }
                                else
                                    Debug.LogError("重複中斷技能新增 請檢察~!!");
                                IsAotu_FindToCombo = true;
                            }
                            else
                            {
                                if (mSkillEffectDatas[j].extraEffect == null)
                                    continue;

                                for (int x = 0; x < mSkillEffectDatas[j].targetHasEffect.Length; x++)
                                {
                                    if (IsAotu_FindToCombo)
                                        break;

                                    // Only when the effect's targetHasEffect list contains 11 or 8
                                    // are its extra effects searched. The first extra effect that
                                    // breaks actions becomes the entry.
                                    if (mSkillEffectDatas[j].targetHasEffect[x] == 11 || mSkillEffectDatas[j].targetHasEffect[x] == 8)
                                    {
                                        for (int z = 0; z < mSkillEffectDatas[j].extraEffect.Length; z++)
                                        {
                                            if (mSkillEffectDatas[j].extraEffect[z] == null || mSkillEffectDatas[j].extraEffect[z].effectType == null)
                                            {
                                                // A missing extra effect is logged with the effect
                                                // ID and the configured entry at that index, then
                                                // skipped.
                                                Debug.LogError(mSkillEffectDatas[j].effectID + " extraEffect [" + z + "]  = " + mSkillEffectDatas[j].SkillEffectDataSetting.extraEffect[z] + " == NULL~!!");
                                                continue;
                                            }

                                            if (mSkillEffectDatas[j].extraEffect[z].effectType.actionBreak > 0)
                                            {
                                                if (!m_CanInterupActor.ContainsKey(iActor))
                                                {
                                                    AutoSkillTipMember data = new AutoSkillTipMember();
                                                    data.ActiveSkill = iActor.GetSkill(SkillEnum.eSkillType.active);
                                                    data.TypeName = mSkillEffectDatas[j].extraEffect[z].effectType.content;
                                                    data.CanComboEffectType = null;
                                                    data.InterupChance = GetGameText(eGameText.UIPhrase.Global.percent, mSkillEffectDatas[j].extraEffect[z].chance < 0 ? "100" : mSkillEffectDatas[j].extraEffect[z].chance.ToString());
                                                    data.TargetActor = iActor;
                                                    m_CanInterupActor.Add(data.TargetActor, data);
                                                }
                                                else
                                                    Debug.LogError("重複中斷技能新增 請檢察~!!");

                                                IsAotu_FindToCombo = true;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }


                    //找起始combo控制
                    if (!IsAuto_FindToComboed)
                    {
                        // An effect that itself starts a combo records its own type. If the actor
                        // already has an entry, the type is appended to that entry's
                        // CanComboEffectType list.
                        if (mSkillEffectDatas[j].IsStartComboEffect())
                        {
                            if (!m_CanStartComboActor.ContainsKey(iActor))
                            {
                                AutoSkillTipMember NewData = new AutoSkillTipMember();
                                NewData.ActiveSkill = iActor.GetSkill(SkillEnum.eSkillType.active);
                                NewData.TypeName = mSkillEffectDatas[j].effectType.content;

                                if (NewData.CanComboEffectType == null)
                                    NewData.CanComboEffectType = new List<eSkillEffectTypeData>();

                                NewData.CanComboEffectType.Add(mSkillEffectDatas[j].ToEnum());
                                NewData.TargetActor = iActor;
                                m_CanStartComboActor.Add(iActor, NewData);
                            }
                            else
                                m_CanStartComboActor[iActor].CanComboEffectType.Add(mSkillEffectDatas[j].ToEnum());

                            IsAuto_FindToComboed = true;
                        }
                        else
                        {
                            if (mSkillEffectDatas[j].extraEffect == null)
                                continue;

                            for (int x = 0; x < mSkillEffectDatas[j].targetHasEffect.Length; x++)
                            {
                                if (IsAuto_FindToComboed)
                                    break;

                                // Otherwise the extra effects are searched, but only when
                                // targetHasEffect contains 11; the first one that starts a combo
                                // is recorded.
                                if (mSkillEffectDatas[j].targetHasEffect[x] == 11)
                                {
                                    for (int z = 0; z < mSkillEffectDatas[j].extraEffect.Length; z++)
                                    {
                                        if (mSkillEffectDatas[j].extraEffect[z] == null || mSkillEffectDatas[j].extraEffect[z].effectType == null)
                                        {
                                            Debug.LogError(mSkillEffectDatas[j].effectID + " extraEffect [" + z + "]  = " + mSkillEffectDatas[j].SkillEffectDataSetting.extraEffect[z] + " == NULL~!!");
                                            continue;
                                        }

                                        if (mSkillEffectDatas[j].extraEffect[z].IsStartComboEffect())
                                        {
                                            if (!m_CanStartComboActor.ContainsKey(iActor))
                                            {
                                                AutoSkillTipMember NewData = new AutoSkillTipMember();
                                                NewData.ActiveSkill = iActor.GetSkill(SkillEnum.eSkillType.active);
                                                NewData.TypeName = mSkillEffectDatas[j].extraEffect[z].effectType.content;
                                                if (NewData.CanComboEffectType == null)
                                                    NewData.CanComboEffectType = new List<eSkillEffectTypeData>();

                                                NewData.CanComboEffectType.Add(mSkillEffectDatas[j].extraEffect[z].ToEnum());
                                                NewData.TargetActor = iActor;
                                                m_CanStartComboActor.Add(NewData.TargetActor, NewData);
                                            }
                                            else
                                                Debug.LogError("重複中斷技能新增 請檢察~!!");

                                            IsAuto_FindToComboed = true;
                                            break;

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Once the actor has an interrupt entry, its role icon is requested. The
                    // callback stores the icon on the same entry object, hides it and parents it
                    // under this view.
                    if (m_CanInterupActor.ContainsKey(iActor))
                    {
                        AutoSkillTipMember data = m_CanInterupActor[iActor];
                        GlobalIconModule.Ins.GetRoleMainIcon(data.TargetActor.memberData.RoleMain, delegate (RoleMain iRole, RoleMainIcon iRoleMainIcon)
                        {
                            if (iRoleMainIcon != null)
                            {
                                iRoleMainIcon.SetIconType_Role();
                                data.HeroIcon = iRoleMainIcon.gameObject;
                                data.RoleMainIcon = iRoleMainIcon;
                                data.HeroIcon.SetActive(false);
                                Utility.AddChild(data.HeroIcon, this.gameObject);
                            }
                        });
                    }

                    //找帶扣血blow,combo的塞ahu中
                    if (!IsAotu_FindToInterup)
                    {
                        // Chase-combo search: each extra effect that chases a combo adds this
                        // effect's targetHasEffect values, cast to eSkillEffectTypeData, to the
                        // actor's list without duplicates. A new entry is created on the first
                        // match and extended on later ones.
                        if (mSkillEffectDatas[j].extraEffect == null)
                            continue;

                        for (int x = 0; x < mSkillEffectDatas[j].extraEffect.Length; x++)
                        {
                            if (mSkillEffectDatas[j].extraEffect[x] == null)
                                continue;

                            if (mSkillEffectDatas[j].extraEffect[x].IsChaseComboEffect())
                            {
                                if (!m_CanComboActor.ContainsKey(iActor))
                                {
                                    AutoSkillTipMember NewData = new AutoSkillTipMember();
                                    NewData.ActiveSkill = iActor.GetSkill(SkillEnum.eSkillType.active);
                                    NewData.TypeName = mSkillEffectDatas[j].extraEffect[x].effectType.content;
                                    NewData.CanComboEffectType = new List<eSkillEffectTypeData>();
                                    NewData.InterupChance = string.Empty;
                                    NewData.TargetActor = iActor;
                                    for (int z = 0; z < mSkillEffectDatas[j].targetHasEffect.Length; z++)
                                    {
                                        if (!NewData.CanComboEffectType.Contains((eSkillEffectTypeData)mSkillEffectDatas[j].targetHasEffect[z]))
                                            NewData.CanComboEffectType.Add((eSkillEffectTypeData)mSkillEffectDatas[j].targetHasEffect[z]);
                                    }
                                    m_CanComboActor.Add(iActor, NewData);
                                }
                                else
                                {
                                    AutoSkillTipMember data = m_CanComboActor[iActor];

                                    for (int z = 0; z < mSkillEffectDatas[j].targetHasEffect.Length; z++)
                                    {
                                        if (!data.CanComboEffectType.Contains((eSkillEffectTypeData)mSkillEffectDatas[j].targetHasEffect[z]))
                                            data.CanComboEffectType.Add((eSkillEffectTypeData)mSkillEffectDatas[j].targetHasEffect[z]);
                                    }
                                    m_CanComboActor[iActor] = data;
                                }

                                // The flag only stops the search on later effects; the remaining
                                // extra effects of this effect are still checked.
                                IsAotu_FindToInterup = true;
                            }
                        }
                    }

                    // As with interrupt entries, a chase-combo entry gets its role icon hidden and
                    // parented under this view when the icon arrives.
                    if (m_CanComboActor.ContainsKey(iActor))
                    {
                        AutoSkillTipMember data = m_CanComboActor[iActor];
                        GlobalIconModule.Ins.GetRoleMainIcon(data.TargetActor.memberData.RoleMain, delegate (RoleMain iRole, RoleMainIcon iRoleMainIcon)
                        {
                            if (iRoleMainIcon != null)
                            {
                                iRoleMainIcon.SetIconType_Role();
                                data.HeroIcon = iRoleMainIcon.gameObject;
                                data.RoleMainIcon = iRoleMainIcon;
                                data.HeroIcon.SetActive(false);
                                Utility.AddChild(data.HeroIcon, this.gameObject);
                            }
                        });
                    }
                }
            }
        }

        // Gathers every effect type that any chaser can follow, duplicates allowed, then sets
        // NeedShining on each combo starter that lists one of them. Example: a starter with type X
        // and a chaser listing X makes the starter shine; a starter whose types no chaser lists
        // keeps NeedShining unchanged.
        List<eSkillEffectTypeData> CanComboEffectType = new List<eSkillEffectTypeData>();

        foreach (var iActor in m_CanComboActor.Values)
        {
            if (iActor != null)
                CanComboEffectType.AddRange(iActor.CanComboEffectType);
        }

        foreach (var iActor in m_CanStartComboActor.Keys)
        {
            if (iActor != null && m_CanStartComboActor[iActor] != null)
            {
                for (int i = 0; i < m_CanStartComboActor[iActor].CanComboEffectType.Count; i++)
                {
                    if (CanComboEffectType.Contains(m_CanStartComboActor[iActor].CanComboEffectType[i]))
                    {
                        m_CanStartComboActor[iActor].NeedShining = true;
                    }
                }
            }
        }
    }

    #endregion 自動戰鬥設置

    #region 飄數字/BUFF 相關

    /// <summary>
    /// Empties the idle and in-use lists for damage numbers and buff texts, destroying any objects
    /// still in them. iNeedMsg decides whether leftovers are reported as an error.
    /// </summary>
    void InitObjectPool(bool iNeedMsg = true)
    {

        CheckObjectPool(mNumberPool, iNeedMsg);
        CheckObjectPool(mNowUseNumber, iNeedMsg);
        CheckObjectPool(mBuffPool, iNeedMsg);
        CheckObjectPool(mNowUseBuff, iNeedMsg);

        // New dictionaries start every actor with no recorded last-shown time for damage numbers
        // or buff texts.
        mLastShowDmgTime = new Dictionary<Actor, float>();
        mLastShowBuffTime = new Dictionary<Actor, float>();
    }

    /// <summary>
    /// iPool must not be null, because Count is read first. Leftover objects are destroyed and
    /// logged only when iMsg is set. The list is cleared in every case, so no destroyed references
    /// remain; an empty list is simply cleared.
    /// </summary>
    void CheckObjectPool(List<GameObject> iPool, bool iMsg = true)
    {
        if (iPool.Count > 0)
        {
            if (iMsg)
                Debug.LogError("緩存池還有東西存在請檢察~!! 請找小明");

            foreach (GameObject go in iPool)
            {
                if (go != null)
                {
                    Destroy(go);
                }
            }
        }

        iPool.Clear();
    }
    #endregion 飄數字/BUFF 相關
}
