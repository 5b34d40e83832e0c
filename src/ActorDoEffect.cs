/*
 * Drives timed skill effects on battle actors. CheckEffect is polled for each effect. It fires
 * DoEffect at most once per second, and it returns the effect once it should end. DoEffect shows
 * buff text and visuals and recomputes the affected stat through ChangeActorValue. It may also
 * interrupt the target's current action. EndEffect removes the visuals, flags dependent effects
 * and recomputes the stat again. All methods share SkillEffectManager.ActorEffects, the per-target
 * effect list, and they use the BeOtherSkillCancle flag as the single cancellation signal. That
 * flag makes CheckEffect return an entry as ended on its next pass.
 */
using System.Collections;
using System.Collections.Generic;
using static CoBattleModule;
using Debug = UnityEngine.Debug;

/// <summary>
/// Abstract base for effect handlers. Subclasses can override DoEffect and EndEffect, and they
/// reuse the shared timing, stacking, removal and stat-refresh helpers.
/// </summary>
public abstract class ActorDoEffect
{
    /// <summary>
    /// Protected, so only derived handlers can be constructed. It holds no state of its own; all
    /// effect state lives on the TimeToEffect passed into each call.
    /// </summary>
    protected ActorDoEffect()
    {
    }


    // 檢查作用方式
    public TimeToEffect CheckEffect(TimeToEffect iEffect, bool bDoEffect = true)
    {
        // 第一次立即做 , 不要有一秒延遲啊
        if (iEffect.LastTime == 0 || Singleton<SkillEffectManager>.Ins.GetNowTime() - iEffect.LastTime > 1.0f)
        {
            // 被別人取消時  下面數值不用更新了
            if (!iEffect.BeOtherSkillCancle)
            {
                // 更新這次作用時間
                iEffect.LastTime = Singleton<SkillEffectManager>.Ins.GetNowTime();

                // The per-second timer advances even when the target is dead; only the applying is
                // skipped. Example: LastTime 3.0 and now 3.8 means nothing runs. Now 4.1 fires and
                // stores 4.1. Exactly 1.0 later does not fire, because the test is strictly
                // greater.
                if (!iEffect.TargetActor.IsDead)
                {
                    // 確認是否有同技能組的效果
                    if (HaveSameGroupSKill(iEffect) && iEffect.ToEffectType().GetSkillStackType() == SkillEffectTypeData.eSkillStackType.Recover)
                    {
                        // Runs only when another live, uncancelled entry of the same skill group
                        // exists and this effect's stack type is Recover. Lower-level entries with
                        // the same effect value are flagged before this effect's stats are
                        // recomputed.
                        CancelSameEffect(iEffect);
                    }

                    // Passing bDoEffect false still updates LastTime and still runs the stacking
                    // cancel, but it applies nothing.
                    if (bDoEffect)
                    {
                        DoEffect(iEffect);
                    }
                }
            }
        }

        // The expiry check below runs on every call, whether or not the one-second tick fired
        // above.
        float effectTime = iEffect.skillEffect.GetEffectTime();
        // 時間為-1就是永久buff 固定不過期
        if (effectTime < 0)
        {
            // A negative effect time makes this method return null on every call, even when
            // BeOtherSkillCancle is set, so permanent entries are never reported as ended here.
            return null;
        }

        // 判斷是否已經作用時間結束或被設置為需要結束
        if (Singleton<SkillEffectManager>.Ins.GetNowTime() > iEffect.EndTime || effectTime == 0 ||
            iEffect.BeOtherSkillCancle)
        {
            // Returning the effect signals that it has ended. Example: EndTime 10.0 and now 10.2
            // returns it. An effect time of 0 is returned on the same call that first fired it, so
            // instant effects live for a single pass.
            return iEffect;
        }

        // Null tells the caller to keep the effect.
        return null;
    }

    /// <summary>
    /// Order matters here: UI text, then visuals, then the stat refresh, then the interrupt
    /// handling. Overrides that call the base keep this sequence.
    /// </summary>
    public virtual void DoEffect(TimeToEffect iEffect)
    {
        // 狀態顯示在UI上
        bool _isBuff = iEffect.ToEffectType().effect > 0;
        // An effect value above zero is shown as a buff. Example: effect -5 is shown as a debuff,
        // and 0 is also treated as a debuff.
        ShowWordOnUI(iEffect, _isBuff);

        // 播放 特效
        if (!string.IsNullOrEmpty(iEffect.ToEffectType().effectVfx) && iEffect.ToEffectType().effectVfx != "-1")
        {
            // An empty effectVfx or "-1" means no visual. The same test guards the removal in
            // EndEffect, so on and off stay paired.
            MyBuffVfxCtrl(iEffect, true);  
        }

        // 實際作用
        if (iEffect.skillEffect.GetEffectTime() == 0)
        {
            // Instant effects (time 0) recompute synchronously, before CheckEffect hands them back
            // as ended in the same call.
            CheckActorValue(iEffect);
        }
        else
        {
            // Timed effects recompute after the iterator's first yield, not within this call.
            TeldatiaThread.Start(DelayCheckActorValue(iEffect));
        }

        // 是否中斷正在執行動作
        if (iEffect.ToEffectType().actionBreak == 1 && iEffect.TargetActor.actorData.IsInvincible == false)
        {
            // m2巨人會直接擺出動畫 但技能其實沒施展
            // 如果技能類型不存在,是在動畫中直接施展的技能,則不該被中斷
            SkillEnum.eSkillType nowSkillType = iEffect.TargetActor.GetNowUseSkillType();
            // The awake, awakeSub and step2 skill types are never cancelled here. The empty branch
            // skips the interrupt entirely, but the battle log below is still written for them.
            if (nowSkillType == SkillEnum.eSkillType.awake || nowSkillType == SkillEnum.eSkillType.awakeSub ||
                nowSkillType == SkillEnum.eSkillType.step2)
            {
            }
            else
            {
                // CheckNeedShowInterup also sends the break-bar message when it returns true. The
                // cancel bookkeeping and the combo check happen only in that case, while
                // CancelActorAction below runs either way.
                if (CheckNeedShowInterup(iEffect))
                {
                    // Records on the target that it was cancelled, before the interrupt counter is
                    // credited to the source actor.
                    iEffect.TargetActor.AddRecordForCancel();

                    // Counts this interrupt for the source actor in the battle statistics.
                    Singleton<ActorController>.Ins.AddBattleCount_Interup(iEffect, iEffect.FromActor);

                    if (iEffect.FromActor.actorData.TeamType == eBattleTeam.T_Player)
                    {
                        // The interrupt UI effect is sent only when the source actor is on the
                        // player team.
                        Singleton<BattleCenter>.Ins.SendMsgToUI(new object[] {eBattleShowEventType.ShowInterupUIEffect});
                    }

                    // On the interrupt path, the combo check runs only when the break bar was
                    // shown. On the non-interrupt path it always runs.
                    CheckComboCondition(iEffect);
                }

                // 冰凍技能 可使用中斷 也可不使用中斷(中斷可起到提前解除狀態)
                eSkillEffectTypeData type = iEffect.ToEnum_SkillEffect();
                // The eight freeze and stone types pass false to CancelActorAction, and every
                // other type passes true.
                if (type == eSkillEffectTypeData.Freeze
                    || type == eSkillEffectTypeData.Freeze_M
                    || type == eSkillEffectTypeData.Freeze_L
                    || type == eSkillEffectTypeData.Freeze_EL
                    || type == eSkillEffectTypeData.STONE
                    || type == eSkillEffectTypeData.STONE_M
                    || type == eSkillEffectTypeData.STONE_L
                    || type == eSkillEffectTypeData.STONE_EL)
                {
                    // Freeze and stone variants pass false.
                    iEffect.TargetActor.CancelActorAction(false);
                }
                else
                {
                    // All other effect types pass true.
                    iEffect.TargetActor.CancelActorAction(true);
                }
            }

            // LOG
            if (Singleton<BattleCenter>.Ins.IsNeedSendLog && iEffect.GetIsNeedSetLog())
            {
                // The log line uses the source name, the skill type and the target name. It is
                // written whenever logging is on and the effect wants logging, even if the
                // skill-type guard above skipped the cancel.
                string log_msg = iEffect.FromActor.Name + " 使用 " + iEffect.skillType + " 中斷了 " +
                                 iEffect.TargetActor.Name + " 的狀態";
                Singleton<BattleCenter>.Ins.AddBattleLog(log_msg);
            }
        }
        else
        {
            // Effects that do not break actions, or that hit an invincible target, still register
            // for combo tracking.
            CheckComboCondition(iEffect);
        }
    }

    /// <summary>
    /// Registers the effect type ID as cast on the target, then lets the combo record evaluate the
    /// effect with CoEffectType.None. The combo step is skipped when no combo record exists.
    /// </summary>
    private void CheckComboCondition(TimeToEffect iEffect)
    {
        iEffect.TargetActor.AddBeCastSkill(iEffect.ToEffectType().effectTypeID);

        // 新dongle combo
        if (Singleton<BattleCenter>.Ins.ComboRecord != null)
        {
            Singleton<BattleCenter>.Ins.ComboRecord.CheckComboCondition(iEffect, CoEffectType.None);
        }
    }

    /// <summary>
    /// Ending effect visuals are skipped once the battle is in AfterBattle. Buff visual removal,
    /// dependent removal and the stat refresh still run in every state.
    /// </summary>
    public virtual void EndEffect(TimeToEffect iEffect)
    {
        // Only the manager's end-visual call depends on the battle state.
        if (Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.AfterBattle)
        {
            Singleton<SkillEffectManager>.Ins.EndVfxCtrl(iEffect);
        }

        // 移除 特效
        if (!string.IsNullOrEmpty(iEffect.ToEffectType().effectVfx) && iEffect.ToEffectType().effectVfx != "-1")
        {
            // Turns the buff visual off; this mirrors the open call in DoEffect.
            MyBuffVfxCtrl(iEffect, false);
        }
        // 移除 目標身上列表中的特定效果 ex : 標記額外傷害 結束時移除傷害效果
        RemoveTargetNeedRemoveEffect(iEffect);
        // 順便更新下數值
        TeldatiaThread.Start(DelayCheckActorValue(iEffect));
    }

    /// <summary>
    /// Sends buff text to the UI at most once per effect, as governed by
    /// ShowedBuffTextAndEffectDone. That flag is read here but not set here.
    /// </summary>
    public void ShowWordOnUI(TimeToEffect iEffect, bool iIsBuff)
    {
        // Without a loaded battle UI, no text is sent.
        if (!Singleton<BattleCenter>.Ins.IsLoadBattleUI)
        {
            return;
        }

        // Text that was already shown is not repeated.
        if (iEffect.ShowedBuffTextAndEffectDone)
        {
            return;
        }

        // The skill-effect showWord takes priority. "-1" suppresses the text, "0" defers to the
        // effect type's own showWord, and any other value is sent as is.
        string showType = string.Empty;
        // 狀態顯示在UI上
        showType = iEffect.skillEffect.showWord;

        // Example: showWord "0" with a type showWord of "-1" sends nothing, and a skill-effect
        // showWord of "-1" sends nothing regardless of the type.
        if (showType != "-1")
        {
            if (showType == "0")
            {
                showType = iEffect.ToEffectType().showWord;
                // The fallback text is also suppressed by "-1".
                if (showType != "-1")
                {
                    // The payload order is event type, target actor, text, buff flag.
                    Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]
                        {eBattleShowEventType.BuffText, iEffect.TargetActor, showType, iIsBuff});
                }
            }
            else
            {
                // Same payload, using the skill effect's own text.
                Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]
                    {eBattleShowEventType.BuffText, iEffect.TargetActor, showType, iIsBuff});
            }
        }
    }

    /// <summary>
    /// Wrapper that routes buff visual on and off through SkillEffectManager.BuffVfxCtrl, so that
    /// subclasses share one entry point.
    /// </summary>
    public void MyBuffVfxCtrl(TimeToEffect iEffect, bool iOpen)
    {
       Singleton<SkillEffectManager>.Ins.BuffVfxCtrl(iEffect, iOpen);
    }

    // 確認目標身上效果是否有同類型的
    public bool HaveSameTypeEffect(TimeToEffect iEffect)
    {
        // Looks for another live entry on the same target with the same effect value. Live means
        // EndTime is still in the future and the entry is not cancelled. The current effect is
        // skipped by reference, and the search stops at the first match.
        bool isHaveSameTypeEffect = false;
        // Expired or cancelled entries still in the list are ignored by the condition below.
        foreach (TimeToEffect item in Singleton<SkillEffectManager>.Ins.ActorEffects[iEffect.TargetActor])
        {
            if (item == iEffect)
            {
                continue;
            }

            // 目標身上有同樣 effect 且未結束、未被取消的效果
            if (item.ToEffectType().effect == iEffect.ToEffectType().effect &&
                item.EndTime > Singleton<SkillEffectManager>.Ins.GetNowTime() && item.BeOtherSkillCancle == false)
            {
                isHaveSameTypeEffect = true;
                break;
            }
        }
        // False when the target carries no other matching entry.
        return isHaveSameTypeEffect;
    }

    // 確認身上效果是否有同技能组 但非本次技能效果:
    private bool HaveSameGroupSKill(TimeToEffect iEffect)
    {
        // Same scan as HaveSameTypeEffect, but it matches on skillGroup instead of the effect
        // value. It only gates CancelSameEffect in CheckEffect.
        bool isHaveSameGroupSKill = false;
        // Read once before the loop, so each item is compared against the same group value.
        int iEffectSkGroup = iEffect.ToEffectType().skillGroup;
        foreach (TimeToEffect item in Singleton<SkillEffectManager>.Ins.ActorEffects[iEffect.TargetActor])
        {
            // my self
            if (item == iEffect)
            {
                continue;
            }
            else if (item.ToEffectType().skillGroup == iEffectSkGroup &&
                     item.EndTime > Singleton<SkillEffectManager>.Ins.GetNowTime() && item.BeOtherSkillCancle == false)
            {
                isHaveSameGroupSKill = true;
                break;
            }
        }

        // False when this effect is the only live member of its group.
        return isHaveSameGroupSKill;
    }

    // 會取消同技能类型原则下 效果等级低的那个
    public void CancelSameEffect(TimeToEffect iEffect)
    {
        // Flags every other non-permanent entry on the target that has the same effect value and a
        // strictly lower effectLv. Example: current level 3 flags a level-2 entry, while another
        // level-3 entry and any permanent entry are left alone.
        int effectLv = iEffect.skillEffect.effectLv;
        int effect = iEffect.ToEffectType().effect;
        // Flagged entries are not removed here. CheckEffect returns them as ended on their next
        // pass.
        foreach (TimeToEffect item in Singleton<SkillEffectManager>.Ins.ActorEffects[iEffect.TargetActor])
        {
            // Entries with a negative effect time are permanent and are never flagged by stacking.
            if (item == iEffect || item.skillEffect.GetEffectTime() < 0)
            {
                continue;
            }

            // 目标身上技能数值类型有同样的 effect 且等级较低, 则置位kill标志位,不起作用
            if (item.ToEffectType().effect == effect && item.skillEffect.effectLv < effectLv)
            {
                // Only the flag is set here; the lower entry's stats are recomputed when it ends.
                item.BeOtherSkillCancle = true;
            }
        }
    }

    #region 移除身上技能效果

    /// <summary>
    /// Flags every entry on the target with the given effect type, including duplicates. Null
    /// entries are skipped. It then triggers the manager's CheckEffects pass so that flagged
    /// entries can be processed right away.
    /// </summary>
    public void RemoveTargetSkillEffect(eSkillEffectTypeData iType, Actor iTarget)
    {
        foreach (TimeToEffect item in Singleton<SkillEffectManager>.Ins.ActorEffects[iTarget])
        {
            // The match is by enum type, not by level or source, so all instances of that type are
            // flagged.
            if (item != null && item.ToEnum_SkillEffect() == iType)
            {
                item.BeOtherSkillCancle = true;
            }
        }

        // Called once after the loop, so the flags are set before any processing.
        Singleton<SkillEffectManager>.Ins.CheckEffects();
    }

    /// <summary>
    /// List version of the same routine. An entry is flagged when its type appears anywhere in
    /// iTypes, and an empty list flags nothing.
    /// </summary>
    public void RemoveTargetSkillEffect(List<eSkillEffectTypeData> iTypes, Actor iTarget)
    {
        foreach (TimeToEffect item in Singleton<SkillEffectManager>.Ins.ActorEffects[iTarget])
        {
            if (item != null && iTypes.Contains(item.ToEnum_SkillEffect()))
            {
                item.BeOtherSkillCancle = true;
            }
        }

        // The flags are applied before CheckEffects runs, as in the single-type overload.
        Singleton<SkillEffectManager>.Ins.CheckEffects();
    }

    // 移除 target身上需要移除 的效果
    public void RemoveTargetNeedRemoveEffect(TimeToEffect iEffect)
    {
        // 这种是超必技 特有的，虽然有个new属性，但NEW的不是当前继承类新加的属性
        // 这个属性也不会引起返回的结果类型与父类型不一致，所以没啥问题
        if (iEffect.skillEffect.needRemoveEffect != null)
        {
            // The dictionary keys are the effect IDs to cancel, and using a dictionary collapses
            // duplicates.
            Dictionary<int, TimeToEffect> tmpDic = new Dictionary<int, TimeToEffect>();
            // 移除身上效果的需求 尽量考虑所有狀況
            // exp : 標記後額外增加傷害 + 受傷時會解開  tmpDic就是此效果	
            if (iEffect.skillEffect.needRemoveEffect.Length > 0 && iEffect.skillEffect.needRemoveEffect[0] > 0)
            {
                for (int i = 0; i < iEffect.skillEffect.needRemoveEffect.Length; i++)
                {
                    if (iEffect.skillEffect.needRemoveEffect[i] > 0)
                    {
                        if (!tmpDic.ContainsKey(iEffect.skillEffect.needRemoveEffect[i]))
                        {
                            // 存入等待被解除的效果
                            tmpDic.Add(iEffect.skillEffect.needRemoveEffect[i], iEffect);
                        }
                    }
                }
            }

            // Nothing is scanned when no valid ID was collected.
            if (tmpDic.Count > 0)
            {
                // 将身上属于removeList里面的效果 移除
                foreach (TimeToEffect item in Singleton<SkillEffectManager>.Ins.ActorEffects[iEffect.TargetActor])
                {
                    // Matching uses each entry's configured effectID. If the ending effect lists
                    // its own ID, it is flagged as well.
                    if (tmpDic.ContainsKey(item.skillEffect.SkillEffectDataSetting.effectID))
                    {
                        item.BeOtherSkillCancle = true;
                    }
                }
            }
        }
    }

    #endregion

    // 被打斷時會顯示 hp bar 下方的進度條
    public bool CheckNeedShowInterup(TimeToEffect iEffect)
    {
        // 本身要在施法狀態下(npc回擊技么中)
        if (iEffect.TargetActor.GetActorState() == eActorState.Spell)
        {
            // Reports true and shows the break bar when the target is in the Spell state.
            Singleton<BattleCenter>.Ins.SendMsgToUI(new object[] {eBattleShowEventType.ShowBreakBar, iEffect.TargetActor});
            return true;
        }
        // 或是施放技能的後搖時間
        if (iEffect.TargetActor.GetNowUseSkillType() != SkillEnum.eSkillType.none &&
            iEffect.TargetActor.GetNowUseSkillData().GetKeepTime() > 0)
        {
            // Also true while the target has a current skill whose keep time is positive.
            Singleton<BattleCenter>.Ins.SendMsgToUI(new object[] {eBattleShowEventType.ShowBreakBar, iEffect.TargetActor});
            return true;
        }

        // In every other case no bar is shown, and DoEffect skips the cancel bookkeeping and the
        // combo check.
        return false;
    }

    // 延遲執行
    IEnumerator DelayCheckActorValue(TimeToEffect iEffect)
    {
        // Yields once, so the stat refresh runs one step after DoEffect or EndEffect returns.
        yield return null;
        // Checked after the yield, before handing off to CheckActorValue.
        if (iEffect != null)
        {
            CheckActorValue(iEffect);
        }
    }

    // 實際去做數值的改變
    public void CheckActorValue(TimeToEffect iEffect)
    {
        // Entry point for every stat refresh. It drops calls that have no effect, no skill effect
        // or no target, and warns only in the missing-target case.
        if (iEffect == null)
        {
            return;
        }

        if (iEffect.skillEffect == null)
        {
            return;
        }

        // The type is resolved before the target check, because the log message reads the skill
        // effect rather than the target.
        eSkillEffectTypeData type = iEffect.ToEnum_SkillEffect();
        if (iEffect.TargetActor == null)
        {
            Debug.LogWarning("作用目標為NULL~!! 找阿KEN : " + iEffect.skillEffect.GetTargetTeam() + " skill ID = > " +
                             iEffect.skillEffect.SkillEffectDataSetting.effectID + "人物可能死亡消失了~!!");
            return;
        }

        // The target actor is passed both as iActor and inside iEffect, so in the Op barrier cases
        // below both formula arguments are the target.
        ChangeActorValue(type, iEffect.TargetActor, iEffect);
    }

    private void ChangeActorValue(eSkillEffectTypeData _type, Actor iActor, TimeToEffect iEffect = null)
    {
        // Each Up/Down pair shares one case because the stat is assigned the value BattleFormula
        // returns for the actor, rather than having the effect's own amount added. The same call
        // therefore serves both applying and ending. Types not listed fall to default and change
        // nothing.
        switch (_type)
        {
            case eSkillEffectTypeData.comboAddDmg_Dark_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Dark_Per_Up:
                float darkAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.Dark);
                iActor.actorData.AwakeAddDmg_Dark = darkAddDmg;
                break;
            case eSkillEffectTypeData.comboAddDmg_Earth_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Earth_Per_Up:
                float earthAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.Earth);
                iActor.actorData.AwakeAddDmg_Earth = earthAddDmg;
                break;			
            case eSkillEffectTypeData.comboAddDmg_Fire_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Fire_Per_Up:
                float fireAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.Fire);
                iActor.actorData.AwakeAddDmg_Fire = fireAddDmg;
                break;		
            case eSkillEffectTypeData.comboAddDmg_Light_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Light_Per_Up:
                float lightAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.Light);
                iActor.actorData.AwakeAddDmg_Light = lightAddDmg;
                break;	
            case eSkillEffectTypeData.comboAddDmg_None_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_None_Per_Up:
                float noneAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.None);
                iActor.actorData.AwakeAddDmg_None = noneAddDmg;
                break;		
            case eSkillEffectTypeData.comboAddDmg_Water_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Water_Per_Up:
                float waterAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.Water);
                iActor.actorData.AwakeAddDmg_Water = waterAddDmg;
                break;		
            case eSkillEffectTypeData.comboAddDmg_Wind_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Wind_Per_Up:
                float windAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.Wind);
                iActor.actorData.AwakeAddDmg_Wind = windAddDmg;
                break;
            case eSkillEffectTypeData.comboAddDmg_Per_Down:
            case eSkillEffectTypeData.comboAddDmg_Per_Up:
                // eAttributes.MAX selects the all-element combo bonus, which is stored separately
                // from the per-element values.
                float dmgAddDmg = BattleFormula.Get_All_EleComboDmg(iActor, eAttributes.MAX);
                iActor.actorData.AwakeAddDmg_All = dmgAddDmg;
                break;
            case eSkillEffectTypeData.Awakemana_Down:
            case eSkillEffectTypeData.Awakemana_Up:
                int awakemana = BattleFormula.Get_Final_awakeMana(iActor);
                iActor.actorData.AwakeAddMana = awakemana;
                break;
            case eSkillEffectTypeData.manaMax_Down: // 魔氣最大量減少
            case eSkillEffectTypeData.manaMax_Up: // 魔氣最大量提升
            {
                int manaExMax = BattleFormula.Get_ManaExMax(iActor);
                // Mana capacity is set per team through ActorController, not on the actor itself.
                Singleton<ActorController>.Ins.SetManaExMax(manaExMax, iActor.actorData.TeamType);
            }
                break;
            case eSkillEffectTypeData.mana_Down: // 魔氣量
            case eSkillEffectTypeData.mana_Up: // 魔氣量
            {
                int mana = BattleFormula.Get_ManaValue(iActor);
                // Unlike most cases here, the formula result is added to the team's mana, so each
                // refresh adds again.
                Singleton<ActorController>.Ins.AddMana(mana, iActor.actorData.TeamType);
            }
                break;
            case eSkillEffectTypeData.wbAddScore_Per_Down:
            case eSkillEffectTypeData.wbAddScore_Per_Up:
            {
                // The rate is stored on BattleCenter, so it applies battle-wide rather than to one
                // actor.
                Singleton<BattleCenter>.Ins.mGlobal_ExtraBonusRate = BattleFormula.Get_Final_Global_BonusRate(iActor);
                if (Singleton<BattleCenter>.Ins.mGlobal_ExtraBonusRate == 0)
                {
                    // A zero rate hides the bonus display.
                    Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]
                    {
                        eBattleShowEventType.WB_BonusTime,
                        false,
                        0
                    });
                }
                else
                {
                    // Otherwise the rate is sent as a percent. Example: 0.25 is sent as the result
                    // of FloatToInt(25).
                    Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]
                    {
                        eBattleShowEventType.WB_BonusTime,
                        true,
                        BattleFormula.FloatToInt(Singleton<BattleCenter>.Ins.mGlobal_ExtraBonusRate * 100)
                    });
                }
            }
                break;
            case eSkillEffectTypeData.Mana:
                // Mana uses only the actor, not the source.
                iActor.actorData.ManaQcr = BattleFormula.Get_Final_manaQcr(iActor);
                break;
            case eSkillEffectTypeData.Barrier: //total shield
                // The shield is computed from the source and target actors, and its maximum is
                // reset to the new value. Every refresh therefore refills the shield to full.
                iActor.actorData.Barrier = BattleFormula.Get_Final_Barrier(iEffect.FromActor, iEffect.TargetActor);
                // The maximum tracks the latest computed shield, not the larger of the old and new
                // values.
                iActor.actorData.MaxBarrier = iActor.actorData.Barrier;
                break;
            case eSkillEffectTypeData.HpBarrier: //total hp shield
                iActor.actorData.HpBarrier = BattleFormula.Get_Final_HpBarrier(iEffect.FromActor, iEffect.TargetActor);
                iActor.actorData.MaxHpBarrier = iActor.actorData.HpBarrier;
                break;
            case eSkillEffectTypeData.PhyBarrier: //phy shield
                iActor.actorData.PhyBarrier =
                    BattleFormula.Get_Final_PhyBarrier(iEffect.FromActor, iEffect.TargetActor);
                iActor.actorData.MaxPhyBarrier = iActor.actorData.PhyBarrier;
                break;
            case eSkillEffectTypeData.PhyHpBarrier: //phy hp shield
                iActor.actorData.PhyHpBarrier =
                    BattleFormula.Get_Final_PhyHpBarrier(iEffect.FromActor, iEffect.TargetActor);
                iActor.actorData.MaxPhyHpBarrier = iActor.actorData.PhyHpBarrier;
                break;
            case eSkillEffectTypeData.MagicBarrier: // magic shield
                iActor.actorData.MagicBarrier =
                    BattleFormula.Get_Final_MagicBarrier(iEffect.FromActor, iEffect.TargetActor);
                iActor.actorData.MaxMagicBarrier = iActor.actorData.MagicBarrier;
                break;
            case eSkillEffectTypeData.MagicHpBarrier: // magic hp shield
                iActor.actorData.MagicHpBarrier =
                    BattleFormula.Get_Final_MagicHpBarrier(iEffect.FromActor, iEffect.TargetActor);
                iActor.actorData.MaxMagicHpBarrier = iActor.actorData.MagicHpBarrier;
                break;
            case eSkillEffectTypeData.BarrierOp: //total shield
                // The Op variants pass the target itself as the first formula argument instead of
                // FromActor.
                iActor.actorData.Barrier = BattleFormula.Get_Final_Barrier(iActor, iEffect.TargetActor);
                iActor.actorData.MaxBarrier = iActor.actorData.Barrier;
                break;
            case eSkillEffectTypeData.HpBarrierOp: //total hp shield
                iActor.actorData.HpBarrier = BattleFormula.Get_Final_HpBarrier(iActor, iEffect.TargetActor);
                iActor.actorData.MaxHpBarrier = iActor.actorData.HpBarrier;
                break;
            case eSkillEffectTypeData.PhyBarrierOp: //phy shield
                iActor.actorData.PhyBarrier = BattleFormula.Get_Final_PhyBarrier(iActor, iEffect.TargetActor);
                iActor.actorData.MaxPhyBarrier = iActor.actorData.PhyBarrier;
                break;
            case eSkillEffectTypeData.PhyHpBarrierOp: //phy hp shield
                iActor.actorData.PhyHpBarrier = BattleFormula.Get_Final_PhyHpBarrier(iActor, iEffect.TargetActor);
                iActor.actorData.MaxPhyHpBarrier = iActor.actorData.PhyHpBarrier;
                break;
            case eSkillEffectTypeData.MagicBarrierOp: // magic shield
                iActor.actorData.MagicBarrier = BattleFormula.Get_Final_MagicBarrier(iActor, iEffect.TargetActor);
                iActor.actorData.MaxMagicBarrier = iActor.actorData.MagicBarrier;
                break;
            case eSkillEffectTypeData.MagicHpBarrierOp: // magic hp shield
                iActor.actorData.MagicHpBarrier = BattleFormula.Get_Final_MagicHpBarrier(iActor, iEffect.TargetActor);
                iActor.actorData.MaxMagicHpBarrier = iActor.actorData.MagicHpBarrier;
                break;
            case eSkillEffectTypeData.hp_Down: // HP
            case eSkillEffectTypeData.hp_Up: // HP
                // Maximum HP is captured before HP_Amp changes. The difference is read from MaxHP
                // after the assignment, so MaxHP must reflect HP_Amp.
                int beforeHPmax = iActor.actorData.MaxHP;
                iActor.actorData.HP_Amp = BattleFormula.Get_Final_HPAmp(iActor);
                int addHP = iActor.actorData.MaxHP - beforeHPmax;
                // Only increases raise current HP. Example: max 1000 to 1200 with Hp 700 gives
                // 900. A drop from 1200 to 1000 leaves Hp unchanged here.
                if (addHP > 0)
                {
                    iActor.actorData.Hp += addHP;
                }

                break;
            case eSkillEffectTypeData.hp_Per_Down: // HP
            case eSkillEffectTypeData.hp_Per_Up: // HP
                // Same growth handling as the flat HP case, but for the percentage amplifier.
                int beforeHPmax2 = iActor.actorData.MaxHP;
                iActor.actorData.HP_AmpPer = BattleFormula.Get_Final_HPAmp_Per(iActor);
                int addHP2 = iActor.actorData.MaxHP - beforeHPmax2;
                if (addHP2 > 0)
                {
                    iActor.actorData.Hp += addHP2;
                }

                break;
            case eSkillEffectTypeData.pAtk_Down:
            case eSkillEffectTypeData.pAtk_Up: //  物理攻擊
                // Attack also refreshes the physical damage amplifier, since both come from pAtk.
                iActor.actorData.pAtk = BattleFormula.Get_Final_pAtk(iActor);
                iActor.actorData.pDmgAmp = BattleFormula.Get_Final_pNm_DmgAmp(ePropertyTypeData.pAtk, iActor);
                break;
            case eSkillEffectTypeData.mAtk_Down:
            case eSkillEffectTypeData.mAtk_Up: //  魔法攻擊
                // Magic attack likewise refreshes the magic damage amplifier.
                iActor.actorData.mAtk = BattleFormula.Get_Final_mAtk(iActor);
                iActor.actorData.mDmgAmp = BattleFormula.Get_Final_pNm_DmgAmp(ePropertyTypeData.mAtk, iActor);

                break;
            case eSkillEffectTypeData.pDef_Down:
            case eSkillEffectTypeData.pDef_Up: //  物理防禦
                // Defense also refreshes the physical damage reduction.
                iActor.actorData.pDef = BattleFormula.Get_Final_pDef(iActor);
                iActor.actorData.pDmgRdc = BattleFormula.Get_Final_pNm_DmgRdc(ePropertyTypeData.pDef, iActor);
                break;
            case eSkillEffectTypeData.mDef_Down:
            case eSkillEffectTypeData.mDef_Up: //  魔法防禦
                iActor.actorData.mDef = BattleFormula.Get_Final_mDef(iActor);
                iActor.actorData.mDmgRdc = BattleFormula.Get_Final_pNm_DmgRdc(ePropertyTypeData.mDef, iActor);

                break;
            //區域關係 基本加成
            case eSkillEffectTypeData.dmgAmp_Down:
            case eSkillEffectTypeData.dmgAmp_Per_Down:
            case eSkillEffectTypeData.dmgAmp_Per_Up:
            case eSkillEffectTypeData.dmgAmp_Up:
                // The flat and percent variants all resolve to the same single DmgAmp value.
                iActor.actorData.DmgAmp = BattleFormula.Get_Final_DmgAmp(iActor);
                break;
            case eSkillEffectTypeData.dmgRdc_Down:
            case eSkillEffectTypeData.dmgRdc_Per_Down:
            case eSkillEffectTypeData.dmgRdc_Per_Up:
            case eSkillEffectTypeData.dmgRdc_Up:
                // Same single-value handling for damage reduction.
                iActor.actorData.DmgRdc = BattleFormula.Get_Final_DmgRdc(iActor);
                break;
            // rpg數值
            case eSkillEffectTypeData.hit_Down: // 命中
            case eSkillEffectTypeData.hit_Up:
                // Flat and percent stats are kept in separate fields, such as Hit and Hit_Pre, and
                // each has its own formula.
                iActor.actorData.Hit = BattleFormula.Get_Hit_Fixed(iActor);
                break;
            case eSkillEffectTypeData.hit_Per_Down:
            case eSkillEffectTypeData.hit_Per_Up:
                iActor.actorData.Hit_Pre = BattleFormula.Get_Hit_Per(iActor);
                break;
            case eSkillEffectTypeData.ddg_Down: // 閃避
            case eSkillEffectTypeData.ddg_Up:
                iActor.actorData.Dodge = BattleFormula.Get_Final_ddg_Fixed(iActor);
                break;
            case eSkillEffectTypeData.ddg_Per_Down:
            case eSkillEffectTypeData.ddg_Per_Up:
                iActor.actorData.Dodge_Pre = BattleFormula.Get_Final_ddg_Per(iActor);

                break;
            case eSkillEffectTypeData.crit_Down: // 暴擊
            case eSkillEffectTypeData.crit_Up:
                iActor.actorData.Critcal = BattleFormula.Get_Final_crit_Fixed(iActor);
                break;
            case eSkillEffectTypeData.crit_Per_Down:
            case eSkillEffectTypeData.crit_Per_Up:
                iActor.actorData.Critcal_Pre = BattleFormula.Get_Final_crit_Per(iActor);
                break;
            case eSkillEffectTypeData.critAmp_Down:
            case eSkillEffectTypeData.critAmp_Up: // 暴擊傷害
                iActor.actorData.CritAmp = BattleFormula.Get_Final_critAmp_Fixed(iActor);
                break;
            case eSkillEffectTypeData.critAmp_Per_Down:
            case eSkillEffectTypeData.critAmp_Per_Up:
                iActor.actorData.CritAmp_Pre = BattleFormula.Get_Final_critAmp_Per(iActor);
                break;
            case eSkillEffectTypeData.blk_Down: // 格檔
            case eSkillEffectTypeData.blk_Up:
                iActor.actorData.Blk = BattleFormula.Get_Final_blk_Fixed(iActor);
                break;
            case eSkillEffectTypeData.blk_Per_Down:
            case eSkillEffectTypeData.blk_Per_Up:
                iActor.actorData.Blk_Pre = BattleFormula.Get_Final_blk_Per(iActor);
                break;
            case eSkillEffectTypeData.blkRdc_Down: // 格檔傷害減少
            case eSkillEffectTypeData.blkRdc_Up:
                iActor.actorData.BlkRdc = BattleFormula.Get_Final_blkRdc_Fixed(iActor);
                break;
            case eSkillEffectTypeData.blkRdc_Per_Down:
            case eSkillEffectTypeData.blkRdc_Per_Up:
                iActor.actorData.BlkRdc_Pre = BattleFormula.Get_Final_blkRdc_Per(iActor);
                break;
            case eSkillEffectTypeData.pDmgAmp_Per_Down:
            case eSkillEffectTypeData.pDmgAmp_Per_Up: // 物理攻击傷害%
                iActor.actorData.pDmgAmp = BattleFormula.Get_Final_pNm_DmgAmp(ePropertyTypeData.pAtk, iActor);
                break;
            case eSkillEffectTypeData.pDmgRdc_Per_Down:
            case eSkillEffectTypeData.pDmgRdc_Per_Up: // 物理防禦傷害減少%
                iActor.actorData.pDmgRdc = BattleFormula.Get_Final_pNm_DmgRdc(ePropertyTypeData.pDef, iActor);
                break;
            case eSkillEffectTypeData.pDefPen_Per_Down:
            case eSkillEffectTypeData.pDefPen_Down:
            case eSkillEffectTypeData.pDefPen_Up:
            case eSkillEffectTypeData.pDefPen_Per_Up: // 物理穿透%
                // Flat and percent penetration both recompute the one pDefPen value.
                iActor.actorData.pDefPen = BattleFormula.Get_Final_pNm_DefPen(ePropertyTypeData.pDefPen, iActor);
                break;
            case eSkillEffectTypeData.mDmgAmp_Per_Down:
            case eSkillEffectTypeData.mDmgAmp_Per_Up: // 魔法攻击傷害%
                iActor.actorData.mDmgAmp = BattleFormula.Get_Final_pNm_DmgAmp(ePropertyTypeData.mAtk, iActor);
                break;
            case eSkillEffectTypeData.mDmgRdc_Per_Down:
            case eSkillEffectTypeData.mDmgRdc_Per_Up: // 魔法防禦傷害减少%
                iActor.actorData.mDmgRdc = BattleFormula.Get_Final_pNm_DmgRdc(ePropertyTypeData.mDef, iActor);
                break;
            case eSkillEffectTypeData.mDefPen_Per_Down:
            case eSkillEffectTypeData.mDefPen_Down:
            case eSkillEffectTypeData.mDefPen_Up:
            case eSkillEffectTypeData.mDefPen_Per_Up: // 魔法穿透%
                // Magic penetration follows the same pattern through the mDefPen property.
                iActor.actorData.mDefPen = BattleFormula.Get_Final_pNm_DefPen(ePropertyTypeData.mDefPen, iActor);
                break;
            case eSkillEffectTypeData.healAmp_Down:
            case eSkillEffectTypeData.healAmp_Up: // 治療精通
                iActor.actorData.HealAmp = BattleFormula.Get_Final_healAmp_Fixed(iActor);
                break;
            case eSkillEffectTypeData.healAmp_Per_Down:
            case eSkillEffectTypeData.healAmp_Per_Up:
                iActor.actorData.HealAmp_Pre = BattleFormula.Get_Final_healAmp_Per(iActor);
                break;
            case eSkillEffectTypeData.manaAmp_Down:
            case eSkillEffectTypeData.manaAmp_Up: // 魔氣精通
                iActor.actorData.ManaAmp = BattleFormula.Get_Final_manaAmp_Fixed(iActor);
                break;
            case eSkillEffectTypeData.manaAmp_Per_Down:
            case eSkillEffectTypeData.manaAmp_Per_Up:
                iActor.actorData.ManaAmp_Pre = BattleFormula.Get_Final_manaAmp_Per(iActor);
                break;
            case eSkillEffectTypeData.hpRcv_Down:
            case eSkillEffectTypeData.hpRcv_Up: // HP 回復
                iActor.actorData.HPRcv = BattleFormula.Get_Final_ChangeWave_RestoreHP_Fixed(iActor);
                break;
            case eSkillEffectTypeData.hpRcv_Per_Down:
            case eSkillEffectTypeData.hpRcv_Per_Up:
                iActor.actorData.HPRcv_Pre = BattleFormula.Get_Final_ChangeWave_RestoreHP_Per(iActor);
                break;
            case eSkillEffectTypeData.mpRcv_Down:
            case eSkillEffectTypeData.mpRcv_Up: // MP 回復
                iActor.actorData.MPRcv = BattleFormula.Get_Final_ChangeWave_RestoreMP_Fixed(iActor);
                break;
            case eSkillEffectTypeData.mpRcv_Per_Down:
            case eSkillEffectTypeData.mpRcv_Per_Up:
                iActor.actorData.MPRcv_Pre = BattleFormula.Get_Final_ChangeWave_RestoreMP_Per(iActor);
                break;
            case eSkillEffectTypeData.ccRes_Down:
            case eSkillEffectTypeData.ccRes_Up: // cc
                iActor.actorData.CC_Rdc = BattleFormula.Get_Final_CCRes_Fixed(iActor);
                break;
            case eSkillEffectTypeData.ccRes_Per_Down:
            case eSkillEffectTypeData.ccRes_Per_Up:
                iActor.actorData.CC_Rdc_Pre = BattleFormula.Get_Final_CCRes_Per(iActor);
                break;
            case eSkillEffectTypeData.atkSpd_Per_Down:
            case eSkillEffectTypeData.atkSpd_Per_Up:
                iActor.actorData.AtkSpeed_Pre = BattleFormula.Get_Final_AttackCount_Per(iActor);
                // The actor's attack speed is reapplied after the field changes, so the new value
                // takes effect.
                iActor.SetActorAtkSpd();
                break;
            case eSkillEffectTypeData.atkSpd_Down:
            case eSkillEffectTypeData.atkSpd_Up:
                iActor.actorData.AtkSpeed_Fixed = BattleFormula.Get_Final_AttackCount_Fixed(iActor);
                // Same reapply step for the fixed attack-speed component.
                iActor.SetActorAtkSpd();
                break;
            case eSkillEffectTypeData.waterAtk_Per_Down:
            case eSkillEffectTypeData.waterAtk_Per_Up:
                // Each element keeps its own amplifier field and is computed by element.
                iActor.actorData.WaterElemAmp =
                    BattleFormula.Get_Final_elemAtkPer(eAttributes.Water,
                        iActor);
                break;
            case eSkillEffectTypeData.earthAtk_Per_Down:
            case eSkillEffectTypeData.earthAtk_Per_Up:
                iActor.actorData.EarthElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Earth, iActor);
                break;
            case eSkillEffectTypeData.fireAtk_Per_Down:
            case eSkillEffectTypeData.fireAtk_Per_Up:
                iActor.actorData.FireElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Fire, iActor);
                break;
            case eSkillEffectTypeData.windAtk_Per_Down:
            case eSkillEffectTypeData.windAtk_Per_Up:
                iActor.actorData.WindElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Wind, iActor);
                break;
            case eSkillEffectTypeData.lightAtk_Per_Down:
            case eSkillEffectTypeData.lightAtk_Per_Up:
                iActor.actorData.LightElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Light, iActor);
                break;
            case eSkillEffectTypeData.darkAtk_Per_Down:
            case eSkillEffectTypeData.darkAtk_Per_Up:
                iActor.actorData.DarkElemAmp = BattleFormula.Get_Final_elemAtkPer(eAttributes.Dark, iActor);
                break;
            case eSkillEffectTypeData.waterRes_Per_Down:
            case eSkillEffectTypeData.waterRes_Per_Up:
                // Elemental resistances mirror the amplifiers, one field per element.
                iActor.actorData.WaterElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Water, iActor);
                break;
            case eSkillEffectTypeData.earthRes_Per_Down:
            case eSkillEffectTypeData.earthRes_Per_Up:
                iActor.actorData.EarthElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Earth, iActor);
                break;
            case eSkillEffectTypeData.fireRes_Per_Down:
            case eSkillEffectTypeData.fireRes_Per_Up:
                iActor.actorData.FireElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Fire, iActor);
                break;
            case eSkillEffectTypeData.windRes_Per_Down:
            case eSkillEffectTypeData.windRes_Per_Up:
                iActor.actorData.WindElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Wind, iActor);
                break;
            case eSkillEffectTypeData.lightRes_Per_Down:
            case eSkillEffectTypeData.lightRes_Per_Up:
                iActor.actorData.LightElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Light, iActor);
                break;
            case eSkillEffectTypeData.darkRes_Per_Down:
            case eSkillEffectTypeData.darkRes_Per_Up:
                iActor.actorData.DarkElemRes = BattleFormula.Get_Final_elemRes_Per(eAttributes.Dark, iActor);
                break;
            case eSkillEffectTypeData.cdHaste_Per_Down:
            case eSkillEffectTypeData.cdHaste_Per_Up:
                // Percent and fixed cooldown haste are stored in separate fields.
                iActor.actorData.CD_Haste_Per = BattleFormula.Get_Final_CDHaste_Per(iActor);
                break;
            case eSkillEffectTypeData.cdHaste_Down:
            case eSkillEffectTypeData.cdHaste_Up:
                iActor.actorData.CD_Haste = BattleFormula.Get_Final_CDHaste_Fixed(iActor);
                break;
            case eSkillEffectTypeData.allElemAtk_Per_Down:
            case eSkillEffectTypeData.allElemAtk_Per_Up:
                // The all-element amplifier is separate from the per-element fields.
                iActor.actorData.AllElemAmp = BattleFormula.Get_All_EleDmgPer(iActor);
                break;
            case eSkillEffectTypeData.allElemRes_Per_Down:
            case eSkillEffectTypeData.allElemRes_Per_Up:
                iActor.actorData.AllElemRes = BattleFormula.Get_All_EleDmgRes(iActor);
                break;

            // Unhandled effect types leave all actor values untouched.
            default:
                break;
        }
    }
}
