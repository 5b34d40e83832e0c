/*
 * Builds and runs the actors of one battle: it turns role data into member records, loads their
 * models wave by wave, tracks the shared per-team mana pools, and resolves damage, healing,
 * barriers and kill bookkeeping. Setup goes SetBattleMembers, then InitActors. BeforeInit, run
 * inside the first, resets the current mana, lists and dictionaries, and InitActors fires its
 * callback only when each loading chain has reported through SetLoadActorFinish. Actors are kept
 * in mActor_Player, mActor_Npc, actor_Enemy keyed by wave, and the hidden NPC, and
 * GetActorsByTeamType picks among them for targeting. Mana values and settings go through
 * BattleCenter's keyed store rather than plain fields, and battle statistics gather in
 * ActorBattleCount, whose keys GetAllActor returns as the actor list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActorController : DataModuleBase
{
    /// <summary>
    /// Hides the inherited Ins member so callers get the instance held by
    /// Singleton&lt;ActorController&gt; rather than a base-typed one.
    /// </summary>
    public static new ActorController Ins => Singleton<ActorController>.Ins;
    /// <summary>
    /// Scratch record for the last damage number: ShowDmg fills it through SetDmgInfoData and the
    /// one-argument SendMsg_ShowDmgNumber reads it back, so the two calls must stay adjacent with
    /// no other damage display in between. A single instance is created in BeforeInit and reused
    /// for every hit, so ShowDmg cannot run before BeforeInit.
    /// </summary>
    private class DmgInfoData
    {
        public Actor Target;
        public string DmgStr;
        public eAttributes eEleType;
        public bool IsNeedEleEff;
    }
    /// <summary>
    /// Selects which of the three weight lists GetSkillChance rolls against; Step1, Step2 and Step3
    /// map to the StepN lists for the player and to the StepN_E or StepN_Global_E lists for the
    /// other side.
    /// </summary>
    public enum eBattleAIStep
    {
        Step1 = 0,
        Step2 = 1,
        Step3 = 2
    }
    /// <summary>
    /// Set true by SetLoadActorFinish once mFinishCount reaches mNeedFinishCount, and reset to
    /// false by BeforeInit; GetIsInit exposes it.
    /// </summary>
    public bool mIsInitFinish;
    /// <summary>
    /// Loading chains finished so far versus chains expected. InitActors and DisplayNpcObjInit
    /// raise mNeedFinishCount before starting each chain, and each chain's callback raises
    /// mFinishCount once. Both are zeroed in BeforeInit, so a battle that skips BeforeInit keeps
    /// the previous totals.
    /// </summary>
    private int mFinishCount;
    private int mNeedFinishCount;
    /// <summary>
    /// Member records built from RoleMain data by SetMembers; array order gives the index that
    /// LoadActorCheck passes as iCount into AddActorToGO and into the formation point lookup.
    /// </summary>
    private MemberData[] playerMembers;
    private MemberData[] npcMembers;
    /// <summary>
    /// Enemy member records per wave number, a byte key expected to start at 1 and run without
    /// gaps, because enemy loading and HideAllEnemy step through 1, 2, 3 and so on.
    /// </summary>
    public Dictionary<byte, MemberData[]> WaveToEnemyMembers = new Dictionary<byte, MemberData[]>();
    /// <summary>
    /// Spawned player actors, assigned only when LoadActorCheck has worked through the whole player
    /// list; null from BeforeInit until then.
    /// </summary>
    public Actor[] mActor_Player;
    private Actor[] mActor_Npc;
    /// <summary>
    /// The model-less actor that holds team-wide skills in global fights, Experiment and
    /// NewCoBattle battles; rebuilt by SetUpGlobalNpc and null otherwise.
    /// </summary>
    private Actor mActor_GlobalNpc;
    /// <summary>
    /// Players owned by the local account in a CoBattle, filtered by SetCoFight_Actors;
    /// GetActorsByTeamType returns this instead of mActor_Player for the player side there.
    /// </summary>
    private List<Actor> mCoFight_actor = new List<Actor>();
    /// <summary>
    /// Spawned enemies per wave number, filled by LoadEnemyActorCheck with one Add per wave; a
    /// second Add for the same wave would throw, which is why BeforeInit clears it.
    /// </summary>
    public Dictionary<int, Actor[]> actor_Enemy = new Dictionary<int, Actor[]>();
    /// <summary>
    /// Per-actor statistics. Each spawned actor gets an entry on load and CheckBattleCountState
    /// adds any other actor the first time it is counted, so these keys double as the actor list
    /// returned by GetAllActor.
    /// </summary>
    private Dictionary<Actor, BattleCountData> ActorBattleCount = new Dictionary<Actor, BattleCountData>();
    private Dictionary<Actor, PVE_SkillUsage_ByRole> mActorSkillUseLog = new Dictionary<Actor, PVE_SkillUsage_ByRole>();
    /// <summary>
    /// Costume VFX overrides keyed by model ID, rebuilt by LoadCostumeData in BeforeInit and read
    /// by SetMember for each member created afterwards.
    /// </summary>
    private Dictionary<string, CostumesVfxData> mCostumesVfxDic = new Dictionary<string, CostumesVfxData>();
    /// <summary>
    /// Display-only NPC models spawned for YiMo battles; ClearDisplayNpcGo destroys them.
    /// </summary>
    public List<GameObject> mDisplayNpcGo = new List<GameObject>();
    /// <summary>
    /// Scene roots created by CreatRoleRoot under BattleCenter.BattleResRoot. Players and NPCs go
    /// under m_PlayersParent unless parented to formation points, and each enemy wave gets a Wave_N
    /// child under m_EnemysParent, so CreatRoleRoot must run before actors load in battle types
    /// that use these roots.
    /// </summary>
    private GameObject m_PlayersParent;
    private GameObject m_EnemysParent;
    /// <summary>
    /// Formation whose Points give player spawn positions by member index and, outside
    /// Global_Attack, the hidden NPC's anchor at point 0.
    /// </summary>
    private BattleFormation m_ChangeAreaFormation;
    /// <summary>
    /// Reset to 0 in BeforeInit; nothing else in this class changes them.
    /// </summary>
    public int PlayerDeadCount;
    public int PlayerSurviveCount;
    /// <summary>
    /// Number of chest rewards to hand out, set by InitActors and read by SetChestToEnemy; zero or
    /// less hands out none.
    /// </summary>
    private int mRewardCount;
    /// <summary>
    /// Per-team latch for the automatic skill roll: while true, GetAutoUseSkill returns none
    /// without rolling. GetAutoUseSkill sets it after a roll, and AddMana clears it when mana
    /// reaches the cap or gains another whole skill cost, so each team rolls at most once between
    /// such re-arms.
    /// </summary>
    private bool mMyCheckUseSkill;
    private bool mEnemyCheckUseSkill;
    private BattleFormation mNPCFormation;
    private ActorController.DmgInfoData m_dmgInfo;
    /// <summary>
    /// Weight lists for GetSkillChance, each filled by BeforeInit with three settings in the order
    /// active, awake, no-cast. The plain lists serve the player side, the _E lists the opposing
    /// side in ordinary battles, and the _Global_E lists the opposing side in global fights and
    /// NewCoBattle.
    /// </summary>
    public List<int> Step1_AIChance = new List<int>();
    public List<int> Step2_AIChance = new List<int>();
    public List<int> Step3_AIChance = new List<int>();
    public List<int> Step1_E_AIChance = new List<int>();
    public List<int> Step2_E_AIChance = new List<int>();
    public List<int> Step3_E_AIChance = new List<int>();
    public List<int> Step1_Global_E_AIChance = new List<int>();
    public List<int> Step2_Global_E_AIChance = new List<int>();
    public List<int> Step3_Global_E_AIChance = new List<int>();
    /// <summary>
    /// Effective player cap: the stored base plus mMyManaPool_ExMax. The setter writes only the
    /// base, so assigning the getter's value back would fold the current extra into the base;
    /// BeforeInit sets the base from battle settings and SetManaExMax sets the extra.
    /// </summary>
    private int mMyManaPool_Max
    {
        get
        {
            return this.GetIntFromAES("mMyManaPool_Max") + this.mMyManaPool_ExMax;
        }
        set
        {
            this.SetValueToAES("mMyManaPool_Max", value);
        }
    }
    /// <summary>
    /// Extra capacity set by SetManaExMax; BeforeInit does not reset it.
    /// </summary>
    private int mMyManaPool_ExMax
    {
        get
        {
            return this.GetIntFromAES("mMyManaPool_ExMax");
        }
        set
        {
            this.SetValueToAES("mMyManaPool_ExMax", value);
        }
    }
    /// <summary>
    /// Current player mana; like every pool value here it lives in BattleCenter's keyed store, so
    /// each read and write goes through GetIntFromAES or SetValueToAES rather than a field.
    /// </summary>
    private int mMyNowMana
    {
        get
        {
            return this.GetIntFromAES("mMyNowMana");
        }
        set
        {
            this.SetValueToAES("mMyNowMana", value);
        }
    }
    /// <summary>
    /// Effective enemy cap, built the same way as the player cap from its own base and
    /// mEnemyManaPool_ExMax.
    /// </summary>
    private int mEnemyManaPool_Max
    {
        get
        {
            return this.GetIntFromAES("mEnemyManaPool_Max") + this.mEnemyManaPool_ExMax;
        }
        set
        {
            this.SetValueToAES("mEnemyManaPool_Max", value);
        }
    }
    /// <summary>
    /// Extra enemy capacity, replaced by SetManaExMax and left alone by BeforeInit.
    /// </summary>
    private int mEnemyManaPool_ExMax
    {
        get
        {
            return this.GetIntFromAES("mEnemyManaPool_ExMax");
        }
        set
        {
            this.SetValueToAES("mEnemyManaPool_ExMax", value);
        }
    }
    private int mEnemyNowMana
    {
        get
        {
            return this.GetIntFromAES("mEnemyNowMana");
        }
        set
        {
            this.SetValueToAES("mEnemyNowMana", value);
        }
    }
    /// <summary>
    /// Per-event mana gains read from battle settings in BeforeInit and exposed read-only below; no
    /// method in this class applies them itself.
    /// </summary>
    private int mAttackGetMana
    {
        get
        {
            return this.GetIntFromAES("mAttackGetMana");
        }
        set
        {
            this.SetValueToAES("mAttackGetMana", value);
        }
    }
    public int AttackGetMana
    {
        get
        {
            return this.mAttackGetMana;
        }
    }
    private int mDefAttackGetMana
    {
        get
        {
            return this.GetIntFromAES("mDefAttackGetMana");
        }
        set
        {
            this.SetValueToAES("mDefAttackGetMana", value);
        }
    }
    public int DefAttackGetMana
    {
        get
        {
            return this.mDefAttackGetMana;
        }
    }
    private int mKillGetMana
    {
        get
        {
            return this.GetIntFromAES("mKillGetMana");
        }
        set
        {
            this.SetValueToAES("mKillGetMana", value);
        }
    }
    public int KillGetMana
    {
        get
        {
            return this.mKillGetMana;
        }
    }
    /// <summary>
    /// Percentages from battle settings divided by 100 in BeforeInit, so a setting of 30 reads back
    /// as 0.3.
    /// </summary>
    private float mCancelSpellManaPer
    {
        get
        {
            return this.GetFloatFromAES("mCancelSpellManaPer");
        }
        set
        {
            this.SetValueToAES("mCancelSpellManaPer", value);
        }
    }
    public float CancelSpellManaPer
    {
        get
        {
            return this.mCancelSpellManaPer;
        }
    }
    private float mDefAttackGetManaPer
    {
        get
        {
            return this.GetFloatFromAES("mDefAttackGetManaPer");
        }
        set
        {
            this.SetValueToAES("mDefAttackGetManaPer", value);
        }
    }
    public float DefAttackGetManaPer
    {
        get
        {
            return this.mDefAttackGetManaPer;
        }
    }
    private int mDefAttackGetManaMax
    {
        get
        {
            return this.GetIntFromAES("mDefAttackGetManaMax");
        }
        set
        {
            this.SetValueToAES("mDefAttackGetManaMax", value);
        }
    }
    public int DefAttackGetManaMax
    {
        get
        {
            return this.mDefAttackGetManaMax;
        }
    }
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    public Actor Actor_GlobalNpc
    {
        get
        {
            return this.mActor_GlobalNpc;
        }
    }
    /// <summary>
    /// All four helpers prefix the key with this object's runtime type name before handing it to
    /// BattleCenter, so these entries stay separate from any other module's entries that use the
    /// same short key.
    /// </summary>
    private void SetValueToAES(string iKey, int iValue)
    {
        Singleton<BattleCenter>.Ins.SetValueToAES(base.GetType().ToString() + iKey, iValue);
    }
    private void SetValueToAES(string iKey, float iValue)
    {
        Singleton<BattleCenter>.Ins.SetValueToAES(base.GetType().ToString() + iKey, iValue);
    }
    private int GetIntFromAES(string iKey)
    {
        return Singleton<BattleCenter>.Ins.GetIntFromAES(base.GetType().ToString() + iKey);
    }
    private float GetFloatFromAES(string iKey)
    {
        return Singleton<BattleCenter>.Ins.GetFloatFromAES(base.GetType().ToString() + iKey);
    }
    /// <summary>
    /// Sets the latch for the player, for the enemy, or, for any other team value including T_Both,
    /// both latches at once.
    /// </summary>
    public void SetCheckUseSkillState(bool iState, eBattleTeam iTeamType = eBattleTeam.T_Player)
    {
        if (iTeamType == eBattleTeam.T_Player)
        {
            this.mMyCheckUseSkill = iState;
        }
        else if (iTeamType == eBattleTeam.T_Enemy)
        {
            this.mEnemyCheckUseSkill = iState;
        }
        else
        {
            this.mMyCheckUseSkill = iState;
            this.mEnemyCheckUseSkill = iState;
        }
    }
    /// <summary>
    /// T_Both reports true only when both latches are set; team values other than player, enemy and
    /// both report true, so GetAutoUseSkill never rolls for them.
    /// </summary>
    public bool GetCheckState(eBattleTeam iTeamType = eBattleTeam.T_Player)
    {
        if (iTeamType == eBattleTeam.T_Player)
        {
            return this.mMyCheckUseSkill;
        }
        if (iTeamType == eBattleTeam.T_Enemy)
        {
            return this.mEnemyCheckUseSkill;
        }
        if (iTeamType == eBattleTeam.T_Both)
        {
            return this.mMyCheckUseSkill && this.mEnemyCheckUseSkill;
        }
        return true;
    }
    /// <summary>
    /// Adds to a team's pool, clamps it to 0..cap and re-arms that team's skill roll when the pool
    /// is full or when the count of whole skill costs it holds went up. Example with BaseManaCost
    /// 100: going from 100 to 200 mana moves GetNowManaByCost from 1.0 to 2.0, the converted count
    /// rises and the latch clears. Negative amounts drain mana and stop at 0.
    /// </summary>
    public void AddMana(int iMana, eBattleTeam iTeamType = eBattleTeam.T_Player)
    {
        // Taken before the change so the crossing test below can compare counts; for T_Both
        // GetNowManaByCost returns 0 and this value goes unused.
        int castsBefore = BattleFormula.FloatToInt(this.GetNowManaByCost(iTeamType));
        if (iTeamType == eBattleTeam.T_Player)
        {
            this.mMyNowMana += iMana;
            this.mMyNowMana = Mathf.Clamp(this.mMyNowMana, 0, this.mMyManaPool_Max);
            int castsAfter = BattleFormula.FloatToInt(this.GetNowManaByCost(iTeamType));
            if (this.mMyNowMana >= this.mMyManaPool_Max)
            {
                this.SetCheckUseSkillState(false, iTeamType);
            }
            else if (castsAfter - castsBefore > 0)
            {
                this.SetCheckUseSkillState(false, iTeamType);
            }
        }
        else if (iTeamType == eBattleTeam.T_Enemy)
        {
            this.mEnemyNowMana += iMana;
            this.mEnemyNowMana = Mathf.Clamp(this.mEnemyNowMana, 0, this.mEnemyManaPool_Max);
            int castsAfter = BattleFormula.FloatToInt(this.GetNowManaByCost(iTeamType));
            if (this.mEnemyNowMana >= this.mEnemyManaPool_Max)
            {
                this.SetCheckUseSkillState(false, iTeamType);
            }
            else if (castsAfter - castsBefore > 0)
            {
                this.SetCheckUseSkillState(false, iTeamType);
            }
        }
        else if (iTeamType == eBattleTeam.T_Both)
        {
            // Both pools change together; here only a full pool re-arms, and it re-arms both teams
            // through SetCheckUseSkillState's combined branch.
            this.mMyNowMana += iMana;
            this.mMyNowMana = Mathf.Clamp(this.mMyNowMana, 0, this.mMyManaPool_Max);
            this.mEnemyNowMana += iMana;
            this.mEnemyNowMana = Mathf.Clamp(this.mEnemyNowMana, 0, this.mEnemyManaPool_Max);
            if (this.mMyNowMana >= this.mMyManaPool_Max || this.mEnemyNowMana >= this.mEnemyManaPool_Max)
            {
                this.SetCheckUseSkillState(false, iTeamType);
            }
        }
    }
    /// <summary>
    /// Replaces rather than adds to the extra capacity. The effective cap moves at once, but
    /// current mana is not re-clamped here, so it can sit above a lowered cap until the next
    /// AddMana.
    /// </summary>
    public void SetManaExMax(int iMana, eBattleTeam iTeamType = eBattleTeam.T_Player)
    {
        if (iTeamType == eBattleTeam.T_Player)
        {
            this.mMyManaPool_ExMax = iMana;
        }
        else if (iTeamType == eBattleTeam.T_Enemy)
        {
            this.mEnemyManaPool_ExMax = iMana;
        }
        else if (iTeamType == eBattleTeam.T_Both)
        {
            this.mMyManaPool_ExMax = iMana;
            this.mEnemyManaPool_ExMax = iMana;
        }
    }
    /// <summary>
    /// Any team value other than player, enemy or T_Both reports false.
    /// </summary>
    public bool IsMaxMana(eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        if (_teamType == eBattleTeam.T_Player)
        {
            return this.mMyNowMana >= this.mMyManaPool_Max;
        }
        if (_teamType == eBattleTeam.T_Enemy)
        {
            return this.mEnemyNowMana >= this.mEnemyManaPool_Max;
        }
        return _teamType == eBattleTeam.T_Both && this.mMyNowMana >= this.mMyManaPool_Max && this.mEnemyNowMana >= this.mEnemyManaPool_Max;
    }
    /// <summary>
    /// Fills the pool to its effective cap through SetMana, which writes directly and leaves the
    /// skill-roll latches untouched.
    /// </summary>
    public void SetMaxMana(eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        if (_teamType == eBattleTeam.T_Player)
        {
            this.SetMana(_teamType, this.mMyManaPool_Max);
        }
        else if (_teamType == eBattleTeam.T_Enemy)
        {
            this.SetMana(_teamType, this.mEnemyManaPool_Max);
        }
        else if (_teamType == eBattleTeam.T_Both)
        {
            this.SetMana(eBattleTeam.T_Player, this.mMyManaPool_Max);
            this.SetMana(eBattleTeam.T_Enemy, this.mEnemyManaPool_Max);
        }
    }
    /// <summary>
    /// Writes the value as given, with no clamping to 0..cap and no latch change; iMana defaults to
    /// 0, so SetMana(team) empties that pool.
    /// </summary>
    public void SetMana(eBattleTeam _teamType, int iMana = 0)
    {
        if (_teamType == eBattleTeam.T_Player)
        {
            this.mMyNowMana = iMana;
        }
        else if (_teamType == eBattleTeam.T_Enemy)
        {
            this.mEnemyNowMana = iMana;
        }
        else if (_teamType == eBattleTeam.T_Both)
        {
            this.mMyNowMana = iMana;
            this.mEnemyNowMana = iMana;
        }
    }
    /// <summary>
    /// The hidden NPC reads as holding the player pool's cap, so checks against its mana see it as
    /// full; other unlisted teams read 0.
    /// </summary>
    public int GetNowMana(eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        if (_teamType == eBattleTeam.T_Player)
        {
            return this.mMyNowMana;
        }
        if (_teamType == eBattleTeam.T_Enemy)
        {
            return this.mEnemyNowMana;
        }
        if (_teamType == eBattleTeam.T_HidenNpc)
        {
            return this.GetMaxMana(eBattleTeam.T_Player);
        }
        return 0;
    }
    public int GetMaxMana(eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        if (_teamType == eBattleTeam.T_Player)
        {
            return this.mMyManaPool_Max;
        }
        if (_teamType == eBattleTeam.T_Enemy)
        {
            return this.mEnemyManaPool_Max;
        }
        return 0;
    }
    /// <summary>
    /// Current mana in multiples of the BaseManaCost setting, e.g. 250 mana at cost 100 gives 2.5.
    /// A cost setting of 0 makes the float division return infinity, or NaN for an empty pool.
    /// </summary>
    public float GetNowManaByCost(eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        int battleSettingValue = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
        if (_teamType == eBattleTeam.T_Player)
        {
            return (float)this.mMyNowMana / (float)battleSettingValue;
        }
        if (_teamType == eBattleTeam.T_Enemy)
        {
            return (float)this.mEnemyNowMana / (float)battleSettingValue;
        }
        return 0f;
    }
    /// <summary>
    /// Same conversion for the effective cap; teams other than player and enemy get 0.
    /// </summary>
    public float GetMaxManaByCost(eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        int battleSettingValue = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BaseManaCost);
        if (_teamType == eBattleTeam.T_Player)
        {
            return (float)this.mMyManaPool_Max / (float)battleSettingValue;
        }
        if (_teamType == eBattleTeam.T_Enemy)
        {
            return (float)this.mEnemyManaPool_Max / (float)battleSettingValue;
        }
        return 0f;
    }
    /// <summary>
    /// Entry point for the AI skill roll: returns none while the team's latch is set, otherwise
    /// sets it and rolls once, so repeated calls between AddMana re-arms get none.
    /// </summary>
    public SkillEnum.eSkillType GetAutoUseSkill(Actor iActor, ActorController.eBattleAIStep iStep, eBattleTeam _teamType = eBattleTeam.T_Player)
    {
        if (this.GetCheckState(_teamType))
        {
            return SkillEnum.eSkillType.none;
        }
        this.SetCheckUseSkillState(true, _teamType);
        SkillEnum.eSkillType skillChance = this.GetSkillChance(iActor, iStep, _teamType);
        return skillChance;
    }
    /// <summary>
    /// Picks a weight list by step and side, then rolls an integer in 0..total-1 with
    /// UnityEngine.Random.Range. With weights 30, 20, 50 the total is 100; rolls 1 to 30 give
    /// active, 31 to 50 give awake, and everything else, including a roll of 0, gives none. A zero
    /// weight disables its skill outright. Indexes 0 and 1 are read directly, so a list needs at
    /// least two entries; BeforeInit supplies three.
    /// </summary>
    private SkillEnum.eSkillType GetSkillChance(Actor iActor, ActorController.eBattleAIStep iStep, eBattleTeam iTeamType)
    {
        List<int> chanceList = new List<int>();
        // Global fights and NewCoBattle switch the non-player side to the _Global_E weights.
        bool useGlobalChance = Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle;
        if (iStep == ActorController.eBattleAIStep.Step1)
        {
            if (iTeamType == eBattleTeam.T_Player)
            {
                chanceList = this.Step1_AIChance;
            }
            else
            {
                chanceList = ((!useGlobalChance) ? this.Step1_E_AIChance : this.Step1_Global_E_AIChance);
            }
        }
        else if (iStep == ActorController.eBattleAIStep.Step2)
        {
            if (iTeamType == eBattleTeam.T_Player)
            {
                chanceList = this.Step2_AIChance;
            }
            else
            {
                chanceList = ((!useGlobalChance) ? this.Step2_E_AIChance : this.Step2_Global_E_AIChance);
            }
        }
        else if (iTeamType == eBattleTeam.T_Player)
        {
            // Any step other than Step1 and Step2 falls through to the Step3 lists.
            chanceList = this.Step3_AIChance;
        }
        else
        {
            chanceList = ((!useGlobalChance) ? this.Step3_E_AIChance : this.Step3_Global_E_AIChance);
        }
        int totalWeight = 0;
        using (List<int>.Enumerator enumerator = chanceList.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int weight = enumerator.Current;
                totalWeight += weight;
            }
        }
        float roll = (float)UnityEngine.Random.Range(0, totalWeight);
        if (roll > 0f && roll <= (float)chanceList[0] && chanceList[0] != 0)
        {
            return SkillEnum.eSkillType.active;
        }
        if (roll > (float)chanceList[0] && roll <= (float)(chanceList[0] + chanceList[1]) && chanceList[1] != 0)
        {
            return SkillEnum.eSkillType.awake;
        }
        return SkillEnum.eSkillType.none;
    }
    /// <summary>
    /// Reads the flag SetLoadActorFinish raises, for callers that poll instead of waiting on the
    /// InitActors callback.
    /// </summary>
    public bool GetIsInit()
    {
        return this.mIsInitFinish;
    }
    /// <summary>
    /// Creates the Players and Enemys roots under BattleCenter.BattleResRoot; it must run before
    /// InitActors, since wave objects and, in most battle types, actors are parented under these
    /// roots.
    /// </summary>
    public void CreatRoleRoot()
    {
        this.m_PlayersParent = new GameObject("Players");
        this.m_PlayersParent.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);
        this.m_EnemysParent = new GameObject("Enemys");
        this.m_EnemysParent.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);
    }
    /// <summary>
    /// Resets per-battle state before members are set. Current mana is zeroed first and the caps
    /// reloaded from settings before the starting mana is added, so AddMana clamps against the new
    /// caps; a starting value of 0 or the default -1 adds nothing. The costume dictionary is
    /// rebuilt here because SetMember reads it for every member created afterwards.
    /// </summary>
    private void BeforeInit(int iMyMana, int iEnemyMana)
    {
        this.PlayerDeadCount = 0;
        this.PlayerSurviveCount = 0;
        this.mMyNowMana = 0;
        this.mEnemyNowMana = 0;
        this.mMyCheckUseSkill = false;
        this.mEnemyCheckUseSkill = false;
        this.mIsInitFinish = false;
        this.mFinishCount = 0;
        this.mNeedFinishCount = 0;
        this.m_dmgInfo = new ActorController.DmgInfoData();
        this.LoadCostumeData();
        this.mMyManaPool_Max = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.MyManaPool_Max);
        // PVE, global attack or defence and YiMo battles give the enemy its own cap setting; every
        // other type reuses the player cap setting for the enemy.
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.PVE || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Defense || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
        {
            this.mEnemyManaPool_Max = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.EnemyManaPool_Max);
        }
        else
        {
            this.mEnemyManaPool_Max = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.MyManaPool_Max);
        }
        this.mAttackGetMana = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.AttackGetMana);
        this.mDefAttackGetMana = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.DefAttackGetMana);
        this.mDefAttackGetManaMax = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.DefAttackGetManaPerMax);
        this.mKillGetMana = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.KillGetMana);
        this.mCancelSpellManaPer = (float)Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.CancelManaRestore) / 100f;
        this.mDefAttackGetManaPer = (float)Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.DefAttackGetManaPer) / 100f;
        this.Step1_AIChance = new List<int>();
        this.Step2_AIChance = new List<int>();
        this.Step3_AIChance = new List<int>();
        this.Step1_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step1_ActiveChance));
        this.Step1_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step1_AwakeChance));
        this.Step1_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step1_NoCastChance));
        this.Step2_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step2_ActiveChance));
        this.Step2_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step2_AwakeChance));
        this.Step2_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step2_NoCastChance));
        this.Step3_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step3_ActiveChance));
        this.Step3_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step3_AwakeChance));
        this.Step3_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step3_NoCastChance));
        this.Step1_E_AIChance = new List<int>();
        this.Step2_E_AIChance = new List<int>();
        this.Step3_E_AIChance = new List<int>();
        this.Step1_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step1_ActiveChance));
        this.Step1_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step1_AwakeChance));
        this.Step1_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step1_NoCastChance));
        this.Step2_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step2_ActiveChance));
        this.Step2_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step2_AwakeChance));
        this.Step2_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step2_NoCastChance));
        this.Step3_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step3_ActiveChance));
        this.Step3_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step3_AwakeChance));
        this.Step3_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_E_AI_Step3_NoCastChance));
        this.Step1_Global_E_AIChance = new List<int>();
        this.Step2_Global_E_AIChance = new List<int>();
        this.Step3_Global_E_AIChance = new List<int>();
        this.Step1_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step1_ActiveChance));
        this.Step1_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step1_AwakeChance));
        this.Step1_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step1_NoCastChance));
        this.Step2_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step2_ActiveChance));
        this.Step2_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step2_AwakeChance));
        this.Step2_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step2_NoCastChance));
        this.Step3_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step3_ActiveChance));
        this.Step3_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step3_AwakeChance));
        this.Step3_Global_E_AIChance.Add(Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_AI_Step3_NoCastChance));
        Singleton<SkillEffectManager>.Ins.ClearActorEffectsForTool();
        this.npcMembers = null;
        this.playerMembers = null;
        this.WaveToEnemyMembers = new Dictionary<byte, MemberData[]>();
        this.mActor_Player = null;
        this.mActor_Npc = null;
        this.actor_Enemy.Clear();
        this.WaveToEnemyMembers.Clear();
        this.ActorBattleCount = new Dictionary<Actor, BattleCountData>();
        this.mActorSkillUseLog = new Dictionary<Actor, PVE_SkillUsage_ByRole>();
        // Starting mana goes through AddMana rather than SetMana, so it is clamped to the cap and
        // can clear the skill latches like any other gain.
        if (iMyMana > 0)
        {
            this.AddMana(iMyMana, eBattleTeam.T_Player);
        }
        if (iEnemyMana > 0)
        {
            this.AddMana(iEnemyMana, eBattleTeam.T_Enemy);
        }
        this.ActorBattleCount.Clear();
        this.ClearDisplayNpcGo();
    }
    /// <summary>
    /// Destroys each display NPC still alive; entries already destroyed compare equal to null under
    /// Unity's overloaded comparison and are skipped.
    /// </summary>
    public void ClearDisplayNpcGo()
    {
        if (this.mDisplayNpcGo != null && this.mDisplayNpcGo.Count > 0)
        {
            foreach (GameObject npcGo in this.mDisplayNpcGo)
            {
                if (npcGo != null)
                {
                    UnityEngine.Object.Destroy(npcGo);
                }
            }
        }
    }
    /// <summary>
    /// Builds the model-ID lookup from the CostumesVfxData settings table; when two rows share a
    /// model ID the first one wins and the later one is only logged as an error.
    /// </summary>
    private void LoadCostumeData()
    {
        this.mCostumesVfxDic = new Dictionary<string, CostumesVfxData>();
        List<CostumesVfxData> settingsData = Singleton<SettingsModule>.Ins.GetSettingsData<CostumesVfxData>();
        if (settingsData != null)
        {
            foreach (CostumesVfxData costumeVfx in settingsData)
            {
                if (costumeVfx != null)
                {
                    if (!this.mCostumesVfxDic.ContainsKey(costumeVfx.modelID))
                    {
                        this.mCostumesVfxDic.Add(costumeVfx.modelID, costumeVfx);
                    }
                    else
                    {
                        Debug.LogError("CostumesVfxData 擁有重複的 模型ID : " + costumeVfx.modelID);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Main setup entry. BeforeInit must run first because it clears the member arrays and loads
    /// the costume data that SetMember reads; players, enemy waves and NPCs are then converted in
    /// that order.
    /// </summary>
    public void SetBattleMembers(RoleMain[] PlayerTeamData, Dictionary<byte, RoleMain[]> EnemyGroups, RoleMain[] iNpcTeamData, int iMyMana = -1, int iEnemyMana = -1)
    {
        this.BeforeInit(iMyMana, iEnemyMana);
        this.SetPlayerMembers(PlayerTeamData);
        this.SetPVEEnemyMembers(EnemyGroups);
        this.SetNpcMember(iNpcTeamData);
    }
    private void SetPlayerMembers(RoleMain[] playerRoleDatas)
    {
        this.playerMembers = this.SetMembers(playerRoleDatas);
    }
    /// <summary>
    /// Converts each wave's roles in the order TeamModule.SortTeamPos returns them, skipping waves
    /// whose array is null, and sets TotalWave to the number of waves kept. Wave keys are expected
    /// to run 1, 2, 3 without gaps, because enemy loading and HideAllEnemy step through them in
    /// that order.
    /// </summary>
    public void SetPVEEnemyMembers(Dictionary<byte, RoleMain[]> enemyGroups)
    {
        this.WaveToEnemyMembers.Clear();
        foreach (byte wave in enemyGroups.Keys)
        {
            if (enemyGroups[wave] != null)
            {
                var waveRoles = new List<RoleMain>();
                waveRoles.AddRange(enemyGroups[wave]);
                waveRoles = Singleton<TeamModule>.Ins.SortTeamPos(waveRoles);
                this.WaveToEnemyMembers.Add(wave, this.SetMembers(waveRoles.ToArray()));
            }
        }
        Singleton<BattleCenter>.Ins.TotalWave = this.WaveToEnemyMembers.Keys.Count;
        Debug.Log("Singleton<BattleCenter>.Ins.TotalWave : " + Singleton<BattleCenter>.Ins.TotalWave);
    }
    /// <summary>
    /// A null NPC array leaves npcMembers null (BeforeInit nulls it), which makes
    /// Delay_PlayerActorInit skip NPC loading and GetPlayerAssetID skip NPC assets.
    /// </summary>
    public void SetNpcMember(RoleMain[] iNpcData)
    {
        if (iNpcData != null)
        {
            var npcRoles = new List<RoleMain>();
            npcRoles.AddRange(iNpcData);
            npcRoles = Singleton<TeamModule>.Ins.SortTeamPos(npcRoles);
            this.SetNPCMembers(npcRoles.ToArray());
        }
    }
    /// <summary>
    /// NPC members keep only skill slots 0 and 1 in all three skill arrays; every later slot is
    /// nulled. The loop length comes from ActorSkills, so ActorDefSkills and ActorAwakeSkills must
    /// be at least that long.
    /// </summary>
    private void SetNPCMembers(RoleMain[] playerRoleDatas)
    {
        this.npcMembers = this.SetMembers(playerRoleDatas);
        for (int i = 0; i < this.npcMembers.Length; i++)
        {
            for (int j = 0; j < this.npcMembers[i].ActorSkills.Length; j++)
            {
                if (j != 0 && j != 1)
                {
                    this.npcMembers[i].ActorSkills[j] = null;
                    this.npcMembers[i].ActorDefSkills[j] = null;
                    this.npcMembers[i].ActorAwakeSkills[j] = null;
                }
            }
        }
    }
    /// <summary>
    /// Pos is the 1-based index in the input, counted before nulls are dropped, so roles A, null, B
    /// give A position 1 and B position 3 while the returned array holds them at indexes 0 and 1.
    /// </summary>
    public MemberData[] SetMembers(RoleMain[] _roles)
    {
        var members = new List<MemberData>();
        for (int i = 0; i < _roles.Length; i++)
        {
            if (_roles[i] != null)
            {
                members.Add(this.SetMember(_roles[i], i + 1));
            }
        }
        return members.ToArray();
    }
    /// <summary>
    /// Copies display and battle fields from the role, then lets the elite switches override skill
    /// slots: a negative switch keeps what GetAllSkill and GetAllAwakeSkill returned, 0 empties the
    /// slots, and a positive value refills them from the role. Slots follow the nine-entry order of
    /// the VFX arrays below, with 2 active, 3 loop, 7 awake and 8 awake sub. Base stats are copied
    /// last, using the elite's custom element.
    /// </summary>
    private MemberData SetMember(RoleMain iRole, int iPos)
    {
        var memberData = new MemberData();
        memberData.RoleMain = iRole;
        memberData.RoleMainID = iRole.RoleMainID;
        memberData.Star = iRole.StarLv;
        memberData.Level = iRole.Level;
        memberData.RoleName = iRole.Name;
        memberData.Model_ID = iRole.BattleModelID;
        memberData.RoleIcon_ID = RPSUtility.Logic.RoleMainData_ToIconAssetId(iRole.RoleDataSetting);
        memberData.ActorDefSkills = iRole.GetAllSkill();
        memberData.ActorAwakeSkills = iRole.GetAllAwakeSkill();
        memberData.SkillVfxs = iRole.GetSkillVfxs();
        memberData.AwakeSkillVfxs = iRole.GetAwakeVfxs();
        // The range setting is stored in hundredths: 250 becomes 2.5.
        memberData.AtkRange = (float)((float)iRole.InfoSetting.atkRange / 100.0);
        memberData.JobType = iRole.InfoSetting.jobType.jobID;
        memberData.EliteData = new EnemyType(iRole.EliteData);
        memberData.Dir = iRole.InfoSetting.dir;
        memberData.P2Trigger = (eP2TriggerType)iRole.InfoSetting.phase2Trigger;
        memberData.P2TriggerValue = iRole.InfoSetting.p2TriggerCount;
        memberData.Pos = iPos;
        if (memberData.EliteData.loopSkillSW >= 0)
        {
            if (memberData.EliteData.loopSkillSW == 0)
            {
                memberData.ActorDefSkills[3] = null;
                memberData.ActorAwakeSkills[3] = null;
            }
            else
            {
                memberData.ActorDefSkills[3] = iRole.GetSkill(SkillEnum.eSkillType.loop);
                memberData.ActorAwakeSkills[(int)SkillEnum.eSkillType.loop] = iRole.GetAwakeSkill(SkillEnum.eSkillType.loop);
            }
        }
        if (memberData.EliteData.activeSkillSW >= 0)
        {
            if (memberData.EliteData.activeSkillSW == 0)
            {
                memberData.ActorDefSkills[2] = null;
                memberData.ActorAwakeSkills[2] = null;
            }
            else
            {
                memberData.ActorDefSkills[2] = iRole.GetSkill(SkillEnum.eSkillType.active);
                memberData.ActorAwakeSkills[2] = iRole.GetAwakeSkill(SkillEnum.eSkillType.active);
            }
        }
        if (memberData.EliteData.awakeSkillSW >= 0)
        {
            if (memberData.EliteData.awakeSkillSW == 0)
            {
                memberData.ActorDefSkills[7] = null;
                memberData.ActorDefSkills[8] = null;
                memberData.ActorAwakeSkills[7] = null;
                memberData.ActorAwakeSkills[8] = null;
            }
            else
            {
                memberData.ActorDefSkills[7] = iRole.GetSkill(SkillEnum.eSkillType.awake);
                memberData.ActorDefSkills[8] = iRole.GetSkill(SkillEnum.eSkillType.awakeSub);
                memberData.ActorAwakeSkills[7] = iRole.GetAwakeSkill(SkillEnum.eSkillType.awake);
                memberData.ActorAwakeSkills[8] = iRole.GetAwakeSkill(SkillEnum.eSkillType.awakeSub);
            }
        }
        // A costume entry for the model replaces the whole VFX array for each group it defines;
        // the new arrays are built in slot order 0 to 8 to match the skill arrays.
        if (this.mCostumesVfxDic != null && this.mCostumesVfxDic.ContainsKey(memberData.Model_ID))
        {
            CostumesVfxData costumesVfxData = this.mCostumesVfxDic[memberData.Model_ID];
            if (costumesVfxData.skillVfxGroup != null)
            {
                SkillVFXData[] skillVfxs = new SkillVFXData[]
                {
                    costumesVfxData.skillVfxGroup.normalAtk_Vfx,
                    costumesVfxData.skillVfxGroup.critAtk_Vfx,
                    costumesVfxData.skillVfxGroup.active_Vfx,
                    costumesVfxData.skillVfxGroup.loop_Vfx,
                    costumesVfxData.skillVfxGroup.passive1_Vfx,
                    costumesVfxData.skillVfxGroup.passive2_Vfx,
                    costumesVfxData.skillVfxGroup.phase2_Vfx,
                    costumesVfxData.skillVfxGroup.awakening_Vfx,
                    costumesVfxData.skillVfxGroup.awakeningSub_Vfx
                };
                memberData.SkillVfxs = skillVfxs;
            }
            if (costumesVfxData.p2skillVfxGroup != null)
            {
                SkillVFXData[] awakeSkillVfxs = new SkillVFXData[]
                {
                    costumesVfxData.p2skillVfxGroup.normalAtk_Vfx,
                    costumesVfxData.p2skillVfxGroup.critAtk_Vfx,
                    costumesVfxData.p2skillVfxGroup.active_Vfx,
                    costumesVfxData.p2skillVfxGroup.loop_Vfx,
                    costumesVfxData.p2skillVfxGroup.passive1_Vfx,
                    costumesVfxData.p2skillVfxGroup.passive2_Vfx,
                    costumesVfxData.p2skillVfxGroup.phase2_Vfx,
                    costumesVfxData.p2skillVfxGroup.awakening_Vfx,
                    costumesVfxData.p2skillVfxGroup.awakeningSub_Vfx
                };
                memberData.AwakeSkillVfxs = awakeSkillVfxs;
            }
        }
        RoleDataBase battleNumber = iRole.GetBattleNumber();
        memberData.CopyRoleBaseData(battleNumber, memberData.EliteData.customEle);
        memberData.SetUseP2Skill(false, null);
        return memberData;
    }
    /// <summary>
    /// Collects each model and VFX asset ID for the player side and, when present, the NPCs,
    /// duplicates included; playerMembers must already be set, as SetBattleMembers does, or the
    /// loop throws.
    /// </summary>
    public string[] GetPlayerAssetID()
    {
        List<string> assetIds = new List<string>();
        for (int i = 0; i < this.playerMembers.Length; i++)
        {
            assetIds.Add(this.playerMembers[i].Model_ID);
            assetIds.AddRange(this.GetSkillAssetID(this.playerMembers[i]));
        }
        if (this.npcMembers != null)
        {
            for (int j = 0; j < this.npcMembers.Length; j++)
            {
                assetIds.Add(this.npcMembers[j].Model_ID);
                assetIds.AddRange(this.GetSkillAssetID(this.npcMembers[j]));
            }
        }
        return assetIds.ToArray();
    }
    /// <summary>
    /// Collects enemy model and VFX asset IDs across all waves, duplicates included.
    /// </summary>
    public string[] GetEnemyAssetID()
    {
        List<string> assetIds = new List<string>();
        foreach (byte wave in this.WaveToEnemyMembers.Keys)
        {
            for (int i = 0; i < this.WaveToEnemyMembers[wave].Length; i++)
            {
                assetIds.Add(this.WaveToEnemyMembers[wave][i].Model_ID);
                assetIds.AddRange(this.GetSkillAssetID(this.WaveToEnemyMembers[wave][i]));
            }
        }
        return assetIds.ToArray();
    }
    /// <summary>
    /// Reads exactly nine slots from each VFX array, so a non-null array shorter than nine would
    /// throw; null arrays are skipped whole.
    /// </summary>
    private string[] GetSkillAssetID(MemberData iMemberData)
    {
        List<string> assetIds = new List<string>();
        if (iMemberData.SkillVfxs != null)
        {
            for (int i = 0; i < 9; i++)
            {
                string[] skillAssetIds = this.SkillAssetID(iMemberData.SkillVfxs[i]);
                if (skillAssetIds.Length > 0)
                {
                    assetIds.AddRange(skillAssetIds);
                }
            }
        }
        if (iMemberData.AwakeSkillVfxs != null)
        {
            for (int j = 0; j < 9; j++)
            {
                string[] awakeAssetIds = this.SkillAssetID(iMemberData.AwakeSkillVfxs[j]);
                if (awakeAssetIds.Length > 0)
                {
                    assetIds.AddRange(awakeAssetIds);
                }
            }
        }
        return assetIds.ToArray();
    }
    /// <summary>
    /// Gathers the eight VFX asset fields of one entry, treating the string "-1" as an empty slot;
    /// a null entry yields an empty array.
    /// </summary>
    private string[] SkillAssetID(SkillVFXData iVfx)
    {
        List<string> assetIds = new List<string>();
        if (iVfx != null)
        {
            if (iVfx.vfxSpell != "-1")
            {
                assetIds.Add(iVfx.vfxSpell);
            }
            if (iVfx.vfxBeforeSkill != "-1")
            {
                assetIds.Add(iVfx.vfxBeforeSkill);
            }
            if (iVfx.vfxMyself != "-1")
            {
                assetIds.Add(iVfx.vfxMyself);
            }
            if (iVfx.vfxTarget1 != "-1")
            {
                assetIds.Add(iVfx.vfxTarget1);
            }
            if (iVfx.vfxTarget2 != "-1")
            {
                assetIds.Add(iVfx.vfxTarget2);
            }
            if (iVfx.vfxTarget3 != "-1")
            {
                assetIds.Add(iVfx.vfxTarget3);
            }
            if (iVfx.vfxFlying != "-1")
            {
                assetIds.Add(iVfx.vfxFlying);
            }
            if (iVfx.vfxSkillHurt != "-1")
            {
                assetIds.Add(iVfx.vfxSkillHurt);
            }
        }
        return assetIds.ToArray();
    }
    /// <summary>
    /// Starts the loading chains and wires each to SetLoadActorFinish. The player coroutine reports
    /// twice, once for players and once for NPCs, so it adds 2 to the expected count; enemy loading
    /// adds 1; YiMo display NPCs add one per placed group inside DisplayNpcObjInit. iCallBack runs
    /// once the finished count reaches the expected count. The hidden NPC is built synchronously
    /// first, so it takes its time group ID before any loaded actor.
    /// </summary>
    public void InitActors(PathObj[] path, int iRewardCount, Action iCallBack)
    {
        Singleton<SkillEffectManager>.Ins.InitAllActorEffect();
        this.mRewardCount = iRewardCount;
        this.SetUpGlobalNpc();
        this.mNeedFinishCount += 2;
        base.StartCoroutine(this.Delay_PlayerActorInit(delegate
        {
            this.SetLoadActorFinish(iCallBack);
        }));
        this.mNeedFinishCount++;
        base.StartCoroutine(this.Delay_EnemyActorInit(path, delegate
        {
            this.SetLoadActorFinish(iCallBack);
        }));
        // YiMo display NPCs load alongside; their expected reports are added per group inside
        // DisplayNpcObjInit before each group reports.
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
        {
            List<YimoNpcData> displayNpcData = Singleton<YimoBattleModule>.Ins.DisplayNpcData;
            this.DisplayNpcObjInit(displayNpcData, delegate
            {
                this.SetLoadActorFinish(iCallBack);
            });
        }
    }
    /// <summary>
    /// Rebuilds the hidden NPC for global fights, Experiment and NewCoBattle: an empty GameObject
    /// anchored at point 0 of the NPC formation in Global_Attack or of ChangeAreaFormation
    /// otherwise, given an Actor, its own time group and a skill set by battle type. The needed
    /// formation must be assigned before InitActors, or the Points[0] lookup throws.
    /// </summary>
    private void SetUpGlobalNpc()
    {
        if (this.mActor_GlobalNpc != null)
        {
            UnityEngine.Object.Destroy(this.mActor_GlobalNpc.gameObject);
            this.mActor_GlobalNpc = null;
        }
        if (Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Experiment || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
        {
            GameObject hiddenNpcGo = new GameObject();
            hiddenNpcGo.name = "HidenNpc";
            if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack)
            {
                BattleFormation npcFormation = this.NPCFormation;
                hiddenNpcGo.transform.parent = npcFormation.Points[0];
                hiddenNpcGo.transform.position = npcFormation.Points[0].position;
                hiddenNpcGo.transform.rotation = npcFormation.Points[0].rotation;
            }
            else
            {
                BattleFormation changeAreaFormation = this.ChangeAreaFormation;
                hiddenNpcGo.transform.parent = changeAreaFormation.Points[0];
                hiddenNpcGo.transform.position = changeAreaFormation.Points[0].position;
                hiddenNpcGo.transform.rotation = changeAreaFormation.Points[0].rotation;
            }
            BattleCenter battleCenter = Singleton<BattleCenter>.Ins;
            int battleTimeGroupID;
            // Post-increment on BattleCenter's counter: with the counter at 5 the actor gets group
            // 5 and the counter moves to 6, so the next actor gets a group of its own.
            battleCenter.BattleTimeGroupID = (battleTimeGroupID = battleCenter.BattleTimeGroupID) + 1;
            Actor actor = this.AddActorToGO(hiddenNpcGo, eBattleTeam.T_HidenNpc, 0, battleTimeGroupID);
            this.AddTimeGroupToGO(hiddenNpcGo, actor, true);
            if (Singleton<BattleCenter>.Ins.IsGlobalFight)
            {
                // Global fights give it one skill at the active slot from BattleCenter's
                // Global_UseSkill, with a nine-slot VFX array holding only that slot.
                SkillEnum.eSkillType eSkillType = SkillEnum.eSkillType.active;
                actor.memberData.ActorDefSkills = new Skill[9];
                Skill skill = new Skill(Singleton<BattleCenter>.Ins.Global_UseSkill, 1, 0, eSkillType);
                actor.memberData.ActorDefSkills[(int)eSkillType] = skill;
                actor.memberData.SkillVfxs = new SkillVFXData[9];
                actor.memberData.SkillVfxs[(int)eSkillType] = Singleton<BattleCenter>.Ins.Global_UseSkillVfx;
            }
            else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Experiment)
            {
                // Experiment battles put the current monster skill, if any, in slot 2 (the active
                // slot) and its VFX in the same slot.
                actor.memberData.ActorDefSkills = new Skill[9];
                if (Singleton<ExperimentModule>.Ins.GetNowMonsterSkillData() != null)
                {
                    Skill monsterSkill = new Skill(Singleton<ExperimentModule>.Ins.GetNowMonsterSkillData(), 1, 0, SkillEnum.eSkillType.active);
                    actor.memberData.ActorDefSkills[2] = monsterSkill;
                }
                actor.memberData.SkillVfxs = new SkillVFXData[9];
                if (Singleton<ExperimentModule>.Ins.GetNowMonsterSkillVFXData() != null)
                {
                    actor.memberData.SkillVfxs[2] = Singleton<ExperimentModule>.Ins.GetNowMonsterSkillVFXData();
                }
            }
            else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
            {
                // NewCoBattle registers each combo skill in HideNpcDefSkills keyed by skillID;
                // Dictionary.Add throws if the list holds the same skill ID twice.
                SkillEnum.eSkillType comboSkillType = SkillEnum.eSkillType.active;
                List<SkillData> comboSkillList = Singleton<CoBattleModule>.Ins.GetComboSkillList(-1);
                using (List<SkillData>.Enumerator enumerator = comboSkillList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        SkillData comboSkill = enumerator.Current;
                        actor.memberData.HideNpcDefSkills.Add(comboSkill.skillID, new Skill(comboSkill, 1, 0, comboSkillType));
                    }
                }
            }
            actor.memberData.SetUseP2Skill(false, null);
            // Every root points at the bare object itself, so any code reading one of these roots
            // gets the hidden NPC's own transform.
            ActorRoots actorRoots = hiddenNpcGo.AddComponent<ActorRoots>();
            actorRoots.Target_Root = hiddenNpcGo.transform;
            actorRoots.Main_Root = hiddenNpcGo.transform;
            actorRoots.Head_Root = hiddenNpcGo.transform;
            actorRoots.Bullet_Root = hiddenNpcGo.transform;
            actorRoots.UI_Root = hiddenNpcGo.transform;
            this.mActor_GlobalNpc = actor;
        }
    }
    /// <summary>
    /// Counts one finished loading chain; when the count reaches the expected total it marks init
    /// done, hands the full actor list from GetAllActor to SkillEffectManager and runs the
    /// callback.
    /// </summary>
    private void SetLoadActorFinish(Action iCallBack)
    {
        this.mFinishCount++;
        if (this.mFinishCount >= this.mNeedFinishCount)
        {
            this.mIsInitFinish = true;
            Singleton<SkillEffectManager>.Ins.SetActors(this.GetAllActor());
            iCallBack();
        }
    }
    /// <summary>
    /// Names, places and parents a loaded model using formation point iCount, so the formation
    /// needs at least as many points as members, and strips the "(Clone)" suffix from the name. In
    /// global fights, YiMo and NewCoBattle the model is parented to its formation point; otherwise
    /// players and NPCs both go under the Players root. Other team types and null objects pass
    /// through untouched.
    /// </summary>
    private GameObject InstantiateActorObj(GameObject iActorGo, eBattleTeam iType, int iCount)
    {
        if (iActorGo != null)
        {
            if (iType == eBattleTeam.T_Player)
            {
                iActorGo.name = iActorGo.name + "_Player_" + iCount;
                iActorGo.name = iActorGo.name.Replace("(Clone)", string.Empty);
                iActorGo.transform.position = this.ChangeAreaFormation.Points[iCount].position;
                iActorGo.transform.rotation = this.ChangeAreaFormation.Points[iCount].rotation;
                if (Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
                {
                    iActorGo.transform.SetParent(this.ChangeAreaFormation.Points[iCount]);
                }
                else
                {
                    iActorGo.transform.SetParent(this.m_PlayersParent.transform);
                }
            }
            else if (iType == eBattleTeam.T_NPC)
            {
                iActorGo.name = iActorGo.name + "_NPC_" + iCount;
                iActorGo.name = iActorGo.name.Replace("(Clone)", string.Empty);
                iActorGo.transform.position = this.NPCFormation.Points[iCount].position;
                iActorGo.transform.rotation = this.NPCFormation.Points[iCount].rotation;
                if (Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
                {
                    iActorGo.transform.SetParent(this.NPCFormation.Points[iCount]);
                }
                else
                {
                    iActorGo.transform.SetParent(this.m_PlayersParent.transform);
                }
            }
        }
        return iActorGo;
    }
    /// <summary>
    /// Adds the Actor component and binds it to member data by index: iCount indexes playerMembers
    /// or npcMembers directly, so it must be the original array index, not the count of models
    /// loaded so far. Experiment players start at the HP rate BattleCenter gives for their serial
    /// ID. The hidden NPC gets a fresh MemberData with TotalHP 1 and, in global fights, the world
    /// boss level, or 1 with no boss data.
    /// </summary>
    public Actor AddActorToGO(GameObject iGO, eBattleTeam iType, int iCount, int iTimeGroup)
    {
        Actor actor = iGO.AddComponent<Actor>();
        if (iType == eBattleTeam.T_Player)
        {
            actor.memberData = this.playerMembers[iCount];
            actor.actorData = new ActorData(iCount, iTimeGroup, eBattleTeam.T_Player, 0, actor);
            if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Experiment)
            {
                float expHpRate = Singleton<BattleCenter>.Ins.GetExpHpRate(eBattleTeam.T_Player, actor.memberData.RoleMain.serialID);
                actor.actorData.InitActorData(expHpRate);
            }
            else
            {
                actor.actorData.InitActorData();
            }
        }
        else if (iType == eBattleTeam.T_NPC)
        {
            actor.memberData = this.npcMembers[iCount];
            actor.actorData = new ActorData(iCount, iTimeGroup, eBattleTeam.T_NPC, 0, actor);
            actor.actorData.InitActorData();
        }
        else if (iType == eBattleTeam.T_HidenNpc)
        {
            actor.memberData = new MemberData();
            actor.actorData = new ActorData(iCount, iTimeGroup, eBattleTeam.T_HidenNpc, 0, actor);
            actor.memberData.TotalHP = 1;
            if (Singleton<BattleCenter>.Ins.IsGlobalFight)
            {
                if (Singleton<WorldBossModule>.Ins.WorldBossData != null)
                {
                    actor.memberData.Level = Singleton<WorldBossModule>.Ins.WorldBossData.boss1_Lv;
                }
                else
                {
                    actor.memberData.Level = 1;
                }
            }
            actor.actorData.InitActorData();
        }
        return actor;
    }
    /// <summary>
    /// Registers a model under the actor's own time group, which the caller already took from
    /// BattleCenter; unlike the one-argument overload it does not advance BattleTimeGroupID.
    /// </summary>
    public SWP_TimedGameObject AddTimeGroupToGO(GameObject iGO, Actor iActor, bool iIsActor = false)
    {
        //Add SWP_TimeGO to Object!
        SWP_TimedGameObject timedGo = iGO.AddComponent<SWP_TimedGameObject>();
        timedGo.ControllerGroupID = iActor.actorData.TimeGroupID;
        timedGo.TimeGroupController = Singleton<BattleCenter>.Ins.TimeGroupController;
        timedGo.IsActor = iIsActor;
        //Set this object to SWPool.
        Singleton<BattleCenter>.Ins.AddSWPToPool(iActor.actorData.TimeGroupID, timedGo);
        return timedGo;
    }
    /// <summary>
    /// Gives each non-null object its own new time group; a null array does nothing.
    /// </summary>
    public void AddTimeGroupToGOs(GameObject[] iGO)
    {
        if (iGO == null)
        {
            return;
        }
        for (int i = 0; i < iGO.Length; i++)
        {
            if (iGO[i] != null)
            {
                this.AddTimeGroupToGO(iGO[i]);
            }
        }
    }
    /// <summary>
    /// Uses the current BattleTimeGroupID and then advances it, so each call creates a new group; a
    /// counter at 7 gives this object group 7 and leaves 8 for the next.
    /// </summary>
    public SWP_TimedGameObject AddTimeGroupToGO(GameObject iGO)
    {
        SWP_TimedGameObject timedGo = iGO.AddComponent<SWP_TimedGameObject>();
        timedGo.ControllerGroupID = Singleton<BattleCenter>.Ins.BattleTimeGroupID;
        timedGo.TimeGroupController = Singleton<BattleCenter>.Ins.TimeGroupController;
        Singleton<BattleCenter>.Ins.AddSWPToPool(timedGo.ControllerGroupID, timedGo);
        Singleton<BattleCenter>.Ins.BattleTimeGroupID++;
        return timedGo;
    }
    /// <summary>
    /// Loads players, then NPCs, each after waiting one frame. The coroutine does not wait for the
    /// player chain's callback before moving on, so NPC loading can start while player models are
    /// still arriving. Each half calls iCallBack once, directly when its member array is null,
    /// which is why InitActors expects two reports from here.
    /// </summary>
    private IEnumerator Delay_PlayerActorInit(Action iCallBack)
    {
        if (this.playerMembers != null)
        {
            List<MemberData> _myMember = new List<MemberData>();
            // The first yield means BeforeInit, the hidden NPC and the start of the enemy
            // coroutine all run before any player model is requested.
            yield return null;
            _myMember.Clear();
            _myMember.AddRange(this.playerMembers);
            this.LoadActorCheck(_myMember, 0, eBattleTeam.T_Player, iCallBack, null);
        }
        else
        {
            iCallBack();
        }
        if (this.npcMembers != null)
        {
            List<MemberData> _npcMember = new List<MemberData>();
            yield return null;
            // NPCFormation must be set whenever NPC members exist; this check only logs, and
            // InstantiateActorObj still reads NPCFormation.Points for each NPC.
            if (this.NPCFormation == null)
            {
                Debug.LogError("為何使用了NPC卻沒有給予NPC角色出場位置~!! 請找小明");
            }
            _npcMember.Clear();
            _npcMember.AddRange(this.npcMembers);
            this.LoadActorCheck(_npcMember, 0, eBattleTeam.T_NPC, iCallBack, null);
        }
        else
        {
            iCallBack();
        }
    }
    /// <summary>
    /// Loads members one at a time as a callback chain: request the first model, wire it up, drop
    /// it from the list, then recurse for the rest. iCount rises on failures too, so it keeps
    /// matching the index in playerMembers or npcMembers; with A, B, C and B failing, the actors
    /// are A and C, and C still uses index and formation point 2. A null callback makes the call a
    /// no-op, and a null list just reports.
    /// </summary>
    public void LoadActorCheck(List<MemberData> iMember, int iCount, eBattleTeam iType, Action iCallBack, List<Actor> iActors = null)
    {
        if (iCallBack == null)
        {
            return;
        }
        if (iActors == null)
        {
            iActors = new List<Actor>();
        }
        if (iMember != null)
        {
            if (iMember.Count > 0)
            {
                Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iMember[0].Model_ID, delegate (GameObject _Go)
                {
                    if (_Go == null)
                    {
                        Debug.LogError("角色讀取錯誤 ID : " + iMember[0].RoleName);
                    } else
                    {
                        this.InstantiateActorObj(_Go, iType, iCount);
                        if (_Go != null)
                        {
                            BattleCenter battleCenter = Singleton<BattleCenter>.Ins;
                            int battleTimeGroupID;
                            battleCenter.BattleTimeGroupID = (battleTimeGroupID = battleCenter.BattleTimeGroupID) + 1;
                            Actor actor = this.AddActorToGO(_Go, iType, iCount, battleTimeGroupID);
                            this.AddTimeGroupToGO(_Go, actor, true);
                            iActors.Add(actor);
                            // Registering the actor in the statistics table on spawn is what puts
                            // it into GetAllActor.
                            if (!this.ActorBattleCount.ContainsKey(actor))
                            {
                                this.ActorBattleCount.Add(actor, new BattleCountData());
                            }
                        }
                    }
                    // The member is dropped whether it loaded or not, so the list shrinks by one
                    // each step and the chain ends.
                    iMember.RemoveAt(0);
                    iCount++;
                    if (iMember.Count > 0)
                    {
                        this.LoadActorCheck(iMember, iCount, iType, iCallBack, iActors);
                    }
                    else
                    {
                        // Only the last step publishes the array, so mActor_Player stays null
                        // until every player has been attempted; the player branch also refreshes
                        // the co-op list.
                        if (iType == eBattleTeam.T_Player)
                        {
                            this.mActor_Player = iActors.ToArray();
                            this.SetCoFight_Actors(iActors);
                        }
                        else if (iType == eBattleTeam.T_NPC)
                        {
                            this.mActor_Npc = iActors.ToArray();
                        }
                        iCallBack();
                    }
                }, true);
                return;
            }
            // Reached when the list is already empty on entry: the team array is stored, possibly
            // empty, and the chain reports.
            if (iType == eBattleTeam.T_Player)
            {
                this.mActor_Player = iActors.ToArray();
                this.SetCoFight_Actors(iActors);
            }
            else if (iType == eBattleTeam.T_NPC)
            {
                this.mActor_Npc = iActors.ToArray();
            }
            iCallBack();
            return;
        }
        iCallBack();
    }
    /// <summary>
    /// Spawns decorative NPCs for a YiMo battle. Each entry with a non-negative position adds one
    /// expected report and places either all its IDs or, when needNpcCount lies between 1 and the
    /// ID count minus 1, a random subset: ten swaps cycle positions 0, 1, 2 and on against random
    /// positions, then the first needNpcCount IDs are kept. With five IDs and a count of 2,
    /// positions 0 to 4 are each swapped twice and the first two are kept.
    /// </summary>
    private void DisplayNpcObjInit(List<YimoNpcData> iDisplayNpc, Action iCallBack)
    {
        if (iDisplayNpc != null && iDisplayNpc.Count > 0)
        {
            for (int i = 0; i < iDisplayNpc.Count; i++)
            {
                YimoNpcData yimoNpcData = iDisplayNpc[i];
                if (yimoNpcData != null)
                {
                    if (yimoNpcData.needNpcPos >= 0)
                    {
                        int needNpcPos = yimoNpcData.needNpcPos;
                        List<string> npcIds = new List<string>();
                        if (yimoNpcData.needNpcCount <= 0 || yimoNpcData.needNpcCount >= yimoNpcData.needShowNpcID.Length)
                        {
                            npcIds.AddRange(yimoNpcData.needShowNpcID);
                        }
                        else
                        {
                            List<string> shuffledIds = new List<string>();
                            shuffledIds.AddRange(yimoNpcData.needShowNpcID);
                            for (int j = 0; j < 10; j++)
                            {
                                int swapPos = j % shuffledIds.Count;
                                int randomPos = UnityEngine.Random.Range(0, shuffledIds.Count);
                                if (swapPos != randomPos)
                                {
                                    string swapId = shuffledIds[swapPos];
                                    shuffledIds[swapPos] = shuffledIds[randomPos];
                                    shuffledIds[randomPos] = swapId;
                                }
                            }
                            for (int k = 0; k < yimoNpcData.needNpcCount; k++)
                            {
                                npcIds.Add(shuffledIds[k]);
                            }
                        }
                        this.mNeedFinishCount++;
                        this.DisplayNpcCheck(needNpcPos, npcIds, iCallBack);
                    }
                }
            }
        }
        else
        {
            Debug.Log("該場異魔戰沒有展演NPC : " + Singleton<BattleCenter>.Ins.NowYiMoPart);
            this.mNeedFinishCount++;
            iCallBack();
        }
    }
    /// <summary>
    /// Places one group's models on the display path's formation for iNpcPos, one ID per point in
    /// order; "-1" leaves a point empty and points beyond the ID list are ignored. The callback
    /// runs once on each path, right after the requests are issued, without depending on the model
    /// callbacks, which only add spawned objects to mDisplayNpcGo. A missing path or out-of-range
    /// position logs an error and reports; a null formation reports silently.
    /// </summary>
    private void DisplayNpcCheck(int iNpcPos, List<string> iNpcID, Action iCallBack)
    {
        if (iCallBack == null)
        {
            return;
        }
        PathObjForDisplayNpc nowDisplayNpcPath = Singleton<BattleMapSystem>.Ins.GetNowDisplayNpcPath();
        if (nowDisplayNpcPath != null)
        {
            if (iNpcPos < nowDisplayNpcPath.NpcDisplayPos.Length)
            {
                BattleFormation pos = nowDisplayNpcPath.NpcDisplayPos[iNpcPos];
                if (pos == null)
                {
                    if (iCallBack != null)
                    {
                        iCallBack();
                    }
                }
                else
                {
                    for (int i = 0; i < pos.Points.Length; i++)
                    {
                        if (i < iNpcID.Count)
                        {
                            if (pos.Points[i] != null)
                            {
                                if (!(iNpcID[i] == "-1"))
                                {
                                    string id = iNpcID[i];
                                    Transform _npcPos = pos.Points[i];
                                    Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(id, delegate (GameObject _Go)
                                    {
                                        if (_Go != null)
                                        {
                                            GameObject npcGo = _Go;
                                            if (npcGo != null)
                                            {
                                                if (_npcPos != null)
                                                {
                                                    // The object is parented to the point and takes the
                                                    // point's world position and rotation, so it sits
                                                    // exactly on it.
                                                    npcGo.transform.SetParent(_npcPos);
                                                    npcGo.transform.position = _npcPos.transform.position;
                                                    npcGo.transform.rotation = _npcPos.transform.rotation;
                                                    npcGo.transform.localEulerAngles = _npcPos.transform.localEulerAngles;
                                                    npcGo.transform.SetParent(_npcPos);
                                                }
                                            }
                                            // Added even when the point was gone, so
                                            // ClearDisplayNpcGo still destroys the object.
                                            this.mDisplayNpcGo.Add(npcGo);
                                        }
                                    }, false);
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (iCallBack != null)
                    {
                        iCallBack();
                    }
                }
                return;
            }
        }
        Debug.LogError("沒有NPC佔位請檢察 : " + iNpcPos + "或是 NPC 站位物件為空~!!");
        if (iCallBack != null)
        {
            iCallBack();
        }
    }
    /// <summary>
    /// In CoBattle only, keeps the players whose RoleMain serial ID RoleMainModule reports as
    /// owned; other battle types leave the list untouched.
    /// </summary>
    private void SetCoFight_Actors(List<Actor> iActors)
    {
        if (Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.CoBattle)
        {
            return;
        }
        this.mCoFight_actor = new List<Actor>();
        for (int i = 0; i < iActors.Count; i++)
        {
            if (iActors[i] != null && Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(iActors[i].memberData.RoleMain.serialID))
            {
                this.mCoFight_actor.Add(iActors[i]);
            }
        }
    }
    /// <summary>
    /// Adds an actor unless one with the same RoleMain serial ID is already listed, so each serial
    /// ID appears at most once.
    /// </summary>
    private void AddCoFight_Actors(Actor iActor)
    {
        if (iActor == null)
        {
            return;
        }
        if (this.mCoFight_actor == null)
        {
            this.mCoFight_actor = new List<Actor>();
        }
        bool isAdded = false;
        for (int i = 0; i < this.mCoFight_actor.Count; i++)
        {
            if (this.mCoFight_actor[i] != null)
            {
                if (this.mCoFight_actor[i].memberData.RoleMain.serialID == iActor.memberData.RoleMain.serialID)
                {
                    isAdded = true;
                    break;
                }
            }
        }
        if (!isAdded)
        {
            this.mCoFight_actor.Add(iActor);
        }
    }
    /// <summary>
    /// Removes the first entry whose RoleMain serial ID matches, which may be a different Actor
    /// object than the one passed in.
    /// </summary>
    private void RemoveCoFight_Actors(Actor iActor)
    {
        if (iActor == null)
        {
            return;
        }
        if (this.mCoFight_actor == null)
        {
            this.mCoFight_actor = new List<Actor>();
            return;
        }
        int removeIndex = -1;
        for (int i = 0; i < this.mCoFight_actor.Count; i++)
        {
            if (this.mCoFight_actor[i] != null)
            {
                if (this.mCoFight_actor[i].memberData.RoleMain.serialID == iActor.memberData.RoleMain.serialID)
                {
                    removeIndex = i;
                    break;
                }
            }
        }
        if (removeIndex >= 0)
        {
            this.mCoFight_actor.RemoveAt(removeIndex);
        }
    }
    /// <summary>
    /// Starts enemy loading at wave 1 after one frame; LoadEnemyActorCheck then moves through waves
    /// 2, 3 and on by itself and reports once the next wave number is missing. With no wave 1 the
    /// chain reports at once and no enemies load.
    /// </summary>
    private IEnumerator Delay_EnemyActorInit(PathObj[] iPath, Action iCallBack)
    {
        byte _waveCount = 1;
        GameObject waveObj = null;
        List<MemberData> members = new List<MemberData>();
        if (this.WaveToEnemyMembers != null)
        {
            yield return null;
            if (this.WaveToEnemyMembers.ContainsKey(_waveCount))
            {
                // Each wave's actors go under their own Wave_N object beneath the Enemys root,
                // except YiMo enemies, which are parented to path points.
                waveObj = new GameObject("Wave_" + _waveCount);
                waveObj.transform.parent = this.m_EnemysParent.transform;
                members.Clear();
                members.AddRange(this.WaveToEnemyMembers[_waveCount]);
                this.LoadEnemyActorCheck(members, waveObj, iPath, _waveCount, 0, iCallBack, null);
            }
            else
            {
                iCallBack();
            }
        }
        else
        {
            iCallBack();
        }
    }
    /// <summary>
    /// Same one-at-a-time chain as LoadActorCheck, stretched across waves: after a wave's last
    /// member its actors are stored in actor_Enemy under that wave, the wave number is bumped, and
    /// if that wave exists a fresh Wave_N object is made and the chain restarts with a new actor
    /// list; otherwise iCallBack runs. A failed model skips its member but still advances iCount,
    /// keeping WaveToEnemyMembers[wave][iCount] aligned.
    /// </summary>
    private void LoadEnemyActorCheck(List<MemberData> iMember, GameObject iWaveObj, PathObj[] iPath, byte iWave, int iCount, Action iCallBack, List<Actor> iActors = null)
    {
        if (iCallBack == null)
        {
            return;
        }
        if (iActors == null)
        {
            iActors = new List<Actor>();
        }
        if (iMember != null)
        {
            if (iMember.Count > 0)
            {
                Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iMember[0].Model_ID, delegate (GameObject _Go)
                {
                    if (_Go == null)
                    {
                        Debug.LogError("角色讀取錯誤 ID : " + iMember[0].RoleName);
                        iMember.RemoveAt(0);
                        // Recursing with an emptied list falls through to the end-of-wave branch
                        // below, so a failure on the last member still closes the wave.
                        this.LoadEnemyActorCheck(iMember, iWaveObj, iPath, iWave, iCount + 1, iCallBack, iActors);
                    }
                    else
                    {
                        GameObject enemyGo = _Go;
                        string name = enemyGo.name;
                        enemyGo.name = string.Concat(new string[]
                        {
                            name,
                            "_W",
                            iWave.ToString(),
                            "_",
                            iCount.ToString()
                        });
                        _Go.name = _Go.name.Replace("(Clone)", string.Empty);
                        if (iPath != null)
                        {
                            // The path array is indexed by wave number, so wave 1's spawn point
                            // iCount comes from iPath[1]; when the path is too short the model
                            // keeps its loaded position.
                            if (iPath.Length > (int)iWave)
                            {
                                _Go.transform.position = iPath[(int)iWave].CreatPoints.Points[iCount].position;
                                _Go.transform.eulerAngles = iPath[(int)iWave].CreatPoints.Points[iCount].eulerAngles;
                            }
                        }
                        // YiMo enemies are parented straight to their path point and get their
                        // broken-part state from the remaining part count; this branch reads
                        // iPath[wave] directly, so YiMo battles need a path entry for each wave.
                        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
                        {
                            _Go.transform.SetParent(iPath[(int)iWave].CreatPoints.Points[iCount]);
                            Singleton<YimoBattleModule>.Ins.SetYimoGoBrokenPart(_Go, Singleton<BattleCenter>.Ins.YiMoLeastPart);
                        }
                        else
                        {
                            _Go.transform.SetParent(iWaveObj.transform);
                        }
                        Actor actor = _Go.AddComponent<Actor>();
                        BattleCenter battleCenter = Singleton<BattleCenter>.Ins;
                        int battleTimeGroupID;
                        battleCenter.BattleTimeGroupID = (battleTimeGroupID = battleCenter.BattleTimeGroupID) + 1;
                        actor.memberData = this.WaveToEnemyMembers[iWave][iCount];
                        actor.actorData = new ActorData(iCount, battleTimeGroupID, eBattleTeam.T_Enemy, iWave, actor);
                        // Experiment enemies take their HP rate by serial ID and YiMo enemies the
                        // current boss part's rate; all others start with InitActorData's default.
                        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Experiment)
                        {
                            float expHpRate = Singleton<BattleCenter>.Ins.GetExpHpRate(eBattleTeam.T_Enemy, actor.memberData.RoleMain.serialID);
                            actor.actorData.InitActorData(expHpRate);
                        }
                        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
                        {
                            float yimoHpRate = Singleton<YimoBattleModule>.Ins.NowBossPartData.YimoHpRate;
                            actor.actorData.InitActorData(yimoHpRate);
                        }
                        else
                        {
                            actor.actorData.InitActorData();
                        }
                        // Registers the model under the time group taken above; the statistics
                        // entry added next is what puts the enemy into GetAllActor.
                        this.AddTimeGroupToGO(_Go, actor, true);
                        iActors.Add(actor);
                        if (!this.ActorBattleCount.ContainsKey(actor))
                        {
                            this.ActorBattleCount.Add(actor, new BattleCountData());
                        }
                        iMember.RemoveAt(0);
                        iCount++;
                        if (iMember.Count > 0)
                        {
                            this.LoadEnemyActorCheck(iMember, iWaveObj, iPath, iWave, iCount, iCallBack, iActors);
                        }
                        else
                        {
                            this.actor_Enemy.Add((int)iWave, iActors.ToArray());
                            iWave += 1;
                            if (!this.WaveToEnemyMembers.ContainsKey(iWave))
                            {
                                iCallBack();
                            }
                            else
                            {
                                iCount = 0;
                                // The new wave restarts iCount at 0 and passes a null list, so a
                                // fresh actor array is collected for it.
                                GameObject nextWaveObj = new GameObject("Wave_" + iWave);
                                iMember.Clear();
                                iMember.AddRange(this.WaveToEnemyMembers[iWave]);
                                nextWaveObj.transform.parent = this.m_EnemysParent.transform;
                                this.LoadEnemyActorCheck(iMember, nextWaveObj, iPath, iWave, iCount, iCallBack, null);
                            }
                        }
                    }
                }, true);
                return;
            }
            // Reached only when a wave's list was empty on entry, including after a failure on its
            // last member; it closes the wave the same way as the branch above.
            this.actor_Enemy.Add((int)iWave, iActors.ToArray());
            iWave += 1;
            if (!this.WaveToEnemyMembers.ContainsKey(iWave))
            {
                iCallBack();
            }
            else
            {
                iCount = 0;
                GameObject nextWaveObj = new GameObject("Wave_" + iWave);
                iMember.Clear();
                iMember.AddRange(this.WaveToEnemyMembers[iWave]);
                nextWaveObj.transform.parent = this.m_EnemysParent.transform;
                this.LoadEnemyActorCheck(iMember, nextWaveObj, iPath, iWave, iCount, iCallBack, null);
            }
            return;
        }
        iCallBack();
    }
    /// <summary>
    /// Deactivates the enemy objects of waves 1 through the number of waves, except iExWave; the
    /// default -1 matches no wave, so every wave is hidden. Waves missing from actor_Enemy and
    /// destroyed actors are skipped.
    /// </summary>
    public void HideAllEnemy(int iExWave = -1)
    {
        for (byte wave = 1; (int)wave <= this.WaveToEnemyMembers.Count; wave += 1)
        {
            if ((int)wave != iExWave)
            {
                if (this.actor_Enemy.ContainsKey((int)wave))
                {
                    Actor[] enemies = this.actor_Enemy[(int)wave];
                    for (int i = 0; i < enemies.Length; i++)
                    {
                        if (enemies[i] != null)
                        {
                            if (enemies[i].gameObject != null)
                            {
                                enemies[i].gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Marks up to mRewardCount enemies as chest carriers: elites (eliteDisplay 1 or more) in
    /// random order first, then other enemies in random order. Each enemy is encoded as wave * 100
    /// + index, so wave 2 index 3 is 203 and decodes as 203 / 100 = 2 and 203 % 100 = 3, which
    /// requires fewer than 100 enemies per wave. The flags are set on the actors the dictionary
    /// holds; the dictionary itself is not replaced.
    /// </summary>
    private void SetChestToEnemy(ref Dictionary<int, Actor[]> ref_Actor)
    {
        if (this.mRewardCount <= 0)
        {
            return;
        }
        int chestCount = 0;
        List<int> eliteEnemies = new List<int>();
        List<int> otherEnemies = new List<int>();
        foreach (int wave in ref_Actor.Keys)
        {
            for (int i = 0; i < ref_Actor[wave].Length; i++)
            {
                // Enemies without EliteData are left out of both pools and never get a chest.
                if (ref_Actor[wave][i].memberData.EliteData != null)
                {
                    if (ref_Actor[wave][i].memberData.EliteData.eliteDisplay >= 1)
                    {
                        eliteEnemies.Add(wave * 100 + i);
                    }
                    else
                    {
                        otherEnemies.Add(wave * 100 + i);
                    }
                }
            }
        }
        this.RandomEnemyReward(ref eliteEnemies);
        foreach (int waveAndIndex in eliteEnemies)
        {
            if (chestCount >= this.mRewardCount)
            {
                break;
            }
            // The integer division happens before the float cast, so CeilToInt only sees a whole
            // number and returns the wave unchanged.
            int wave = Mathf.CeilToInt((float)(waveAndIndex / 100));
            int index = waveAndIndex % 100;
            ref_Actor[wave][index].actorData.HaveChest = true;
            chestCount++;
        }
        if (chestCount >= this.mRewardCount)
        {
            return;
        }
        this.RandomEnemyReward(ref otherEnemies);
        foreach (int waveAndIndex in otherEnemies)
        {
            if (chestCount >= this.mRewardCount)
            {
                break;
            }
            int wave = Mathf.CeilToInt((float)(waveAndIndex / 100));
            int index = waveAndIndex % 100;
            ref_Actor[wave][index].actorData.HaveChest = true;
            chestCount++;
        }
    }
    /// <summary>
    /// Shuffles in place by swapping each position with a random one; lists with 0 or 1 entries are
    /// left as they are.
    /// </summary>
    private void RandomEnemyReward(ref List<int> ref_rewardList)
    {
        if (ref_rewardList.Count > 1)
        {
            for (int i = 0; i < ref_rewardList.Count; i++)
            {
                int randomIndex = UnityEngine.Random.Range(0, ref_rewardList.Count);
                if (randomIndex != i)
                {
                    int swapKey = ref_rewardList[randomIndex];
                    ref_rewardList[randomIndex] = ref_rewardList[i];
                    ref_rewardList[i] = swapKey;
                }
            }
        }
    }
    public BattleFormation ChangeAreaFormation
    {
        get
        {
            return this.m_ChangeAreaFormation;
        }
        set
        {
            this.m_ChangeAreaFormation = value;
        }
    }
    public BattleFormation NPCFormation
    {
        get
        {
            return this.mNPCFormation;
        }
        set
        {
            this.mNPCFormation = value;
        }
    }
    /// <summary>
    /// Picks the actor set for targeting from the caller's team and the side it wants; the wave is
    /// the current one unless iWave is 0 or more. Both gives players then that wave's enemies, or
    /// players alone when the wave has no entry. For player, NPC and hidden NPC callers, Our
    /// depends on battle type as below and Them is the wave's enemies or null. For enemy callers,
    /// Our is the wave's enemies or null, and Them is NPCs then players in global fights and YiMo
    /// when NPCs exist, otherwise players.
    /// </summary>
    public Actor[] GetActorsByTeamType(eBattleTeam myTeam, eTargetTeam targetTeam = eTargetTeam.Our, int iWave = -1)
    {
        int key = 1;
        bool isGlobalOrYiMo = Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle;
        if (iWave < 0)
        {
            key = Singleton<BattleCenter>.Ins.GetCurrentWave();
        }
        else
        {
            key = iWave;
        }
        if (targetTeam == eTargetTeam.Both)
        {
            if (this.actor_Enemy.ContainsKey(key))
            {
                // Players come first, so an index below mActor_Player.Length is a player and the
                // rest are that wave's enemies.
                Actor[] allActors = new Actor[this.mActor_Player.Length + this.actor_Enemy[key].Length];
                for (int i = 0; i < allActors.Length; i++)
                {
                    if (i < this.mActor_Player.Length)
                    {
                        allActors[i] = this.mActor_Player[i];
                    }
                    else
                    {
                        allActors[i] = this.actor_Enemy[key][i - this.mActor_Player.Length];
                    }
                }
                return allActors;
            }
            return this.mActor_Player;
        }
        else if (myTeam == eBattleTeam.T_Player || myTeam == eBattleTeam.T_NPC || myTeam == eBattleTeam.T_HidenNpc)
        {
            if (targetTeam == eTargetTeam.Our)
            {
                if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.CoBattle)
                {
                    return this.mCoFight_actor.ToArray();
                }
                if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack)
                {
                    if (myTeam == eBattleTeam.T_HidenNpc)
                    {
                        // Union drops duplicates and keeps NPCs first, followed by players not
                        // already listed.
                        return this.mActor_Npc.Union(this.mActor_Player).ToArray<Actor>();
                    }
                    if (myTeam == eBattleTeam.T_Player)
                    {
                        return this.mActor_Player;
                    }
                    return this.mActor_Npc;
                }
                else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
                {
                    return this.mActor_Player;
                }
                else if (myTeam == eBattleTeam.T_Player || myTeam == eBattleTeam.T_HidenNpc)
                {
                    return this.mActor_Player;
                }
                return this.mActor_Npc;
            }
            else
            {
                if (this.actor_Enemy.ContainsKey(key))
                {
                    return this.actor_Enemy[key];
                }
                return null;
            }
        }
        else
        {
            // Team values that are neither player-side nor enemy, such as T_Both, get everyone in
            // the wave, players first.
            if (myTeam != eBattleTeam.T_Enemy)
            {
                if (this.actor_Enemy.ContainsKey(key))
                {
                    Actor[] allActors = new Actor[this.mActor_Player.Length + this.actor_Enemy[key].Length];
                    for (int j = 0; j < allActors.Length; j++)
                    {
                        if (j < this.mActor_Player.Length)
                        {
                            allActors[j] = this.mActor_Player[j];
                        }
                        else
                        {
                            allActors[j] = this.actor_Enemy[key][j - this.mActor_Player.Length];
                        }
                    }
                    return allActors;
                }
                return this.mActor_Player;
            }
            else
            {
                if (targetTeam == eTargetTeam.Our)
                {
                    if (this.actor_Enemy.ContainsKey(key))
                    {
                        return this.actor_Enemy[key];
                    }
                    return null;
                }
                else if (isGlobalOrYiMo)
                {
                    if (this.mActor_Npc != null)
                    {
                        Actor[] npcsAndPlayers = new Actor[this.mActor_Npc.Length + this.mActor_Player.Length];
                        for (int k = 0; k < npcsAndPlayers.Length; k++)
                        {
                            if (k < this.mActor_Npc.Length)
                            {
                                npcsAndPlayers[k] = this.mActor_Npc[k];
                            }
                            else
                            {
                                npcsAndPlayers[k] = this.mActor_Player[k - this.mActor_Npc.Length];
                            }
                        }
                        return npcsAndPlayers;
                    }
                    return this.mActor_Player;
                }
                else
                {
                    return this.mActor_Player;
                }
            }
        }
    }
    /// <summary>
    /// True when each living actor in the array is in StandbyFight; dead actors are ignored, so an
    /// empty or all-dead array gives true.
    /// </summary>
    public bool CheckActorAllStandby(Actor[] iTargets)
    {
        bool result = true;
        for (int i = 0; i < iTargets.Length; i++)
        {
            if (!iTargets[i].IsDead)
            {
                if (iTargets[i].GetActorState() != eActorState.StandbyFight)
                {
                    result = false;
                    break;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Returns the keys of the statistics table: each spawned actor plus any actor later counted
    /// through CheckBattleCountState; the hidden NPC shows up only after some counter touches it.
    /// </summary>
    public Actor[] GetAllActor()
    {
        if (this.ActorBattleCount == null)
        {
            return new Actor[0];
        }
        return this.ActorBattleCount.Keys.ToArray<Actor>();
    }
    /// <summary>
    /// Positions of living teammates from the current wave's Our set, excluding the requester;
    /// GetActorsByTeamType's rules apply, so in CoBattle only owned players count.
    /// </summary>
    public Vector3[] GetTeamMatePosition(Actor iRequester)
    {
        List<Vector3> positions = new List<Vector3>();
        Actor[] actorsByTeamType = this.GetActorsByTeamType(iRequester.actorData.TeamType, eTargetTeam.Our, -1);
        for (int i = 0; i < actorsByTeamType.Length; i++)
        {
            if (!actorsByTeamType[i].IsDead)
            {
                if (!(actorsByTeamType[i] == iRequester))
                {
                    positions.Add(actorsByTeamType[i].GetPos());
                }
            }
        }
        return positions.ToArray();
    }
    /// <summary>
    /// Resolves one damage effect end to end. Dead targets are skipped except for chase-combo
    /// effects. A thorns counter forces a block, invincible targets then take nothing, and damage
    /// comes from GetBaseDmgWith_CritAndBlk, clamped at 0. Instant effects fire hit and crit
    /// triggers, hurt and block triggers follow, thorns may turn the hit back on the attacker,
    /// chase combos get the awake bonus, and ShowDmg applies the result.
    /// </summary>
    public void DmgToActor(TimeToEffect iEffect, bool iIsReferenceOp = false)
    {
        bool isChaseCombo = RPSUtility.Logic.IsChaseComboEffect(iEffect.skillEffect);
        if (iEffect.TargetActor.IsDead && !isChaseCombo)
        {
            return;
        }
        // NPCs in global fights and YiMo neither deal nor take damage here.
        if (Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
        {
            if (iEffect.FromActor.actorData.TeamType == eBattleTeam.T_NPC || iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_NPC)
            {
                return;
            }
        }
        // The forced block is set before the invincibility check, so it stays on the effect even
        // when the target ignores the hit.
        if (iEffect.TargetActor.CheckThornsSkill(iEffect.FromActor))
        {
            Debug.Log("反擊格擋~!!");
            iEffect.SureBlk = true;
        }
        if (iEffect.TargetActor.actorData.IsInvincible)
        {
            return;
        }
        bool isCrit;
        bool isBlock;
        float iOverflowHit = 0f;
        // iOverflowHit goes in as 0 from here.
        int dmg = this.GetBaseDmgWith_CritAndBlk(iEffect, iIsReferenceOp, iOverflowHit, out isCrit, out isBlock);
        if (dmg < 0)
        {
            dmg = 0;
        }
        if (dmg >= 0)
        {
            // Hit and crit triggers run only for instant effects (effectTime 0): first each effect
            // the attacker currently holds, then the effect being resolved.
            if (iEffect.skillEffect.effectTime == 0)
            {
                List<TimeToEffect> actorEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(iEffect.FromActor);
                if (actorEffectList != null)
                {
                    TimeToEffect[] attackerEffects = actorEffectList.ToArray();
                    for (int i = 0; i < attackerEffects.Length; i++)
                    {
                        TimeToEffect attackerEffect = attackerEffects[i];
                        if (attackerEffect != null)
                        {
                            this.CheckHasHitOrCriEffect(dmg, attackerEffect, isCrit, iEffect.TargetActor);
                        }
                    }
                }
                this.CheckHasHitOrCriEffect(dmg, iEffect, isCrit, iEffect.TargetActor);
            }
            // Hurt and block triggers run for every resolved hit, instant or not, using the damage
            // from before thorns and combo scaling.
            this.CheckHasBlockEffect(dmg, iEffect, isBlock);
            bool hasThorns = false;
            if (iEffect.TargetActor != null)
            {
                List<TimeToEffect> targetEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(iEffect.TargetActor);
                if (targetEffectList == null || targetEffectList.Count == 0)
                {
                    hasThorns = false;
                }
                else
                {
                    // Thorn rates add across all the target's Thorn effects in units of 1/10000:
                    // 2500 and 1500 give 0.4, so a 1000 hit becomes 400. When the sum is non-zero
                    // the target is shown taking 0 and the attacker takes the scaled amount,
                    // displayed as if the target had hit it.
                    float thornRate = 0f;
                    TimeToEffect[] targetEffects = targetEffectList.ToArray();
                    for (int j = 0; j < targetEffects.Length; j++)
                    {
                        TimeToEffect timeToEffect = targetEffects[j];
                        if (timeToEffect != null)
                        {
                            if (timeToEffect.ToEnum_SkillEffect() == eSkillEffectTypeData.Thorn)
                            {
                                thornRate += timeToEffect.skillEffect.effectValuePercent / 10000f;
                            }
                        }
                    }
                    if (thornRate != 0f)
                    {
                        hasThorns = true;
                        dmg = BattleFormula.FloatToInt((float)dmg * thornRate);
                        if (dmg < 0)
                        {
                            dmg = 0;
                        }
                    }
                }
            }
            // Chase combos scale by 1 plus the attacker's all-element bonus plus its bonus for the
            // effect's element: 400 with bonuses 0.25 and 0.25 becomes 600. This runs after
            // thorns, so a reflected combo is scaled too.
            if (isChaseCombo && iEffect.FromActor != null)
            {
                float awakeAddDmg_All = iEffect.FromActor.actorData.AwakeAddDmg_All;
                float elementAddDmg = 0f;
                eAttributes eleAttributes = (eAttributes)iEffect.skillEffect.eleAttributes;
                if (eleAttributes == eAttributes.Dark)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_Dark;
                }
                else if (eleAttributes == eAttributes.Earth)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_Earth;
                }
                else if (eleAttributes == eAttributes.Fire)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_Fire;
                }
                else if (eleAttributes == eAttributes.Light)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_Light;
                }
                else if (eleAttributes == eAttributes.None)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_None;
                }
                else if (eleAttributes == eAttributes.Water)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_Water;
                }
                else if (eleAttributes == eAttributes.Wind)
                {
                    elementAddDmg = iEffect.FromActor.actorData.AwakeAddDmg_Wind;
                }
                else
                {
                    elementAddDmg = 0f;
                }
                dmg = BattleFormula.FloatToInt((float)dmg * (1f + awakeAddDmg_All + elementAddDmg));
                if (dmg <= 0)
                {
                    dmg = 0;
                }
            }
            if (!hasThorns)
            {
                this.ShowDmg(iEffect, iEffect.FromActor, iEffect.TargetActor, dmg, isCrit, isBlock, isChaseCombo, iEffect.skillType, (eSkillDmgTypeData)iEffect.skillEffect.effectAttributes, (eAttributes)iEffect.skillEffect.eleAttributes);
            }
            else
            {
                this.ShowDmg(iEffect, iEffect.FromActor, iEffect.TargetActor, 0, false, false, isChaseCombo, iEffect.skillType, (eSkillDmgTypeData)iEffect.skillEffect.effectAttributes, (eAttributes)iEffect.skillEffect.eleAttributes);
                this.ShowDmg(iEffect, iEffect.TargetActor, iEffect.FromActor, dmg, isCrit, isBlock, isChaseCombo, iEffect.skillType, (eSkillDmgTypeData)iEffect.skillEffect.effectAttributes, (eAttributes)iEffect.skillEffect.eleAttributes);
            }
            // Only player chase combos show the combo UI, but every chase combo is counted in the
            // attacker's statistics.
            if (isChaseCombo)
            {
                if (iEffect.FromActor.actorData.TeamType == eBattleTeam.T_Player)
                {
                    Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]
                    {
                        eBattleShowEventType.ShowComboUIEffect,
                        iEffect,
                        dmg
                    });
                }
                this.AddBattleCount_Combo(iEffect, iEffect.FromActor);
            }
        }
    }
    /// <summary>
    /// Fires the effect's extra effect from its own source onto iTarget, passing iValue on to
    /// SkillEffectManager.
    /// </summary>
    private void CastExtraEffect(TimeToEffect iEffect, Actor iTarget, int iValue = 0)
    {
        Singleton<SkillEffectManager>.Ins.CastExtraEffect(iEffect, iEffect.FromActor, iTarget, iEffect.skillType, false, false, false, false, iEffect.TriggerID, iValue);
    }
    /// <summary>
    /// Looks through the effect's trigger codes and fires its extra effect once onto iForceActor
    /// with the damage value: code 29 fires on any hit, code 30 only on a crit. The first match
    /// ends the scan.
    /// </summary>
    public void CheckHasHitOrCriEffect(int iValue, TimeToEffect iEffect, bool iIsCri, Actor iForceActor)
    {
        if (iEffect.skillEffect.targetHasEffect != null)
        {
            for (int i = 0; i < iEffect.skillEffect.targetHasEffect.Length; i++)
            {
                if (iEffect.skillEffect.targetHasEffect[i] == 29 || (iIsCri && iEffect.skillEffect.targetHasEffect[i] == 30))
                {
                    this.CastExtraEffect(iEffect, iForceActor, iValue);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// On a heal, code 52 fires the extra effect onto the effect's own target and code 54 onto the
    /// actor just healed; whichever comes first in the list wins.
    /// </summary>
    public void CheckHasHealCastEffect(int iValue, TimeToEffect iEffect, Actor iTarget)
    {
        if (iEffect.skillEffect.targetHasEffect != null)
        {
            for (int i = 0; i < iEffect.skillEffect.targetHasEffect.Length; i++)
            {
                if (iEffect.skillEffect.targetHasEffect[i] == 52)
                {
                    this.CastExtraEffect(iEffect, iEffect.TargetActor, iValue);
                    break;
                }
                if (iEffect.skillEffect.targetHasEffect[i] == 54)
                {
                    this.CastExtraEffect(iEffect, iTarget, iValue);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Code 55 fires the extra effect onto the effect's own target; SetNewHp calls this with the
    /// killing damage for each effect a player attacker holds.
    /// </summary>
    public void CheckHasSkillCastEffect(int iValue, TimeToEffect iEffect, Actor iTarget)
    {
        if (iEffect.skillEffect.targetHasEffect != null)
        {
            for (int i = 0; i < iEffect.skillEffect.targetHasEffect.Length; i++)
            {
                if (iEffect.skillEffect.targetHasEffect[i] == 55)
                {
                    this.CastExtraEffect(iEffect, iEffect.TargetActor, iValue);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Maps the battle type to the trigger code for that mode; types without a branch, PVE
    /// included, use the PVE code.
    /// </summary>
    private int GetValue_CurrentBattleType()
    {
        eSkillEffectTypeData castType = eSkillEffectTypeData.PVECast;
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.PVP)
        {
            castType = eSkillEffectTypeData.PVPCast;
        }
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
        {
            castType = eSkillEffectTypeData.WuDouCast;
        }
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Defense)
        {
            castType = eSkillEffectTypeData.GlobalFightCast;
        } else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle)
        {
            castType = eSkillEffectTypeData.YIMOCast;
        }
        return (int)castType;
    }
    /// <summary>
    /// Fires the extra effect once per entry that matches the current mode code, with no break, so
    /// a code listed twice fires twice.
    /// </summary>
    public void CheckHasSpecialCastEffect(TimeToEffect iTimeToEff, Actor iForceActor)
    {
        SkillEffect skillEffect = iTimeToEff.skillEffect;
        if (skillEffect.targetHasEffect != null)
        {
            int value_CurrentBattleType = this.GetValue_CurrentBattleType();
            int[] targetHasEffect = skillEffect.targetHasEffect;
            for (int i = 0; i < targetHasEffect.Length; i++)
            {
                if (targetHasEffect[i].Equals(value_CurrentBattleType))
                {
                    this.CastExtraEffect(iTimeToEff, iForceActor, 0);
                }
            }
        }
    }
    /// <summary>
    /// Hurt triggers on the target run first; block triggers run only when no hurt trigger fired
    /// and the hit was blocked.
    /// </summary>
    public void CheckHasBlockEffect(int iValue, TimeToEffect iEffect, bool iIsBlock)
    {
        if (iEffect != null)
        {
            if (!this.CheckHasMissOrBlockEffect(eSkillEffectTypeData.HurtCast, iEffect.FromActor, iEffect.TargetActor, iValue))
            {
                if (iIsBlock)
                {
                    this.CheckHasMissOrBlockEffect(eSkillEffectTypeData.BlockCast, iEffect.FromActor, iEffect.TargetActor, iValue);
                }
            }
        }
    }
    /// <summary>
    /// Fires the target's dodge triggers back at the attacker, passing a value of 0.
    /// </summary>
    public void CheckHasMissEffect(Actor iFrom, Actor iTarget)
    {
        this.CheckHasMissOrBlockEffect(eSkillEffectTypeData.DodgeCast, iFrom, iTarget, 0);
    }
    /// <summary>
    /// Scans the target's current effects and, for each whose trigger list holds iType, fires its
    /// extra effect from the target back at the attacker. Each effect fires at most once, but
    /// several effects can fire; the result is true if any did.
    /// </summary>
    private bool CheckHasMissOrBlockEffect(eSkillEffectTypeData iType, Actor iFrom, Actor iTarget, int iValue = 0)
    {
        bool result = false;
        if (iTarget != null)
        {
            List<TimeToEffect> targetEffects = new List<TimeToEffect>();
            targetEffects.AddRange(Singleton<SkillEffectManager>.Ins.GetActorEffectList(iTarget));
            if (targetEffects == null)
            {
                return result;
            }
            using (List<TimeToEffect>.Enumerator enumerator = targetEffects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TimeToEffect targetEffect = enumerator.Current;
                    if (targetEffect != null)
                    {
                        int[] targetHasEffect = targetEffect.skillEffect.targetHasEffect;
                        for (int i = 0; i < targetHasEffect.Length; i++)
                        {
                            if (targetHasEffect[i] == (int)iType)
                            {
                                Singleton<SkillEffectManager>.Ins.CastExtraEffect(targetEffect, iTarget, iFrom, SkillEnum.eSkillType.active, false, false, false, false, targetEffect.TriggerID, iValue);
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Overload that reads attacker and target from the effect.
    /// </summary>
    public bool GetBase_HitAndDDdg(TimeToEffect iEffect)
    {
        return this.GetBase_HitAndDDdg(iEffect.FromActor, iEffect.TargetActor);
    }
    /// <summary>
    /// Hit roll: the attacker's final hit minus the target's final dodge is handed to
    /// GetRandomIsOnRange; a null attacker or target counts as a miss.
    /// </summary>
    public bool GetBase_HitAndDDdg(Actor iFrom, Actor iTarget)
    {
        bool result;
        if (iFrom == null || iTarget == null)
        {
            result = false;
        }
        else
        {
            float finalHit = BattleFormula.Get_Final_hit(iFrom);
            float finalDodge = BattleFormula.Get_Final_ddg(iTarget);
            float iRate = finalHit - finalDodge;
            result = BattleFormula.GetRandomIsOnRange(iRate, iFrom);
        }
        return result;
    }
    /// <summary>
    /// Decides crit and block, then scales base damage. Crit is forced by SureCrit or by the
    /// attacker's current skill being CriticalAtk, ruled out when that skill is none, and rolled
    /// otherwise; Get_Final_crit still runs on forced crits to fill the overflow that feeds the
    /// amplifier. Block works the same from SureBlk or a roll. The XOR test sends both-or-neither
    /// to base damage, crit alone to base * (1 + critAmp), block alone to base / (1 + blockReduce):
    /// 1000 gives 1500 at critAmp 0.5 and 800 at blockReduce 0.25.
    /// </summary>
    private int GetBaseDmgWith_CritAndBlk(TimeToEffect iEffect, bool iIsReferenceOp, float iOverflowHit, out bool out_IsShowCrit, out bool out_IsBlock)
    {
        if (iEffect == null)
        {
            Debug.LogError("TimeToEffect == NULL~!!!");
            out_IsShowCrit = false;
            out_IsBlock = false;
            return 0;
        }
        bool isCrit = iEffect.SureCrit;
        float iOverflowCrit = 0f;
        if (!isCrit)
        {
            if (iEffect.FromActor != null)
            {
                if (iEffect.FromActor.GetNowUseSkillType() == SkillEnum.eSkillType.CriticalAtk)
                {
                    isCrit = true;
                    BattleFormula.Get_Final_crit(iEffect.FromActor, iOverflowHit, out iOverflowCrit);
                }
                else if (iEffect.FromActor.GetNowUseSkillType() == SkillEnum.eSkillType.none)
                {
                    isCrit = false;
                }
                else
                {
                    float iRate = 0f;
                    iRate = BattleFormula.Get_Final_crit(iEffect.FromActor, iOverflowHit, out iOverflowCrit);
                    isCrit = BattleFormula.GetRandomIsOnRange(iRate, iEffect.FromActor);
                }
            }
            else
            {
                float iRate = 0f;
                iRate = BattleFormula.Get_Final_crit(iEffect.FromActor, iOverflowHit, out iOverflowCrit);
                isCrit = BattleFormula.GetRandomIsOnRange(iRate, iEffect.FromActor);
            }
        }
        else
        {
            BattleFormula.Get_Final_crit(iEffect.FromActor, iOverflowHit, out iOverflowCrit);
        }
        out_IsShowCrit = isCrit;
        bool isBlock = iEffect.SureBlk;
        float iOverflowBlk = 0f;
        if (!isBlock)
        {
            float blockRate = 0f;
            blockRate = BattleFormula.Get_Final_blk(iEffect.TargetActor, out iOverflowBlk);
            isBlock = BattleFormula.GetRandomIsOnRange(blockRate, iEffect.TargetActor);
        }
        else
        {
            BattleFormula.Get_Final_blk(iEffect.TargetActor, out iOverflowBlk);
        }
        int iBaseDmg = BattleFormula.Get_Final_Dmg(iEffect, iIsReferenceOp);
        out_IsBlock = isBlock;
        // The tutorial check clears only the reported block flag; the damage below still uses the
        // rolled isBlock.
        if (Singleton<BattleCenter>.Ins.IsSpecialActorForTutorial(iEffect.FromActor))
        {
            out_IsBlock = false;
        }
        int dmg = 0;
        if (isCrit ^ !isBlock)
        {
            dmg = iBaseDmg;
        }
        else if (isCrit)
        {
            float critAmp = BattleFormula.Get_Final_critAmp(iEffect.FromActor, iOverflowCrit);
            dmg = BattleFormula.FloatToInt((float)iBaseDmg * (1f + critAmp));
        }
        else if (isBlock)
        {
            float blockReduce = BattleFormula.Get_Final_blkRdc(iEffect.TargetActor, iOverflowBlk);
            dmg = BattleFormula.FloatToInt((float)iBaseDmg / (1f + blockReduce));
        }
        else
        {
            dmg = 0;
        }
        // When logging is on, the line lists the final and then the base damage whenever the two
        // differ.
        if (Singleton<BattleCenter>.Ins.IsNeedSendLog && iEffect.GetIsNeedSetLog())
        {
            string critText = (!isCrit) ? " 造成一般傷害 " : " 造成暴擊傷害 ";
            string blockText = (!isBlock) ? string.Empty : " (格擋) ";
            string dmgText = (iBaseDmg != dmg) ? string.Format("{0} {1}", dmg, iBaseDmg) : dmg.ToString();
            string strLog = string.Concat(new string[]
            {
                iEffect.FromActor.Name,
                critText,
                " 對 ",
                iEffect.TargetActor.Name,
                blockText,
                "造成 : ",
                dmgText,
                " 點傷害"
            });
            Singleton<BattleCenter>.Ins.AddBattleLog(strLog);
        }
        return dmg;
    }
    private void SetDmgInfoData(Actor iTarget, string iDmgStr, eAttributes ieEleType, bool iIsNeedEleEff)
    {
        this.m_dmgInfo.Target = iTarget;
        this.m_dmgInfo.DmgStr = iDmgStr;
        this.m_dmgInfo.eEleType = ieEleType;
        this.m_dmgInfo.IsNeedEleEff = iIsNeedEleEff;
    }
    private void SendMsg_ShowDmgNumber(BattleNumberType ieBattleNumberType)
    {
        this.SendMsg_ShowDmgNumber(ieBattleNumberType, this.m_dmgInfo.Target, this.m_dmgInfo.DmgStr, this.m_dmgInfo.eEleType, this.m_dmgInfo.IsNeedEleEff);
    }
    /// <summary>
    /// Sends the number popup to the UI as an object array of event type, target, number style,
    /// text, element and element flag, in that order.
    /// </summary>
    private void SendMsg_ShowDmgNumber(BattleNumberType ieBattleNumberType, Actor iTarget, string iDmgStr, eAttributes ieEleType = eAttributes.None, bool iIsNeedEleEff = false)
    {
        Singleton<BattleCenter>.Ins.SendMsgToUI(new object[]
        {
            eBattleShowEventType.Number,
            iTarget,
            ieBattleNumberType,
            iDmgStr,
            ieEleType,
            iIsNeedEleEff
        });
    }
    /// <summary>
    /// Applies a resolved hit: shakes the camera, gives the target mana for the share of max HP
    /// lost, shows the number, writes the new HP and updates statistics. In global fights the other
    /// camera shakes for enemy hits and for player active skills or crits; elsewhere the battle
    /// camera shakes for player crits and for player active or awake skills whose effect type is
    /// one of the listed damage kinds.
    /// </summary>
    private void ShowDmg(TimeToEffect iTimeEffect, Actor iFrom, Actor iTarget, int iDmg, bool iCritical, bool iBlk, bool iCombo, SkillEnum.eSkillType iSkillType, eSkillDmgTypeData iDmgType, eAttributes iEleType = eAttributes.None)
    {
        if (Singleton<BattleCenter>.Ins.IsGlobalFight)
        {
            if (iFrom.actorData.TeamType == eBattleTeam.T_Enemy || ((iSkillType == SkillEnum.eSkillType.active || iCritical) && iFrom.actorData.TeamType == eBattleTeam.T_Player))
            {
                if (Singleton<BattleCenter>.Ins.OtherBattleCamera != null)
                {
                    Singleton<BattleCenter>.Ins.OtherBattleCamera.ShakeCamera();
                }
            }
        }
        else if (iFrom.actorData.TeamType == eBattleTeam.T_Player)
        {
            if (iCritical)
            {
                if (Singleton<BattleCenter>.Ins.BattleCamera != null)
                {
                    Singleton<BattleCenter>.Ins.BattleCamera.ShakeCamera();
                }
            }
            else if (iSkillType == SkillEnum.eSkillType.active || iSkillType == SkillEnum.eSkillType.awake || iSkillType == SkillEnum.eSkillType.awakeSub)
            {
                if (Singleton<BattleCenter>.Ins.BattleCamera != null)
                {
                    if (iTimeEffect != null)
                    {
                        if (iTimeEffect.skillEffect != null)
                        {
                            if (iTimeEffect.skillEffect.effectType != null)
                            {
                                var effectType = iTimeEffect.ToEnum_SkillEffect();
                                if (effectType == eSkillEffectTypeData.Dmg || effectType == eSkillEffectTypeData.ComboDmg || effectType == eSkillEffectTypeData.Dmg_Op || effectType == eSkillEffectTypeData.ShareDmg || effectType == eSkillEffectTypeData.Special_Dmg)
                                {
                                    Singleton<BattleCenter>.Ins.BattleCamera.ShakeCamera();
                                }
                            }
                        }
                    }
                }
            }
        }
        // Fraction of max HP taken, e.g. 300 damage on 1200 max HP gives 0.25. In global fights,
        // YiMo and NewCoBattle an enemy gains this mana only when hit by a player; every other
        // target gains it regardless of attacker.
        float hpLostRate = (float)iDmg / (float)iTarget.actorData.MaxHP;
        if (Singleton<BattleCenter>.Ins.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
        {
            if (iTarget.actorData.TeamType == eBattleTeam.T_Enemy)
            {
                if (iFrom.actorData.TeamType == eBattleTeam.T_Player)
                {
                    iTarget.AddMp(eAddMpType.BuckleBlood, hpLostRate);
                }
            }
            else
            {
                iTarget.AddMp(eAddMpType.BuckleBlood, hpLostRate);
            }
        }
        else
        {
            iTarget.AddMp(eAddMpType.BuckleBlood, hpLostRate);
        }
        string iDmgStr = string.Empty;
        iDmgStr = iDmg.ToString();
        // The element flag is set when the target's defence percentage for the hit's element is
        // negative; a null ElementSetting leaves it false.
        bool iIsNeedEleEff = false;
        if (iTarget.memberData.RoleMain.ElementSetting != null)
        {
            if (iEleType == eAttributes.Dark)
            {
                iIsNeedEleEff = (iTarget.memberData.RoleMain.ElementSetting.darkDef_per < 0);
            }
            else if (iEleType == eAttributes.Earth)
            {
                iIsNeedEleEff = (iTarget.memberData.RoleMain.ElementSetting.earthDef_per < 0);
            }
            else if (iEleType == eAttributes.Fire)
            {
                iIsNeedEleEff = (iTarget.memberData.RoleMain.ElementSetting.fireDef_per < 0);
            }
            else if (iEleType == eAttributes.Light)
            {
                iIsNeedEleEff = (iTarget.memberData.RoleMain.ElementSetting.lightDef_per < 0);
            }
            else if (iEleType == eAttributes.Water)
            {
                iIsNeedEleEff = (iTarget.memberData.RoleMain.ElementSetting.waterDef_per < 0);
            }
            else if (iEleType == eAttributes.Wind)
            {
                iIsNeedEleEff = (iTarget.memberData.RoleMain.ElementSetting.windDef_per < 0);
            }
            else if (iEleType == eAttributes.None)
            {
                iIsNeedEleEff = false;
            }
        }
        // Fills the shared scratch record that each one-argument SendMsg_ShowDmgNumber call below
        // reads.
        this.SetDmgInfoData(iTarget, iDmgStr, iEleType, iIsNeedEleEff);
        // Number style: basic and crit attacks use the Critical, Block and Normal families with
        // combo variants, while skills use SkillCritical and SkillNormal; a blocked skill crit
        // shows Critical_Block, or Combo_Critical under a combo.
        if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
        {
            if (iSkillType == SkillEnum.eSkillType.none || iSkillType == SkillEnum.eSkillType.CriticalAtk)
            {
                if (iCritical)
                {
                    if (iBlk)
                    {
                        this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.Critical_Block : BattleNumberType.Combo_Critical_Block);
                    }
                    else
                    {
                        this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.Critical : BattleNumberType.Combo_Critical);
                    }
                }
                else if (iBlk)
                {
                    this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.Block : BattleNumberType.Combo_Block);
                }
                else
                {
                    this.SendMsg_ShowDmgNumber(BattleNumberType.Normal);
                }
            }
            else if (iCritical)
            {
                if (iBlk)
                {
                    this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.Critical_Block : BattleNumberType.Combo_Critical);
                }
                else
                {
                    this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.SkillCritical : BattleNumberType.Combo_Critical);
                }
            }
            else if (iBlk)
            {
                this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.Block : BattleNumberType.Combo_Block);
            }
            else
            {
                this.SendMsg_ShowDmgNumber((!iCombo) ? BattleNumberType.SkillNormal : BattleNumberType.Combo);
            }
        }
        // LastHurtTime is stamped before HP changes, even when a barrier then absorbs the whole
        // hit.
        iTarget.actorData.LastHurtTime = Singleton<BattleCenter>.Ins.GetBattleTime();
        // HP is read before the change so a kill counts only the HP that was left as damage taken:
        // 200 HP hit for 500 counts 200 taken, while the attacker is still credited with the full
        // 500 dealt. The killer also gains kill mana.
        int hp = iTarget.actorData.Hp;
        if (this.SetNewHp(iFrom, iTarget, -iDmg, iDmgType, iCombo))
        {
            if (iFrom != null)
            {
                iFrom.AddMp(eAddMpType.Killed, 0f);
            }
            this.AddBattleCount_Tank(iTarget, hp);
        }
        else
        {
            this.AddBattleCount_Tank(iTarget, iDmg);
        }
        if (iFrom != null)
        {
            this.AddBattleCount_Dmg(iFrom, iDmg);
        }
    }
    /// <summary>
    /// Applies a heal effect to a living target. A source is required unless iIsReferenceOp is set;
    /// only a positive heal goes on to the crit roll, the number popup, the healer's heal triggers,
    /// the HP change and the healer's statistics.
    /// </summary>
    public void HealToActor(TimeToEffect iEffect, bool iIsReferenceOp = false)
    {
        if (!(iEffect.TargetActor == null) && !iEffect.TargetActor.IsDead)
        {
            if (iIsReferenceOp || !(iEffect.FromActor == null))
            {
                if (!iIsReferenceOp || !(iEffect.TargetActor == null))
                {
                    // The base heal formula also takes iIsReferenceOp; negative results are
                    // treated as no heal.
                    int heal = BattleFormula.Get_Final_heal(iEffect, iIsReferenceOp);
                    if (heal < 0)
                    {
                        heal = 0;
                    }
                    bool isCrit;
                    if (heal > 0)
                    {
                        heal = this.GetBaseHealWith_Crit(iEffect, heal, out isCrit);
                        Debug.Log("HealToActor, Form " + iEffect.FromActor.Name + " to " + iEffect.TargetActor.Name + ", _heal : " + heal);
                        if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
                        {
                            this.SendMsg_ShowDmgNumber(BattleNumberType.Heal, iEffect.TargetActor, heal.ToString(), eAttributes.None, false);
                        }
                        List<TimeToEffect> actorEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(iEffect.FromActor);
                        if (actorEffectList != null)
                        {
                            TimeToEffect[] healerEffects = actorEffectList.ToArray();
                            for (int i = 0; i < healerEffects.Length; i++)
                            {
                                TimeToEffect healerEffect = healerEffects[i];
                                if (healerEffect != null)
                                {
                                    this.CheckHasHealCastEffect(heal, healerEffect, iEffect.TargetActor);
                                }
                            }
                        }
                        // Heals pass the true-damage type, which SetNewHp ignores for positive
                        // values.
                        this.SetNewHp(iEffect.FromActor, iEffect.TargetActor, heal, eSkillDmgTypeData.TrueDmg, false);
                        this.AddBattleCount_Heal(iEffect.FromActor, heal);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Crit is forced by SureCrit or rolled from the healer's crit rate; a crit heal is scaled by 1
    /// plus the crit amplifier, so 400 with 0.5 becomes 600. With no healer there is no roll and no
    /// scaling. iIsCrit is set false first so it is defined on every return.
    /// </summary>
    private int GetBaseHealWith_Crit(TimeToEffect iEffect, int iHeal, out bool iIsCrit)
    {
        iIsCrit = false;
        if (iEffect == null)
        {
            Debug.LogError("TimeToEffect == NULL~!!!");
            return 0;
        }
        bool isCrit = iEffect.SureCrit;
        float iOverflowCrit = 0f;
        if (!isCrit && iEffect.FromActor != null)
        {
            float iRate = 0f;
            iRate = BattleFormula.Get_Final_crit(iEffect.FromActor, 0f, out iOverflowCrit);
            isCrit = BattleFormula.GetRandomIsOnRange(iRate, iEffect.FromActor);
        }
        int result;
        if (isCrit)
        {
            if (iEffect.FromActor != null)
            {
                float critAmp = BattleFormula.Get_Final_critAmp(iEffect.FromActor, iOverflowCrit);
                result = BattleFormula.FloatToInt((float)iHeal * (1f + critAmp));
            }
            else
            {
                result = iHeal;
            }
        }
        else
        {
            result = iHeal;
        }
        if (Singleton<BattleCenter>.Ins.IsNeedSendLog && iEffect.GetIsNeedSetLog())
        {
            string critText = (!isCrit) ? "造成一般治療" : " 造成暴擊治療 ";
            string healText = (iHeal != result) ? string.Format("{0} {1}", result, iHeal) : result.ToString();
            string strLog = string.Concat(new string[]
            {
                iEffect.FromActor.Name,
                critText,
                " 對 ",
                iEffect.TargetActor.Name,
                "造成 : ",
                healText,
                " 點治癒"
            });
            Singleton<BattleCenter>.Ins.AddBattleLog(strLog);
        }
        iIsCrit = isCrit;
        return result;
    }
    /// <summary>
    /// Sourceless heal: shows the number and raises HP up to max, but records no statistics, runs
    /// no triggers and does not check IsDead.
    /// </summary>
    public void HealToActor(Actor iActor, int iHeal)
    {
        if (!(iActor == null))
        {
            if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
            {
                this.SendMsg_ShowDmgNumber(BattleNumberType.Heal, iActor, iHeal.ToString(), eAttributes.None, false);
            }
            this.SetNewHp(null, iActor, iHeal, eSkillDmgTypeData.TrueDmg, false);
        }
    }
    /// <summary>
    /// Runs negative damage through barriers in order, each only while it holds value: true damage
    /// hits the general HP barrier then the general barrier; physical and magic damage first hit
    /// their own HP barrier and barrier, then the general two. Other damage types pass through
    /// unchanged. Returns what is left, 0 when fully absorbed.
    /// </summary>
    private int SetAbsort(Actor iActor, int iDmg, eSkillDmgTypeData iDmgType)
    {
        int iNewDmg = 0;
        if (iDmgType == eSkillDmgTypeData.TrueDmg)
        {
            if (iActor.actorData.HpBarrier > 0)
            {
                iActor.actorData.HpBarrier = this.SetHpAbsort(iActor, iActor.actorData.HpBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.Barrier > 0)
            {
                iActor.actorData.Barrier = this.SetAbsort(iActor.actorData.Barrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
        }
        else if (iDmgType == eSkillDmgTypeData.PhyDmg)
        {
            if (iActor.actorData.PhyHpBarrier > 0)
            {
                iActor.actorData.PhyHpBarrier = this.SetHpAbsort(iActor, iActor.actorData.PhyHpBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.PhyBarrier > 0)
            {
                iActor.actorData.PhyBarrier = this.SetAbsort(iActor.actorData.PhyBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.HpBarrier > 0)
            {
                iActor.actorData.HpBarrier = this.SetHpAbsort(iActor, iActor.actorData.HpBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.Barrier > 0)
            {
                iActor.actorData.Barrier = this.SetAbsort(iActor.actorData.Barrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
        }
        else if (iDmgType == eSkillDmgTypeData.MagicDmg)
        {
            if (iActor.actorData.MagicHpBarrier > 0)
            {
                iActor.actorData.MagicHpBarrier = this.SetHpAbsort(iActor, iActor.actorData.MagicHpBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.MagicBarrier > 0)
            {
                iActor.actorData.MagicBarrier = this.SetAbsort(iActor.actorData.MagicBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.HpBarrier > 0)
            {
                iActor.actorData.HpBarrier = this.SetHpAbsort(iActor, iActor.actorData.HpBarrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
            if (iActor.actorData.Barrier > 0)
            {
                iActor.actorData.Barrier = this.SetAbsort(iActor.actorData.Barrier, iDmg, out iNewDmg);
                iDmg = iNewDmg;
            }
        }
        return iDmg;
    }
    /// <summary>
    /// Barrier that turns what it absorbs into healing: with 100 barrier and a 150 hit, the barrier
    /// drops to 0, 50 passes on as -50, and 100 is shown as a heal, added to HP and counted as the
    /// actor's own healing. With a 30 hit the barrier keeps 70 and 30 is healed. The heal goes
    /// through SetNewHp with a positive value, which never reaches the barrier code again.
    /// </summary>
    private int SetHpAbsort(Actor iActor, int iBarrier, int iDmg, out int iNewDmg)
    {
        int barrierLeft = 0;
        int absorbed = 0;
        barrierLeft = iBarrier + iDmg;
        if (barrierLeft <= 0)
        {
            absorbed = iBarrier;
            iNewDmg = barrierLeft;
            barrierLeft = 0;
        }
        else
        {
            absorbed = Mathf.Abs(iDmg);
            iNewDmg = 0;
        }
        if (absorbed > 0)
        {
            if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
            {
                this.SendMsg_ShowDmgNumber(BattleNumberType.Heal, iActor, absorbed.ToString(), eAttributes.None, false);
            }
            this.SetNewHp(null, iActor, absorbed, eSkillDmgTypeData.TrueDmg, false);
            this.AddBattleCount_Heal(iActor, absorbed);
        }
        return barrierLeft;
    }
    /// <summary>
    /// Plain shield: 80 barrier against a 50 hit keeps 30 and passes 0; against a 100 hit it drops
    /// to 0 and passes -20.
    /// </summary>
    private int SetAbsort(int iBarrier, int iDmg, out int iNewDmg)
    {
        int barrierLeft = 0;
        barrierLeft = iBarrier + iDmg;
        if (barrierLeft <= 0)
        {
            iNewDmg = barrierLeft;
            barrierLeft = 0;
        }
        else
        {
            iNewDmg = 0;
        }
        return barrierLeft;
    }
    /// <summary>
    /// Central HP writer. Negative values are damage routed through barriers first, and a fully
    /// absorbed hit changes nothing else. If HP would reach 0 it is set to 0 and true is returned,
    /// which ShowDmg uses to count the kill. Positive values heal up to MaxHP, and 0 changes
    /// nothing. Returns true only for a kill.
    /// </summary>
    private bool SetNewHp(Actor iFromActor, Actor iTargetActor, int iDmg, eSkillDmgTypeData iDmgType = eSkillDmgTypeData.TrueDmg, bool iIsCombo = false)
    {
        if (iDmg < 0)
        {
            // Barriers only ever see damage, never healing, because they are reached only from
            // this negative branch.
            iDmg = this.SetAbsort(iTargetActor, iDmg, iDmgType);
            if (iDmg >= 0)
            {
                return false;
            }
            int newHp = iTargetActor.actorData.Hp + iDmg;
            if (newHp <= 0)
            {
                if (iFromActor != null)
                {
                    // Kill bookkeeping runs while the target is still alive and only for player
                    // attackers: each of the attacker's effects may fire its on-kill trigger,
                    // BattleCenter records the shooter and the victim, and a combo finishing an
                    // elite adds a boss kill.
                    if (!iTargetActor.IsDead)
                    {
                        if (iFromActor.actorData.TeamType == eBattleTeam.T_Player)
                        {
                            List<TimeToEffect> actorEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(iFromActor);
                            if (actorEffectList != null)
                            {
                                TimeToEffect[] attackerEffects = actorEffectList.ToArray();
                                for (int i = 0; i < attackerEffects.Length; i++)
                                {
                                    TimeToEffect iEffect = attackerEffects[i];
                                    if (iEffect != null)
                                    {
                                        this.CheckHasSkillCastEffect(Mathf.Abs(iDmg), iEffect, iTargetActor);
                                    }
                                }
                            }
                            Singleton<BattleCenter>.Ins.LastShotActor = iFromActor;
                            Singleton<BattleCenter>.Ins.LastDeadActor = iTargetActor;
                            if (iIsCombo && iTargetActor.memberData.EliteData.eliteDisplay > 0)
                            {
                                this.AddBattleCount_ComboKillBoss(iFromActor);
                            }
                        }
                    }
                }
                // The YiMo kill score is added for any enemy reaching 0 HP here, with or without
                // an attacker.
                if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle && iTargetActor.actorData.TeamType == eBattleTeam.T_Enemy)
                {
                    Singleton<BattleCenter>.Ins.AddYimoScore_FromKillBoss(iFromActor);
                }
                iTargetActor.actorData.Hp = 0;
                return true;
            }
            iTargetActor.actorData.Hp = newHp;
            return false;
        }
        else
        {
            if (iDmg > 0)
            {
                int newHp = iTargetActor.actorData.Hp + iDmg;
                // Heals never push HP above MaxHP: 900 HP with MaxHP 1000 healed for 300 ends at
                // 1000.
                if (newHp >= iTargetActor.actorData.MaxHP)
                {
                    iTargetActor.actorData.Hp = iTargetActor.actorData.MaxHP;
                }
                else
                {
                    iTargetActor.actorData.Hp = newHp;
                }
                return false;
            }
            return false;
        }
    }
    /// <summary>
    /// Sets HP to a share of max HP or of current HP in units of 1/10000, so 5000 means half;
    /// negative rates become 0. HP is written directly, skipping the barriers, death handling and
    /// statistics in SetNewHp.
    /// </summary>
    public void SetHPToActor(TimeToEffect iEffect, bool iIsMaxHp = true)
    {
        if (iEffect != null)
        {
            if (!(iEffect.TargetActor == null))
            {
                if (!iEffect.TargetActor.IsDead)
                {
                    float rate = iEffect.skillEffect.effectValuePercent / 10000f;
                    if (rate < 0f)
                    {
                        rate = 0f;
                    }
                    if (iIsMaxHp)
                    {
                        iEffect.TargetActor.actorData.Hp = BattleFormula.FloatToInt((float)iEffect.TargetActor.actorData.MaxHP * rate);
                    }
                    else
                    {
                        iEffect.TargetActor.actorData.Hp = BattleFormula.FloatToInt((float)iEffect.TargetActor.actorData.Hp * rate);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets the whole side's shared mana pool, not the actor's, to a share of the cap or of current
    /// mana in 1/10000 units; player, NPC and hidden NPC targets use the player pool and other
    /// targets the enemy pool. Unlike AddMana, it does not clamp and leaves the skill-roll latches
    /// as they are.
    /// </summary>
    public void SetMPToActor(TimeToEffect iEffect, bool iIsMaxMp = true)
    {
        if (iEffect != null)
        {
            if (!(iEffect.TargetActor == null))
            {
                if (!iEffect.TargetActor.IsDead)
                {
                    float rate = iEffect.skillEffect.effectValuePercent / 10000f;
                    if (rate < 0f)
                    {
                        rate = 0f;
                    }
                    if (iIsMaxMp)
                    {
                        if (iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_Player || iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_NPC || iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_HidenNpc)
                        {
                            // A cap of 400 with a rate of 0.25 sets the player pool to 100.
                            this.mMyNowMana = BattleFormula.FloatToInt((float)this.mMyManaPool_Max * rate);
                        }
                        else
                        {
                            this.mEnemyNowMana = BattleFormula.FloatToInt((float)this.mEnemyManaPool_Max * rate);
                        }
                    }
                    else if (iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_Player || iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_NPC || iEffect.TargetActor.actorData.TeamType == eBattleTeam.T_HidenNpc)
                    {
                        this.mMyNowMana = BattleFormula.FloatToInt((float)this.mMyNowMana * rate);
                    }
                    else
                    {
                        this.mEnemyNowMana = BattleFormula.FloatToInt((float)this.mEnemyNowMana * rate);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Direct true damage: skipped in review mode and on dead targets, bypasses crit, block,
    /// triggers and statistics, but still passes barriers and kill handling in SetNewHp.
    /// </summary>
    public void DmgToActor_ForTool(Actor iFrom, Actor iTarget, int iDmg, bool iCritical, SkillEnum.eSkillType iSkillType)
    {
        if (!iTarget.IsDead)
        {
            if (!Singleton<BattleCenter>.Ins.ReviewMode)
            {
                if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
                {
                    this.SendMsg_ShowDmgNumber(BattleNumberType.Normal, iTarget, iDmg.ToString(), eAttributes.None, false);
                }
                iTarget.actorData.LastHurtTime = Singleton<BattleCenter>.Ins.GetBattleTime();
                this.SetNewHp(iFrom, iTarget, -iDmg, eSkillDmgTypeData.TrueDmg, false);
            }
        }
    }
    /// <summary>
    /// Direct heal with a source: skipped in review mode and on dead targets, capped at max HP, and
    /// counted as the source's healing when a source is given.
    /// </summary>
    public void HealToActor(Actor iFrom, Actor iTarget, int iHeal)
    {
        if (!iTarget.IsDead)
        {
            if (!Singleton<BattleCenter>.Ins.ReviewMode)
            {
                if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
                {
                    this.SendMsg_ShowDmgNumber(BattleNumberType.Heal, iTarget, iHeal.ToString(), eAttributes.None, false);
                }
                this.SetNewHp(iFrom, iTarget, iHeal, eSkillDmgTypeData.TrueDmg, false);
                this.AddBattleCount_Heal(iFrom, iHeal);
            }
        }
    }
    /// <summary>
    /// Checks the current Our list for the player side, which in CoBattle holds only owned players;
    /// an empty list counts as all dead. On a wipe each enemy of the current wave is flagged
    /// IsEndBattle and, when iNeedToRun is true, CallAfterBattle(false, 1) is called.
    /// </summary>
    public bool CheckPlayerAllDead(bool iNeedToRun = true)
    {
        bool allDead = true;
        Actor[] actorsByTeamType = this.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
        for (int i = 0; i < actorsByTeamType.Length; i++)
        {
            if (!actorsByTeamType[i].IsDead)
            {
                allDead = false;
                break;
            }
        }
        if (allDead)
        {
            Actor[] enemies = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
            for (int j = 0; j < enemies.Length; j++)
            {
                if (enemies[j] != null)
                {
                    if (enemies[j].actorData != null)
                    {
                        enemies[j].actorData.IsEndBattle = true;
                    }
                }
            }
            if (iNeedToRun)
            {
                Singleton<BattleCenter>.Ins.CallAfterBattle(false, 1);
            }
        }
        return allDead;
    }
    /// <summary>
    /// When every enemy of the current wave is dead, BattleCenter is told to change wave; an empty
    /// wave also triggers it.
    /// </summary>
    public void CheckEnemyAllDead()
    {
        bool allDead = true;
        Actor[] actorsByTeamType = this.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
        for (int i = 0; i < actorsByTeamType.Length; i++)
        {
            if (!actorsByTeamType[i].IsDead)
            {
                allDead = false;
                break;
            }
        }
        if (allDead)
        {
            Singleton<BattleCenter>.Ins.CallChangeWave();
        }
    }
    public bool callActorUseActiveSkill(Actor iActor, SkillEnum.eSkillType type)
    {
        return iActor.UseActiveOrAwakeSkill(type, true, false, false);
    }
    /// <summary>
    /// Re-keys the statistics by RoleMain for the requested team, or for all teams with T_Both; two
    /// actors sharing one RoleMain object would make Dictionary.Add throw.
    /// </summary>
    public Dictionary<RoleMain, BattleCountData> GetBattleCountDatas(eBattleTeam iTeamType)
    {
        if (this.ActorBattleCount == null)
        {
            this.ActorBattleCount = new Dictionary<Actor, BattleCountData>();
        }
        Dictionary<RoleMain, BattleCountData> result = new Dictionary<RoleMain, BattleCountData>();
        foreach (Actor actor in this.ActorBattleCount.Keys)
        {
            if (actor != null)
            {
                if (iTeamType == eBattleTeam.T_Both || actor.actorData.TeamType == iTeamType)
                {
                    result.Add(actor.memberData.RoleMain, this.ActorBattleCount[actor]);
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Creates the table and the actor's entry on first use, so the counters below can index it
    /// directly.
    /// </summary>
    private void CheckBattleCountState(Actor iActor)
    {
        if (this.ActorBattleCount == null)
        {
            this.ActorBattleCount = new Dictionary<Actor, BattleCountData>();
        }
        if (!this.ActorBattleCount.ContainsKey(iActor))
        {
            this.ActorBattleCount.Add(iActor, new BattleCountData());
        }
    }
    /// <summary>
    /// Adds damage dealt; for player actors it also goes into the first value argument of
    /// BattleCenter's global score.
    /// </summary>
    public void AddBattleCount_Dmg(Actor iActor, int iValue)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].TotalDmg += iValue;
            if (iActor.actorData.TeamType == eBattleTeam.T_Player)
            {
                Singleton<BattleCenter>.Ins.AddGlobalSocre_ByNormal(iActor, iValue, 0, 0, 0);
            }
        }
    }
    /// <summary>
    /// Adds damage taken; for player actors it goes into the third value argument of the global
    /// score.
    /// </summary>
    public void AddBattleCount_Tank(Actor iActor, int iValue)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].TotalTank += iValue;
            if (iActor.actorData.TeamType == eBattleTeam.T_Player)
            {
                Singleton<BattleCenter>.Ins.AddGlobalSocre_ByNormal(iActor, 0, 0, iValue, 0);
            }
        }
    }
    /// <summary>
    /// Adds healing done; for player actors it goes into the second value argument of the global
    /// score.
    /// </summary>
    public void AddBattleCount_Heal(Actor iActor, int iValue)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].TotalHeal += iValue;
            if (iActor.actorData.TeamType == eBattleTeam.T_Player)
            {
                Singleton<BattleCenter>.Ins.AddGlobalSocre_ByNormal(iActor, 0, iValue, 0, 0);
            }
        }
    }
    /// <summary>
    /// Counts an interrupt, and counts it per effect type when an effect is given, creating the
    /// per-type map on first use. A player's interrupt adds 1 to the fourth global score argument
    /// in global fights and is checked as a Break combo condition in NewCoBattle.
    /// </summary>
    public void AddBattleCount_Interup(TimeToEffect iEffect, Actor iActor)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].TotalInterupCount++;
            if (iEffect != null)
            {
                if (this.ActorBattleCount[iActor].InterupSkillType == null)
                {
                    this.ActorBattleCount[iActor].InterupSkillType = new Dictionary<int, int>();
                }
                if (this.ActorBattleCount[iActor].InterupSkillType.ContainsKey(iEffect.ToEffectType().effect))
                {
                    this.ActorBattleCount[iActor].InterupSkillType[iEffect.ToEffectType().effect]++;
                }
                else
                {
                    this.ActorBattleCount[iActor].InterupSkillType.Add(iEffect.ToEffectType().effect, 1);
                }
                if (iActor.actorData.TeamType == eBattleTeam.T_Player)
                {
                    if (Singleton<BattleCenter>.Ins.IsGlobalFight)
                    {
                        Singleton<BattleCenter>.Ins.AddGlobalSocre_ByNormal(iActor, 0, 0, 0, 1);
                    }
                    if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
                    {
                        Singleton<BattleCenter>.Ins.ComboRecord.CheckComboCondition(iEffect, CoBattleModule.CoEffectType.Break);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Counts a combo per effect type and in total; unlike the interrupt map, ComboSkillType is
    /// used as BattleCountData already holds it.
    /// </summary>
    public void AddBattleCount_Combo(TimeToEffect iEffect, Actor iActor)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            if (this.ActorBattleCount[iActor].ComboSkillType.ContainsKey(iEffect.ToEffectType().effect))
            {
                this.ActorBattleCount[iActor].ComboSkillType[iEffect.ToEffectType().effect]++;
            }
            else
            {
                this.ActorBattleCount[iActor].ComboSkillType.Add(iEffect.ToEffectType().effect, 1);
            }
            this.ActorBattleCount[iActor].TotalComboCount++;
        }
    }
    public void AddBattleCount_Counter(Actor iActor)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].TotalCounterCount++;
        }
    }
    public void AddBattleCount_Awake(Actor iActor)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].TotalAwakeCount++;
        }
    }
    public void AddBattleCount_ComboKillBoss(Actor iActor)
    {
        if (!(iActor == null))
        {
            this.CheckBattleCountState(iActor);
            this.ActorBattleCount[iActor].ComboKillBossCount++;
        }
    }
    /// <summary>
    /// True if any loaded enemy in any wave has eliteDisplay exactly 1, whereas SetChestToEnemy
    /// treats 1 or more as elite.
    /// </summary>
    public bool CheckIsBossSection()
    {
        bool result = false;
        foreach (int wave in this.actor_Enemy.Keys)
        {
            if (this.actor_Enemy[wave] != null)
            {
                for (int i = 0; i < this.actor_Enemy[wave].Length; i++)
                {
                    if (this.actor_Enemy[wave][i] != null)
                    {
                        if (this.actor_Enemy[wave][i].memberData.EliteData.eliteDisplay == 1)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            if (result)
            {
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Keeps per-actor cast counts: the first call for an actor creates its record with role and
    /// section IDs, active skills raise ActiveSkillsCount and awake skills raise UltraSkillCount,
    /// while other skill types only create the record.
    /// </summary>
    public void AddUseSkillRecord(Actor iActor, SkillEnum.eSkillType iUseType)
    {
        if (this.mActorSkillUseLog == null)
        {
            this.mActorSkillUseLog = new Dictionary<Actor, PVE_SkillUsage_ByRole>();
        }
        if (!this.mActorSkillUseLog.ContainsKey(iActor))
        {
            PVE_SkillUsage_ByRole pVE_SkillUsage_ByRole = new PVE_SkillUsage_ByRole();
            pVE_SkillUsage_ByRole.ActiveSkillsCount = 0;
            pVE_SkillUsage_ByRole.UltraSkillCount = 0;
            // The section ID is captured on the actor's first recorded cast and not updated
            // afterwards.
            pVE_SkillUsage_ByRole.RoleId = iActor.memberData.RoleMainID;
            pVE_SkillUsage_ByRole.SectionId = Singleton<BattleMapSystem>.Ins.GetSectionID();
            this.mActorSkillUseLog.Add(iActor, pVE_SkillUsage_ByRole);
        }
        if (iUseType == SkillEnum.eSkillType.active)
        {
            this.mActorSkillUseLog[iActor].ActiveSkillsCount++;
        }
        else if (iUseType == SkillEnum.eSkillType.awake)
        {
            this.mActorSkillUseLog[iActor].UltraSkillCount++;
        }
    }
    /// <summary>
    /// Returns the live dictionary, not a copy; BeforeInit replaces it with a new one, so a
    /// reference held across battles keeps the previous battle's records.
    /// </summary>
    public Dictionary<Actor, PVE_SkillUsage_ByRole> GetAllUseSkillRecord()
    {
        return this.mActorSkillUseLog;
    }
}
