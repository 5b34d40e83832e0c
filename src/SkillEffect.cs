
/// <summary>
/// Builds a skill effect from its SkillEffectData settings row and scales the row's value by the
/// effect level. The constructor looks the row up, and SetValue copies its fields and adds the
/// level bonus either to effectValue or to effectValuePercent, depending on IsSpecialType. SetValue
/// also builds the extra effects at the same level. CopyEffect makes a new instance from the same
/// ID and then overwrites its fields with this one's. The remaining methods read the filled fields
/// to classify the effect.
/// </summary>
public sealed class SkillEffect
{
    /// <summary>
    /// Kept only so the SkillEffectDataSetting getter can name the requested ID in its error log.
    /// </summary>
    private int s_ID = 0;
    SkillEffectData m_SkillEffectDataSetting = null;

    public int effectID;

    /// <summary>
    /// 技能效果類別
    /// </summary>
    public SkillEffectTypeData effectType;

    /// <summary>
    /// 技能等級
    /// </summary>
    public int effectLv;

    /// <summary>
    /// 技能效果機率
    /// </summary>
    public int chance;

    /// <summary>
    /// 技能效果目標隊伍
    /// </summary>
    public int effectTargetTeam;

    /// <summary>
    /// 技能效果目標類型
    /// </summary>
    public int effectTargetType;

    /// <summary>
    /// 技能效果依據
    /// </summary>
    public int effectReference;

    /// <summary>
    /// 技能效果參考數值(百分比)
    /// </summary>
    public int effectValuePercent;
    public int DefeffectValuePercent;

    /// <summary>
    /// 技能效果參考數值
    /// </summary>
    public int effectValue;
    public int DefeffectValue;

    public int lvValue;

    /// <summary>
    /// 技能效果時間
    /// </summary>
    public int effectTime;

    /// <summary>
    /// 技能效果屬性
    /// </summary>
    public int effectAttributes;

    /// <summary>
    /// 元素屬性
    /// </summary>
    public int eleAttributes;

    /// <summary>
    /// 彈出文字
    /// </summary>
    public string showWord;

    /// <summary>
    /// 額外發生的技能判定
    /// </summary>
    public SkillEffect[] extraEffect;

    /// <summary>
    /// 特定效果存在的允許技能判定
    /// </summary>
    public int[] targetHasEffect;

    /// <summary>
    /// 特定效果存在的中止技能判定
    /// </summary>
    public int[] needRemoveEffect;


    /// <summary>
    /// An ID of 0 or below logs a warning, and a missing row logs an error. In both cases every
    /// field keeps its default of 0 or null.
    /// </summary>
    public SkillEffect(int i_ID, int iLevel = 1)
    {
        s_ID = i_ID;
        SetSkillEffectDataSetting(i_ID, iLevel);
    }

    /// <summary>
    /// 複製一個效果
    /// </summary>
    /// <returns></returns>
    public SkillEffect CopyEffect()
    {
        if (this == null)
        {
            return null;
        }
        // The new instance loads the settings row for effectID at level 1, including its own extra
        // effects, and those values are then overwritten below.
        SkillEffect copyEffect = new SkillEffect(effectID);

        copyEffect.effectID = effectID;
        copyEffect.effectType = effectType;
        copyEffect.effectLv = effectLv;
        copyEffect.chance = chance;
        copyEffect.effectTargetTeam = effectTargetTeam;
        copyEffect.effectTargetType = effectTargetType;
        copyEffect.effectReference = effectReference;
        copyEffect.effectValuePercent = effectValuePercent;
        // The Def* fields take this instance's Def* fields, so a copy of a scaled effect keeps the
        // unscaled numbers as its base.
        copyEffect.DefeffectValuePercent = DefeffectValuePercent;
        copyEffect.effectValue = effectValue;
        copyEffect.DefeffectValue = DefeffectValue;
        copyEffect.lvValue = lvValue;
        copyEffect.effectValuePercent = effectValuePercent;
        copyEffect.effectValue = effectValue;
        copyEffect.effectTime = effectTime;
        copyEffect.effectAttributes = effectAttributes;
        copyEffect.eleAttributes = eleAttributes;
        copyEffect.showWord = showWord;
        // Array fields are assigned by reference, so the copy shares the extraEffect,
        // targetHasEffect and needRemoveEffect arrays, and the extra SkillEffect objects, with
        // this instance.
        copyEffect.extraEffect = extraEffect;
        copyEffect.targetHasEffect = targetHasEffect;
        copyEffect.needRemoveEffect = needRemoveEffect;

        return copyEffect;
    }

    void SetSkillEffectDataSetting(int i_ID, int iLevel = 1)
    {
        if (i_ID <= 0)
        {
            UnityEngine.Debug.LogWarning("特殊ID使用 :" + i_ID);
            return;
        }


        // The row is only read while the field is null, so SetValue runs at most once, from the
        // constructor.
        if (m_SkillEffectDataSetting == null)
        {
            m_SkillEffectDataSetting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillEffectData>(ExcelEnum.SkillEffectData.effectID, i_ID);
            if (m_SkillEffectDataSetting == null)
            {
                UnityEngine.Debug.LogError("SkillEffectData物件的欄位SkillEffectDataSetting是null,  effectID = " + i_ID);
                return;
            }
            else
            {
                SetValue(iLevel);
            }
        }
    }

    public SkillEffectData SkillEffectDataSetting
    {
        get
        {
            // Logs the missing row but still returns null, so callers must handle a null result.
            if (m_SkillEffectDataSetting == null)
            {
                UnityEngine.Debug.LogError("SkillEffectData物件的欄位SkillEffectDataSetting是null,  effectID = " + s_ID);
            }

            return m_SkillEffectDataSetting;
        }
    }

    public bool IsCrowdControlSkill()
    {
        // Effects whose type group is at or below the battle setting ControlSkillGroup count as
        // crowd control. With a setting of 3, for example, groups 1 to 3 qualify.
        return effectType.skillGroup <= Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.ControlSkillGroup);
    }

    /// <summary>特殊性的技能FloatToInt用於向下取整</summary>
    void SetValue(int iLevel)
    {
        // A level of 0 or below is treated as level 1, which gives no level bonus because every
        // formula below multiplies by iLevel - 1.
        iLevel = iLevel <= 0 ? 1 : iLevel;

        effectID = m_SkillEffectDataSetting.effectID;
        effectType = m_SkillEffectDataSetting.effectType;
        effectLv = m_SkillEffectDataSetting.effectLv;
        chance = m_SkillEffectDataSetting.chance;
        effectTargetTeam = m_SkillEffectDataSetting.effectTargetTeam;
        effectTargetType = m_SkillEffectDataSetting.effectTargetType;
        effectReference = m_SkillEffectDataSetting.effectReference;
        effectValuePercent = m_SkillEffectDataSetting.effectValuePercent;
        // The Def fields keep the unscaled table values, while effectValue and effectValuePercent
        // receive the level bonus.
        DefeffectValuePercent = m_SkillEffectDataSetting.effectValuePercent;
        effectValue = m_SkillEffectDataSetting.effectValue;
        DefeffectValue = m_SkillEffectDataSetting.effectValue;
        lvValue = m_SkillEffectDataSetting.lvValue;

        // effectType is assigned above so that IsSpecialType can read it. The listed types add
        // lvValue / 10000 per level above 1 to effectValue, even when effectValuePercent is set.
        // For lvValue 20000 at level 4, that adds 3 * 2 = 6.
        if (IsSpecialType() == true)
        {
            effectValue += BattleFormula.FloatToInt((iLevel - 1) * (lvValue / 10000f));
        }
        else if (effectValuePercent > 0)
        {
            effectValuePercent += (iLevel - 1) * lvValue;
        }
        else
        {
            // Remaining types use the same flat effectValue bonus as the listed types.
            effectValue += BattleFormula.FloatToInt((iLevel - 1) * (lvValue / 10000f));
        }

        effectTime = m_SkillEffectDataSetting.effectTime;
        effectAttributes = m_SkillEffectDataSetting.effectAttributes;
        eleAttributes = m_SkillEffectDataSetting.eleAttributes;
        showWord = m_SkillEffectDataSetting.showWord;
        if (m_SkillEffectDataSetting.extraEffect != null)
        {
            // The array has the table's length. Slots whose table ID is -1 stay null, and every
            // other slot is built recursively at the same level, loading its own row.
            extraEffect = new SkillEffect[m_SkillEffectDataSetting.extraEffect.Length];
            for (int i = 0; i < m_SkillEffectDataSetting.extraEffect.Length; i++)
            {
                if (m_SkillEffectDataSetting.extraEffect[i] == -1)
                {
                    continue;
                }
                extraEffect[i] = new SkillEffect(m_SkillEffectDataSetting.extraEffect[i], iLevel);
            }
        }
        // These are the settings row's own arrays, assigned by reference.
        targetHasEffect = m_SkillEffectDataSetting.targetHasEffect;
        needRemoveEffect = m_SkillEffectDataSetting.needRemoveEffect;
    }


    /// <summary>
    /// 檢查是否為指定技能
    /// </summary>
    /// <returns>是否是指定技能</returns>
    public bool IsSpecialType()
    {
        eSkillEffectTypeData eEnum = ToEnum();
        // These types take the flat effectValue bonus in SetValue instead of the percent bonus.
        if (RPSUtility.Logic.IsChaseComboEffect(this) ||
            eEnum == eSkillEffectTypeData.Dmg ||
            eEnum == eSkillEffectTypeData.ShareDmg ||
            eEnum == eSkillEffectTypeData.Heal ||
            eEnum == eSkillEffectTypeData.Barrier ||
            eEnum == eSkillEffectTypeData.HpBarrier ||
            eEnum == eSkillEffectTypeData.MagicBarrier ||
            eEnum == eSkillEffectTypeData.MagicHpBarrier ||
            eEnum == eSkillEffectTypeData.PhyBarrier ||
            eEnum == eSkillEffectTypeData.PhyHpBarrier ||
            eEnum == eSkillEffectTypeData.BURN_S ||
            eEnum == eSkillEffectTypeData.SHOCK_S ||
            eEnum == eSkillEffectTypeData.BURN_M ||
            eEnum == eSkillEffectTypeData.SHOCK_M ||
            eEnum == eSkillEffectTypeData.BURN_L ||
            eEnum == eSkillEffectTypeData.SHOCK_L ||
            eEnum == eSkillEffectTypeData.BURN_EL ||
            eEnum == eSkillEffectTypeData.SHOCK_EL ||
            eEnum == eSkillEffectTypeData.Blooding ||
            eEnum == eSkillEffectTypeData.Poison_S ||
            eEnum == eSkillEffectTypeData.poisonhurt_S ||
            eEnum == eSkillEffectTypeData.Poison_M ||
            eEnum == eSkillEffectTypeData.poisonhurt_M ||
            eEnum == eSkillEffectTypeData.Poison_L ||
            eEnum == eSkillEffectTypeData.poisonhurt_L ||
            eEnum == eSkillEffectTypeData.Poison_EL ||
            eEnum == eSkillEffectTypeData.poisonhurt_EL ||
            eEnum == eSkillEffectTypeData.Dmg_Op ||
            eEnum == eSkillEffectTypeData.Heal_Op)
        {
            return true;
        }
        return false;
    }

    //技能對誰起效
    public eTargetTeam GetTargetTeam()
    {
        // The raw table number is cast directly. A value with no eTargetTeam member still casts,
        // and then matches none of the team checks below.
        return (eTargetTeam)effectTargetTeam;
    }
    /// <summary>
    /// 目標為己方或是雙方
    /// </summary>
    public bool IsTarget_Our_Both()
    {
        return (GetTargetTeam() == eTargetTeam.Our || GetTargetTeam() == eTargetTeam.Both);
    }

    /// <summary>
    /// 目標為敵方或是雙方
    /// </summary>
    public bool IsTarget_Themr_Both()
    {
        return (GetTargetTeam() == eTargetTeam.Them || GetTargetTeam() == eTargetTeam.Both);
    }
    public bool IsNagetiveEffect()
    {
        // An effect counts as negative when its type's effect value is below zero.
        return this.effectType.effect < 0;
    }

    public float GetEffectTime()
    {
        // Divides the table value by 1000, so an effectTime of 1500 gives 1.5.
        return effectTime / 1000.0F;
    }

    public eSkillEffectTypeData ToEnum()
    {
        return effectType.GetSkillEffectByEnum();
    }
};
