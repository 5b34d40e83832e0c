/*
 * Temporarily puts a skill and visual effect from the tables into an actor's skill slots, casts
 * it, and puts the previous entries back when the cast completes. DoAction backs up the current
 * slot contents into mDefSkill and mDefVfxSkill, writes the replacements, and then hands
 * CallFinish to the holder's AI skill call. The base class was given CastSkillCallBack as its
 * callback, so finishing first restores the slots and then runs the caller's callback kept in
 * mCastSkillCallBack. For the active type, the CriticalAtk slots are replaced and restored along
 * with it.
 */
using UnityEngine;
using System;

/// <summary>
/// 施放技能
/// </summary>
[Serializable]
public class AI_A_CastSkill : AI_BaseAction {

    /// <summary>
    /// 施放技能的索引(從表格讀的)
    /// </summary>
    public int SkillID = -1;

    /// <summary>
    /// 技能對應的特效(從表格讀的)
    /// </summary>
    public int SkillVfxID = -1;

    /// <summary>
    /// 使用技能的類型(一律僅提供主動技能)
    /// </summary>
    public SkillEnum.eSkillType UseSkillType = SkillEnum.eSkillType.active;

    /// <summary>
    /// 使用技能的動畫狀態
    /// </summary>
    public string UseSkillAnimaState = string.Empty;

    /// <summary>
    /// 播動畫要給觸發字串
    /// </summary>
    public string AnimationTriggerStr = string.Empty;

    /// <summary>
    /// 沒有參數的話由
    /// 角色主體的外觀技能及外觀vfx
    /// </summary>
    /// <param name="iAI_StateManager"></param>
    /// <param name="iCallBack"></param>
    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack) {
        // The caller's callback is set aside because the base class is handed CastSkillCallBack
        // instead, and that method invokes this one after restoring.
        mCastSkillCallBack = iCallBack;

        base.DoAction(iAI_StateManager, CastSkillCallBack);

        if(mAI_StateManager.AI_Controller.AI_Holder != null) {
            #region 讀資料預備設定技能值
            // A SkillID of zero or below (the default is -1) leaves ActorSkills untouched, so the
            // actor casts the skill it already holds.
            if (SkillID > 0) {
                //事先備份目前技能
                Skill mApSkill = mAI_StateManager.AI_Controller.AI_Holder.GetActorTargetSkill(UseSkillType);

                // The backup is refreshed only when none exists yet or the slot now holds a skill
                // with a different ID, so a slot still carrying the backed-up skill keeps its
                // existing backup.
                if (mDefSkill == null ||
                   (mDefSkill.SkillData.skillID != mApSkill.SkillData.skillID)) {
                    mDefSkill = mAI_StateManager.AI_Controller.AI_Holder.GetActorTargetSkill(UseSkillType);
                }

                SkillData mSkillData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillData>(ExcelEnum.SkillData.skillID, SkillID);
                if (mSkillData != null) {
                    Skill mSkill = null;
                    if (mDefSkill == null) {
                        // With no backup the new skill starts at level 1; otherwise it inherits
                        // the backed-up level, so a level 5 backup gives the replacement level 5.
                        mSkill = new Skill(mSkillData, 1, 0, UseSkillType);
                    } else {
                        mSkill = new Skill(mSkillData, mDefSkill.Level, 0, UseSkillType);
                    }
                    // The enum value's hash code is used as the index into ActorSkills.
                    mAI_StateManager.AI_Controller.AI_Holder.memberData.ActorSkills[UseSkillType.GetHashCode()] = mSkill;

                    // An active cast also fills the CriticalAtk slot with the same table data at
                    // the same level, built with the CriticalAtk type.
                    if (UseSkillType == SkillEnum.eSkillType.active) {
                        //若是active技能也要順且取代一下爆擊攻擊技能
                        if (mDefSkill == null) {
                            mSkill = new Skill(mSkillData, 1, 0, SkillEnum.eSkillType.CriticalAtk);
                        } else {
                            mSkill = new Skill(mSkillData, mDefSkill.Level, 0, SkillEnum.eSkillType.CriticalAtk);
                        }
                        mAI_StateManager.AI_Controller.AI_Holder.memberData.ActorSkills[SkillEnum.eSkillType.CriticalAtk.GetHashCode()] = mSkill;
                    }
                } else {
                    // The slots keep their current skill, and the cast below still goes ahead.
                    Debug.LogError("想要生成的技能為空請檢察~!!");
                }
            }

            if (SkillVfxID > 0) {
                // The vfx in this type's slot is backed up only when SkillVfxs exists and the
                // backup is missing or has a different vfxID.
                if (mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs != null && (mDefVfxSkill == null ||
                    (mDefVfxSkill.vfxID != mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs[UseSkillType.GetHashCode()].vfxID))) {
                    mDefVfxSkill = mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs[UseSkillType.GetHashCode()];
                }

                SkillVFXData mSkillVfxData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillVFXData>(ExcelEnum.SkillVFXData.vfxID, SkillVfxID);
                if (mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs != null) {
                    mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs[UseSkillType.GetHashCode()] = mSkillVfxData;

                    if (UseSkillType == SkillEnum.eSkillType.active) {
                        //若是Active技能也要將爆擊技能取代掉
                        mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs[SkillEnum.eSkillType.CriticalAtk.GetHashCode()] = mSkillVfxData;
                    }
                }   
                // The awake vfx array gets the same entry, so the replacement effect is used in
                // both forms. Each array is written only if it exists.
                if(mAI_StateManager.AI_Controller.AI_Holder.memberData.AwakeSkillVfxs != null) {
                    mAI_StateManager.AI_Controller.AI_Holder.memberData.AwakeSkillVfxs[UseSkillType.GetHashCode()] = mSkillVfxData;

                    if (UseSkillType == SkillEnum.eSkillType.active) {
                        //若是Active技能也要將爆擊技能取代掉
                        mAI_StateManager.AI_Controller.AI_Holder.memberData.AwakeSkillVfxs[SkillEnum.eSkillType.CriticalAtk.GetHashCode()] = mSkillVfxData;
                    }
                }
            }

            #endregion

            #region 執行技能(之後就等待委派呼叫)
            // CallFinish is the completion delegate. Through the base class it leads to
            // CastSkillCallBack, one frame later when a state manager is present.
            mAI_StateManager.AI_Controller.AI_Holder.UseActiveOrAwakeSkillForAi(UseSkillType,
                                                                                UseSkillAnimaState, 
                                                                                AnimationTriggerStr, 
                                                                                CallFinish);
            #endregion
        }
    }

    /// <summary>
    /// This runs as the base class's finish callback. When NeedBreak is set, the base calls DoBreak
    /// instead, and this restoration does not run.
    /// </summary>
    void CastSkillCallBack() {
        #region 還原資料
        // A null backup leaves ActorSkills as it is.
        if (mDefSkill != null) {
            mAI_StateManager.AI_Controller.AI_Holder.memberData.ActorSkills[UseSkillType.GetHashCode()] = mDefSkill;
            if (UseSkillType == SkillEnum.eSkillType.active) {
                //若是Active技能也要將爆擊技能取代掉
                mAI_StateManager.AI_Controller.AI_Holder.memberData.ActorSkills[SkillEnum.eSkillType.CriticalAtk.GetHashCode()] = mDefSkill;
            }
        }

        if (mDefVfxSkill != null) {
            if (mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs != null) {
                mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs[UseSkillType.GetHashCode()] = mDefVfxSkill;
                if (UseSkillType == SkillEnum.eSkillType.active) {
                    //若是Active技能也要將爆擊技能取代掉
                    mAI_StateManager.AI_Controller.AI_Holder.memberData.SkillVfxs[SkillEnum.eSkillType.CriticalAtk.GetHashCode()] = mDefVfxSkill;
                }
            }
            if (mAI_StateManager.AI_Controller.AI_Holder.memberData.AwakeSkillVfxs != null) {
                mAI_StateManager.AI_Controller.AI_Holder.memberData.AwakeSkillVfxs[UseSkillType.GetHashCode()] = mDefVfxSkill;
                if (UseSkillType == SkillEnum.eSkillType.active) {
                    //若是Active技能也要將爆擊技能取代掉
                    mAI_StateManager.AI_Controller.AI_Holder.memberData.AwakeSkillVfxs[SkillEnum.eSkillType.CriticalAtk.GetHashCode()] = mDefVfxSkill;
                }
            }
        }
        #endregion

        // The caller is notified only after restoration, so it sees the original skills and
        // effects again.
        mCastSkillCallBack();
    }

    /// <summary>
    /// 打斷技能
    /// </summary>
    public override void DoBreak() {
        // Only the base behaviour runs here: the manager's AI state is cleared and the slots are
        // not restored.
        base.DoBreak();
    }

    /// <summary>
    /// 記憶中的呼叫端
    /// </summary>
    Action mCastSkillCallBack;

    /// <summary>
    /// 當下使用的技能
    /// </summary>
    Skill mDefSkill;
    /// <summary>
    /// 當下使用的特效技能
    /// </summary>
    SkillVFXData mDefVfxSkill;
}
