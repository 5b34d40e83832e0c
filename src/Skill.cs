/*
 * Wraps one skill's table data with its level, required role quality and type, and builds its
 * per-level effect objects when it is created. Both constructors go through CommandCreadSkill,
 * which stores those values before SetSkillEffectData runs, so each effect is created with the
 * starting level. Changing Level later does not rebuild the effects. Display text and upgrade cost
 * are read from the shared settings module.
 */
using UnityEngine;

public class Skill
{
	private SkillData_Catch		m_skillExcelData = null;
	private SkillEffect[]		skillEffect = null;
	private int					m_skillLevel = 0;

	public Skill(SkillData iSkillData, int iSkillLevel, sbyte iSkillRequired_RoleQuality, SkillEnum.eSkillType iSkillType)
	{
		m_skillExcelData = new SkillData_Catch(iSkillData);
		CommandCreadSkill(iSkillLevel, iSkillRequired_RoleQuality, iSkillType);
	}

	public Skill(SkillData_Catch iSkillData, int iSkillLevel, sbyte iSkillRequired_RoleQuality, SkillEnum.eSkillType iSkillType)
	{
		m_skillExcelData = iSkillData;
		CommandCreadSkill(iSkillLevel, iSkillRequired_RoleQuality, iSkillType);
	}
	
	public sbyte ReqRoleQuality { get; private set; }
	public int skillUpgradeCost
	{	get
		{
			// Level 0 has no upgrade-cost row, so the lookup is skipped and a large sentinel value
			// is returned instead.
			if (m_skillLevel == 0)
			{
				Debug.LogError("普攻 無升級技能的cost可查詢(skillUpgradeCost)");
				return 999999999;
			}
			// Finds the settings row whose skillNowLv equals the current level, then indexes its
			// cost array by the numeric value of SkillType, so the array must be ordered to match
			// eSkillType.
			return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SkillUpgradeCostData>(ExcelEnum.SkillUpgradeCostData.skillNowLv, m_skillLevel).skillUpgradeCost[(int)SkillType];
		}
	}
	public int Level
	{
		get { return m_skillLevel; }
		set { m_skillLevel = value; }
	}
	public SkillEnum.eSkillType SkillType { get; private set; }
	public SkillData_Catch SkillData
	{
		get
		{
			if (m_skillExcelData == null)
			{
				Debug.LogError("SkillData物件的欄位SkillDataSetting是null");
			}
			return m_skillExcelData;
		}
	}

	private void CommandCreadSkill(int iSkillLevel, sbyte iSkillRequired_RoleQuality, SkillEnum.eSkillType iSkillType)
	{
		// Level must be stored before the effects are built, because each SkillEffect receives
		// m_skillLevel when it is constructed.
		m_skillLevel = iSkillLevel;
		ReqRoleQuality = iSkillRequired_RoleQuality;
		SkillType = iSkillType;
		SetSkillEffectData();
	}

	private void SetSkillEffectData()
	{
		if (m_skillExcelData == null)
		{
			return;
		}

		// The guard builds the effects only once; effects keep the level they were created with.
		if (skillEffect == null)
		{
			skillEffect = new SkillEffect[m_skillExcelData.skillEffects.Length];
			for (int index = 0; index < m_skillExcelData.skillEffects.Length; ++index)
			{
				skillEffect[index] = new SkillEffect( m_skillExcelData.skillEffects[index], m_skillLevel );
				if (skillEffect[index] == null)
				{
					Debug.LogError("Skill物件的欄位SkillEffectDataSetting[" + index + "]是null,  effectID = " + m_skillExcelData.skillEffects[index]);
				}
			}
		}
	}

	public SkillEffect[] GetSkillEffectData()
	{
		return skillEffect;
	}
	
	public int GetSkillSpCost()
	{
		return SkillData.GetSkillSpCost();
	}

	public string GetSkillNameWithType()
	{
		// A tagged type puts formatted tag text in front of the bare {0} placeholder, and the
		// final Format fills that placeholder with the name. For example, an active skill becomes
		// its coloured active tag followed by the name. Any other type returns the name alone.
		string skillName = "{0}";
		switch (SkillType)
		{
			case SkillEnum.eSkillType.active:
				skillName = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Active),
				Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.skilltag_active)) + skillName;
				break;
			case SkillEnum.eSkillType.loop:
				skillName = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Loop),
				Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.skilltag_loop)) + skillName;
				break;
		case SkillEnum.eSkillType.passive1:
		case SkillEnum.eSkillType.passive2:
				skillName = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Passive),
				Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.skilltag_passive)) + skillName;
				break;
			case SkillEnum.eSkillType.awake:
				skillName = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TextColor.Awake),
				Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.skilltag_awake)) + skillName;
				break;
		}

		return string.Format(skillName, SkillData.skillName);
	}

	bool IsSameType(SkillEnum.eSkillType ieSkillType)
	{
		return SkillType == ieSkillType;
	}

	public bool IsAwakeType()
	{
		return IsSameType(SkillEnum.eSkillType.awake);
	}

	public bool IsPassiveType()
	{
		return IsSameType(SkillEnum.eSkillType.passive1) || IsSameType(SkillEnum.eSkillType.passive2);
	}

	/// <summary>
	/// The clone gets its own effects array built at the current level, but it shares the same
	/// SkillData_Catch instance.
	/// </summary>
	public Skill ToClone()
	{
		return new Skill(SkillData, Level, ReqRoleQuality, SkillType);
	}

	public bool IsSpecialSkill()
	{
		// A skill counts as special when IsFieldNull does not judge its table's special-setting
		// field to be null.
		return !RPSUtility.Logic.IsFieldNull( SkillData.defSkillData.skillSpecialSetting );
	}
}
