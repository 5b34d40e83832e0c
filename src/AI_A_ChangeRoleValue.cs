/*
 * Scales one combat stat of the AI's holder, or a group of attack and defence stats, by a fixed
 * amount and a percentage, then resets the holder's actorData from its base values. DoAction
 * chooses which stats to change. For each stat, SetChangeValue takes the current total from
 * GetMemberValue and computes the new value. SetValueToMember then writes that value back into the
 * holder's memberData, using a switch that must match the read switch. Each step rechecks that
 * AI_Holder is non-null, and every path through DoAction ends in CallFinish, so the state machine
 * always moves on.
 */
using System;
using UnityEngine;

public class AI_A_ChangeRoleValue : AI_BaseAction
{
    /// <summary>
    /// Unity stores the chosen entry as its integer value, so inserting or reordering entries
    /// changes which stat saved assets point to. Null and Max are hidden from the inspector;
    /// reading them gives 0 and writing them does nothing.
    /// </summary>
    [Serializable]
    public enum eCanChangeValue
    {
        [HideInInspector]
        Null = -1,
        /// <summary>
        /// Not a stat of its own: DoAction expands it into BaseDmg, PhyAtk, MagAtk, PhyDef and
        /// MagDef. GetMemberValue has no case for it and would return 0.
        /// </summary>
        BaseSixValue,
        Hp,
        MagAtk,
        PhyAtk,
        MagDef,
        PhyDef,
        DmgAmp,
        DmgRdc,
        WaterRes,
        EarthRes,
        WindRes,
        FireRes,
        LightRes,
        DarkRes,
        WaterAtk,
        EarthAtk,
        WindAtk,
        FireAtk,
        LightAtk,
        DarkAtk,
        Hit,
        Ddg,
        Crit,
        CritAmp,
        PhyDefPen,
        MagDefPen,
        Blk,
        BlkRdc,
        HealAmp,
        ManaAmp,
        AtkSpeed,
        CCRdc,
        CDHaste,
        BaseDmg,
        CCTimeRes,
        [HideInInspector]
        Max
    }

    public eCanChangeValue CanChangeValueType = eCanChangeValue.Hp;
    /// <summary>
    /// Added to the stat in units of 1/10000: 5000 adds 0.5, and a negative value subtracts.
    /// </summary>
    public float FixedValue;
    /// <summary>
    /// Percentage in units of 1/10000, applied after the fixed amount: 2000 multiplies by 1.2, and
    /// -10000 multiplies by 0.
    /// </summary>
    public float PercentValue;

    public override void DoAction(AI_StateManager iAI_StateManager, Action iCallBack)
    {
        base.DoAction(iAI_StateManager, iCallBack);

        // With no holder there is nothing to change, so finish at once and the callback still
        // fires.
        if (mAI_StateManager.AI_Controller.AI_Holder == null)
        {
            CallFinish();
            return;
        }

        // In the group case, the same FixedValue and PercentValue are applied to each of the five
        // stats separately, each starting from its own current total.
        if (CanChangeValueType == eCanChangeValue.BaseSixValue)
        {
            SetChangeValue(eCanChangeValue.BaseDmg);
            SetChangeValue(eCanChangeValue.PhyAtk);
            SetChangeValue(eCanChangeValue.MagAtk);
            SetChangeValue(eCanChangeValue.PhyDef);
            SetChangeValue(eCanChangeValue.MagDef);
        }
        else
        {
            SetChangeValue(CanChangeValueType);
        }

        // The reset is called once, after every stat in the group has been written, not once per
        // stat.
        if (mAI_StateManager.AI_Controller.AI_Holder != null)
        {
            mAI_StateManager.AI_Controller.AI_Holder.actorData.ResetRoleDataForBaseValue();
        }

        CallFinish();
    }

    /// <summary>
    /// Worked example: TotalPhyDef 100 with FixedValue 5000 and PercentValue 2000 gives (100 + 0.5)
    /// * 1.2 = 120.6 before it is stored.
    /// </summary>
    private void SetChangeValue(eCanChangeValue iType)
    {
        // 將 OHP 換成原本的數值
        float fixedValue = FixedValue / 10000f;
        float percentValue = PercentValue / 10000f;

        // The new value starts from the current total, not from a stored base, so repeated runs
        // compound: 100 raised by 10% twice becomes 121.
        float memberValue = GetMemberValue(iType);
        memberValue = (memberValue + fixedValue) * (1 + percentValue);
        // Results below zero are clamped to 0. For example, 100 with FixedValue -2000000 and
        // PercentValue 0 gives (100 - 200) * 1 = -100, which is stored as 0. A PercentValue of
        // -10000 or less also sends any positive total to 0.
        memberValue = Mathf.Max(memberValue, 0);
        SetValueToMember(iType, memberValue);
    }

    /// <summary>
    /// Reads the holder's current Total field for one stat. Returns 0 when there is no holder or
    /// when the entry has no case here (Null, BaseSixValue, Max).
    /// </summary>
    private float GetMemberValue(eCanChangeValue iType)
    {
        if (mAI_StateManager.AI_Controller.AI_Holder == null)
        {
            return 0;
        }

        MemberData memberData = mAI_StateManager.AI_Controller.AI_Holder.memberData;
        switch (iType)
        {
            case eCanChangeValue.Hp:
                return memberData.TotalHP;
            case eCanChangeValue.PhyAtk:
                return memberData.TotalPhysicalAtk;
            case eCanChangeValue.MagAtk:
                return memberData.TotalMagicAtk;
            case eCanChangeValue.PhyDef:
                return memberData.TotalPhyDef;
            case eCanChangeValue.MagDef:
                return memberData.TotalMagDef;
            case eCanChangeValue.DmgAmp:
                return memberData.TotalDmgAmp;
            case eCanChangeValue.DmgRdc:
                return memberData.TotalDmgRdc;
            case eCanChangeValue.BaseDmg:
                return memberData.TotalBaseDmg;
            case eCanChangeValue.WaterAtk:
                return memberData.TotalWaterElemAtk;
            case eCanChangeValue.WaterRes:
                return memberData.TotalWaterElemRes;
            case eCanChangeValue.FireAtk:
                return memberData.TotalFireElemAtk;
            case eCanChangeValue.FireRes:
                return memberData.TotalFireElemRes;
            case eCanChangeValue.WindAtk:
                return memberData.TotalWindElemAtk;
            case eCanChangeValue.WindRes:
                return memberData.TotalWindElemRes;
            case eCanChangeValue.EarthAtk:
                return memberData.TotalEarthElemAtk;
            case eCanChangeValue.EarthRes:
                return memberData.TotalEarthElemRes;
            case eCanChangeValue.LightAtk:
                return memberData.TotalLightElemAtk;
            case eCanChangeValue.LightRes:
                return memberData.TotalLightElemRes;
            case eCanChangeValue.DarkAtk:
                return memberData.TotalDarkElemAtk;
            case eCanChangeValue.DarkRes:
                return memberData.TotalDarkElemRes;

            case eCanChangeValue.Hit:
                return memberData.TotalHit;
            case eCanChangeValue.Ddg:
                return memberData.TotalDDg;

            case eCanChangeValue.Crit:
                return memberData.TotalCrit;
            case eCanChangeValue.CritAmp:
                return memberData.TotalCritAmp;

            case eCanChangeValue.PhyDefPen:
                return memberData.TotalPhyDefPen;
            case eCanChangeValue.MagDefPen:
                return memberData.TotalMagDefPen;

            case eCanChangeValue.Blk:
                return memberData.TotalBlk;
            case eCanChangeValue.BlkRdc:
                return memberData.TotalBlkRdc;

            case eCanChangeValue.HealAmp:
                return memberData.TotalHealAmp;
            case eCanChangeValue.ManaAmp:
                return memberData.TotalManaAmp;
            case eCanChangeValue.AtkSpeed:
                return memberData.TotalAtkSpeed;
            case eCanChangeValue.CCRdc:
                return memberData.TotalCCRdc;
            case eCanChangeValue.CCTimeRes:
                return memberData.TotalccTimeRes;
            case eCanChangeValue.CDHaste:
                return memberData.TotalCDHaste;

            case eCanChangeValue.Null:
            default:
                return 0;
        }
    }

    /// <summary>
    /// Writes the new total back, and must cover the same stats as GetMemberValue: a stat read
    /// there but missing here is computed and then thrown away. Hp, PhyAtk, MagAtk, PhyDef, MagDef,
    /// DmgAmp and BaseDmg go through BattleFormula.FloatToInt before storing. Every other stat,
    /// DmgRdc included, is stored as the float itself.
    /// </summary>
    private void SetValueToMember(eCanChangeValue iType, float iValue)
    {
        if (mAI_StateManager.AI_Controller.AI_Holder == null)
        {
            return;
        }

        switch (iType)
        {
            case eCanChangeValue.Hp:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalHP = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.PhyAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalPhysicalAtk = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.MagAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalMagicAtk = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.PhyDef:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalPhyDef = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.MagDef:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalMagDef = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.DmgAmp:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalDmgAmp = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.DmgRdc:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalDmgRdc = iValue;
                break;
            case eCanChangeValue.BaseDmg:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalBaseDmg = BattleFormula.FloatToInt(iValue);
                break;
            case eCanChangeValue.WaterAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalWaterElemAtk = iValue;
                break;
            case eCanChangeValue.WaterRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalWaterElemRes = iValue;
                break;
            case eCanChangeValue.FireAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalFireElemAtk = iValue;
                break;
            case eCanChangeValue.FireRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalFireElemRes = iValue;
                break;
            case eCanChangeValue.WindAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalWindElemAtk = iValue;
                break;
            case eCanChangeValue.WindRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalWindElemRes = iValue;
                break;
            case eCanChangeValue.EarthAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalEarthElemAtk = iValue;
                break;
            case eCanChangeValue.EarthRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalEarthElemRes = iValue;
                break;
            case eCanChangeValue.LightAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalLightElemAtk = iValue;
                break;
            case eCanChangeValue.LightRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalLightElemRes = iValue;
                break;
            case eCanChangeValue.DarkAtk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalDarkElemAtk = iValue;
                break;
            case eCanChangeValue.DarkRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalDarkElemRes = iValue;
                break;
            case eCanChangeValue.Hit:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalHit = iValue;
                break;
            case eCanChangeValue.Ddg:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalDDg = iValue;
                break;
            case eCanChangeValue.Crit:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalCrit = iValue;
                break;
            case eCanChangeValue.CritAmp:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalCritAmp = iValue;
                break;
            case eCanChangeValue.PhyDefPen:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalPhyDefPen = iValue;
                break;
            case eCanChangeValue.MagDefPen:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalMagDefPen = iValue;
                break;
            case eCanChangeValue.Blk:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalBlk = iValue;
                break;
            case eCanChangeValue.BlkRdc:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalBlkRdc = iValue;
                break;
            case eCanChangeValue.HealAmp:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalHealAmp = iValue;
                break;
            case eCanChangeValue.ManaAmp:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalManaAmp = iValue;
                break;
            case eCanChangeValue.AtkSpeed:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalAtkSpeed = iValue;
                break;
            case eCanChangeValue.CCRdc:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalCCRdc = iValue;
                break;
            case eCanChangeValue.CCTimeRes:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalccTimeRes = iValue;
                break;
            case eCanChangeValue.CDHaste:
                mAI_StateManager.AI_Controller.AI_Holder.memberData.TotalCDHaste = iValue;
                break;
            // Null, BaseSixValue and Max end up here and leave memberData unchanged.
            case eCanChangeValue.Null:
            default:
                break;
        }
    }

    public override void DoBreak()
    {
        base.DoBreak();
    }
}
