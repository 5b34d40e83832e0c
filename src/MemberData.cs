/*
 * Holds one battle member's identity, stats and skill tables. ActorSkills is the live table that
 * GetSkill reads; SetUseP2Skill swaps it between ActorDefSkills and ActorAwakeSkills, and every
 * assignment refreshes AtkCount from the active skill. CopyRoleBaseData and CopyEleToMemeberData
 * fill the inherited Total stat fields from other role data.
 */
using UnityEngine;using System.Collections;using System.Collections.Generic;
public class MemberData : RoleDataBase {public RoleMain RoleMain;public int RoleMainID;public int Level, Star;public string Model_ID, RoleIcon_ID, RoleName;public int Dir, Pos;private bool mIsUseP2Skill=false,IsSetP2PaasiveSkill=false;public bool IsUseP2Skill { get { return mIsUseP2Skill; } }public int JobType;public EnemyType EliteData;public Skill GetSkill(SkillEnum.eSkillType ieSkillType){return ActorSkills[(int)ieSkillType];}
    /// <summary>
    /// Assigning null leaves AtkCount as it was; any other array sets it through SetAtkCount.
    /// </summary>
    Skill[] mActorSkills = new Skill[(int)SkillEnum.eSkillType.Size];public Skill[] ActorSkills{get{return mActorSkills;}set{mActorSkills = value;if (mActorSkills != null){SetAtkCount(mActorSkills);}}}Skill[] mActorDefSkills = new Skill[(int)SkillEnum.eSkillType.Size];public Skill[] ActorDefSkills{get{return mActorDefSkills;}set{mActorDefSkills = value;}}public Dictionary<int, Skill> HideNpcDefSkills = new Dictionary<int, Skill>();
    public Dictionary <int, SkillVFXData> HideNpcSkillVfxs = new Dictionary<int, SkillVFXData>();
    /// <summary>
    /// GCD uses -1 as an unread mark: the first read fetches the battle setting and divides by
    /// 1000, so 1500 becomes 1.5, and caches it.
    /// </summary>
    Skill[] mActorAwakeSkills = new Skill[(int)SkillEnum.eSkillType.Size];public Skill[] ActorAwakeSkills{get{return mActorAwakeSkills;}set{mActorAwakeSkills = value;}}public SkillVFXData[] SkillVfxs = new SkillVFXData[(int)SkillEnum.eSkillType.Size];public SkillVFXData[] AwakeSkillVfxs = new SkillVFXData[(int)SkillEnum.eSkillType.Size];float mGCD = -1;public float GCD {get{if (mGCD < 0)mGCD = (Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.GCD) / 1000f);return mGCD;}}public float AtkRange = 4.5f;public int AtkCount = 3;public eP2TriggerType P2Trigger = eP2TriggerType.None;public int P2TriggerValue = -1;
/// <summary>
/// Uses only the last decimal digit: JobType 23 gives 3, 17 gives 7 and so NoJob; a negative
/// JobType gives a negative remainder and NoJob.
/// </summary>
public eJobData GetJobEnum(){int i = JobType % 10;if (0 <= i&&i <= 5){return (eJobData)i;}return eJobData.NoJob;}
    /// <summary>
    /// With true, the awake table is used when it is not null, else the default one; with false the
    /// default table is always restored.
    /// </summary>
    public void SetUseP2Skill(bool iState, Actor iActor = null){mIsUseP2Skill = iState;if (mIsUseP2Skill){if(ActorAwakeSkills != null){ActorSkills = ActorAwakeSkills;
            // Passives are checked after the swap, so these are the awake table's passives, cast
            // at most once per MemberData.
            if (!IsSetP2PaasiveSkill && iActor != null){if(GetSkill(SkillEnum.eSkillType.passive1)!=null)
                    Singleton<BattleCenter>.Ins.SimpleSkillCast(iActor, SkillEnum.eSkillType.passive1);
                if (GetSkill(SkillEnum.eSkillType.passive2) != null)
                    Singleton<BattleCenter>.Ins.SimpleSkillCast(iActor, SkillEnum.eSkillType.passive2);
            }
        }else{ActorSkills = ActorDefSkills;}
            // The flag is set on every true call, even with no actor or no awake table, so a later
            // call will not cast the passives.
            IsSetP2PaasiveSkill = true;
        }else{ActorSkills = ActorDefSkills;}}
    /// <summary>
    /// AtkCount becomes the active skill's cooldown, or -1 when the table is too short or has no
    /// active skill.
    /// </summary>
    void SetAtkCount(Skill[] iSkills){AtkCount = -1;if (iSkills != null && (int)SkillEnum.eSkillType.active < iSkills.Length){if (iSkills[(int)SkillEnum.eSkillType.active] != null){AtkCount = iSkills[(int)SkillEnum.eSkillType.active].SkillData.cooldown;}}}
    /// <summary>
    /// A null source logs an error and changes nothing. Elemental resistances and attacks come from
    /// _roleEle when given, else straight from _roleData; all other totals come from _roleData.
    /// </summary>
    public void CopyRoleBaseData(RoleDataBase _roleData, RoleElementData _roleEle = null){if (_roleData == null){Debug.LogError("人物資料為空 請找Ming~!!");return;}TotalHP = _roleData.TotalHP;TotalPhysicalAtk = _roleData.TotalPhysicalAtk;TotalMagicAtk = _roleData.TotalMagicAtk;TotalPhyDef = _roleData.TotalPhyDef;TotalMagDef = _roleData.TotalMagDef;TotalDmgAmp = _roleData.TotalDmgAmp;TotalDmgRdc = _roleData.TotalDmgRdc;TotalPhyDmgRdc = _roleData.TotalPhyDmgRdc;TotalMagDmgRdc = _roleData.TotalMagDmgRdc;if (_roleEle == null){TotalWaterElemRes = _roleData.TotalWaterElemRes;TotalEarthElemRes = _roleData.TotalEarthElemRes;TotalWindElemRes = _roleData.TotalWindElemRes;TotalFireElemRes = _roleData.TotalFireElemRes;TotalLightElemRes = _roleData.TotalLightElemRes;TotalDarkElemRes = _roleData.TotalDarkElemRes;TotalWaterElemAtk = _roleData.TotalWaterElemAtk;TotalEarthElemAtk = _roleData.TotalEarthElemAtk;TotalWindElemAtk = _roleData.TotalWindElemAtk;TotalFireElemAtk = _roleData.TotalFireElemAtk;TotalLightElemAtk = _roleData.TotalLightElemAtk;TotalDarkElemAtk = _roleData.TotalDarkElemAtk;}else{CopyEleToMemeberData(_roleEle);}TotalHit = _roleData.TotalHit;TotalDDg = _roleData.TotalDDg;TotalCrit = _roleData.TotalCrit;TotalCritAmp = _roleData.TotalCritAmp;TotalPhyDefPen = _roleData.TotalPhyDefPen;TotalMagDefPen = _roleData.TotalMagDefPen;TotalBlk = _roleData.TotalBlk;TotalBlkRdc = _roleData.TotalBlkRdc;TotalHealAmp = _roleData.TotalHealAmp;TotalManaAmp = _roleData.TotalManaAmp;TotalAtkSpeed = _roleData.TotalAtkSpeed;TotalHPRcv = _roleData.TotalHPRcv;TotalMPRcv = _roleData.TotalMPRcv;TotalCCRdc = _roleData.TotalCCRdc;TotalCDHaste = _roleData.TotalCDHaste;TotalBaseDmg = _roleData.TotalBaseDmg;TotalccTimeRes = _roleData.TotalccTimeRes;TotalStarPlus = _roleData.TotalStarPlus;}
    /// <summary>
    /// Source values are in ten-thousandths: 2500 becomes 0.25.
    /// </summary>
    public void CopyEleToMemeberData(RoleElementData _roleEle){if (_roleEle == null){return;}TotalWaterElemRes = _roleEle.waterDef_per / 10000f;TotalEarthElemRes = _roleEle.earthDef_per / 10000f;TotalWindElemRes = _roleEle.windDef_per / 10000f;TotalFireElemRes = _roleEle.fireDef_per / 10000f;TotalLightElemRes = _roleEle.lightDef_per / 10000f;TotalDarkElemRes = _roleEle.darkDef_per / 10000f;TotalWaterElemAtk = _roleEle.waterAtk_per / 10000f;TotalEarthElemAtk = _roleEle.earthAtk_per / 10000f;TotalWindElemAtk = _roleEle.windAtk_per / 10000f;TotalFireElemAtk = _roleEle.fireAtk_per / 10000f;TotalLightElemAtk = _roleEle.lightAtk_per / 10000f;TotalDarkElemAtk = _roleEle.darkAtk_per / 10000f;}
}
