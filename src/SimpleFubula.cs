/*
 * Condition checks for the AI, each overriding DoCondition to answer true or false from the
 * current battle. Two of them read battle-wide part values from BattleCenter. The rest resolve a
 * set of actors from the AI holder and checkTarget through GetNeedCheckTarget. They then either
 * test each actor's data against a configured ID list, aggregate HP or casting status across the
 * actors, or read team mana. Every actor-based check returns false when the target set is null or
 * empty, and the list checks also return false when their configured list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Checks whether a configured part number is among BattleCenter's YiMoLeastPart entries.
/// </summary>
[System.Serializable]
public class AI_C_LeastPartCheck : AI_BaseCondition
{
    public AI_Enum.eSimpleCompareFuc sCompare;
    public int NeedCheckPart = -1;
    
    /// <summary>
    /// The check needs a positive NeedCheckPart and a non-null YiMoLeastPart. Otherwise it returns
    /// false for both Equal and NotEqual, so NotEqual does not report "absent" when the collection
    /// is missing.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        if(mAI_StateManager != null && NeedCheckPart > 0 && Singleton<BattleCenter>.Ins.YiMoLeastPart != null)
        {
            if(sCompare == AI_Enum.eSimpleCompareFuc.Equal)
            {
                return (Singleton<BattleCenter>.Ins.YiMoLeastPart.Contains(NeedCheckPart));
            }
            else
            {
                return !(Singleton<BattleCenter>.Ins.YiMoLeastPart.Contains(NeedCheckPart));
            }
            
        }
        else
        {
            return false;
        }
             
    }
}
/// <summary>
/// Single-part counterpart of the previous check, comparing against one current part value instead
/// of testing a collection.
/// </summary>
[System.Serializable]
public class AI_C_PartCheck : AI_BaseCondition
{
    public AI_Enum.eSimpleCompareFuc sCompare;
    public int NeedCheckPart = -1;

    /// <summary>
    /// With the default NeedCheckPart of -1, or any value of 0 or less, the check is false
    /// whichever comparison is chosen. Only a positive part is compared with BattleCenter's
    /// NowYiMoPart.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        if (mAI_StateManager != null && NeedCheckPart > 0)
        {
            if (sCompare == AI_Enum.eSimpleCompareFuc.Equal)
            {
                return (Singleton<BattleCenter>.Ins.NowYiMoPart == NeedCheckPart);
            }
            else
            {
                return !(Singleton<BattleCenter>.Ins.NowYiMoPart == NeedCheckPart);
            }

        }
        else
        {
            return false;
        }

    }
}

/// <summary>
/// Tests each target's element type against infoArr.
/// </summary>
public class AI_C_RoleEle : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eSimpleCompareFuc CompareType;
    public int[] infoArr;

    /// <summary>
    /// Passes as soon as one living actor with full element data matches: Equal needs an element
    /// that is in infoArr, NotEqual one that is outside it. For example, with infoArr {1, 2} and
    /// targets of element 3 then 1, NotEqual passes on the first actor and Equal on the second. So
    /// NotEqual means "some target differs", not "no target matches".
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        // iAI_StateManager must have a controller with an AI holder, which GetNeedCheckTarget
        // combines with checkTarget to produce the actor array.
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        // An empty or missing infoArr fails both Equal and NotEqual.
        if (infoArr == null || infoArr.Length == 0)
        {
            return false;
        }
        else
        {
            List<int> tNeedCheckList = new List<int>();
            tNeedCheckList.AddRange(infoArr);

            bool tDoIsPass = false;
            foreach (Actor tActor in tActorArr)
            {
                if (tActor != null && !tActor.IsDead)
                {
                    // Actors missing any link of this data chain are skipped and count toward
                    // neither outcome.
                    if (tActor.memberData != null && tActor.memberData.RoleMain != null && tActor.memberData.RoleMain.RoleDataSetting != null && tActor.memberData.RoleMain.RoleDataSetting.element != null)
                    {
                        var elementType = tActor.memberData.RoleMain.RoleDataSetting.element.elementType;
                        if (tNeedCheckList.Contains(elementType))
                        {
                            if (CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                        else
                        {
                            if (CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                    }

                }
            }

            return tDoIsPass;
        }
    }
}
/// <summary>
/// Compares the pooled HP ratio of the targets with a threshold on the scale where 10000 means
/// full.
/// </summary>
[System.Serializable]
public class AI_C_RoleHP : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eCompareFuc compareFuc = AI_Enum.eCompareFuc.Equal;
    public float valuePercent = 10000; // 可以換成比例 1 = 0.0001 , 5000 = 0.5 , 10000 = 1

    /// <summary>
    /// HP is pooled over living actors before dividing, so the ratio is weighted by max HP rather
    /// than averaged per actor.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);

        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        float tNowRoleHp = 0;
        float tMaxHp = 0;
        foreach (Actor tActor in tActorArr)
        {
            // Dead actors add neither current HP nor max HP.
            if (tActor != null && !tActor.IsDead)
            {
                tNowRoleHp += tActor.actorData.Hp;
                tMaxHp += tActor.actorData.MaxHP;
            }
        }

        float pNowValue = 0;
        // If all targets are dead, or all living targets are at 0 HP, the value is 0, which also
        // avoids dividing by a zero max.
        if (tMaxHp == 0 || tNowRoleHp == 0)
        {
            pNowValue = 0;
        }
        else
        {
            pNowValue = (float)tNowRoleHp / (float)tMaxHp;
        }

        // Example: living actors at 300/1000 and 200/1000 give 500/2000 = 0.25. This scales to
        // 2500 before BattleFormula.FloatToInt and is then compared with valuePercent on the same
        // scale.
        pNowValue = BattleFormula.FloatToInt(pNowValue * 10000);

        return SimpleValueCompare(pNowValue, valuePercent, compareFuc);
    }
}
[System.Serializable]
public class AI_C_RoleInfo : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eSimpleCompareFuc CompareType;
    public int[] infoArr;

    /// <summary>
    /// Unlike the other list checks, this one does not skip dead actors. InfoSetting must be
    /// non-null even though the compared value is RoleMain.RoleInfoID, and actors failing these
    /// checks are ignored.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder , checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        if (infoArr == null || infoArr.Length == 0)
        {
            return false;
        }
        else
        {
            List<int> tNeedCheckList = new List<int>();
            tNeedCheckList.AddRange(infoArr);

            bool tDoIsPass = false;
            foreach(Actor mActor in tActorArr)
            {
                if(mActor != null)
                {
                    if (mActor.memberData != null && mActor.memberData.RoleMain != null && mActor.memberData.RoleMain.RoleDataSetting != null && mActor.memberData.RoleMain.InfoSetting != null)    
                    {
                        // Equal passes on the first actor whose RoleInfoID is in infoArr, and
                        // NotEqual on the first whose ID is not.
                        int nowCheckInfo = mActor.memberData.RoleMain.RoleInfoID;
                        if (tNeedCheckList.Contains(nowCheckInfo))
                        {
                            if(CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                        else
                        {
                            if(CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                    }

                }
            }

            return tDoIsPass;
        }
    }
}
[System.Serializable]
public class AI_C_RoleJob : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eSimpleCompareFuc CompareType;
    public int[] jobArr;

    /// <summary>
    /// Compares InfoSetting.JobID of each living actor against jobArr, using the same any-actor
    /// Equal/NotEqual rule as the element check. Actors without InfoSetting or jobType are skipped.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        if (jobArr == null || jobArr.Length == 0)
        {
            return false;
        }
        else
        {
            List<int> tNeedCheckList = new List<int>();
            tNeedCheckList.AddRange(jobArr);

            bool tDoIsPass = false;
            foreach (Actor tActor in tActorArr)
            {
                if (tActor != null && !tActor.IsDead)
                {
                    if (tActor.memberData != null && tActor.memberData.RoleMain != null && tActor.memberData.RoleMain.RoleDataSetting != null && tActor.memberData.RoleMain.InfoSetting != null && tActor.memberData.RoleMain.InfoSetting.jobType != null)
                    {
                        int checkJobID = tActor.memberData.RoleMain.InfoSetting.JobID;
                        if (tNeedCheckList.Contains(checkJobID))
                        {
                            if (CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                        else
                        {
                            if (CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                    }

                }
            }

            return tDoIsPass;
        }
    }
}
[System.Serializable]
public class AI_C_RoleMana : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eCompareFuc compareFuc = AI_Enum.eCompareFuc.Equal;
    public float manaValue = 1000;
    /// <summary>
    /// Only the team matters here. The first non-null target, dead or alive, supplies its TeamType,
    /// and the value compared with manaValue is that team's current mana from ActorController, not
    /// a per-actor amount.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder , checkTarget);
        if (tActorArr == null || tActorArr.Length == 0)
        {
            return false;
        }

        Actor tPivotActor = null; ;
        foreach (Actor tActor in tActorArr)
        {
            if (tActor != null)
            {
                tPivotActor = tActor;
                break;
            }
        }

        // A target array holding only null entries makes the check false.
        if (tPivotActor == null)
        {
            return false;
        }

        // GetNowMana is read on the ActorController that the controller cached in InitAiSys.
        float pNowValue = mAI_StateManager.AI_Controller.AC.GetNowMana(tPivotActor.actorData.TeamType);
        return SimpleValueCompare(pNowValue, manaValue, compareFuc);
    }
}
[System.Serializable]
public class AI_C_RoleQualication : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eSimpleCompareFuc CompareType;
    public int[] qualificationArr;

    /// <summary>
    /// Tests RoleDataSetting.roleQualification.roleQualificationID of each living actor against
    /// qualificationArr. One matching actor passes Equal, one non-matching actor passes NotEqual,
    /// and actors without a qualification are skipped.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        if(qualificationArr ==  null || qualificationArr.Length == 0)
        {
            return false;
        }
        else
        {
            List<int> tNeedCheckList = new List<int>();
            tNeedCheckList.AddRange(qualificationArr);

            bool tDoIsPass = false;
            foreach (Actor tActor in tActorArr)
            {
                if (tActor != null && !tActor.IsDead)
                {
                    if(tActor.memberData != null && tActor.memberData.RoleMain != null && tActor.memberData.RoleMain.RoleDataSetting != null && tActor.memberData.RoleMain.RoleDataSetting.roleQualification != null)
                    {
                        int rqID = tActor.memberData.RoleMain.RoleDataSetting.roleQualification.roleQualificationID;
                        if(tNeedCheckList.Contains(rqID))
                        {
                            if(CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                        else
                        {
                            if(CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                    }

                }
            }

            return tDoIsPass;
        }
    }
}

[System.Serializable]
public class AI_C_RoleSex : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eSimpleCompareFuc CompareType;
    public int[] sexArr;

    /// <summary>
    /// Reads InfoSetting.sex of each living actor and checks it against sexArr with the same
    /// any-actor rule.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        if (sexArr == null || sexArr.Length == 0)
        {
            return false;
        }
        else
        {
            List<int> tNeedCheckList = new List<int>();
            tNeedCheckList.AddRange(sexArr);

            bool tDoIsPass = false;
            foreach (Actor tActor in tActorArr)
            {
                if (tActor != null && !tActor.IsDead)
                {
                    if (tActor.memberData != null && tActor.memberData.RoleMain != null && tActor.memberData.RoleMain.RoleDataSetting != null && tActor.memberData.RoleMain.InfoSetting != null)
                    {
                        int checkSexID = tActor.memberData.RoleMain.InfoSetting.sex;
                        if (tNeedCheckList.Contains(checkSexID))
                        {
                            if (CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                        else
                        {
                            if (CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                            {
                                tDoIsPass = true;
                                break;
                            }
                        }
                    }

                }
            }

            return tDoIsPass;
        }
    }
}

/// <summary>
/// Tests the IDs of the skill effects currently on the targets.
/// </summary>
public class AI_C_RoleSkillCheck : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eNeedCheckSkillType checkSkill;
    public AI_Enum.eSimpleCompareFuc CompareType;
    public int[] NeedCheckID;

    /// <summary>
    /// Scans the active effects of each living target as returned by SkillEffectManager. With
    /// checkSkill set to SkillEffect, the effect's skillEffect.effectID is tested; with
    /// SkillEffectType, the effectTypeID from ToEffectType() is tested. Equal passes on the first
    /// effect whose ID is in NeedCheckID, and NotEqual on the first whose ID is outside it.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        if (NeedCheckID == null || NeedCheckID.Length == 0)
        {
            return false;
        }
        else
        {
            List<int> tNeedCheckList = new List<int>();
            tNeedCheckList.AddRange(NeedCheckID);

            bool tDoIsPass = false;
            foreach (Actor tActor in tActorArr)
            {
                if (tActor != null && !tActor.IsDead)
                {
                    List<TimeToEffect> tEffcList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(tActor);
                    // Targets with no effects add nothing, so if no living target has any effect,
                    // both Equal and NotEqual return false.
                    if(tEffcList != null && tEffcList.Count > 0)
                    {
                        foreach(TimeToEffect tEffc in tEffcList)
                        {
                            if(tEffc != null)
                            {
                                if(checkSkill == AI_Enum.eNeedCheckSkillType.SkillEffect)
                                {
                                    // Example: with NeedCheckID {10} and one target carrying
                                    // effects 10 and 11, Equal passes on 10 and NotEqual passes on
                                    // 11, so both can be true for the same target.
                                    if (tNeedCheckList.Contains(tEffc.skillEffect.effectID))
                                    {
                                        if (CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                                        {
                                            tDoIsPass = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                                        {
                                            tDoIsPass = true;
                                            break;
                                        }
                                    }
                                }
                                else if (checkSkill == AI_Enum.eNeedCheckSkillType.SkillEffectType)
                                {
                                    if (tNeedCheckList.Contains(tEffc.ToEffectType().effectTypeID))
                                    {
                                        if (CompareType == AI_Enum.eSimpleCompareFuc.Equal)
                                        {
                                            tDoIsPass = true;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (CompareType == AI_Enum.eSimpleCompareFuc.NotEqual)
                                        {
                                            tDoIsPass = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            if (tDoIsPass)
                            {
                                break;
                            }
                        }
                    }

                }
            }

            // Once set, tDoIsPass is never reset, so later actors cannot turn a pass back into a
            // fail.
            return tDoIsPass;
        }
    }
}

[System.Serializable]
public class AI_C_RoleStatus : AI_BaseCondition
{
    public AI_Enum.eCheckTarget checkTarget;
    public AI_Enum.eStatusCondtions statusCondition;
    /// <summary>
    /// With the default NeedCheckCount of 0 and CompareType of MoreAndEqual, a count of 0 compares
    /// 0 with 0 and passes.
    /// </summary>
    public int NeedCheckCount;
    public AI_Enum.eCompareFuc CompareType = AI_Enum.eCompareFuc.MoreAndEqual;

    /// <summary>
    /// Counts living targets that are casting, meaning SkillCanKeepTime or SpellTime is above 0,
    /// then compares that count with NeedCheckCount using CompareType.
    /// </summary>
    public override bool DoCondition(AI_StateManager iAI_StateManager)
    {
        base.DoCondition(iAI_StateManager);
        Actor[] tActorArr = GetNeedCheckTarget(iAI_StateManager.AI_Controller.AI_Holder, checkTarget);
        if (tActorArr == null)
        {
            return false;
        }

        if (tActorArr.Length == 0)
        {
            return false;
        }

        bool tDoIsPass = false;

        int nowCheckCount = 0;
        if (statusCondition == AI_Enum.eStatusCondtions.SingingOrSpelling)
        {
            foreach (Actor tActor in tActorArr)
            {
                // Null entries get past this dead check but are skipped by the null check below,
                // so they are never counted.
                if (tActor != null && tActor.IsDead)
                {
                    continue;
                }

                if(statusCondition == AI_Enum.eStatusCondtions.SingingOrSpelling)
                {
                    if(tActor != null)
                    {
                        // A target counts once, even if both timers are above 0.
                        if(tActor.SkillCanKeepTime > 0 || tActor.SpellTime > 0)
                        {
                            nowCheckCount++;
                        }
                    }
                }
                else if(statusCondition == AI_Enum.eStatusCondtions.Dead)
                {
                    if (tActor != null)
                    {
                        if(tActor.IsDead)
                        {
                            nowCheckCount++;
                        }
                    }
                }

            }
        }

        // Example: three living enemies, two of them casting, with NeedCheckCount 2 and the
        // default MoreAndEqual, compares 2 with 2 and passes.
        tDoIsPass = SimpleValueCompare(nowCheckCount, NeedCheckCount, CompareType);

        return tDoIsPass;
    }
}
