using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;

/// <summary>
/// Alliance co-battle data: the battle states the server last reported, the boss settings and the
/// joint-attack (combo) conditions of the boss being fought.
/// </summary>
public class CoBattleModule : DataModuleBase
{
    /// <summary>
    /// Co-effects that count for joint-attack conditions; the value is matched against the
    /// condition's check types.
    /// </summary>
    public enum CoEffectType
    {
        None = 0,
        Break = 1,
    }

    /// <summary>
    /// The set-difficulty view's name for the state before the battle opens.
    /// </summary>
    public static class CoBattleStateType
    {
        public const eCoBattleStateType WaitUISet = eCoBattleStateType.Wait;
    }

    public List<AllianceBattleState> m_AllianceBattleStateList = new List<AllianceBattleState>();
    public eCoBattleStateType isCoBattleStateType = eCoBattleStateType.Wait;

    public int FightBossId = -1;
    public int BossAttackPoint;

    public string Team_A_Name = string.Empty;
    public string Team_B_Name = string.Empty;
    public List<FriendTeamClass> Team_A = new List<FriendTeamClass>();
    public List<FriendTeamClass> Team_B = new List<FriendTeamClass>();

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// True while the first reported battle is running (boss state 1; 0 waits, 2 has ended).
    /// </summary>
    public bool GetAllianceCoBattleState()
    {
        return m_AllianceBattleStateList.Count > 0 && m_AllianceBattleStateList[0].bossState == 1;
    }

    public CoBattleBossData GetCoBattleBossDataByBossID(int iBossID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CoBattleBossData>(ExcelEnum.CoBattleBossData.bossID, iBossID);
    }

    public List<CoBattleBossData> GetCoBattleBossDataListByBossGroupID(int iBossGroupID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsData<CoBattleBossData>().Where(iData => iData.coBattleBossGroupID == iBossGroupID).ToList();
    }

    /// <summary>
    /// One condition per joint-attack row of the boss's group. A row with a type limit counts
    /// effects of that element whose effect group is the row's type; a row without one counts the
    /// co-effect whose value is the row's type. value hits cast triggerSkill.
    /// </summary>
    public List<CoBattleComboConditionMember> GetCoComditionList(int iBossID)
    {
        List<CoBattleComboConditionMember> _conditions = new List<CoBattleComboConditionMember>();
        foreach (CoBattleJointAttackData _row in GetJointAttackList(iBossID))
        {
            CoBattleComboConditionMember _condition = new CoBattleComboConditionMember();
            _condition.FromEle = (eAttributes)_row.typeLimit;
            _condition.NeedCheckTypes.Add(_row.type);
            _condition.NeedCheckAmount = _row.value;
            _condition.TriggerSkill = _row.triggerSkill;
            _condition.SuccessMessage = _row.finishDesc;
            _conditions.Add(_condition);
        }
        return _conditions;
    }

    /// <summary>
    /// The skills the joint attacks of the boss can cast, each once; -1 means the boss being
    /// fought (FightBossId).
    /// </summary>
    public List<SkillData> GetComboSkillList(int iBossID)
    {
        List<SkillData> _skills = new List<SkillData>();
        foreach (CoBattleJointAttackData _row in GetJointAttackList(iBossID == -1 ? FightBossId : iBossID))
        {
            if (_row.triggerSkill != null && !_skills.Any(iSkill => iSkill.skillID == _row.triggerSkill.skillID))
            {
                _skills.Add(_row.triggerSkill);
            }
        }
        return _skills;
    }

    private List<CoBattleJointAttackData> GetJointAttackList(int iBossID)
    {
        CoBattleBossData _boss = GetCoBattleBossDataByBossID(iBossID);
        if (_boss == null || _boss.jointAttackGroupID == null)
        {
            return new List<CoBattleJointAttackData>();
        }
        int _groupID = _boss.jointAttackGroupID.jointAttackGroupID;
        return Singleton<SettingsModule>.Ins.GetSettingsData<CoBattleJointAttackData>().Where(iRow => iRow.jointAttackGroupID == _groupID).ToList();
    }
}
