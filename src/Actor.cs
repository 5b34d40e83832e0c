/*
 * Runs one battle actor. Update refreshes control locks from effects. NormalControl then finds,
 * chases and attacks a target, and lets the team auto-skill pick or the actor's AI choose skills.
 * Requests pass through UseActiveOrAwakeSkill and RealUseActiveOrAwakeSkill into BeforeUseSkill,
 * which picks the concrete skill from the m_use* flags and the hit count, pays mana and HP, and
 * starts a coroutine for the instant, cast, counter-stance or thorn-shield start type. UseSkill
 * plays the skill, spawns vfx with hit checks and pauses other actors' time for presentations.
 * CompleteSkill clears the shared skill flags, restores UI and time, chains awakeSub after awake
 * and fires any stored AI callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using static SkillEnum;
using UnityEngine;

/// <summary>
/// 角色物件
/// </summary>
public class Actor : ActorBase
{
    /// <summary>
    /// 移動目標點
    /// </summary>
    public Vector3 MoveTargetPoint;
    /// <summary>
    /// 攻擊標的
    /// </summary>
    public Actor AtkTagetActor;
    /// <summary>
    /// 基本初始化是否已完成
    /// </summary>
    public bool InitIsDone;
    /// <summary>
    /// 最後攻擊時間 用於計算模型攻速
    /// </summary>
    private float lastAtkTime;
    /// <summary>
    /// 角色正在使用技能嗎
    /// </summary>
    public bool m_useingSkill;
    /// <summary>
    /// 角色要使用主動技能嗎
    /// </summary>
    public bool m_useActiveSkill;
    /// <summary>
    /// 角色要使用奧義技能嗎
    /// </summary>
    public bool m_useAwakeSkill;
    /// <summary>
    /// 角色要使用奧義Sub技能嗎
    /// </summary>
    public bool m_useAwakeSubSkill;
    /// <summary>
    /// 角色要使用血量變化技能嗎
    /// </summary>
    public bool m_useStep2Skill;
    /// <summary>
    /// 角色是否允許操作行為
    /// </summary>
    private bool m_CanControlActor;
    /// <summary>
    /// 角色可再次操作的時間
    /// </summary>
    private float m_CanControlTime;
    /// <summary>
    /// 讀條技能施展中的特效
    /// </summary>
    public GameObject m_spellEffect = null;
    /// <summary>
    /// 角色正在使用的技能特效
    /// </summary>
    public GameObject m_nowUseSkillVfx = null;
    /// <summary>
    /// 技能要施放目標
    /// </summary>
    private Actor[] mSkillTarget;
    /// <summary>
    /// 操作角色所需要的時間
    /// </summary>
    public float ActorCtrlTime;
    /// <summary>
    /// 前端AI 第一步戰法點
    /// </summary>
    private int mAI_Step1_Mana;
    /// <summary>
    /// Second mana threshold for choosing the auto-skill AI step. Init fills it from battle
    /// settings by team and battle type. CheckAutoUseSkill reads it, and team mana above this value
    /// selects Step3, the last step.
    /// </summary>
    private int mAI_Step2_Mana;
    /// <summary>
    /// 是否完全準備好動作
    /// </summary>
    public bool mIsCanFight;
    /// <summary>
    /// 道具使用者
    /// </summary>
    public bool mIsTool;
    /// <summary>
    /// 黏奧技的技能
    /// </summary>
    const string mBuffSKill_Str = "Buff_Skill";
    /// <summary>
    /// Instance of the Buff_Skill resource. Init creates it under Main_Root and leaves it inactive.
    /// UseSkill switches it off and on again when an active skill with a pre-skill vfx starts, and
    /// checks it for null first because a failed load leaves it unset.
    /// </summary>
    public GameObject mBuffSkill_Go;
    /// <summary>
    /// 是否有暫定模式停止
    /// </summary>
    public bool IsTurtoriseStop;
    /// <summary>
    /// 保存ai執行後的行動
    /// </summary>
    private Action mAICallBack;
    /// <summary>
    /// 保存一般攻擊次數
    /// </summary>
    public int normalAtkCount = 0;
    /// <summary>
    /// 保存是否暴擊
    /// </summary>
    private bool mCriticalAtk = false;
    /// <summary>
    /// 計時器
    /// </summary>
    public float SpellTime;
    /// <summary>
    /// 預讀條時間
    /// </summary>
    public float NeedToSpellTime;
    /// <summary>
    /// 讀條技能開關
    /// </summary>
    public bool spellingSkill = false;
    /// <summary>
    /// 反擊持有最長時間
    /// </summary>
    public float CounterCanHoldTime;
    /// <summary>
    /// 反擊持有時間
    /// </summary>
    public float CounterHoldTime;
    /// <summary>
    /// 是否持有反擊狀態
    /// </summary>
    public bool needHoldCounter = false;
    /// <summary>
    /// 荊棘盾技能次數
    /// </summary>
    public int ThornsSkillKeepCount = 0;
    /// <summary>
    /// 是否是荊棘盾狀態
    /// </summary>
    public bool mThornsSkill = false;
    /// <summary>
    /// 是否要發動荊棘盾技能
    /// </summary>
    public bool mIsUseThornsSkill = false;
    /// <summary>
    /// 保存 會觸發荊棘盾的攻擊
    /// </summary>
    public SkillEnum.eSkillType m_TempThornSkill = SkillEnum.eSkillType.normalAtk;
    /// <summary>
    /// 技能持續時間
    /// </summary>
    public float SkillKeepTime;
    /// <summary>
    /// 技能可持續時間
    /// </summary>
    public float SkillCanKeepTime;
    /// <summary>
    /// 被攻擊技能中斷紀錄
    /// </summary>
    public Dictionary<int, int> BeCancelSkillRecord = new Dictionary<int, int>();
    /// <summary>
    /// 被打記錄
    /// </summary>
    public Dictionary<int, int> BeCastSkill = new Dictionary<int, int>();
    /// <summary>
    /// 最後使用技能
    /// </summary>
    public SkillEnum.eSkillType m_LastUseSkill = SkillEnum.eSkillType.none;
    /// <summary>
    /// 現在使用的技能
    /// </summary>
    public SkillEnum.eSkillType m_NowUseSkill = SkillEnum.eSkillType.none;
    /// <summary>
    /// 特效前角色進前的特效
    /// </summary>
    public GameObject mBeforeVfxGo = null;
    /// <summary>
    /// 劇情劇本時間計數器
    /// </summary>
    private float mScriptRunSpeed = 100;
    /// <summary>
    /// 存放技能特效
    /// </summary>
    public Dictionary<string, GameObject> mVfxObjPool = new Dictionary<string, GameObject>();
    /// <summary>
    /// AI指定的動畫狀態
    /// </summary>
    public string mAIAnimaState = string.Empty;
    /// <summary>
    /// AI指定的動畫Trigger
    /// </summary>
    public string mAITriggerStr = string.Empty;

    /// <summary>
    /// 檢查 特特效物件池裡面是否有東西
    /// </summary>
    /// <param name="iName"></param>
    /// <returns></returns>
    public bool IsContainVfxObj(string iName)
    {
        // A missing name gets a null placeholder. True means a pooled instance is ready, and the
        // taker must set its slot to null.
        if (mVfxObjPool == null)
        {
            mVfxObjPool = new Dictionary<string, GameObject>();
        }
        //檢查是否有儲存但是 等於 NULL
        if (mVfxObjPool.ContainsKey(iName))
        {
            // A key whose slot is null was pooled earlier and has since been taken by a user. It
            // reports empty without adding the key again, so the caller loads a fresh copy.
            if (mVfxObjPool[iName] == null)
            {
                return false;
            }
            return true;
        }
        else
        {
            //沒有就建立個骨肉
            mVfxObjPool.Add(iName, null);
        }
        // Reached for a new name, after its null slot has been added, and for a name whose slot is
        // currently empty.
        return false;
    }

    /// <summary>
    /// 反獨你的特效到物件池裡放
    /// </summary>
    /// <param name="iGameObj"></param>
    public void SetToVfxPool(GameObject iGameObj)
    {
        // Timer and hit-check components are removed so a reused vfx does not time out or hit
        // again. It is parked far off-screen, and only one instance is kept per name.
        if (!IsContainVfxObj(iGameObj.name))
        {
            SWP_TimedGameObject tSWPObj = iGameObj.GetComponent<SWP_TimedGameObject>();
            if (tSWPObj != null)
            {
                UnityEngine.Object.Destroy(tSWPObj);
            }
            SkillCheck tCheck = iGameObj.GetComponent<SkillCheck>();
            if (tCheck != null)
            {
                UnityEngine.Object.Destroy(tCheck);
            }
            iGameObj.transform.position = new Vector3(-9000.0f, -9000.0f, -9000.0f);
            if (Singleton<BattleCenter>.Ins.BattleResRoot != null)
            {
                // Parenting under the battle resource root detaches the vfx from this actor's
                // bones, so moving, hiding or destroying the actor does not carry the pooled
                // object along. Without that root the object keeps its current parent.
                iGameObj.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);
            }
            iGameObj.SetActive(false);
            // The pool key is the object's name. Callers rename new instances to their resource
            // name, so pooled and freshly loaded instances of one resource share the same key.
            mVfxObjPool[iGameObj.name] = iGameObj;
        }
        else
        {
            GameObject.Destroy(iGameObj);
        }
    }

    /// <summary>
    /// Start clears the flag before Init, so Init always runs here, even if another component
    /// already called Init before this object's Start.
    /// </summary>
    private void Start()
    {
        InitIsDone = false;
        Init();
    }
    /// <summary>
    /// 初始化 角色
    /// </summary>
    public override void Init()
    {
        // Init runs once. Later calls return early.
        if (InitIsDone)
        {
            return;
        }

        // The base initialisation runs before the root checks, which read myRoots.
        base.Init();

        // Missing roots are only logged, and Init carries on with the rest of its setup.
        if (myRoots == null)
        {
            Debug.LogError(gameObject.name + "的 ActorRoots 為空~!!");
        }
        else
        {
            if (myRoots.Head_Root == null)
            {
                Debug.LogError(gameObject.name + "的 myRoots.Head_Root 為空~!!");
            }
            if (myRoots.Main_Root == null)
            {
                Debug.LogError(gameObject.name + "的 myRoots.Main_Root 為空~!!");
            }
            if (myRoots.UI_Root == null)
            {
                Debug.LogError(gameObject.name + "的 myRoots.UI_Root 為空~!!");
            }
            if (myRoots.Target_Root != null)
            {
                // The damage trigger is added to the Target_Root object and bound to this actor.
                // The same trigger is handed to the move controller below and used by
                // GetActorColliderRadius for its radius.
                mCollider = myRoots.Target_Root.gameObject.AddComponent<ActorDMGTrigger>();
                mCollider.Init(this);
            }
            else
            {
                Debug.LogError(gameObject.name + "的 myRoots.Target_Root 為空~!!");
            }
        }

        if (myAnimator != null)
        {
            if (actorData != null)
            {
                // Passing null writes actorData.AtkSpeed into the AtkSpeed float of the actor's
                // own animator, so attack animations play at the actor's attack speed from the
                // start.
                SetActorAtkSpd(null);
                GetAllAnimatorState(); // 抓共通的 Controler裡的狀態Name(用於播放動畫)
            }
            else
            {
                Debug.LogError("actorData == NULL~!! 找小強~!!");
            }
        }

        // Hidden NPCs get no movement, wave events, buff vfx or AI mana thresholds.
        if (actorData.TeamType != eBattleTeam.T_HidenNpc)
        {
            // The move controller is added only when none exists, so an actor that already carries
            // one keeps it.
            if (mMove_Ctrl == null)
            {
                mMove_Ctrl = gameObject.AddComponent<NewActorMoveController>();
            }

            // The controller receives the damage trigger created above and the actor's time group
            // ID.
            mMove_Ctrl.Init(this, mCollider, actorData.TimeGroupID);

            // The seat number indexes the area formation points, so it must stay within that list.
            MoveTargetPoint = AC.ChangeAreaFormation.Points[actorData.SeatNumber].position;
            // ChangeAreaEvent runs at each wave or area change, and EndBattleWantToDo runs when
            // the battle ends. SetIsDead removes the wave handler again, so dead actors skip the
            // area-change reset.
            BC.AddChangeWaveEvent(new Action(ChangeAreaEvent));
            BC.AddEndBattleEvent(new Action(EndBattleWantToDo));

            // Places the actor's objects on the Actor layer at start. Awake and awakeSub
            // presentations later move them to AwakeSkill, and the end of the presentation moves
            // them back to Actor.
            ChangeGameObjToLayer(m_NowUseSkill, "Actor", this, true);

            // The resource named by mBuffSKill_Str is loaded once per actor. A missing resource
            // leaves mBuffSkill_Go null, and UseSkill checks for that before using it.
            UnityEngine.Object tBuffO = Singleton<AssetCreatorModule>.Ins.LoadForBattle(mBuffSKill_Str, null);

            if (tBuffO != null)
            {
                mBuffSkill_Go = BC.InstantiateObj(tBuffO, myRoots.Main_Root.position, myRoots.Main_Root.rotation);
                mBuffSkill_Go.SetActive(false);
                mBuffSkill_Go.transform.SetParent(myRoots.Main_Root);
            }
            // Players always use the player thresholds. Other teams use the global enemy
            // thresholds in global and YiMo fights and the normal enemy thresholds everywhere
            // else.
            if (actorData.TeamType == eBattleTeam.T_Player)
            {
                mAI_Step1_Mana = BC.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step1_Mana);
                mAI_Step2_Mana = BC.GetBattleSettingValue(eBattleSettingsData.BattleAI_Step2_Mana);
            }
            else
            {
                if (BC.IsGlobalFight || BC.thisBattleType == eBattleType.YiMoBattle)
                {
                    mAI_Step1_Mana = BC.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_Step1_Mana);
                    mAI_Step2_Mana = BC.GetBattleSettingValue(eBattleSettingsData.Battle_Global_E_Step2_Mana);
                }
                else
                {
                    mAI_Step1_Mana = BC.GetBattleSettingValue(eBattleSettingsData.Battle_E_Step1_Mana);
                    mAI_Step2_Mana = BC.GetBattleSettingValue(eBattleSettingsData.Battle_E_Step2_Mana);
                }
            }
        }

        // These runtime flags are reset when Init runs, so an actor never starts marked as ready
        // to fight, as a tool user or as stopped by the tutorial.
        mIsCanFight = false;
        mIsTool = false;
        InitIsDone = true;
        IsTurtoriseStop = false;
        m_NowUseSkill = SkillEnum.eSkillType.none;
        m_LastUseSkill = SkillEnum.eSkillType.none;
        // The vfx pool is emptied at the end of Init, so nothing pooled before this call is kept.
        mVfxObjPool = new Dictionary<string, GameObject>();
    }

    private void ChangeAreaEvent()
    {
        // Whatever the actor is doing ends when the area changes. A cast is cancelled with a
        // partial mana refund, a thorn shield is stopped, and anything else is completed through
        // CompleteSkill.
        if (nowState == eActorState.Spell)
        {
            CancleSpellByMyself();
        }
        else if (nowState == eActorState.Thorn)
        {
            CancleThornsByMyself();
        }
        else
        {
            CompleteSkill();
        }
        // Both targets are cleared, so NormalControl searches afresh in the new area instead of
        // chasing an actor from the old one.
        SkillTarget = null;
        AtkTagetActor = null;
        if (actorData.TeamType != eBattleTeam.T_Player)
        {
            // Non-player teams lose all their mana when the area changes.
            AC.AddMana(-AC.GetMaxMana(actorData.TeamType), actorData.TeamType);
        }
        // Only living actors have their debuffs cleared between areas.
        if (!IsDead)
        {
            Singleton<SkillEffectManager>.Ins.ClearActorDebuff(this);
        }
        // Enemies do not heal between areas. Players and every other team recover Total_HPRcv.
        if (actorData.TeamType != eBattleTeam.T_Enemy)
        {
            AC.HealToActor(this, actorData.Total_HPRcv);
        }
        // Every team then gains its Total_MPRcv mana. For non-player teams this gain comes after
        // the full drain above.
        AC.AddMana(actorData.Total_MPRcv, actorData.TeamType);
    }

    private void EndBattleWantToDo()
    {
        // Outside phase 2 the awake state is switched off, and the true argument also moves the
        // animator back to the phase01 animation.
        if (!IsStep2)
        {
            SetAwakeingState(false, true);
        }
        // All four roots are hidden at battle end, which hides the model, the hit target, the head
        // marker and the UI anchor.
        if (myRoots != null)
        {
            myRoots.Main_Root.gameObject.SetActive(false);
            myRoots.Target_Root.gameObject.SetActive(false);
            myRoots.Head_Root.gameObject.SetActive(false);
            myRoots.UI_Root.gameObject.SetActive(false);
        }

        // Enemies are hidden at battle end except in global, YiMo and NewCo battles.
        if (actorData.TeamType == eBattleTeam.T_Enemy
            && !Singleton<BattleCenter>.Ins.IsGlobalFight
            && Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.YiMoBattle
            && Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.NewCoBattle
            && this != null && gameObject != null && transform != null)
        {
            gameObject.SetActive(false);
        }
        // Effects are cleared for every team, including enemies that stay visible.
        Singleton<SkillEffectManager>.Ins.ClearActorEffect(this);
    }

    /// <summary>
    /// 每幀更新角色行為
    /// </summary>
    public virtual void Update()
    {
        if (BC == null || AC == null)
        {
            return;
        }
        // Battle pause and a zero time scale stop movement before any other logic runs.
        if (BC.ActorPasueTime)
        {
            if (mMove_Ctrl != null)
            {
                mMove_Ctrl.Stop();
            }
            return;
        }
        if (mTimeObject != null && mTimeObject.fCurrentSpeedPercent <= 0.0f)
        {
            if (mMove_Ctrl != null)
            {
                mMove_Ctrl.Stop();
            }
            return;
        }
        // Hidden NPCs leave Update here in every case, so none of the control, attack or
        // kept-skill logic below runs for them.
        if (actorData.TeamType == eBattleTeam.T_HidenNpc)
        {
            if (BC.IsGlobalFight || BC.thisBattleType == eBattleType.NewCoBattle)
            {
                HidenNpcOnGlobalFight();
            }
            else
            {
                if (BC.thisBattleType == eBattleType.Experiment)
                {
                    return;
                }
                Debug.LogError("未處理到影藏NPC類型請檢察~!! 目前的戰鬥類型為 : " + BC.thisBattleType);
            }
            return;
        }
        // ActorCtrlTime is refreshed before the death and state checks, so it keeps tracking
        // battle time even for idle actors. NormalControl and CompleteSkill compare it with
        // lastAtkTime to space attacks.
        ActorCtrlTime = BC.GetBattleTime();
        if (!InitIsDone || IsDead)
        {
            return;
        }
        // Only the ChangeArea and Fighting states drive the actor. Other states, such as before or
        // after the battle, leave it standing.
        if (BC.GetBattleState() != BattleState.ChangeArea && BC.GetBattleState() != BattleState.Fighting)
        {
            return;
        }
        // Wave 0 means the actor acts in every wave.
        if (BC.GetCurrentWave() != actorData.wave && actorData.wave != 0)
        {
            return;
        }
        // The control lock is refreshed every frame before any movement or attack decision, so a
        // stun or freeze applied this frame already blocks NormalControl.
        CheckControlDebuff();
        // The control check runs before the script-speed check, so locks keep updating while the
        // script is stopped.
        if (ScriptRunSpeed == 0.0f)
        {
            return;
        }
        // During an area change, actors move even when their control is locked.
        if (GetCanControllActor() || BC.GetBattleState() == BattleState.ChangeArea)
        {
            // In a tutorial, an actor with IsTurtoriseStop set skips its normal control but still
            // runs the kept-skill update below.
            if (!Singleton<BattleCenter>.Ins.GetIsTurtorial() || !IsTurtoriseStop)
            {
                NormalControl();
            }
        }
        // A kept or thorn skill ends early when all its targets are dead. Otherwise the actor
        // keeps facing its target.
        if (m_NowUseSkill != eSkillType.none || mThornsSkill)
        {
            // SkillCanKeepTime is positive only for kept skills and thorn shields, which
            // AddSkillCheckToObj and Thorns set up.
            if (SkillCanKeepTime > 0.0f)
            {
                if (ScriptRunSpeed != 0.0f && SkillCanKeepTime >= 0.0f)
                {
                    // SkillKeepTime drops by the scaled frame time. The wait loop in Thorns reads
                    // it to close the shield when it reaches zero.
                    SkillKeepTime -= Time.deltaTime;
                    if (CheckTargetAllDead())
                    {
                        CompleteSkill();
                    }
                    else if (mMove_Ctrl != null && AtkTagetActor != null)
                    {
                        mMove_Ctrl.Stop(AtkTagetActor);
                    }
                }
                // Each frame of a kept skill checks whether an enemy holds a counter stance.
                // CheckCounterSkill acts only on active and loop skills.
                CheckCounterSkill(m_NowUseSkill);
            }
        }
    }

    private void HidenNpcOnGlobalFight()
    {
        if (BC.GetBattleState() != BattleState.Fighting)
        {
            return;
        }
    }

    public void HidenNpcOnExperiment()
    {
    }

    /// <summary>
    /// 角色的技能目標
    /// </summary>
    public Actor[] SkillTarget
    {
        // Set by SelectSkillTarget when a skill starts, or replaced by the single attacker in
        // counter and thorn retaliation. CheckTargetAllDead counts a null array as all dead.
        get
        {
            return mSkillTarget;
        }
        set
        {
            mSkillTarget = value;
        }
    }
    /// <summary>
    /// 是否能施法
    /// </summary>
    public bool CanCastSkill
    {
        // Outside the two setup states, casting needs control not locked by CheckControlDebuff and
        // neither general nor active-skill silence.
        get
        {
            if (BC.GetBattleState() == BattleState.CooperationBattle ||
                BC.GetBattleState() == BattleState.StartBattle)
            {
                return true;
            }
            // In CooperationBattle and StartBattle, casting is always allowed.
            return m_CanControlActor && !Silence && !actorData.IsSilentActive;
        }
    }
    /// <summary>
    /// 戰鬥管理物件
    /// </summary>
    public BattleCenter BC { get { return Singleton<BattleCenter>.Ins; } }
    /// <summary>
    /// 角色管理物件
    /// </summary>
    public ActorController AC { get { return Singleton<ActorController>.Ins; } }
    /// <summary>
    /// 判斷是否暫停繼續扣血中
    /// </summary>
    public float ScriptRunSpeed
    {
        get { return mScriptRunSpeed; }
        // Update, SpellSkill, CounterAtk and UseSkill treat 0 as a stopped timeline and any other
        // value as running. The field starts at 100.
        set
        {
            mScriptRunSpeed = value;
        }
    }

    /// <summary>
    /// 刷新持續效果
    /// </summary>
    private void CheckControlDebuff()
    {
        // Control starts allowed and is switched off by a frozen animator or by any listed lock
        // effect.
        bool tNewCanControlActor = true;
        // An animator speed of 0 means the actor is frozen by time control, so the effect list is
        // not scanned and control stays off.
        if (myAnimator.speed == 0)
        {
            tNewCanControlActor = false;
        }
        if (tNewCanControlActor)                // 若以上都完成才需要做深入檢查
        {
            // The list holds this actor's timed effects from SkillEffectManager. A null list means
            // no effects, so control stays allowed.
            List<TimeToEffect> tEffectList = Singleton<SkillEffectManager>.Ins.GetActorEffectList(this);
            if (tEffectList != null)
            {
                for (int i = 0; i < tEffectList.Count; i++)
                {
                    // Effects already cancelled by another skill, such as a removed thorn shield,
                    // do not lock control.
                    if (tEffectList[i].BeOtherSkillCancle) continue;

                    // Stone and freeze effects lock control and extend the lock time but play no
                    // animation here.
                    switch (tEffectList[i].ToEnum_SkillEffect())
                    {
                        case eSkillEffectTypeData.STONE_EL:
                        case eSkillEffectTypeData.STONE_L:
                        case eSkillEffectTypeData.STONE_M:
                        case eSkillEffectTypeData.Freeze_EL:
                        case eSkillEffectTypeData.Freeze_L:
                        case eSkillEffectTypeData.Freeze_M:
                        case eSkillEffectTypeData.Freeze:
                        case eSkillEffectTypeData.STONE:
                            if (tNewCanControlActor) tNewCanControlActor = false;
                            // The effect's EndTime becomes the control time. An effectTime of zero
                            // or below makes the lock endless in SetCanControlTime.
                            SetCanControlTime(tEffectList[i].EndTime, tEffectList[i].skillEffect.effectTime);
                            break;
                        case eSkillEffectTypeData.KnockFly:
                        case eSkillEffectTypeData.KnockAway:
                            bool tNeedMove = true;
                            // Any KnockAwayRes effect on the actor removes the displacement, but
                            // the knock animation and the control lock still apply.
                            foreach (TimeToEffect T2E in tEffectList)
                            {
                                if (T2E.ToEnum_SkillEffect() == eSkillEffectTypeData.KnockAwayRes)
                                {
                                    tNeedMove = false;
                                    break;
                                }
                            }
                            // The actor turns to face the actor that caused the knock.
                            transform.forward = tEffectList[i].FromActor.transform.position - transform.position;
                            float tKnackTime = tEffectList[i].skillEffect.GetEffectTime();
                            float tStopTime = tEffectList[i].StartTime + tKnackTime;
                            // LastKnackTime is the remaining knock time, the start time plus the
                            // duration minus the manager's current time. For example, a knock
                            // started at 10 s lasting 2 s, read at 10.4 s, leaves 1.6 s.
                            float LastKnackTime = tStopTime - Singleton<SkillEffectManager>.Ins.GetNowTime();
                            if (tEffectList[i].ToEnum_SkillEffect() == eSkillEffectTypeData.KnockAway)
                            {
                                // KnockAwayDelayTime is stored in milliseconds, so 500 gives 0.5
                                // s.
                                float tDelayStop = BC.GetBattleSettingValue(eBattleSettingsData.KnockAwayDelayTime) / 1000f;
                                // KnockAway plays the StatusKnock animation state.
                                PlayAnimatorAndChangeState(eActorState.StatusKnock);
                                // The push is applied only while more than 75% of the knock time
                                // remains. For example, a 2 s knock with 1.6 s left gives 0.8 and
                                // pushes. KnockAway also needs more time left than the configured
                                // delay, which is set in milliseconds.
                                if (tNeedMove && (LastKnackTime / tKnackTime) > 0.75f && LastKnackTime > tDelayStop)
                                {
                                    // This runs again on every frame the condition holds, so the
                                    // push continues through the first quarter of the knock time.
                                    mMove_Ctrl.BeKnockAway();
                                }
                            }
                            else
                            {
                                // KnockFly uses the StatusKnockAway state and has no delay
                                // condition on its push.
                                PlayAnimatorAndChangeState(eActorState.StatusKnockAway);
                                if (tNeedMove && (LastKnackTime / tKnackTime) > 0.75f)
                                {
                                    mMove_Ctrl.BeKnockAway();
                                }
                            }

                            if (tNewCanControlActor) tNewCanControlActor = false;
                            SetCanControlTime(tEffectList[i].EndTime, tEffectList[i].skillEffect.effectTime);
                            break;
                        case eSkillEffectTypeData.Stun:
                            // Stun and KnockDown replay their status animation on every frame the
                            // effect is listed and lock control until its end time.
                            PlayAnimatorAndChangeState(eActorState.StatusStun);
                            if (tNewCanControlActor) tNewCanControlActor = false;
                            SetCanControlTime(tEffectList[i].EndTime, tEffectList[i].skillEffect.effectTime);
                            break;
                        case eSkillEffectTypeData.KnockDown:
                            PlayAnimatorAndChangeState(eActorState.StatusKnockDown);
                            if (tNewCanControlActor) tNewCanControlActor = false;
                            SetCanControlTime(tEffectList[i].EndTime, tEffectList[i].skillEffect.effectTime);
                            break;
                    }
                }
            }
        }
        // Forced movement resumes only once no lock effect is left this frame.
        m_CanControlActor = tNewCanControlActor;
        if (m_CanControlActor)
        {
            mMove_Ctrl.ResumeForceMove();
        }
    }

    /// <summary>
    /// 設置 可操作角色時間 (可空)
    /// </summary>
    /// <param name="iTime">可操作時間</param>
    /// <param name="iEffect">持續時間旗標</param>
    public void SetCanControlTime(float iTime, float iEffect)
    {
        // A negative control time means the lock has no end. Once set, it is never overwritten
        // here, and a later timed effect cannot shorten it.
        if (m_CanControlTime < 0f)
        {
            return;
        }

        // An effect with no positive duration makes the lock endless. Otherwise the latest end
        // time wins.
        if (iEffect > 0.0f)
        {
            // A later end time extends the lock, and an earlier one is ignored. For example, locks
            // ending at 10 s and 8 s leave the control time at 10 s.
            if (m_CanControlTime < iTime)
            {
                m_CanControlTime = iTime;
            }
        }
        else
        {
            m_CanControlTime = -1;
        }
    }
    /// <summary>
    /// 計算顯示用暈眩時間
    /// </summary>
    /// <returns></returns>
    public string GetCanControlTimeStr()
    {
        // An endless lock shows the localised infinity text instead of a number.
        if (m_CanControlTime < 0)
        {
            return Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.infinity_format);
        }
        else
        {
            // The remaining lock time is clamped at 0, so an expired lock shows 0 rather than a
            // negative value.
            float tNewTime = (m_CanControlTime - Singleton<BattleCenter>.Ins.GetBattleTime());

            tNewTime = Mathf.Max(0, tNewTime);

            // The clamped seconds go through BattleFormula.FloatToInt, so the label shows a whole
            // number.
            return BattleFormula.FloatToInt(tNewTime).ToString();
        }
    }

    /// <summary>
    /// 角色正常操作控制
    /// </summary>
    public virtual void NormalControl()
    {
        // A missing target sends story and experiment players to the next area and PVP actors
        // straight into the fight. Story and experiment enemies wait.
        if (AtkTagetActor == null || AtkTagetActor.gameObject == null)
        {
            // mIsCanFight stays false while there is no target. This also keeps the actor out of
            // the candidate list in CheckAutoUseSkill.
            mIsCanFight = false;
            // Area movement happens only in the ChangeArea state. Battle types other than story,
            // experiment and the two PVP types only search for a target here.
            if (BC.GetBattleState() == BattleState.ChangeArea)
            {
                if (BC.thisBattleType == eBattleType.Stroy || BC.thisBattleType == eBattleType.Experiment)
                {
                    if (actorData.TeamType == eBattleTeam.T_Enemy)
                    {
                        return;
                    }
                    MoveToNextArea();
                }
                else if (BC.thisBattleType == eBattleType.PVP ||
                         BC.thisBattleType == eBattleType.WuDouPVP)
                {
                    PVPMoveArea();
                }
            }

            // The search runs after any movement, so an actor walking to the next area still picks
            // up an enemy within 5 units, and that switches the battle to Fighting.
            SearchAtkTarget();
        }
        else
        {
            // A dead target is dropped, and the nearest living enemy becomes the next move point.
            if (AtkTagetActor.IsDead)
            {
                mIsCanFight = false;
                AtkTagetActor = null;
                // SerchMoveTarget only yields a move point here. AtkTagetActor stays null, and
                // SearchAtkTarget assigns the next target on a later frame.
                Actor tTarget = SerchMoveTarget();
                if (tTarget != null && tTarget.gameObject != null)
                {
                    MoveTargetPoint = tTarget.GetPos();
                }
            }
            else
            {
                // Distance is measured between the transform positions of the two actors.
                float distance = Vector3.Distance(GetPos(), AtkTagetActor.GetPos());
                // Both collider radii get a 2.5% margin before the range check. Two radii of 0.5
                // subtract 1.025 from the centre distance.
                float tActorColR = GetActorColliderRadius() * 1.025f + AtkTagetActor.GetActorColliderRadius() * 1.025f;
                distance -= tActorColR;
                // While a skill is in use the actor does not chase its target, even when the
                // target is out of range.
                if (distance >= memberData.AtkRange && !m_useingSkill)
                {
                    mIsCanFight = false;
                    MoveToEnemy();
                }
                else
                {
                    // In range, or while a skill is in use, the actor stops and faces its target,
                    // and the attack logic below may run.
                    mIsCanFight = true;
                    mMove_Ctrl.Stop(AtkTagetActor);
                    // A running MoveFight animation switches back to the fight standby pose once
                    // the actor arrives.
                    if (nowState == eActorState.MoveFight)
                    {
                        PlayAnimatorAndChangeState(eActorState.StandbyFight);
                    }

                    // Review mode drives skills through ReviewSkill, so no automatic skill or
                    // attack starts here.
                    if (!BC.ReviewMode)
                    {
                        // Only actors without their own AI run the team auto-skill pick. It may
                        // make any suitable ally cast, not just this actor.
                        if (actorData.AI == null)
                        {
                            CheckAutoUseSkill();
                        }

                        // The base interval is memberData.GCD. It is used as it is only when the
                        // attack speed branch below replaces it.
                        float tGCD = memberData.GCD;
                        if (actorData.AtkSpeed > 0)
                        {
                            // The attack interval shrinks with attack speed. For example, GCD 2
                            // and AtkSpeed 1.25 give 1.6 s between attacks. An attack speed of
                            // zero or below sets the interval to int.MaxValue, so no attack
                            // starts.
                            tGCD = memberData.GCD / actorData.AtkSpeed;
                        }
                        else
                        {
                            tGCD = int.MaxValue;
                        }
                        // An attack starts once more than tGCD has passed since lastAtkTime.
                        // CompleteSkill and a caught counter reset lastAtkTime. A skill in use or
                        // an open thorn shield blocks new attacks.
                        if (ActorCtrlTime - lastAtkTime > tGCD && !m_useingSkill && !mThornsSkill)
                        {
                            // Without AI the actor requests a normal attack. BeforeUseSkill may
                            // still turn it into a loop once the hit count reaches AtkCount.
                            if (actorData.AI == null)
                            {
                                BeforeUseSkill(eSkillType.normalAtk);
                            }
                            else
                            {
                                //如果端有AI 話由 AI 判斷大絕
                                if (BC.AutoFight)
                                {
                                    // With auto fight on, the AI decides the next step for every
                                    // team.
                                    actorData.AI.UpdateAIStep();
                                }
                                else
                                {
                                    // With auto fight off, enemy AI still decides. Player actors
                                    // with AI fall back to plain normal attacks and leave skills
                                    // to the player.
                                    if (actorData.TeamType == eBattleTeam.T_Enemy)
                                    {
                                        actorData.AI.UpdateAIStep();
                                    }
                                    else
                                    {
                                        BeforeUseSkill(eSkillType.normalAtk);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
    }

    private void CheckAutoUseSkill()
    {
        // Global_Attack NPC teams and running awake sequences get no auto skills.
        if (BC.thisBattleType == eBattleType.Global_Attack &&
            actorData.TeamType == eBattleTeam.T_NPC)
        {
            return;
        }

        if (BC.GetIsUseAwake())
        {
            return;
        }

        // When IsNeedChangeToPhase2 reports a trigger, it has already requested the step2 skill,
        // and the auto pick waits for a later frame.
        if (IsNeedChangeToPhase2())
        {
            return;
        }

        // Auto skills run for every team in auto fight. Otherwise only enemies pick skills here.
        bool CheckUseSkill = false;
        if (BC.AutoFight)
        {
            CheckUseSkill = true;
        }
        else
        {
            CheckUseSkill = actorData.TeamType == eBattleTeam.T_Enemy;
        }

        if (CheckUseSkill)
        {
            int tUseMP = 0;
            // The pick runs only while the team's check state is off.
            if (!AC.GetCheckState(actorData.TeamType))
            {
                eSkillType tNewSkillType = eSkillType.none;
                // The mana thresholds pick the AI step. Mana at or below Step1_Mana gives Step1,
                // at or below Step2_Mana gives Step2, and above gives Step3.
                if (AC.GetNowManaByCost(actorData.TeamType) <= mAI_Step1_Mana)
                {
                    // For example, with Step1_Mana 3 and Step2_Mana 6, a mana value of 5 fails the
                    // first test and passes the second, so Step2 is asked for a skill.
                    tNewSkillType = AC.GetAutoUseSkill(this, ActorController.eBattleAIStep.Step1, actorData.TeamType);
                }
                else if (AC.GetNowManaByCost(actorData.TeamType) <= mAI_Step2_Mana)
                {
                    tNewSkillType = AC.GetAutoUseSkill(this, ActorController.eBattleAIStep.Step2, actorData.TeamType);
                }
                else
                {
                    tNewSkillType = AC.GetAutoUseSkill(this, ActorController.eBattleAIStep.Step3, actorData.TeamType);
                }

                // GetAutoUseSkill returns none when its step has nothing to use, and the method
                // stops without a cast.
                if (tNewSkillType == eSkillType.none)
                {
                    return;
                }

                // Candidates come from this actor's own team, so the caster may be any ready ally
                // rather than the actor running this method.
                Actor[] tActors = AC.GetActorsByTeamType(actorData.TeamType, eTargetTeam.Our);
                List<Actor> tUseActors = new List<Actor>();
                if (tActors == null)
                {
                    return;
                }
                foreach (Actor actor in tActors)
                {
                    // Candidates are allies that are alive, not silenced, in range, not frozen or
                    // stoned, not using a skill, without their own AI, and whose wanted skill is
                    // off cooldown.
                    if (actor != null && !actor.IsDead && !actor.Silence)
                    {
                        if (actor.GetIsCanFight() && !actor.actorData.IsFreeze && !actor.actorData.IsStone && !actor.GetIsUseSkill()
                            && actor.actorData.AI == null)
                        {
                            // For an active pick, a candidate needs an active skill, its cooldown
                            // passed and no active-skill silence.
                            if (tNewSkillType == eSkillType.active)
                            {
                                if (actor.GetActorTargetSkillData(eSkillType.active) != null
                                    && BC.GetBattleTime() >= actor.actorData.NextActiveSkillTime
                                    && !actor.actorData.IsSilentActive)
                                {
                                    tUseActors.Add(actor);
                                }
                            }
                            else if (tNewSkillType == eSkillType.awake)
                            {
                                // For an awake pick, actors with an awake or awakeSub skill need
                                // the awake cooldown passed and no awake silence. Actors with
                                // neither fall back to the active-skill test.
                                if (actor.GetActorTargetSkillData(eSkillType.awake) != null ||
                                    actor.GetActorTargetSkillData(eSkillType.awakeSub) != null)
                                {
                                    if (!actor.actorData.IsSilentAwake &&
                                        BC.GetBattleTime() >= actor.actorData.NextAwakeAtkTime)
                                    {
                                        tUseActors.Add(actor);
                                    }
                                }
                                else if (actor.GetActorTargetSkillData(eSkillType.active) != null
                                     && BC.GetBattleTime() >= actor.actorData.NextActiveSkillTime
                                     && !actor.actorData.IsSilentActive)
                                {
                                    tUseActors.Add(actor);
                                }
                            }
                            else
                            {
                                // Any other skill type accepts every candidate that passed the
                                // shared checks above.
                                tUseActors.Add(actor);
                            }
                        }
                    }
                }
                if (tUseActors == null || tUseActors.Count <= 0)
                {
                    return;
                }
                // A random candidate casts, so the same ally is not always chosen.
                int RandNum = UnityEngine.Random.Range(0, tUseActors.Count);
                if (tUseActors[RandNum] != null)
                {
                    // The awake pick is resolved again for the chosen candidate, because that
                    // actor may have only awakeSub or only an active skill.
                    if (tNewSkillType == eSkillType.awake)
                    {
                        if (tUseActors[RandNum].GetSkill(eSkillType.awake) != null &&
                            (tUseActors[RandNum].actorData.TeamType == eBattleTeam.T_Player ||
                             BC.thisBattleType == eBattleType.PVP || BC.thisBattleType == eBattleType.WuDouPVP))
                        {
                            // A player awake skill, or any awake skill in PVP, becomes the active
                            // skill for an actor already awakening.
                            tNewSkillType = (tUseActors[RandNum].Awakening) ? eSkillType.active : eSkillType.awake;
                        }
                        else if (tUseActors[RandNum].GetSkill(eSkillType.awakeSub) != null)
                        {
                            // Enemy awake picks outside PVP use awakeSub first and then the active
                            // skill.
                            tNewSkillType = eSkillType.awakeSub;
                        }
                        else if (tUseActors[RandNum].GetSkill(eSkillType.active) != null)
                        {
                            tNewSkillType = eSkillType.active;
                        }
                        else
                        {
                            tNewSkillType = eSkillType.none;
                        }

                        // The resolved type is checked again for presence, cooldown and silence,
                        // because the fallback may differ from the type the candidate was screened
                        // for.
                        if (tUseActors[RandNum].GetSkill(tNewSkillType) == null)
                        {
                            tNewSkillType = eSkillType.none;
                        }
                        else if (tNewSkillType == eSkillType.active)
                        {
                            if (BC.GetBattleTime() < tUseActors[RandNum].actorData.NextActiveSkillTime
                                || tUseActors[RandNum].actorData.IsSilentActive)
                            {
                                tNewSkillType = eSkillType.none;
                            }
                        }
                        else if (tNewSkillType == eSkillType.awake || tNewSkillType == eSkillType.awakeSub)
                        {
                            if (BC.GetBattleTime() < tUseActors[RandNum].actorData.NextAwakeAtkTime 
                                || tUseActors[RandNum].actorData.IsSilentAwake)
                            {
                                tNewSkillType = eSkillType.none;
                            }
                        }

                        if (tNewSkillType == eSkillType.none)
                        {
                            return;
                        }

                        // The cast goes through UseActiveOrAwakeSkill as a non-UI request, which
                        // can still refuse it. The mana estimate below is worked out either way.
                        tUseActors[RandNum].UseActiveOrAwakeSkill(tNewSkillType);
                    }
                    else
                    {
                        if (tNewSkillType == eSkillType.none)
                        {
                            return;
                        }

                        tUseActors[RandNum].UseActiveOrAwakeSkill(tNewSkillType);
                    }

                    // The spent cost includes awakeSub when awake was picked, because both are
                    // charged together.
                    if (tUseActors[RandNum].GetSkill(tNewSkillType) != null)
                    {
                        // tUseMP is the main cost of the resolved skill. It is used only to decide
                        // whether the team check state is cleared below.
                        tUseMP = tUseActors[RandNum].GetSkill(tNewSkillType).SkillData.mainCost;
                        if (tNewSkillType == eSkillType.awake &&
                            tUseActors[RandNum].GetSkill(eSkillType.awakeSub) != null)
                        {
                            tUseMP += tUseActors[RandNum].GetSkill(eSkillType.awakeSub).SkillData.mainCost;
                        }
                    }
                }
                // The team check state is cleared only if enough mana stays for another base-cost
                // skill.
                if (AC.GetNowMana(actorData.TeamType) - tUseMP >= BC.GetBattleSettingValue(eBattleSettingsData.BaseManaCost))
                {
                    // For example, with 8 mana, a spent cost of 3 and BaseManaCost 4, 5 remains,
                    // which is at least 4, so the state is cleared.
                    AC.SetCheckUseSkillState(false, actorData.TeamType);
                }
            }
        }
    }

    private bool IsNeedChangeToPhase2()
    {
        // An actor already in phase 2 never reports the trigger again.
        if (IsStep2)
        {
            return false;
        }
        // Both the None value and a raw 0 count as having no phase-2 trigger.
        if (memberData.P2Trigger == eP2TriggerType.None || memberData.P2Trigger == 0)
        {
            return false;
        }
        bool tBangoTwo = false;
        if (memberData.P2Trigger == eP2TriggerType.LessHp)
        {
            //血量小於XX% 執行
            float tActorHpPre = (float)actorData.Hp / (float)actorData.MaxHP;
            // P2TriggerValue is in ten-thousandths for the HP trigger. For example, 3000 gives
            // 0.3, so phase 2 starts at or below 30% HP.
            float tP2TriggerValuePre = (float)memberData.P2TriggerValue / 10000.0f;

            // For example, 2500 HP out of 10000 gives 0.25, which meets a 0.3 trigger.
            if (tActorHpPre <= tP2TriggerValuePre)
            {
                tBangoTwo = true;
            }
        }
        else if (memberData.P2Trigger == eP2TriggerType.Timer)
        {
            //戰鬥時間大於 XX秒 執行
            float tBattleNowTime = BC.GetBattleTime();
            // For the timer trigger, P2TriggerValue is in milliseconds. For example, 60000 starts
            // phase 2 once battle time reaches 60 s.
            float tBangoTwoTime = memberData.P2TriggerValue / 1000.0f;

            if (tBangoTwoTime <= tBattleNowTime)
            {
                tBangoTwo = true;
            }
        }

        // This returns true even when no step2 skill exists, and the caller skips its auto skill
        // pick for that frame.
        if (tBangoTwo && GetSkill(eSkillType.step2) != null)
        {
            // step2 is requested as a UI call. The special-skill flags therefore do not block it,
            // but a live pre-skill vfx still does.
            UseActiveOrAwakeSkill(eSkillType.step2, true);
        }
        return tBangoTwo;
    }
    /// <summary>
    /// 角色自行移動至標的
    /// </summary>
    private void MoveToEnemy()
    {
        // A locked or busy actor does not move. GetCanControllActor has already stopped its
        // movement in that case.
        if (!GetCanControllActor())
        {
            return;
        }
        PlayAnimatorAndChangeState(eActorState.MoveFight);
        mMove_Ctrl.Move(AtkTagetActor);
    }
    /// <summary>
    /// 角色自行移動至指定位置
    /// </summary>

    private void MoveToNextArea()
    {
        PlayAnimatorAndChangeState(eActorState.MoveFight);

        // The target is this actor's seat point in the area formation, raised by 0.5 units.
        MoveTargetPoint = AC.ChangeAreaFormation.Points[actorData.SeatNumber].position;
        MoveTargetPoint = new Vector3(MoveTargetPoint.x, MoveTargetPoint.y + 0.5f, MoveTargetPoint.z);

        float tDisPoint = Vector3.Distance(transform.position, MoveTargetPoint);

        if (BC.GetBattleState() == BattleState.ChangeArea)
        {
            // Speed and turn rate drop as the seat gets closer. Within 0.3 units the actor stops.
            if (tDisPoint > 0.5f)
            {
                mMove_Ctrl.SetSpeed(1.3f);
                mMove_Ctrl.SetRotationSpd(6.0f);
            }
            else if (tDisPoint > mAnimaCrossTime && tDisPoint <= 0.5f)
            {
                // Between mAnimaCrossTime and 0.5 units away the actor moves at 1.2. Closer than
                // that it uses 1.0. For example, 2 units away gives speed 1.3 and turn rate 6.
                mMove_Ctrl.SetSpeed(1.2f);
                mMove_Ctrl.SetRotationSpd(4.0f);
            }
            else
            {
                mMove_Ctrl.SetSpeed(1.0f);
                mMove_Ctrl.SetRotationSpd(1.0f);
            }
        }
        else
        {
            mMove_Ctrl.SetSpeed(1.0f);
            mMove_Ctrl.SetRotationSpd(1.0f);
        }

        if (tDisPoint > 0.3f)
        {
            mMove_Ctrl.Move(MoveTargetPoint);
        }
        else
        {
            mMove_Ctrl.Stop(MoveTargetPoint);
        }
    }
    /// <summary>
    /// 如果是PVP的戰鬥模式，就直接走向戰鬥，不用整個戰陣慢慢走
    /// </summary>
    private void PVPMoveArea()
    {
        PlayAnimatorAndChangeState(eActorState.MoveFight);
        mMove_Ctrl.PVPMoveToFight();
    }

    /// <summary>
    /// 角色自行搜尋正確目標
    /// </summary>
    /// <returns></returns>
    private Actor SerchMoveTarget()
    {
        // Enemies beyond 999 units are never picked.
        float tmpDistance = 999;
        Actor[] tTargets;
        Actor tTarget = null;

        tTargets = AC.GetActorsByTeamType(actorData.TeamType, eTargetTeam.Them);
        if (tTargets == null)
        {
            return tTarget;
        }
        // Strict less-than keeps the first of several equally distant enemies.
        for (int i = 0; i < tTargets.Length; i++)
        {
            if (tTargets[i] == null || tTargets[i].gameObject == null)
            {
                continue;
            }
            if (tTargets[i].IsDead)
            {
                continue;
            }
            // Centre distance only. Collider radii are not subtracted here, unlike in
            // SearchAtkTarget.
            float tDis = Vector3.Distance(GetPos(), tTargets[i].GetPos());
            if (tDis < tmpDistance)
            {
                tmpDistance = tDis;
                tTarget = tTargets[i];
            }
        }
        return tTarget;
    }

    /// <summary>
    /// 檢查是否在指定範圍能看見敵人
    /// </summary>
    public void SearchAtkTarget()
    {
        // An existing target is kept. It is cleared elsewhere, for example by NormalControl when
        // it dies or by the area-change handler.
        if (AtkTagetActor != null)
        {
            return;
        }

        Actor[] tTargets = AC.GetActorsByTeamType(actorData.TeamType, eTargetTeam.Them);
        if (tTargets == null)
        {
            return;
        }

        // Enemies are scanned in list order, and the first one within range is taken, not the
        // nearest.
        for (int i = 0; i < tTargets.Length; i++)
        {
            if (tTargets[i] == null)
            {
                continue;
            }
            if (tTargets[i].IsDead)
            {
                continue;
            }
            float tDis = Vector3.Distance(GetPos(), tTargets[i].GetPos());
            // The gap between the two colliders is compared, so larger actors are detected from
            // farther away.
            float tColi = GetActorColliderRadius() + tTargets[i].GetActorColliderRadius();
            tDis -= tColi;
            // The detection range is 5 units outside a fight and 15 during one. Finding a target
            // here switches the battle into Fighting.
            float tDetectRange = 5;
            if (BC.GetBattleState() == BattleState.Fighting)
            {
                tDetectRange = 15;
            }
            if (tDis <= tDetectRange)
            {
                if (BC.GetBattleState() != BattleState.Fighting)
                {
                    BC.ChangeBattleState(BattleState.Fighting);
                }
                AtkTagetActor = tTargets[i];
                break;
            }
        }
    }

    #region 使用技能     
    /// <summary>
    /// 使用技能的進入點
    /// </summary>
    /// <param name="iType">技能類型</param>
    /// <param name="iAnimaState">AI的狀態</param>
    /// <param name="iAnimaTriggerStr">AI的Trigger</param>
    /// <param name="iCallBack">AI呼叫後會回調用到下集</param>
    public void UseActiveOrAwakeSkillForAi(eSkillType iType, string iAnimaState, string iAnimaTriggerStr, Action iCallBack)
    {
        // The AI's animation state and trigger are stored for SpellSkill and UseSkill, which pass
        // them to the animator and then clear them.
        mAIAnimaState = iAnimaState;
        mAITriggerStr = iAnimaTriggerStr;

        // The callback is held until CompleteSkill, CheckCounterSkill or a refusal below calls
        // CallAiFinish.
        mAICallBack = iCallBack;
        if (iType == eSkillType.loop)
        {
            // A loop request from the AI sets the hit count to AtkCount, so BeforeUseSkill chooses
            // the loop skill.
            normalAtkCount = memberData.AtkCount;
        }
        else
        {
            // Any other request resets the count to 0, so BeforeUseSkill picks the loop for it
            // only when AtkCount is 0.
            normalAtkCount = 0;
        }
        if (!UseActiveOrAwakeSkill(iType, true))
        {
            // A refused AI request still fires the callback, so the AI does not wait forever.
            m_NowUseSkill = eSkillType.none;
            CallAiFinish();
        }
    }

    /// <summary>
    /// 反擊Ai流程介面
    /// </summary>

    private void CallAiFinish()
    {
        // Actors without AI never fire a stored callback.
        if (actorData.AI == null)
        {
            return;
        }
        if (mAICallBack != null)
        {
            // The callback is copied and cleared before it runs. A callback that starts a new
            // skill and stores a new callback therefore keeps that new one.
            Action tActionBack = mAICallBack;
            ClearAI_CallStateAndTrigger();
            mAICallBack = null;
            if (tActionBack != null)
            {
                tActionBack();
            }
        }
    }

    /// <summary>
    /// 清除AI設定角色的狀態
    /// </summary>
    private void ClearAI_CallStateAndTrigger()
    {
        mAIAnimaState = string.Empty;
        mAITriggerStr = string.Empty;
    }

    /// <summary>
    /// 角色使用技能執行
    /// </summary>
    public virtual bool UseActiveOrAwakeSkill(eSkillType iType, bool iIsUICall = false, bool iIsStartSkill = false, bool iIsCo_HostCmd = false)
    {
        // iIsStartSkill lets a skill start outside the Fighting state.
        if (BC.GetBattleState() != BattleState.Fighting && !iIsStartSkill)
        {
            Debug.Log((Name + " 非戰鬥是不給放技能的ˋ ˊ#"));
            return false;
        }

        // Hidden NPCs skip the control check. For everyone else, a refusal here also stops
        // movement.
        if (!GetCanControllActor(iIsUICall, iType) && actorData.TeamType != eBattleTeam.T_HidenNpc)
        {
            return false;
        }

        if (!iIsUICall && actorData.AI == null)
        {
            // Without an AI, a non-UI call is refused while any special skill flag is set. UI and
            // AI calls are refused while a pre-skill vfx is still alive.
            if (m_useActiveSkill || m_useAwakeSkill || m_useAwakeSubSkill || m_useStep2Skill)
            {
                return false;
            }
        }
        else
        {
            if (mBeforeVfxGo != null)
            {
                return false;
            }
        }

        // While a counter skill is active but its stance is no longer held, new skills are
        // refused.
        if (GetNowUseSkillData() != null && GetNowUseSkillData().GetStartType() == eStartType.CounterAttack
            && !needHoldCounter && m_useActiveSkill)
        {
            return false;
        }

        // Asking again for the skill already in use is refused.
        if (m_NowUseSkill == iType)
        {
            return false;
        }
        //檢查一下技能是否違法~!!
        if (iType == eSkillType.active)
        {
            // HP must stay above the HP cost, so a skill can never spend the last HP.
            if (AC.GetNowMana(actorData.TeamType) < GetSkillMainCost(eSkillType.active)
                || actorData.Hp <= GetSkillSubCost(eSkillType.active))
            {
                // For example, an HP cost of 500 needs at least 501 HP.
                return false;
            }
            // A silenced actor's request is turned into a normal attack instead of being refused.
            if (Silence || actorData.IsSilentActive)
            {
                iType = eSkillType.normalAtk;
            }
        }
        else if (iType == eSkillType.awake)
        {
            // Only one awake runs at a time. The actor must not be awakening, and no awake may be
            // in use anywhere in the battle.
            if (Awakening || Singleton<BattleCenter>.Ins.GetIsUseAwake())
            {
                return false;
            }
            // The awake skill needs mana for the awake and awakeSub costs together, because the
            // sub skill chains after it.
            if (AC.GetNowMana(actorData.TeamType) < GetSkillMainCost(eSkillType.awake)
                + GetSkillMainCost(eSkillType.awakeSub)
                || actorData.Hp <= GetSkillSubCost(eSkillType.awake))
            {
                return false;
            }
            if (Silence || actorData.IsSilentAwake)
            {
                iType = eSkillType.normalAtk;
            }
        }
        else if (iType == eSkillType.awakeSub && actorData.TeamType == eBattleTeam.T_Player)
        {
            // Only player awakeSub requests are checked here. Other teams go on to BeforeUseSkill,
            // which checks mana, HP and cooldown.
            if (AC.GetNowMana(actorData.TeamType) < GetSkillMainCost(eSkillType.awakeSub)
                || actorData.Hp <= GetSkillSubCost(eSkillType.awakeSub))
            {
                return false;
            }
            if (Silence)
            {
                // awakeSub looks only at general silence, not at IsSilentAwake.
                iType = eSkillType.normalAtk;
            }
        }
        if (iType == eSkillType.step2)
        {
            // Phase 2 is entered once. A second request while IsStep2 is set is refused.
            if (IsStep2)
            {
                return false;
            }
            if (AC.GetNowMana(actorData.TeamType) < GetSkillMainCost(eSkillType.step2)
                || actorData.Hp <= GetSkillSubCost(eSkillType.step2))
            {
                return false;
            }
            // The current tint is saved so CompleteSkill can restore it after phase 2.
            if (m_BaseColorType != eActorBodyColorType.normal)
            {
                m_BeforeAwakeColorType = m_BaseColorType;
            }
            // The body tint is reset to normal as soon as the step2 request passes this check,
            // before the skill is cast.
            ChangeBaseColor(eActorBodyColorType.normal);
        }

        // In CoBattle, active, loop, awake and awakeSub requests only pass as host commands. These
        // return true without casting here unless silenced, and every other caller is refused.
        if (BC.thisBattleType == eBattleType.CoBattle)
        {
            if (iType == eSkillType.active || iType == eSkillType.loop
                || iType == eSkillType.awake || iType == eSkillType.awakeSub)
            {
                if (iIsCo_HostCmd)
                {
                    if (Silence)
                    {
                        return false;
                    }
                    return true;
                }
                if (actorData.TeamType == eBattleTeam.T_Enemy)
                {
                    return false;
                }
                return false;
            }
        }

        // The final checks and the start of the skill happen in RealUseActiveOrAwakeSkill. It is
        // public and repeats the basic checks because it can also be called on its own.
        return RealUseActiveOrAwakeSkill(iType, iIsUICall, iIsStartSkill);
    }

    /// <summary>
    /// 說真丟封包過來 你施放技能吧
    /// </summary>
    /// <param name="iType"></param>
    /// <param name="iIsUICall"></param>
    /// <param name="iIsStartSkill"></param>
    public bool RealUseActiveOrAwakeSkill(eSkillType iType, bool iIsUICall = false, bool iIsStartSkill = false)
    {
        #region 檢查角色是否能施放角色
        if (BC.GetBattleState() != BattleState.Fighting && !iIsStartSkill)
        {
            Debug.Log((Name + " 非戰鬥是不給放技能的ˋ ˊ#"));
            return false;
        }

        if (!GetCanControllActor(iIsUICall, iType) && actorData.TeamType != eBattleTeam.T_HidenNpc)
        {
            return false;
        }

        if (!iIsUICall && actorData.AI == null)
        {
            if (m_useActiveSkill || m_useAwakeSkill || m_useAwakeSubSkill || m_useStep2Skill)
            {
                return false;
            }
        }
        else
        {
            if (mBeforeVfxGo != null)
            {
                return false;
            }
        }

        if (m_NowUseSkill == iType)
        {
            return false;
        }

        //先檢查自己是不是被封印了~!!
        if (Silence)
        {
            // General silence refuses every type here. An active request that was converted only
            // because of IsSilentActive still passes as a normal attack.
            return false;
        }

        #endregion

        // Any previous skill is reset before the new flags are set. The true argument skips
        // CallAiFinish, so an AI callback is not fired for the skill being replaced.
        CompleteSkill(false, true);
        // Exactly one special flag is set. BeforeUseSkill reads these flags, not iType, to decide
        // which skill to prepare.
        if (iType == eSkillType.active)
        {
            m_useActiveSkill = true;
        }
        else if (iType == eSkillType.awake)
        {
            m_useAwakeSkill = true;
        }
        else if (iType == eSkillType.awakeSub)
        {
            m_useAwakeSubSkill = true;
        }
        else if (iType == eSkillType.step2)
        {
            m_useStep2Skill = true;
        }
        else
        {
            Debug.Log("誰讓你亂放技能的ˋ ˊ#");
            // Normal attacks, loops and any other type reach BeforeUseSkill with every special
            // flag off. There the hit count decides between a loop and a normal attack.
            m_useActiveSkill = false;
            m_useAwakeSkill = false;
            m_useAwakeSubSkill = false;
            m_useStep2Skill = false;
        }
        BeforeUseSkill(iType, iIsUICall);
        return true;
    }
    /// <summary>
    /// 指定角色技能行為與檢查
    /// </summary>
    /// <param name="iForceCrit">是否強制暴擊</param>
    private void SetNormalAttack(bool iForceCrit = false)
    {
        // A forced critical hit skips the roll.
        if (iForceCrit)
        {
            mCriticalAtk = true;
        }
        else
        {
            mCriticalAtk = SetIsCritForVisual();
        }

        if (actorData.AI == null)
        {
            // Each normal or critical attack counts toward AtkCount, and reaching it makes
            // BeforeUseSkill choose the loop skill.
            normalAtkCount++;
        }
        else
        {
            // AI actors never build up normal hits toward the loop skill.
            normalAtkCount = 0;
        }

        if (mCriticalAtk)
        {
            m_NowUseSkill = eSkillType.CriticalAtk;
        }
        else
        {
            m_NowUseSkill = eSkillType.normalAtk;
        }
    }
    /// <summary>
    /// 是否呼叫暴擊視覺檢查
    /// </summary>
    /// <returns></returns>
    private bool SetIsCritForVisual()
    {
        float tResultFormulaBreakPoint;
        // Get_Final_crit gives this actor's final crit value, and GetRandomIsOnRange rolls against
        // it. The result picks the critical animation and vfx at attack start.
        float tResultFinalCrit = BattleFormula.Get_Final_crit(this, 0, out tResultFormulaBreakPoint);

        return BattleFormula.GetRandomIsOnRange(tResultFinalCrit, this);
    }

    /// <summary>
    /// 使用技能前置應該要做的事情
    /// </summary>
    /// <param name="iType">技能類型</param>
    /// <param name="iIsUICall">是否是UI呼叫的</param>
    public virtual void BeforeUseSkill(eSkillType iType, bool iIsUICall = false)
    {
        // The using flag is set first, so branches that fail their checks must clear it themselves
        // before CompleteSkill.
        m_useingSkill = true;

        // A silenced actor falls back to a normal attack, whatever the flags say.
        if (Silence)
        {
            SetNormalAttack(iType == eSkillType.CriticalAtk);
        }
        else if (m_useAwakeSkill)
        {
            // Cost, HP and silence are checked again here because mana or HP may have changed
            // since the request.
            if (AC.GetNowMana(actorData.TeamType) >= GetSkillMainCost(eSkillType.awake) + GetSkillMainCost(eSkillType.awakeSub) &&
                actorData.Hp > GetSkillSubCost(eSkillType.awake) && !actorData.IsSilentAwake)
            {
                // Unlike the active and awakeSub paths, this path sets no cooldown time.
                m_NowUseSkill = eSkillType.awake;
                if (BC.GetIsTurtorial())
                {
                    if (actorData.TeamType == eBattleTeam.T_Player)
                    {
                        if (Singleton<BattleCenter>.Ins.GetTurtorial() != null)
                        {
                            // In a tutorial, a player's awake reports a fixed teaching input ID to
                            // the teaching module.
                            TeachingModule.InputID_Occur_GetTeachingInputResult_static("23_03");
                        }
                    }
                }
            }
            else
            {
                m_useActiveSkill = false;
                m_useingSkill = false;
                CompleteSkill();
            }
        }
        else if (m_useAwakeSubSkill)
        {
            if (AC.GetNowMana(actorData.TeamType) >= GetSkillMainCost(eSkillType.awakeSub) &&
                actorData.Hp > GetSkillSubCost(eSkillType.awakeSub) && BC.GetBattleTime() >= actorData.NextAwakeAtkTime)
            {
                m_NowUseSkill = eSkillType.awakeSub;

                actorData.NowAwakeAtkTime = BC.GetBattleTime();
                // The cooldown starts from the moment of use, not from the end of the skill.
                actorData.NextAwakeAtkTime = actorData.NowAwakeAtkTime + GetSkill(eSkillType.awakeSub).SkillData.GetSkillCDTime(this);
            }
            else
            {
                m_useAwakeSubSkill = false;
                m_useingSkill = false;
                CompleteSkill();
            }
        }
        else if (m_useStep2Skill)
        {
            if (AC.GetNowMana(actorData.TeamType) >= GetSkillMainCost(eSkillType.step2) &&
                actorData.Hp > GetSkillSubCost(eSkillType.step2))
            {
                m_NowUseSkill = eSkillType.step2;
                // Entering phase 2 clears this actor's debuffs.
                Singleton<SkillEffectManager>.Ins.ClearActorDebuff(this);
            }
            else
            {
                m_useStep2Skill = false;
                m_useingSkill = false;
                CompleteSkill();
            }
        }
        else if (m_useActiveSkill)
        {
            // Hidden NPCs ignore the active-skill cooldown.
            if (BC.GetBattleTime() >= actorData.NextActiveSkillTime || actorData.TeamType == eBattleTeam.T_HidenNpc)
            {
                if (GetSkill(eSkillType.active) != null && GetSkill(eSkillType.active).SkillData != null
                    && !actorData.IsSilentActive)
                {
                    if (AC.GetNowMana(actorData.TeamType) >=
                       GetSkillMainCost(eSkillType.active) &&
                       actorData.Hp > GetSkillSubCost(eSkillType.active))
                    {
                        actorData.NowActiveSkillTime = BC.GetBattleTime();
                        // For example, used at 12 s with a 10 s cooldown, the next active skill is
                        // allowed from 22 s.
                        actorData.NextActiveSkillTime = actorData.NowActiveSkillTime + GetSkill(eSkillType.active).SkillData.GetSkillCDTime(this);
                        m_NowUseSkill = eSkillType.active;
                    }
                    else
                    {
                        m_useActiveSkill = false;
                        m_useingSkill = false;
                        CompleteSkill();
                    }
                }
                else
                {
                    m_useActiveSkill = false;
                    m_useingSkill = false;
                    CompleteSkill();
                }
            }
            else
            {
                m_useActiveSkill = false;
                m_useingSkill = false;
                CompleteSkill();
            }
        }
        else if ((normalAtkCount >= memberData.AtkCount && memberData.AtkCount >= 0)
            || actorData.TeamType == eBattleTeam.T_HidenNpc)
        {
            // The loop replaces the attack once the hit count reaches AtkCount and its cooldown
            // allows. A negative AtkCount turns loops off. Hidden NPCs always try the loop.
            if (GetSkill(eSkillType.loop) != null)
            {
                if (BC.GetBattleTime() >= actorData.NextLoopAtkTime || actorData.TeamType == eBattleTeam.T_HidenNpc)
                {
                    // The count resets only when the loop fires. A loop still on cooldown leaves
                    // the count as it is, so the next attack tries again.
                    normalAtkCount = 0;
                    if (GetSkill(eSkillType.loop) != null && GetSkill(eSkillType.loop).SkillData != null)
                    {
                        actorData.NowLoopAtkTime = BC.GetBattleTime();
                        actorData.NextLoopAtkTime = actorData.NowLoopAtkTime + GetSkill(eSkillType.loop).SkillData.GetSkillCDTime(this);
                        m_NowUseSkill = eSkillType.loop;
                    }
                    else
                    {
                        SetNormalAttack(iType == eSkillType.CriticalAtk);
                    }
                }
                else
                {
                    SetNormalAttack(iType == eSkillType.CriticalAtk);
                }
            }
            else
            {
                SetNormalAttack(iType == eSkillType.CriticalAtk);
            }
        }
        else
        {
            SetNormalAttack(iType == eSkillType.CriticalAtk);
        }
        // Barrage messages fire with a chance out of 100. Random.Range(0, 100) gives 0 to 99, so a
        // chance of 10 passes for 11 values, 0 to 10.
        if (BC.OpenBattleBarrage)
        {
            if (UnityEngine.Random.Range(0, 100) <= BC.ShowBattleBarageChance)
            {
                if (BC.IsLoadBattleUI)
                    BC.SendMsgToUI(eBattleShowEventType.BattleBarrage, this); //彈幕
            }
        }

        // Nothing below runs when no skill was chosen, as after a failed special skill that
        // CompleteSkill has reset.
        if (m_NowUseSkill != eSkillType.none)
        {
            Skill tSkill = GetSkill(m_NowUseSkill);
            if (tSkill != null && tSkill.SkillData != null)
            {
                // Targets are picked once, when the skill starts. CheckTargetAllDead,
                // CallFlyingVfx and the hit checks read them later.
                SkillTarget = SelectSkillTarget(m_NowUseSkill);
                if (SkillTarget != null && SkillTarget.Length > 0)
                {
                    // The targets of one specific skill ID are written to the log.
                    if (tSkill.SkillData.skillID == 150050131)
                    {
                        foreach (Actor tTarget in SkillTarget)
                        {
                            Debug.Log(Name + "對" + tTarget.Name + "施放 [" + tSkill.SkillData.skillName + "]");
                        }
                    }
                    // The actor turns toward the first target.
                    ChangeActorForward(SkillTarget[0]);
                }
                // The mana and HP costs are paid when the skill starts, even for cast-time skills
                // that can still be cancelled. CancleSpellByMyself gives part of the mana back
                // through AddMp.
                AC.AddMana(-1 * tSkill.SkillData.mainCost, actorData.TeamType);
                // The HP cost comes straight off actorData.Hp, and UseActiveOrAwakeSkill has
                // already required HP above it.
                actorData.Hp -= GetSkillSubCost(m_NowUseSkill);
                #region 更新全局戰
                if (BC.IsGlobalFight || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
                {
                    if (actorData.TeamType == eBattleTeam.T_Enemy && tSkill.SkillData.mainCost > 0)
                    {
                        // Enemy cost shown in global fights is divided by 1000 with integer
                        // division. For example, 2500 shows 2.
                        BC.SendMsgToUI(eBattleShowEventType.WB_CastSkill, tSkill.SkillData.mainCost / 1000);
                    }
                }
                #endregion

                // The start type picks the coroutine started below.
                eStartType tType = tSkill.SkillData.GetStartType();
                // The && binds tighter than ||, so this block runs for an active or awake skill
                // called from the UI, or for any step2 skill. It stops a running thorn shield,
                // counter stance, cast or kept skill so the new skill is not overlapped.
                if (iIsUICall && (m_NowUseSkill == eSkillType.active || m_NowUseSkill == eSkillType.awake) || m_NowUseSkill == SkillEnum.eSkillType.step2)
                {
                    if (mThornsSkill)
                    {
                        StopThorns();
                    }
                    if (needHoldCounter)
                    {
                        StopCounterState();
                    }
                    if (IsSpelling())
                    {
                        StopSpell();
                    }
                    if (SkillKeepTime > 0.0f)
                    {
                        SkillKeepTime = 0.0f;
                        SkillCanKeepTime = 0.0f;
                    }
                }


                // Player skill use is recorded with the actor controller.
                if (actorData.TeamType == eBattleTeam.T_Player)
                {
                    AC.AddUseSkillRecord(this, m_NowUseSkill);
                }
                if (mMove_Ctrl != null)
                {
                    // Movement stops at the start of every skill.
                    mMove_Ctrl.Stop(AtkTagetActor);
                }
                if (Singleton<BattleCenter>.Ins.IsNeedSendLog)
                {
                    if (actorData.TeamType == eBattleTeam.T_Player)
                    {
                        // iType is the requested type, so a loop chosen from a normal attack
                        // request is not logged.
                        if (iType==eSkillType.active ||
                            iType == eSkillType.awake ||
                            iType == eSkillType.awakeSub ||
                            iType == eSkillType.loop) { 
                            Singleton<BattleCenter>.Ins.AddBattleLog(Name + " 使用了 " + iType);
                        }
                    }
                }
                // Start types not listed here start no coroutine.
                switch (tType)
                {
                    case eStartType.FlashStart:
                        StartCoroutine(UseSkill());
                        break;
                    case eStartType.Singing:
                        // SpellSkill is started by name so that StopSpell can end it with
                        // StopCoroutine and the same name.
                        StartCoroutine("SpellSkill");
                        break;
                    case eStartType.CounterAttack:
                        // The counter loop ends when StopCounterState clears needHoldCounter, and
                        // the thorn loop ends when StopThorns clears mThornsSkill and its timers.
                        StartCoroutine(CounterAtk());
                        break;
                    case eStartType.Thorns:
                        StartCoroutine(Thorns());
                        break;
                }
            }
        }
    }

    #region 讀條技能
    /// <summary>
    /// 是否在讀條技能
    /// </summary>
    /// <returns></returns>
    public bool IsSpelling()
    {
        return spellingSkill;
    }
    /// <summary>
    /// 執行讀條技能
    /// </summary>
    /// <returns></returns>
    public IEnumerator SpellSkill()
    {
        // The cast flag is set before the first yield, so a StopSpell in the same frame still ends
        // the loop.
        spellingSkill = true;
        SpellTime = 0.0f;
        // The AI trigger drives the cast animation and is then cleared, so the later UseSkill
        // plays its skill state without it.
        PlayAnimatorAndChangeState(eActorState.Spell, true, string.Empty, mAITriggerStr, false);
        mAITriggerStr = string.Empty;
        // The skill type is captured for the vfx and the cast length. Retargeting inside the loop
        // reads m_NowUseSkill again.
        eSkillType tOrgSkill = m_NowUseSkill;
        CreatSpellorCounterVfx(tOrgSkill);
        // The cast length is compared with SpellTime, which grows by frame time while the timeline
        // runs.
        NeedToSpellTime = GetSkill(tOrgSkill).SkillData.GetSingTime();
        if (BC.GetIsTurtorial())
        {
            // In a tutorial, every time group resumes when a cast starts.
            BC.TimeGroupController.ResumeAllGroupTimeForRPS();
        }
        while (SpellTime < NeedToSpellTime &&
            spellingSkill)
        {
            // When every target is dead, new targets are picked once. The cast is cancelled, with
            // a mana refund, only if those are all dead too.
            if (CheckTargetAllDead())
            {
                SkillTarget = SelectSkillTarget(m_NowUseSkill);
                if (CheckTargetAllDead())
                {
                    CancleSpellByMyself();
                }
            }
            float deltaTime = Time.deltaTime;
            if (ScriptRunSpeed != 0)
            {
                SpellTime += deltaTime;
            }
            // SpellTime advances only while ScriptRunSpeed is non-zero, so a frozen timeline also
            // freezes the cast. The loop ends when the cast time is reached or spellingSkill is
            // cleared.
            yield return new WaitForSeconds(deltaTime);
        }
        // The cast vfx is pooled whether the cast finished or was stopped.
        if (m_spellEffect)
        {
            SetToVfxPool(m_spellEffect);
            m_spellEffect = null;
        }
        // spellingSkill is still set only if nothing cancelled the cast, so the skill fires only
        // in that case.
        if (spellingSkill)
        {
            // UseSkill starts with m_NowUseSkill still holding the skill that BeforeUseSkill set.
            StartCoroutine(UseSkill());
            spellingSkill = false;
        }
    }
    /// <summary>
    /// 大絕技能目標是否為全死
    /// </summary>
    /// <returns></returns>
    public bool CheckTargetAllDead()
    {
        // A null target array, or one holding only nulls, counts as all dead.
        bool tAllDead = true;
        if (SkillTarget != null)
        {
            for (int i = 0; i < SkillTarget.Length; i++)
            {
                if (SkillTarget[i] == null)
                    continue;
                if (SkillTarget[i].IsDead == false)
                {
                    tAllDead = false;
                    break;
                }
            }
        }
        return tAllDead;
    }
    /// <summary>
    /// 讀條技能的中斷
    /// </summary>
    public void CancleSpellByMyself(bool iNeedResumeMP = true)
    {
        if (iNeedResumeMP)
        {
            // The refund runs before StopSpell and CompleteSkill, while m_NowUseSkill still names
            // the cast skill, because AddMp reads the cost from it.
            AddMp(eAddMpType.CancleSpellByMyself);
        }
        StopSpell();
        CompleteSkill();
    }
    /// <summary>
    /// 停止讀條技能
    /// </summary>
    public void StopSpell()
    {
        if (m_spellEffect)
        {
            SetToVfxPool(m_spellEffect);
            m_spellEffect = null;
        }
        StopCoroutine("SpellSkill");
        // Clearing spellingSkill also ends the cast loop at its next step.
        spellingSkill = false;
        SpellTime = 0.0f;
    }
    /// <summary>
    /// 創建讀條技能前置相關特效
    /// </summary>
    /// <param name="iSkillType"></param>
    public void CreatSpellorCounterVfx(eSkillType iSkillType)
    {
        SkillVFXData tSkillVfx = GetSkillVfx(iSkillType);
        if (tSkillVfx == null)
        {
            Debug.LogError(Name + " : " + iSkillType + "技能資料為空~!! 請找小華");
            return;
        }

        // "-1" is the data value for no cast vfx, so nothing is spawned.
        if (tSkillVfx.vfxSpell == "-1")
        {
            return;
        }
        // A leftover cast or counter vfx is destroyed, not pooled, before a new one takes its
        // place.
        if (m_spellEffect != null)
        {
            Destroy(m_spellEffect);
        }
        if (myRoots == null)
        {
            Debug.LogError(gameObject.name + " : myRoots == NULL~!! 請找小強");
            return;
        }
        if (myRoots.Main_Root == null)
        {
            Debug.LogError(gameObject.name + " : myRoots.Main_Root == NULL~!! 請找小強");
            return;
        }

        if (tSkillVfx.vfxSpell == "-1")
        {
            Debug.LogError(tSkillVfx.vfxID + " 的 vfxSpell == NULL~!!");
            return;
        }
        if (IsContainVfxObj(tSkillVfx.vfxSpell))
        {
            // A pooled instance is reused and its slot emptied, so the pool never hands the same
            // object to two users.
            m_spellEffect = mVfxObjPool[tSkillVfx.vfxSpell];
            m_spellEffect.transform.position = myRoots.Main_Root.position;
            m_spellEffect.transform.rotation = myRoots.Main_Root.rotation;
            mVfxObjPool[tSkillVfx.vfxSpell] = null;
            m_spellEffect.SetActive(true);
        }
        else
        {
            UnityEngine.Object tSpellO = Singleton<AssetCreatorModule>.Ins.LoadForBattle(tSkillVfx.vfxSpell, null);
            if (tSpellO == null)
            {
                Debug.LogError(tSkillVfx.vfxID + " 的 vfxSpell == NULL~!!");
                return;
            }
            m_spellEffect = BC.InstantiateObj(tSpellO, myRoots.Main_Root.position, myRoots.Main_Root.rotation);

            // The name is set to the resource name, so SetToVfxPool later files this instance
            // under the same key.
            m_spellEffect.name = tSkillVfx.vfxSpell;
        }
        if (m_spellEffect != null)
        {
            // AddTimeCtrlForGO registers the vfx with a time group for this actor unless it
            // already carries a timer.
            AddTimeCtrlForGO(m_spellEffect);
            m_spellEffect.transform.SetParent(myRoots.Main_Root);

            SetSkillScale(m_spellEffect);
        }
    }
    #endregion

    #region 反擊技能
    /// <summary>
    /// 執行反擊
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator CounterAtk()
    {
        eSkillType tOrgSkill = m_NowUseSkill;
        PlayAnimatorAndChangeState(eActorState.Counter);
        // For counter skills, GetSingTime also sets how long the stance can be held.
        CounterCanHoldTime = GetSkill(tOrgSkill).SkillData.GetSingTime();
        CounterHoldTime = CounterCanHoldTime;
        // needHoldCounter marks the stance. BeforeUseSkill and StopCounterState read it, and it
        // keeps the loop below running.
        needHoldCounter = true;
        CreatSpellorCounterVfx(tOrgSkill);
        while (CounterHoldTime > 0.0f && needHoldCounter)
        {
            // The counter animation is replayed every step to hold the stance.
            PlayAnimatorAndChangeState(eActorState.Counter);

            float deltaTime = Time.deltaTime;
            if (ScriptRunSpeed != 0)
            {
                CounterHoldTime -= deltaTime;
            }
            yield return new WaitForSeconds(deltaTime);
        }
        // The stance is only completed here if it ran out. CallCounterAtk leaves the Counter state
        // when it triggers the counter, so that path skips this.
        if (nowState == eActorState.Counter)
        {
            StopCounterState();
            CompleteSkill();
        }
    }
    /// <summary>
    /// 招呼反擊
    /// </summary>
    /// <param name="iTarget"></param>
    public void CallCounterAtk(Actor iTarget)
    {
        // Only an actor still in counter stance reacts. The attacker gets a cancel record, which
        // the record's summary says guards against repeated counters.
        if (nowState == eActorState.Counter)
        {
            // Stopping the stance also ends the CounterAtk loop at its next step, so the timeout
            // path does not complete the skill as well.
            StopCounterState();
            // The attacker becomes the only target of the counter.
            SkillTarget = new Actor[] { iTarget };
            ChangeActorForward(iTarget);
            BC.SendMsgToUI(eBattleShowEventType.ShowCounterIcon, iTarget, eCounterIconStatus.CounterFind);

            Singleton<ActorController>.Ins.AddBattleCount_Counter(this);
            iTarget.AddRecordForCancel();
            // UseSkill runs with m_NowUseSkill still set to the counter skill, so the counter's
            // own vfx and hits apply.
            StartCoroutine(UseSkill());
        }
    }
    /// <summary>
    /// 停止反擊
    /// </summary>
    public void StopCounterState()
    {
        if (m_spellEffect)
        {
            // Unlike StopSpell, this destroys the vfx instead of pooling it.
            Destroy(m_spellEffect);
        }
        StopCoroutine("CounterAtk");
        needHoldCounter = false;
        CounterHoldTime = 0.0f;
    }
    #endregion


    #region 荊棘盾
    /// <summary>
    /// 須盾牌是否開啟
    /// </summary>

    public bool IsThorns { get { return mThornsSkill; } }
    /// <summary>
    /// 荊棘盾技能
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator Thorns()
    {
        // The shield skill is saved in m_TempThornSkill because CompleteSkill clears m_NowUseSkill
        // after each retaliation, and CallThornsAtk restores it from here.
        eSkillType tOrgSkill = m_NowUseSkill;
        mThornsSkill = true;
        // No retaliation is running when the shield opens.
        mIsUseThornsSkill = false;
        m_TempThornSkill = tOrgSkill;
        SpellTime = 0.0f;
        PlayAnimatorAndChangeState(eActorState.Thorn);
        CreatSpellorCounterVfx(tOrgSkill);
        SkillCanKeepTime = GetSkill(tOrgSkill).SkillData.GetKeepTime();
        SkillKeepTime = SkillCanKeepTime;
        // The keep time bounds how long the shield lasts, and keepCount bounds how many
        // retaliations it gives. CompleteSkill takes one off the count after each one.
        ThornsSkillKeepCount = GetSkill(tOrgSkill).SkillData.keepCount;
        // The shield effect ID comes from battle settings. StopThorns finds the effect by the same
        // ID and marks it cancelled.
        SkillEffect tEffect = new SkillEffect(BC.GetBattleSettingValue(eBattleSettingsData.ThornUseShield), 1);
        Singleton<SkillEffectManager>.Ins.SetEffect(this, this, tEffect, SkillEnum.eSkillType.active);
        // The shield ends when its keep time, its hit count or the mThornsSkill flag runs out.
        while (SkillKeepTime > 0.0f && mThornsSkill && ThornsSkillKeepCount > 0)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // A triggered retaliation is allowed to finish before the shield closes.
        while (mIsUseThornsSkill)
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        if (m_spellEffect)
        {
            Destroy(m_spellEffect);
        }
        // If StopThorns has already run, the shield is closed and CompleteSkill is not repeated
        // here.
        if (mThornsSkill)
        {
            StopThorns();
            CompleteSkill();
        }
    }
    /// <summary>
    /// 呼叫荊棘盾
    /// </summary>
    /// <param name="iTarget"></param>
    public void CallThornsAtk(Actor iTarget)
    {
        // Only one retaliation runs at a time. m_TempThornSkill restores the shield skill as the
        // skill in use.
        if (nowState == eActorState.Thorn && !mIsUseThornsSkill)
        {
            // This is set before UseSkill starts, so a second hit in the same frame does not start
            // another retaliation.
            mIsUseThornsSkill = true;
            SkillTarget = new Actor[] { iTarget };
            ChangeActorForward(iTarget);
            m_NowUseSkill = m_TempThornSkill;
            StartCoroutine(UseSkill());
        }
    }
    /// <summary>
    /// 我要取消荊棘盾
    /// </summary>
    private void CancleThornsByMyself()
    {
        StopThorns();
        CompleteSkill();
    }
    /// <summary>
    /// 停止荊棘盾
    /// </summary>
    public void StopThorns()
    {
        if (m_spellEffect)
        {
            Destroy(m_spellEffect);
        }
        mThornsSkill = false;
        mIsUseThornsSkill = false;
        // Zeroing the keep time and count also ends the wait loop in Thorns at its next step.
        SkillKeepTime = 0.0f;
        ThornsSkillKeepCount = 0;
        // Every effect on this actor with the shield ID is marked cancelled rather than removed,
        // and CheckControlDebuff skips cancelled effects.
        int tShieldID = BC.GetBattleSettingValue(eBattleSettingsData.ThornUseShield);
        if (Singleton<SkillEffectManager>.Ins.ActorEffects.ContainsKey(this))
        {
            List<TimeToEffect> tEffects = Singleton<SkillEffectManager>.Ins.ActorEffects[this];
            if (tEffects != null)
            {
                foreach (TimeToEffect T2E in Singleton<SkillEffectManager>.Ins.ActorEffects[this])
                {
                    if (T2E != null && T2E.skillEffect.SkillEffectDataSetting.effectID == tShieldID)
                    {
                        T2E.BeOtherSkillCancle = true;
                    }
                }
            }
        }
        StopCoroutine("Thorns");
    }
    /// <summary>
    /// 被打記錄開關(用來防止反覆觸發反擊)
    /// </summary>
    public void AddRecordForCancel()
    {
        // Records the skill this actor is using at the moment it gets countered.
        SkillData_Catch tSkillData = GetNowUseSkillData();
        if (tSkillData != null)
        {
            AddRecordForCancel(tSkillData.skillID);
        }
    }
    /// <summary>
    /// Counts records per skill ID. The first record for an ID sets 1.
    /// </summary>
    public void AddRecordForCancel(int iSkillID)
    {
        if (BeCancelSkillRecord == null)
        {
            BeCancelSkillRecord = new Dictionary<int, int>();
        }
        if (!BeCancelSkillRecord.ContainsKey(iSkillID))
        {
            BeCancelSkillRecord.Add(iSkillID, 1);
        }
        else
        {
            BeCancelSkillRecord[iSkillID]++;
        }
    }
    /// <summary>
    /// Clearing keeps the key with a count of 0.
    /// </summary>
    public void ClearRecordForCancel(int iSkillID)
    {
        if (BeCancelSkillRecord == null)
        {
            BeCancelSkillRecord = new Dictionary<int, int>();
        }
        if (!BeCancelSkillRecord.ContainsKey(iSkillID))
        {
            BeCancelSkillRecord.Add(iSkillID, 0);
        }
        else
        {
            BeCancelSkillRecord[iSkillID] = 0;
        }
    }
    /// <summary>
    /// A new empty dictionary drops every skill ID at once.
    /// </summary>
    public void ClearAllRecordForCancel()
    {
        BeCancelSkillRecord = new Dictionary<int, int>();
    }
    /// <summary>
    /// 檢查這個角色有沒有被打過
    /// </summary>
    /// <param name="iSkillID"></param>
    /// <returns></returns>
    public int GetRecordForCancel(int iSkillID)
    {
        // Reading a missing ID adds a zero entry, so the record always holds every ID that was
        // looked up.
        if (BeCancelSkillRecord == null)
        {
            BeCancelSkillRecord = new Dictionary<int, int>();
        }
        if (!BeCancelSkillRecord.ContainsKey(iSkillID))
        {
            BeCancelSkillRecord.Add(iSkillID, 0);
        }
        return BeCancelSkillRecord[iSkillID];
    }
    /// <summary>
    /// Counts how many times each effect type has hit this actor. Clearing sets the count to 0 and
    /// keeps the key.
    /// </summary>
    public void AddBeCastSkill(int iSkillEffectTypeID)
    {
        if (BeCastSkill == null)
        {
            BeCastSkill = new Dictionary<int, int>();
        }
        if (!BeCastSkill.ContainsKey(iSkillEffectTypeID))
        {
            BeCastSkill.Add(iSkillEffectTypeID, 1);
        }
        else
        {
            BeCastSkill[iSkillEffectTypeID]++;
        }
    }
    public void ClearBeCastSkill(int iSkillEffectTypeID)
    {
        if (BeCastSkill == null)
        {
            BeCastSkill = new Dictionary<int, int>();
        }
        if (!BeCastSkill.ContainsKey(iSkillEffectTypeID))
        {
            BeCastSkill.Add(iSkillEffectTypeID, 0);
        }
        else
        {
            BeCastSkill[iSkillEffectTypeID] = 0;
        }
    }
    /// <summary>
    /// 檢查這個角色有沒有被打過
    /// </summary>
    /// <param name="iSkillEffectTypeID"></param>
    /// <returns></returns>
    public int GetRecordForBeCast(int iSkillEffectTypeID)
    {
        if (BeCastSkill == null)
        {
            BeCastSkill = new Dictionary<int, int>();
        }
        if (!BeCastSkill.ContainsKey(iSkillEffectTypeID))
        {
            BeCastSkill.Add(iSkillEffectTypeID, 0);
        }
        return BeCastSkill[iSkillEffectTypeID];
    }

    #endregion

    /// <summary>
    /// 技能施放
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator UseSkill()
    {
        // A dead actor, or one with no current skill, does nothing.
        if (!IsDead && m_NowUseSkill != eSkillType.none)
        {
            // These values are captured before any yield. CompleteSkill, counters and new casts
            // can reset m_useAwakeSkill, m_NowUseSkill and m_LastUseSkill while the coroutine
            // waits, and the later steps must still act on the skill that started it.
            bool iIsUsingAwake = m_useAwakeSkill;
            eSkillType iMoveType = m_NowUseSkill;
            eSkillType iLastUseType = m_LastUseSkill;
            SkillVFXData tSkillVfx = GetSkillVfx(iMoveType);
            // The skill data is looked up from the current skill at start. The presentation
            // branches below read it after their yields.
            SkillData_Catch tSkillData = GetNowUseSkillData();
            bool tGetCounter = false;

            GameObject tVfxBeforeSkillGo = null;
            // Missing vfx data completes the skill at once. After the yield only the hidden-NPC
            // reset at the end runs.
            if (tSkillVfx == null)
            {
                Debug.LogError(gameObject + "技能 : " + iMoveType + " 的Vfx 資料為空 ");
                CompleteSkill();
                yield return null;
            }
            else
            {
                // The pre-skill vfx spawns under Main_Root. While mBeforeVfxGo is alive, UI and AI
                // skill requests are refused.
                if (tSkillVfx.vfxBeforeSkill != "-1")
                {
                    UnityEngine.Object tBeforeO = Singleton<AssetCreatorModule>.Ins.LoadForBattle(tSkillVfx.vfxBeforeSkill, null);
                    if (tBeforeO != null)
                    {
                        tVfxBeforeSkillGo = BC.InstantiateObj(tBeforeO, myRoots.Main_Root.position, myRoots.Main_Root.rotation);
                        tVfxBeforeSkillGo.name = tSkillVfx.vfxBeforeSkill;
                    }
                    if (tVfxBeforeSkillGo != null)
                    {
                        tVfxBeforeSkillGo.transform.SetParent(myRoots.Main_Root);
                        tVfxBeforeSkillGo.transform.localScale = Vector3.one;
                        SetSkillScale(tVfxBeforeSkillGo);
                    }

                    // A failed load leaves mBeforeVfxGo null, so a missing resource does not block
                    // later requests. After Destroy, Unity's null comparison also lets the field
                    // compare equal to null.
                    mBeforeVfxGo = tVfxBeforeSkillGo;
                }
                switch (iMoveType)
                {
                    case eSkillType.active:
                        PlayAnimatorAndChangeState(eActorState.Active);
                        if (tSkillVfx.vfxBeforeSkill != "-1")
                        {
                            bool tIsPause = false;
                            if (mBuffSkill_Go != null)
                            {
                                // Switching the object off first makes the next call enable it
                                // again even when it was already active.
                                mBuffSkill_Go.SetActive(false);
                                mBuffSkill_Go.SetActive(true);
                            }
                            if (BC.IsLoadBattleUI)
                            {
                                if (actorData.TeamType == eBattleTeam.T_Player || actorData.TeamType == eBattleTeam.T_HidenNpc)
                                {
                                    // The skill name banner is shown for players and hidden NPCs.
                                    BC.SendMsgToUI(eBattleShowEventType.SkillName, tSkillData, this);
                                }
                            }

                            if (tSkillData != null)
                            {
                                // Players, hidden NPCs and any counter skill pause every other
                                // time group while the pre-skill vfx plays.
                                if (actorData.TeamType == eBattleTeam.T_Player || actorData.TeamType == eBattleTeam.T_HidenNpc
                                    || tSkillData.GetStartType() == eStartType.CounterAttack)
                                {
                                    tIsPause = true;
                                    if (tSkillData.GetStartType() == eStartType.CounterAttack)
                                    {
                                        // The flow tip tells the player whether they are being
                                        // countered or are countering.
                                        BC.SendMsgToUI(eBattleShowEventType.ShowFlowTip,
                                            actorData.TeamType == eBattleTeam.T_Player ? BattleFlowTipType.FT_CounteringYou : BattleFlowTipType.FT_CounteringEnTip);
                                    }
                                    BC.TimeGroupController.PauseAllGroupExceptMe(this);

                                    if (actorData.TeamType == eBattleTeam.T_Player)
                                    {
                                        // Players also get the camera skill mask during the
                                        // pre-skill vfx.
                                        BC.BattleCamera.SkillMaskCtrl(true, true, this, true, false, -1);
                                    }
                                }
                            }
                            Animator tVfx_Animator = null;
                            if (tVfxBeforeSkillGo != null)
                            {
                                tVfx_Animator = tVfxBeforeSkillGo.GetComponent<Animator>();
                            }
                            if (tVfx_Animator != null &&
                                tVfx_Animator.runtimeAnimatorController != null &&
                                tVfx_Animator.runtimeAnimatorController.animationClips != null)
                            {
                                // The wait lasts the length of the first clip on the pre-skill vfx
                                // animator, measured in unscaled game time.
                                float tStopTime = tVfx_Animator.runtimeAnimatorController.animationClips[0].length;
                                tStopTime += Time.time;
                                // Skipping by click is possible only after 1 s, and only for a
                                // hidden NPC's active skill in a global fight.
                                float tCanAwakeInteruptTime = Time.time + 1;
                                while (Time.time < tStopTime)
                                {
                                    yield return new WaitForSeconds(Time.deltaTime);
                                    if (Input.GetMouseButton(0) && Time.time > tCanAwakeInteruptTime &&
                                        actorData.TeamType == eBattleTeam.T_HidenNpc &&
                                        GetNowUseSkillType() == eSkillType.active && Singleton<BattleCenter>.Ins.IsGlobalFight)
                                    {
                                        tStopTime = -1;
                                        break;
                                    }
                                }
                            }

                            // Hidden NPC and counter skills resume time after the pre-skill vfx.
                            // Player skills resume here only if they are cast, counter, thorn,
                            // kept or multi-hit skills. A plain instant player active stays paused
                            // until its self-vfx wait below ends.
                            if (tIsPause)
                            {
                                if (actorData.TeamType == eBattleTeam.T_HidenNpc
                                    || (tSkillData != null && tSkillData.GetStartType() == eStartType.CounterAttack))
                                {
                                    BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                                }
                                else if (tSkillData != null && (tSkillData.startType != 0
                                             || tSkillData.keepTime > 0
                                             || tSkillData.keepCount > 1)
                                         )
                                {
                                    BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                                }
                            }
                            // For players, the mask is removed and the name closed, while the
                            // camera keeps following the caster until the skill animation starts.
                            if (actorData.TeamType == eBattleTeam.T_Player)
                            {
                                BC.BattleCamera.SkillMaskCtrl(false, true, null, true, false, -1);
                                BC.BattleCamera.NeedTopFollow(this, true);
                                BC.SendMsgToUI(eBattleShowEventType.CloseSkillName, this, false);
                            }

                            if (tVfxBeforeSkillGo != null)
                            {
                                Destroy(tVfxBeforeSkillGo);
                            }
                        }
                        // The skill animation waits until script time runs again, so it never
                        // starts while the timeline is frozen.
                        while (ScriptRunSpeed == 0.0f)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        // Camera follow ends just before the skill animation plays.
                        BC.BattleCamera.NeedTopFollow(this, false);
                        // Checking for a counter here lets an enemy in counter stance cancel this
                        // skill before its animation plays.
                        tGetCounter = CheckCounterSkill(iMoveType);
                        if (!tGetCounter)
                        {
                            // The AI's stored state and trigger go to the animator and are then
                            // cleared, so the next skill does not reuse them.
                            PlayAnimatorAndChangeState(eActorState.ActiveSkill, true, mAIAnimaState, mAITriggerStr);

                            ClearAI_CallStateAndTrigger();
                        }
                        break;
                    case eSkillType.loop:
                        // Loop skills have no pre-skill presentation, but they wait for script
                        // time and can be countered like actives.
                        while (ScriptRunSpeed == 0.0f)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        tGetCounter = CheckCounterSkill(iMoveType);
                        if (!tGetCounter)
                        {
                            PlayAnimatorAndChangeState(eActorState.LoopSkill, true, mAIAnimaState, mAITriggerStr);
                            ClearAI_CallStateAndTrigger();
                        }
                        if (tVfxBeforeSkillGo != null)
                        {
                            Destroy(tVfxBeforeSkillGo);
                        }
                        break;
                    case eSkillType.normalAtk:
                        // Normal and critical attacks are never countered and play at once.
                        PlayAnimatorAndChangeState(eActorState.NormalAttack, true, mAIAnimaState, mAITriggerStr);

                        ClearAI_CallStateAndTrigger();
                        if (tVfxBeforeSkillGo != null)
                        {
                            Destroy(tVfxBeforeSkillGo);
                        }
                        break;
                    case eSkillType.CriticalAtk:
                        PlayAnimatorAndChangeState(eActorState.CriticalAttack, true, mAIAnimaState, mAITriggerStr);
                        ClearAI_CallStateAndTrigger();
                        if (tVfxBeforeSkillGo != null)
                        {
                            Destroy(tVfxBeforeSkillGo);
                        }
                        break;
                    case eSkillType.step2:
                        // Step2 marks the battle as in an awake presentation for the UI and
                        // applies the battle-wide step2 effect before switching to phase 2.
                        BC.SetIsOnAwakeForUI(true);
                        PlayAnimatorAndChangeState(eActorState.Step2);
                        if (BC.Step2SkillEffect != null)
                        {
                            Singleton<SkillEffectManager>.Ins.SetEffect(this, this, BC.Step2SkillEffect,
                                eSkillType.step2);
                        }
                        SetStep2State(true);
                        if (tVfxBeforeSkillGo != null)
                        {
                            Destroy(tVfxBeforeSkillGo);
                        }
                        break;
                    case eSkillType.awake:
                        BC.SetIsOnAwakeForUI(true);
                        if (tVfxBeforeSkillGo != null)
                        {
                            // The awake presentation fades the screen and pauses all other time
                            // groups for the configured name display time, in milliseconds.
                            Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
                            if (m_BaseColorType != eActorBodyColorType.normal)
                            {
                                m_BeforeAwakeColorType = m_BaseColorType;
                            }
                            ChangeBaseColor(eActorBodyColorType.normal);

                            // Both settings are in milliseconds, so 1500 gives 1.5 s.
                            float tRemoveTime = BC.GetBattleSettingValue(eBattleSettingsData.DestroyBeforeAwakeVfx) / 1000.0f;
                            float tDisplayTime = BC.GetBattleSettingValue(eBattleSettingsData.AwakeNameDisplayTime) / 1000.0f;

                            ChangeGameObjToLayer(eSkillType.awake, "AwakeSkill", this, false);
                            if (tVfxBeforeSkillGo != null)
                            {
                                for (int i = 0; i < tVfxBeforeSkillGo.transform.childCount; i++)
                                {
                                    if (Singleton<BattleCenter>.Ins.AwakeTipTexture != null)
                                    {
                                        if (tVfxBeforeSkillGo.transform.GetChild(i) != null)
                                        {
                                            Camera tChildCamera = tVfxBeforeSkillGo.transform.GetChild(i).GetComponent<Camera>();
                                            if (tChildCamera != null)
                                            {
                                                if (actorData.TeamType == eBattleTeam.T_Player)
                                                {
                                                    // Cameras inside the pre-awake vfx render into the
                                                    // battle's awake tip texture. Non-player teams use
                                                    // the separate enemy texture.
                                                    tChildCamera.targetTexture = (RenderTexture)Singleton<BattleCenter>.Ins.AwakeTipTexture;
                                                }
                                                else
                                                {
                                                    tChildCamera.targetTexture = (RenderTexture)Singleton<BattleCenter>.Ins.AwakeTipTexture_Enemy;
                                                }
                                            }
                                        }
                                    }
                                }
                                // The pre-awake vfx gets time control but no hit check, because
                                // false is passed for iNeedCal.
                                AddSkillCheckToObj(eSkillType.awake, tVfxBeforeSkillGo, tSkillVfx, null, false);
                                // The pre-awake vfx is destroyed after its configured delay, in
                                // milliseconds, so its cameras keep rendering the tip texture
                                // until then.
                                Destroy(tVfxBeforeSkillGo, tRemoveTime);
                            }

                            PlayAnimatorAndChangeState(eActorState.Active_Awake);

                            if (BC.IsLoadBattleUI)
                            {
                                BC.SendMsgToUI(eBattleShowEventType.AwakeName, actorData.SeatNumber, true, actorData.TeamType);
                            }
                            // The awake name stays on screen for tDisplayTime while every other
                            // time group is paused.
                            BC.TimeGroupController.PauseAllGroupExceptMe(this);
                            yield return new WaitForSeconds(tDisplayTime);
                            if (BC.IsLoadBattleUI)
                            {
                                BC.SendMsgToUI(eBattleShowEventType.AwakeName, actorData.SeatNumber, false, actorData.TeamType);
                            }
                        }
                        // Awake effects are applied to the caster itself, including any extra
                        // effects chained on them.
                        SkillEffect[] tNeedCastAwakeEffect = GetSkill(iMoveType).GetSkillEffectData();
                        if (tNeedCastAwakeEffect != null)
                        {
                            for (int i = 0; i < tNeedCastAwakeEffect.Length; i++)
                            {
                                if (tNeedCastAwakeEffect[i] != null)
                                {
                                    Singleton<SkillEffectManager>.Ins.SetEffect(this, this, tNeedCastAwakeEffect[i],
                                                                            eSkillType.awake);
                                }

                                if (tNeedCastAwakeEffect[i] != null && tNeedCastAwakeEffect[i].extraEffect != null)
                                {
                                    for (int j = 0; j < tNeedCastAwakeEffect[i].extraEffect.Length; j++)
                                    {
                                        if (tNeedCastAwakeEffect[i].extraEffect[j] != null)
                                        {
                                            Singleton<SkillEffectManager>.Ins.SetEffect(this, this,
                                                                                        tNeedCastAwakeEffect[i].extraEffect[j],
                                                                                        eSkillType.awake);
                                        }
                                    }
                                }
                            }
                        }
                        PlayAnimatorAndChangeState(eActorState.Awake, true, mAIAnimaState, mAITriggerStr);

                        ClearAI_CallStateAndTrigger();
                        // Awakening is set after the effects are applied. SetAwakeingState also
                        // counts the awake and switches to the phase02 animation outside phase 2.
                        SetAwakeingState(true);
                        break;
                    case eSkillType.awakeSub:
                        BC.SetIsOnAwakeForUI(true);
                        // awakeSub saves the current tint and switches to normal, as step2 and
                        // awake do, so CompleteSkill can restore it.
                        if (m_BaseColorType != eActorBodyColorType.normal)
                        {
                            m_BeforeAwakeColorType = m_BaseColorType;
                        }
                        ChangeBaseColor(eActorBodyColorType.normal);
                        PlayAnimatorAndChangeState(eActorState.AwakeSub, true, mAIAnimaState, mAITriggerStr);
                        ClearAI_CallStateAndTrigger();
                        if (tVfxBeforeSkillGo != null)
                        {
                            Destroy(tVfxBeforeSkillGo);
                        }
                        break;
                    default:
                        if (tVfxBeforeSkillGo != null)
                        {
                            Destroy(tVfxBeforeSkillGo);
                        }
                        break;
                }

                // Everything below is skipped when a counter caught the skill, because
                // CheckCounterSkill has already reset the skill state.
                if (!tGetCounter)
                {
                    if (iMoveType != eSkillType.none)
                    {
                        UnityEngine.Object tVfxMySelfO = null;
                        GameObject tMyselfGo = null;
                        // "-1" means no self vfx. The else branch further down then ends the skill
                        // without a hit check.
                        if (tSkillVfx.vfxMyself == "-1")
                        {
                            Debug.Log(tSkillVfx.vfxID + "vfxMyself : " + tSkillVfx.vfxMyself);
                        }
                        else
                        {
                            // A pooled instance is reattached to Main_Root with unit scale, and
                            // its pool slot is emptied before it is shown.
                            if (IsContainVfxObj(tSkillVfx.vfxMyself))
                            {
                                tMyselfGo = mVfxObjPool[tSkillVfx.vfxMyself];
                                tMyselfGo.transform.position = myRoots.Main_Root.position;
                                tMyselfGo.transform.rotation = myRoots.Main_Root.rotation;
                                tMyselfGo.transform.SetParent(myRoots.Main_Root);
                                tMyselfGo.transform.localScale = Vector3.one;
                                mVfxObjPool[tSkillVfx.vfxMyself] = null;
                                tMyselfGo.SetActive(true);
                            }
                            else
                            {
                                tVfxMySelfO = Singleton<AssetCreatorModule>.Ins.LoadForBattle(tSkillVfx.vfxMyself, null);
                                tMyselfGo = BC.InstantiateObj(tVfxMySelfO, myRoots.Main_Root.position, myRoots.Main_Root.rotation);
                                tMyselfGo.name = tSkillVfx.vfxMyself;
                                tMyselfGo.transform.SetParent(myRoots.Main_Root);
                                tMyselfGo.transform.localScale = Vector3.one;
                            }
                        }
                        if (tMyselfGo != null)
                        {
                            if (tMyselfGo != null)
                            {
                                if (iMoveType == eSkillType.normalAtk || iMoveType == eSkillType.CriticalAtk)
                                {
                                    Animator tAnimtor = tMyselfGo.GetComponent<Animator>();
                                    if (tAnimtor != null)
                                    {
                                        // Attack vfx animators get the same AtkSpeed parameter as
                                        // the actor, so the effect keeps pace with faster attacks.
                                        SetActorAtkSpd(tAnimtor);
                                    }
                                }
                            }
                            // The SkillCheck ends the skill through this callback. Awake passes
                            // false and gets no SkillCheck, so it completes in the code after the
                            // wait instead.
                            float tWaitTime = AddSkillCheckToObj(iMoveType, tMyselfGo, tSkillVfx, new Action(() =>
                            {
                                CompleteSkill();
                            }), iMoveType != eSkillType.awake);
                            bool isCounter = GetSkill(iMoveType).SkillData.GetStartType() == eStartType.CounterAttack;
                            // The previous skill vfx is pooled before the new one takes its place,
                            // so the actor holds one current skill vfx.
                            if (m_nowUseSkillVfx != null)
                            {
                                SetToVfxPool(m_nowUseSkillVfx);
                                m_nowUseSkillVfx = null;
                            }
                            m_nowUseSkillVfx = tMyselfGo;
                            SetSkillScale(m_nowUseSkillVfx);
                            // The paused presentation runs for awake, awakeSub, step2 and counter
                            // skills, and for plain instant active skills of players or of
                            // elite-display actors in a tutorial.
                            if (((actorData.TeamType == eBattleTeam.T_Player
                                || (BC.GetIsTurtorial() && memberData.EliteData.eliteDisplay >= 1))
                            && (iMoveType == eSkillType.active && tSkillData != null && tSkillData.startType == 0
                                && tSkillData.keepTime <= 0 && tSkillData.keepCount <= 1))
                            || iMoveType == eSkillType.awake || iMoveType == eSkillType.awakeSub
                            || iMoveType == eSkillType.step2 || isCounter)
                            {
                                BC.TimeGroupController.PauseAllGroupExceptMe(this);
                                if (isCounter && SkillTarget != null)
                                {
                                    for (int i = 0; i < SkillTarget.Length; i++)
                                    {
                                        if (SkillTarget[i] == null)
                                        {
                                            continue;
                                        }
                                        // Countered targets keep animating while everything else
                                        // is paused, so their reaction is visible.
                                        SkillTarget[i].myAnimator.speed = 1.0f;
                                    }
                                }
                                // Hurt timers are reset and every HUD is hidden for the duration
                                // of the paused presentation.
                                Actor[] tThisWaveActor = AC.GetActorsByTeamType(eBattleTeam.T_Both, eTargetTeam.Both);
                                // These are the actors of both teams.
                                foreach (Actor tActor in tThisWaveActor)
                                {
                                    if (tActor != null)
                                    {
                                        tActor.actorData.LastHurtTime = -1;
                                        BC.SendMsgToUI(eBattleShowEventType.CloseActorHUD, tActor);
                                    }
                                }
                                // Awake and step2 move the caster to the AwakeSkill layer, hide
                                // the battle UI, mask the camera and make it follow the caster.
                                if (iMoveType == eSkillType.awake || iMoveType == eSkillType.step2)
                                {
                                    ChangeGameObjToLayer(m_NowUseSkill, "AwakeSkill", this, false);
                                    BC.SetBattleUIState(eControlBattleUI.UI_Out);
                                    BC.BattleCamera.SkillMaskCtrl(true, false, null, true, false,-1);
                                    BC.BattleCamera.NeedTopFollow(this, true);
                                }
                                else if (iMoveType == eSkillType.awakeSub && IsNeedStopAndChangeCamera()) //奧義動畫時跟著奧義突出
                                {
                                    // Every actor returned for the player team with Both joins the
                                    // AwakeSkill layer for the awakeSub camera.
                                    Actor[] tNowWaveActors = AC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Both);
                                    if (tNowWaveActors != null)
                                    {
                                        foreach (Actor tActor in tNowWaveActors)
                                        {
                                            if (tActor != null)
                                            {
                                                tActor.ChangeGameObjToLayer(iMoveType, "AwakeSkill");
                                            }
                                        }
                                    }
                                    BC.SetBattleUIState(eControlBattleUI.UI_Out);

                                    int extraMask = -1;
                                    //這些戰鬥模式其實不支援"奧義Sub"，只是挺特別的角色有"奧義Sub"，所以單獨漏掉它們，不受"奧義Sub"攝影機影響
                                    if (BC.IsGlobalFight || BC.thisBattleType == eBattleType.YiMoBattle || BC.thisBattleType == eBattleType.NewCoBattle)
                                    {
                                        extraMask = -1;
                                    }
                                    else
                                    {
                                        // Outside these modes, only the AwakeSkill layer is added
                                        // to the camera mask for awakeSub.
                                        extraMask = 1 << LayerMask.NameToLayer("AwakeSkill");
                                    }
                                    BC.BattleCamera.SkillMaskCtrl(false, true, null, false, true, extraMask);
                                    BC.BattleCamera.NeedTopFollow(this, true);
                                }

                                // The other actors stay paused for the vfx wait time. Only an
                                // awake skill started through m_useAwakeSkill can be cut short by
                                // a click.
                                float _displayTime = Time.time + tWaitTime;

                                while (Time.time < _displayTime)
                                {
                                    yield return new WaitForSeconds(Time.deltaTime);
                                    if (Input.GetMouseButton(0) &&
                                        iIsUsingAwake && iMoveType == eSkillType.awake)
                                    {
                                        _displayTime = -1;
                                        break;
                                    }
                                }

                                bool tIsBreakByAwake = false;
                                if (iMoveType == eSkillType.active)
                                {
                                    // If an awake or awakeSub skill took over during the wait, its
                                    // own flow owns the pause, so this path does not restore the
                                    // camera.
                                    if (m_NowUseSkill != eSkillType.none && m_NowUseSkill != iMoveType)
                                    {
                                        if ((m_NowUseSkill == eSkillType.awake || m_NowUseSkill == eSkillType.awakeSub))
                                        {
                                            if (iMoveType == eSkillType.awake || iMoveType == eSkillType.awakeSub || iMoveType == eSkillType.step2)
                                            {
                                                BC.SetIsOnAwakeForUI(false);
                                                BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                                                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                                            }
                                            // The one-frame yield comes before tIsBreakByAwake is
                                            // set, which skips the restore block below.
                                            yield return null;
                                            tIsBreakByAwake = true;
                                        }
                                    }
                                }
                                if (!tIsBreakByAwake)
                                {
                                    bool isNeedResume = true;
                                    // Tool users always restore the presentation, even when an
                                    // awakeSub skill exists.
                                    if (!mIsTool)
                                    {
                                        // When an awakeSub skill will follow the awake skill, the
                                        // camera, layers and paused time groups are left in awake
                                        // mode, so the sub skill continues the same presentation.
                                        if (iIsUsingAwake || iMoveType == eSkillType.awake || iLastUseType == eSkillType.awake)
                                        {
                                            if (CheckHaveAwakeSubSkill(false))
                                            {
                                                isNeedResume = false;
                                            }
                                        }
                                    }
                                    if (isNeedResume)
                                    {
                                        // Camera mask, camera follow, this actor's layer and the
                                        // other actors' layers return to normal before paused time
                                        // resumes.
                                        BC.BattleCamera.SkillMaskCtrl(false, true, null, true, false, -1);
                                        BC.BattleCamera.NeedTopFollow(this, false);
                                        ChangeGameObjToLayer(iMoveType, "Actor");
                                        Actor[] tNowWaveActors = AC.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Both);
                                        if (tNowWaveActors != null)
                                        {
                                            foreach (Actor tActor in tNowWaveActors)
                                            {
                                                if (tActor != null)
                                                {
                                                    tActor.ChangeGameObjToLayer(iMoveType, "Actor");
                                                }
                                            }
                                        }
                                        BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                                    }
                                    // Countered targets always play the break animation once the
                                    // counter hit ends.
                                    if (isCounter && SkillTarget != null)
                                    {
                                        for (int i = 0; i < SkillTarget.Length; i++)
                                        {
                                            if (SkillTarget[i] != null)
                                            {
                                                SkillTarget[i].PlayAnimatorAndChangeState(eActorState.StatusBreak, true);
                                            }
                                        }
                                    }
                                    if (iMoveType == eSkillType.awake)
                                    {
                                        // Awake completes here because its vfx has no SkillCheck
                                        // to call CompleteSkill. Other skills complete through
                                        // that callback.
                                        CompleteSkill();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no self vfx, an awake skill still waits the pre-vfx removal
                            // time before it completes.
                            if (iMoveType == eSkillType.awake && tVfxBeforeSkillGo != null)
                            {
                                float tRemoveTime = BC.GetBattleSettingValue(eBattleSettingsData.DestroyBeforeAwakeVfx) / 1000.0f;
                                yield return new WaitForSeconds(tRemoveTime);
                            }
                            Debug.LogWarning("vfx.vfxMyself : " + tSkillVfx.vfxMyself + " 為空請掰掰檢查視覺素材~!!");

                            if (m_nowUseSkillVfx != null)
                            {
                                SetToVfxPool(m_nowUseSkillVfx);
                                m_nowUseSkillVfx = null;
                            }
                            // The keep timers are cleared so Update does not treat this skill as a
                            // kept one.
                            SkillKeepTime = 0.0f;
                            SkillCanKeepTime = 0.0f;
                            bool isNeedResume = true;
                            if (!mIsTool)
                            {
                                if (iIsUsingAwake || iMoveType == eSkillType.awake || iLastUseType == eSkillType.awake)
                                {
                                    if (CheckHaveAwakeSubSkill(false))
                                    {
                                        isNeedResume = false;
                                    }
                                }
                            }
                            if (isNeedResume)
                            {
                                BC.SetIsOnAwakeForUI(false);
                                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                                BC.BattleCamera.SkillMaskCtrl(false, true, null, true, false, -1);
                                BC.BattleCamera.NeedTopFollow(this, false);
                                BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                                ChangeGameObjToLayer(iMoveType, "Actor", this);
                            }
                            // This branch completes the skill directly, because no vfx callback
                            // exists to do it.
                            CompleteSkill();
                        }




                        yield return null;
                    }
                }
            }
            // A hidden NPC's run ends by clearing the UI awake flag, on the missing-vfx path too.
            if (actorData.TeamType == eBattleTeam.T_HidenNpc)
            {
                BC.SetIsOnAwakeForUI(false);
            }
        }
    }
    /// <summary>
    /// 檢查是否要對秒圖技能觸發的單位進行暫停與攝影機偏移
    /// </summary>
    /// <returns></returns>
    public bool IsNeedStopAndChangeCamera()
    {
        // Any missing link in the member data chain returns false, so the awakeSub pause and
        // camera are skipped.
        if (memberData == null)
        {
            return false;
        }
        if (memberData.RoleMain == null)
        {
            return false;
        }
        if (memberData.RoleMain.RoleDataSetting == null)
        {
            return false;
        }
        if (memberData.RoleMain.InfoSetting == null)
        {
            return false;
        }
        // roleSort values 1, 2 and 5 get the awakeSub pause and camera. Any other value does not.
        if (memberData.RoleMain.InfoSetting.roleSort == 1)
        {
            return true;
        }
        if (memberData.RoleMain.InfoSetting.roleSort == 2)
        {
            return true;
        }
        if (memberData.RoleMain.InfoSetting.roleSort == 5)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 添加技能視覺腳本
    /// </summary>
    /// <param name="iSkillType">技能類型</param>
    /// <param name="iSkillVfx">視覺物件</param>
    /// <param name="iVfxData">視覺資料</param>
    /// <param name="iCallBack">完成後回調</param>
    /// <param name="iNeedCal">是否需要加入技能判定</param>
    /// <returns></returns>
    private float AddSkillCheckToObj(SkillEnum.eSkillType iSkillType, GameObject iSkillVfx, SkillVFXData iVfxData, Action iCallBack, bool iNeedCal = true)
    {
        SkillCheck tCheck = null;
        // The awake skill passes false here, so no hit check is added to its vfx. Its effects are
        // applied directly to the caster earlier in UseSkill.
        if (iNeedCal)
        {
            // The SkillCheck receives the skill's effects, the vfx data, the hidden-NPC flag, the
            // crit flag and the completion callback.
            tCheck = iSkillVfx.AddComponent<SkillCheck>();
            tCheck.Init(this, iSkillType, GetSkill(iSkillType).GetSkillEffectData(), iVfxData
                        , actorData.TeamType == eBattleTeam.T_HidenNpc, false, iSkillType == SkillEnum.eSkillType.CriticalAtk
                        , false, iCallBack);
        }
        AddTimeCtrlForGO(iSkillVfx);
        float tWaitTime = 0;
        float tKeepTime = GetSkill(iSkillType).SkillData.GetKeepTime();
        // A kept skill waits its keep time and sets SkillKeepTime. Awake, awakeSub and
        // thorn-shield use instead wait for the vfx clip and leave the thorn timers alone.
        if (tKeepTime != 0 && !mThornsSkill && iSkillType != eSkillType.awake
            && iSkillType != eSkillType.awakeSub)
        {
            // For example, a keep time of 3 waits 3 s and lets Update count SkillKeepTime down
            // from 3.
            tWaitTime = tKeepTime;
            SkillKeepTime = tWaitTime;
            SkillCanKeepTime = tWaitTime;
        }
        else
        {
            // The thorn shield's own timers are kept, because the retaliation runs inside the
            // shield.
            if (!mThornsSkill)
            {
                SkillKeepTime = 0.0f;
                SkillCanKeepTime = 0.0f;
            }

            Animator tVfx_Animator = iSkillVfx.GetComponent<Animator>();
            if (tVfx_Animator != null && tVfx_Animator.runtimeAnimatorController != null
                && tVfx_Animator.runtimeAnimatorController.animationClips != null)
            {
                tWaitTime = tVfx_Animator.runtimeAnimatorController.animationClips[0].length;
                if (iSkillType == SkillEnum.eSkillType.normalAtk || iSkillType == SkillEnum.eSkillType.CriticalAtk)
                {
                    // Normal and critical hits scale with attack speed. For example, a 1.2 s clip
                    // at state speed 1 and AtkSpeed 2 waits 0.6 s.
                    tWaitTime = tWaitTime / iSkillVfx.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).speed / actorData.AtkSpeed;
                }
                else
                {
                    // Other skills divide only by the state speed. For example, a 2 s clip at
                    // speed 2 waits 1 s.
                    tWaitTime = tWaitTime / iSkillVfx.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).speed;
                }
            }
        }
        // Without a SkillCheck, as for awake, only the wait time is returned.
        if (tCheck != null)
        {
            // decideTarget 0 makes the self vfx do its own hit timing. Any other value hands the
            // timing to the targets.
            if (iVfxData.decideTarget == 0)
            {
                tCheck.InitMySelfVfx(tWaitTime);
            }
            else
            {
                tCheck.InitMySelfVfxForOther(tWaitTime);
            }
        }
        // UseSkill uses this value as the length of the paused presentation.
        return tWaitTime;
    }
    /// <summary>
    /// 檢查主動技能是否可以被反擊
    /// </summary>
    /// <param name="iSkillType">技能類型</param>
    /// <returns></returns>
    public bool CheckCounterSkill(eSkillType iSkillType)
    {
        // 只有主動技才能被反擊
        if (iSkillType != eSkillType.active && iSkillType != eSkillType.loop)
        {
            return false;
        }

        bool isGetCounter = false;
        // The first enemy found in counter stance catches the skill. The caster's whole skill
        // state is reset, and its AI callback fires before the counter starts.
        Actor[] tTargetActors = AC.GetActorsByTeamType(actorData.TeamType, eTargetTeam.Them);
        // Enemies are scanned in list order, and the first one in counter stance takes the skill.
        for (int i = 0; i < tTargetActors.Length; i++)
        {

            // The caster's own awake flags are checked as well, so a skill started during an awake
            // sequence is not countered.
            if (tTargetActors[i].nowState == eActorState.Counter && iSkillType != eSkillType.awake && iSkillType != eSkillType.awakeSub
                && !m_useAwakeSkill && !m_useAwakeSubSkill)
            {
                isGetCounter = true;
                SkillKeepTime = 0.0f;
                SkillCanKeepTime = 0.0f;
                m_LastUseSkill = eSkillType.none;
                m_NowUseSkill = eSkillType.none;
                // lastAtkTime restarts, so the countered actor waits a full attack interval before
                // its next attack.
                lastAtkTime = ActorCtrlTime;
                m_useingSkill = false;
                m_useActiveSkill = false;
                m_useAwakeSkill = false;
                m_useAwakeSubSkill = false;
                m_useStep2Skill = false;
                mIsUseThornsSkill = false;
                SkillKeepTime = 0;
                SkillCanKeepTime = 0;
                // CallAiFinish runs after the skill state has been cleared.
                CallAiFinish();
                if (m_nowUseSkillVfx != null)
                {
                    // The skill vfx is destroyed rather than pooled.
                    Destroy(m_nowUseSkillVfx);
                }
                tTargetActors[i].CallCounterAtk(this);

                // The interruption is counted for the enemy that countered.
                Singleton<ActorController>.Ins.AddBattleCount_Interup(null, tTargetActors[i]);
                break;
            }
        }
        return isGetCounter;
    }
    /// <summary>
    /// 呼叫須盾牌
    /// </summary>
    /// <param name="iTargetActor"></param>
    /// <returns></returns>
    public bool CheckThornsSkill(Actor iTargetActor)
    {
        bool tReturnValue = false;
        if (iTargetActor == null)
        {
            return tReturnValue;
        }
        if (iTargetActor.IsDead)
        {
            return tReturnValue;
        }
        // Awake and awakeSub attacks never trigger the thorn shield.
        if (iTargetActor.GetNowUseSkillType() == eSkillType.awake || iTargetActor.GetNowUseSkillType() == eSkillType.awakeSub)
        {
            return tReturnValue;
        }
        // Only a shield owner that is not already retaliating answers. The return value tells the
        // caller whether a retaliation started.
        if (nowState == eActorState.Thorn && !mIsUseThornsSkill)
        {
            tReturnValue = true;
            CallThornsAtk(iTargetActor);
        }
        return tReturnValue;
    }
    #endregion

    #region 檢視專用技能
    /// <summary>
    /// 進入檢視模式 通常就是強制主角技能用的
    /// </summary>
    /// <param name="iType"></param>
    public virtual void ReviewSkill(SkillEnum.eSkillType iType)
    {
        // Review sets the skill and flags directly, skipping cost, cooldown, silence and control
        // checks, and it pays no mana.
        m_NowUseSkill = iType;
        if (iType == eSkillType.active)
        {
            m_useActiveSkill = true;
        }
        else if (iType == eSkillType.awake)
        {
            m_useAwakeSkill = true;
        }
        else if (iType == eSkillType.awakeSub)
        {
            m_useAwakeSubSkill = true;
        }
        else if (iType == eSkillType.step2)
        {
            m_useStep2Skill = true;
        }
        else
        {
            Debug.Log("誰讓你亂放技能的ˋ ˊ#");
        }

        SkillTarget = SelectSkillTarget(m_NowUseSkill);
        if (SkillTarget != null)
        {
            if (SkillTarget.Length > 0)
            {
                ChangeActorForward(SkillTarget[0]);
            }
        }
        // Any start type not listed falls through to Thorns.
        eStartType tType = GetSkill(m_NowUseSkill).SkillData.GetStartType();
        if (tType == eStartType.Singing)
        {
            StartCoroutine("SpellSkill");
        }
        else if (tType == eStartType.CounterAttack)
        {
            StartCoroutine(CounterAtk());
        }
        else if (tType == eStartType.FlashStart)
        {
            StartCoroutine(UseSkill());
        }
        else
        {
            StartCoroutine(Thorns());
        }
    }
    #endregion
    #region 技能相關計算
    /// <summary>
    /// 搜尋技能的 施放目標~!!
    /// </summary>
    /// <param name="iSkillType"></param>
    /// <returns></returns>
    private Actor[] SelectSkillTarget(eSkillType iSkillType)
    {
        if (iSkillType == eSkillType.none)
        {
            return null;
        }

        Actor[] tActors = null;
        // The main target rule with mainCount is tried first. If it yields nothing, the sub rule
        // with subCount is used.
        SkillData_Catch tSkillData = GetSkill(iSkillType).SkillData;
        tActors = Singleton<SkillTargetSelectManager>.Ins.SelectTargets(this, tSkillData.GetTargetTeam(), tSkillData.GetMainTarget(), tSkillData.mainCount);
        if (tActors == null || tActors.Length == 0)
        {
            tActors = Singleton<SkillTargetSelectManager>.Ins.SelectTargets(this, tSkillData.GetTargetTeam(), tSkillData.GetSubTarget(), tSkillData.subCount);
        }
        if (tActors == null)
        {
            Debug.LogError(name + iSkillType + "目標選擇為空請檢察~!!" + tSkillData.GetTargetTeam() + " : " + tSkillData.GetMainTarget() + " : " + tSkillData.mainCount);
        }

        return tActors;
    }
    #endregion
    #region 技能視覺效果&公版流程
    /// <summary>
    /// 呼叫技能飛行效果
    /// </summary>
    /// <param name="iIsNone"></param>
    public void CallFlyingVfx(bool iIsNone = false)
    {
        SkillVFXData tSkillVfx = GetSkillVfx(m_NowUseSkill);
        if (tSkillVfx == null)
        {
            return;
        }
        if (tSkillVfx == null)
        {
            return;
        }
        // "-1" means the skill has no projectile.
        if (tSkillVfx.vfxFlying == "-1")
        {
            Debug.Log(gameObject.name + " use " + m_NowUseSkill.ToString() + "  vfx.vfxFlying == -1");
            return;
        }
        // Without targets no projectile spawns. With targets, the actor turns to face the first
        // one.
        if (SkillTarget != null)
        {
            if (SkillTarget.Length > 0)
            {
                ChangeActorForward(SkillTarget[0]);
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        UnityEngine.Object tFlyVFXObj = null;
        // iIsNone swaps in the command AoE bullet vfx instead of the skill's projectile.
        if (!iIsNone)
        {
            if (tSkillVfx.vfxFlying == "-1")
            {
                Debug.LogError("使用飛行道具卻又填寫 - 1 : " + tSkillVfx.vfxID);
            }
            else
            {
                tFlyVFXObj = Singleton<AssetCreatorModule>.Ins.LoadForBattle(tSkillVfx.vfxFlying, null);
            }

        }
        else
        {
            tFlyVFXObj = Singleton<AssetCreatorModule>.Ins.LoadForBattle(commandAoE_BulletVfx, null);
        }
        GameObject tMySelfVfx = null;
        if (tFlyVFXObj != null && SkillTarget != null)
        {
            // One projectile spawns from Bullet_Root for each non-null target.
            for (int i = 0; i < SkillTarget.Length; i++)
            {
                if (SkillTarget[i] == null)
                {
                    continue;
                }

                Transform tFlyBorn = myRoots.Bullet_Root;
                tMySelfVfx = BC.InstantiateObj(tFlyVFXObj, tFlyBorn.position, tFlyBorn.rotation);
                SetSkillScale(tMySelfVfx);
                // Projectiles are parented to the battle resource root, so they fly free of the
                // caster's movement.
                tMySelfVfx.transform.SetParent(BC.BattleResRoot);
                tMySelfVfx.transform.localScale = Vector3.one;
                SkillCheck tCheck = tMySelfVfx.AddComponent<SkillCheck>();
                tCheck.Init(this, m_NowUseSkill, GetSkill(m_NowUseSkill).GetSkillEffectData(), tSkillVfx
                    , actorData.TeamType == eBattleTeam.T_HidenNpc, false
                    , m_NowUseSkill == SkillEnum.eSkillType.CriticalAtk
                    , false, null);
                AddTimeCtrlForGO(tMySelfVfx);
                // decideTarget 2 flies to each target. Value 4 flies through them.
                if (tSkillVfx.decideTarget == 2)
                {
                    tCheck.InitFlyingVfx(SkillTarget[i], tSkillVfx.vfxFlyingSpeed, tSkillVfx.vfxHitEffect);
                }
                else if (tSkillVfx.decideTarget == 4)
                {
                    tCheck.InitFlyingVfxThrough(SkillTarget[i], tSkillVfx.vfxFlyingSpeed, tSkillVfx.vfxHitEffect);
                }
            }
        }
    }
    /// <summary>
    /// 取得命令AoE 視覺路徑
    /// </summary>
    /// <param name="iNum"></param>
    /// <returns></returns>
    public string GetCommandAoe(int iNum = -1)
    {
        string tAoeTarget = string.Empty;
        switch (iNum)
        {
            case -7:
            case -5:
            case -3:
            case -1:
            case -20:
                // The absolute value fills both placeholders. For example, -5 formats
                // commandAoE_TargetVfx with "5" and "5". Any other value uses "1".
                string cutedNum = Mathf.Abs(iNum).ToString();
                tAoeTarget = string.Format(commandAoE_TargetVfx, cutedNum, cutedNum);
                break;
            default:
                tAoeTarget = string.Format(commandAoE_TargetVfx, "1");
                break;
        }
        return tAoeTarget;
    }
    /// <summary>
    /// 呼叫目標受到效果視覺效果
    /// </summary>
    public void CallTargetEffectVfx(SkillEffect iSkillEffect, Actor[] iActors, int iEffectNum, bool iNeedParent)
    {
        if (iActors == null)
        {
            return;
        }
        SkillVFXData tSkillVfx = GetSkillVfx(m_NowUseSkill);
        if (tSkillVfx == null)
        {
            return;
        }
        string tSkillTarget = "-1";

        // iEffectNum is read digit by digit. The tens digit picks the target vfx and the units
        // digit picks the spawn root. For example, 21 gives vfxTarget3 at Target_Root.
        int tRand = Mathf.FloorToInt(iEffectNum / 10.0f);
        int tEffA = iEffectNum % 10;

        // A negative number selects a command AoE vfx, which always spawns at Main_Root.
        if (iEffectNum < 0)
        {
            tSkillTarget = GetCommandAoe(iEffectNum);
            tEffA = 0;
        }
        else
        {
            // Below 30 the digits pick directly. Tens digits 0 to 2 choose vfxTarget1 to
            // vfxTarget3.
            if (iEffectNum < 30)
            {
                tRand = Mathf.FloorToInt(iEffectNum / 10.0f);
                tEffA = iEffectNum % 10;
            }
            else
            {
                // From 30 upward the vfx is picked at random among floor(n/10) choices. For
                // example, 45 picks 0 to 3, where 3 falls back to vfxTarget1, and the units digit
                // 5 spawns at Main_Root.
                tRand = UnityEngine.Random.Range(0, Mathf.FloorToInt(iEffectNum / 10.0f));
                tEffA = Mathf.Abs(iEffectNum) % 10;
            }
            if (tSkillVfx != null)
            {
                // A chosen slot holding "-1" leaves tSkillTarget at "-1", and the vfx is skipped
                // below.
                if (tRand == 0)
                {
                    if (tSkillVfx.vfxTarget1 != "-1")
                    {
                        tSkillTarget = tSkillVfx.vfxTarget1;
                    }
                }
                else if (tRand == 1)
                {
                    if (tSkillVfx.vfxTarget2 != "-1")
                    {
                        tSkillTarget = tSkillVfx.vfxTarget2;
                    }
                }
                else if (tRand == 2)
                {
                    if (tSkillVfx.vfxTarget3 != "-1")
                    {
                        tSkillTarget = tSkillVfx.vfxTarget3;
                    }
                }
                else
                {
                    if (tSkillVfx.vfxTarget1 != "-1")
                    {
                        tSkillTarget = tSkillVfx.vfxTarget1;
                    }
                }
            }
        }

        if (tSkillTarget == "-1")
        {
            Debug.Log(gameObject.name + " use " + m_NowUseSkill.ToString() + "  vfx.vfxTarget == -1" + "\n=> Target NUm : " + iEffectNum + " vfx ID = " + tSkillVfx.vfxID);
            return;
        }

        SkillEnum.eStartType tStartType = GetSkill(m_NowUseSkill).SkillData.GetStartType();

        // Target vfx for counter skills go to the ActiveSkill layer.
        bool IsCreateObjNeedClean = (tStartType == eStartType.CounterAttack);

        // The resource is loaded once and instantiated for each target.
        UnityEngine.Object tTargetO = Singleton<AssetCreatorModule>.Ins.LoadForBattle(tSkillTarget, null);
        GameObject tNewVfx = null;

        if (tTargetO != null)
        {
            for (int i = 0; i < iActors.Length; i++)
            {
                if (iActors[i] == null)
                {
                    continue;
                }

                Transform tBorn = null;
                // Units digits 0 to 4 pick the Main, Target, Head, Bullet and UI roots. Any other
                // digit uses Main_Root.
                if (tEffA == 0)
                {
                    tBorn = iActors[i].myRoots.Main_Root;
                }
                else if (tEffA == 1)
                {
                    tBorn = iActors[i].myRoots.Target_Root;
                }
                else if (tEffA == 2)
                {
                    tBorn = iActors[i].myRoots.Head_Root;
                }
                else if (tEffA == 3)
                {
                    tBorn = iActors[i].myRoots.Bullet_Root;
                }
                else if (tEffA == 4)
                {
                    tBorn = iActors[i].myRoots.UI_Root;
                }
                else
                {
                    tBorn = iActors[i].myRoots.Main_Root;
                }
                if (tBorn == null)
                {
                    Debug.LogError(iActors[i] + " myRoots.Main_Root == NULL~!!");
                    continue;
                }
                tNewVfx = BC.InstantiateObj(tTargetO, tBorn.position, tBorn.rotation);
                tNewVfx.name = tSkillTarget;
                // Without a resource root, the vfx is always parented to the spawn root.
                if (BC.BattleResRoot != null)
                {
                    // With iNeedParent the vfx is attached to the spawn root with a zeroed local
                    // transform, so it follows the target. Otherwise it stays in world space under
                    // the resource root.
                    if (!iNeedParent)
                    {
                        tNewVfx.transform.parent = BC.BattleResRoot;
                    }
                    else
                    {
                        tNewVfx.transform.SetParent(tBorn);
                        tNewVfx.transform.localPosition = Vector3.zero;
                        tNewVfx.transform.localEulerAngles = Vector3.zero;
                        tNewVfx.transform.localScale = Vector3.one;
                    }
                }
                else
                {
                    tNewVfx.transform.parent = tBorn;
                }
                SetSkillScale(tNewVfx);
                if (IsCreateObjNeedClean)
                {
                    ChangeGameObjToLayerRec(tNewVfx.transform, "ActiveSkill", false, false);
                }
                SkillCheck tCheck = tNewVfx.AddComponent<SkillCheck>();
                tCheck.Init(this, m_NowUseSkill, new SkillEffect[] { iSkillEffect }, tSkillVfx
                    , actorData.TeamType == eBattleTeam.T_HidenNpc, false, m_NowUseSkill == SkillEnum.eSkillType.CriticalAtk
                    , false, null);
                AddTimeCtrlForGO(tNewVfx);
                // Each vfx carries only iSkillEffect and is bound to its one target for the hit.
                tCheck.InitTargetVfx(iActors[i], true, tSkillVfx.vfxHitEffect);
            }
        }
    }
    /// <summary>
    /// 技能施放完成/中斷
    /// </summary>
    /// <param name="iPlayBreak"></param>
    public void CompleteSkill(bool iPlayBreak = false, bool iIsResetComplete = false)
    {
        // After the battle, only the skill vfx is pooled. States, flags and AI callbacks are left
        // untouched.
        if (BC.GetBattleState() == BattleState.AfterBattle)
        {
            if (m_nowUseSkillVfx != null)
            {
                SetToVfxPool(m_nowUseSkillVfx);
                m_nowUseSkillVfx = null;
            }

            return;
        }

        // A counter stance is stopped on any completion.
        if (nowState == eActorState.Counter)
        {
            StopCounterState();
        }

        // Poses change only while Fighting. In other states the actor keeps its current animation.
        if (BC.GetBattleState() == BattleState.Fighting)
        {
            if (!iPlayBreak)
            {
                if (mThornsSkill)
                {
                    if (!IsDead)
                    {
                        PlayAnimatorAndChangeState(eActorState.Thorn);
                        // Each completed retaliation uses up one shield hit and returns the actor
                        // to the Thorn pose.
                        ThornsSkillKeepCount--;
                    }
                }
                else
                {
                    if (!IsDead)
                    {
                        PlayAnimatorAndChangeState(eActorState.StandbyFight);
                    }
                }
            }
            else
            {
                if (!IsDead)
                {
                    // iPlayBreak plays the break pose instead of standby, as CancelActorAction can
                    // ask for.
                    PlayAnimatorAndChangeState(eActorState.StatusBreak);
                }
            }
        }
        // Step2 completion marks the phase-2 skill as used and restores the UI, time groups and
        // body colour saved before the skill.
        if (m_useStep2Skill)
        {
            memberData.SetUseP2Skill(true, this);
            if (m_BeforeAwakeColorType != eActorBodyColorType.normal)
            {
                ChangeBaseColor(m_BeforeAwakeColorType);
            }
            BC.SetBattleUIState(eControlBattleUI.UI_In);
            BC.SetIsOnAwakeForUI(false);
            BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        }
        else if (m_useAwakeSkill)
        {
            // With an awakeSub skill present, the pause, colour and UI are left as they are, and
            // CheckHaveAwakeSubSkill starts DelayCallAwakeSub so the sub skill chains straight
            // after the awake skill.
            bool tIsNeedRunWait = CheckHaveAwakeSubSkill();
            if (!tIsNeedRunWait)
            {
                if (m_BeforeAwakeColorType != eActorBodyColorType.normal)
                {
                    ChangeBaseColor(m_BeforeAwakeColorType);
                }
                BC.SetBattleUIState(eControlBattleUI.UI_In);
                BC.SetIsOnAwakeForUI(false);
                BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
        }
        else if (m_useAwakeSubSkill)
        {
            if (m_BeforeAwakeColorType != eActorBodyColorType.normal)
            {
                ChangeBaseColor(m_BeforeAwakeColorType);
            }
            BC.SetBattleUIState(eControlBattleUI.UI_In);
            BC.SetIsOnAwakeForUI(false);
            BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            // An awakeSub completion can set the phase-2 flag and refund AwakeAddMana to the team.
            if (memberData.P2Trigger == eP2TriggerType.UseAwake)
            {
                memberData.SetUseP2Skill(true, this);
            }
            if (actorData.AwakeAddMana != 0)
            {
                // AwakeAddMana is a float and goes through FloatToInt before it is added.
                AC.AddMana(BattleFormula.FloatToInt(actorData.AwakeAddMana), actorData.TeamType);
            }
        }
        if (BC.GetIsTurtorial())
        {
            // In a tutorial, finishing a player's or an elite's active or awakeSub skill resumes
            // the tutorial flow.
            if (m_useActiveSkill || m_useAwakeSubSkill)
            {
                if ((actorData.TeamType == eBattleTeam.T_Player || memberData.EliteData.eliteDisplay > 0) && Singleton<BattleCenter>.Ins.GetTurtorial() != null)
                {
                    BC.GetTurtorial().StartTurtoise();
                }
            }
        }
        SkillKeepTime = 0.0f;
        SkillCanKeepTime = 0.0f;
        // The last skill is recorded before the current one is cleared, and lastAtkTime restarts
        // the attack interval.
        m_LastUseSkill = m_NowUseSkill;
        lastAtkTime = ActorCtrlTime;
        m_useingSkill = false;
        m_useActiveSkill = false;
        m_useAwakeSkill = false;
        m_useStep2Skill = false;
        m_useAwakeSubSkill = false;
        mIsUseThornsSkill = false;
        m_NowUseSkill = eSkillType.none;
        if (m_nowUseSkillVfx != null)
        {
            SetToVfxPool(m_nowUseSkillVfx);
            m_nowUseSkillVfx = null;
        }
        // A reset done from RealUseActiveOrAwakeSkill passes true here, so the AI callback waits
        // for the new skill.
        if (!iIsResetComplete)
        {
            CallAiFinish();
        }
    }
    /// <summary>
    /// 要執行 AwaSub不能發動
    /// </summary>
    /// <param name="iIsNeedRun"></param>
    /// <returns></returns>
    public bool CheckHaveAwakeSubSkill(bool iIsNeedRun = true)
    {
        Skill tSubSKill = GetSkill(eSkillType.awakeSub);
        if (tSubSKill == null)
        {
            return false;
        }

        if (iIsNeedRun)
        {
            // The sub skill is started by name once per awake completion.
            StartCoroutine("DelayCallAwakeSub");
        }
        // True only tells the caller that an awakeSub exists. With iIsNeedRun false nothing
        // starts, and UseSkill uses this form to decide whether to keep the presentation.
        return true;
    }
    /// <summary>
    /// 延遲呼叫
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayCallAwakeSub()
    {
        // Waiting one frame lets CompleteSkill finish clearing the awake flags. Otherwise
        // UseActiveOrAwakeSkill would reject awakeSub.
        myAnimator.CrossFadeInFixedTime(eActorState.phase02loop.ToString(), mAnimaCrossTime);
        yield return null;
        // This is a non-UI request, so it passes only with every special flag off, and the usual
        // cost, silence and player checks apply.
        UseActiveOrAwakeSkill(eSkillType.awakeSub);
    }
    /// <summary>
    /// 設定角色虛弱状态的
    /// </summary>
    /// <param name="b"></param>
    public void SetStep2State(bool b)
    {
        if (b)
        {
            IsStep2 = true;
            // The phase02 animation is skipped while awakening, because the awake state already
            // switched to it.
            if (!Awakening)
            {
                myAnimator.CrossFadeInFixedTime(eActorState.phase02.ToString(), mAnimaCrossTime);
            }
            // Global-fight enemies tell the UI they have entered their violent phase.
            if (BC.IsGlobalFight && actorData.TeamType == eBattleTeam.T_Enemy)
            {
                BC.SendMsgToUI(eBattleShowEventType.WB_Violent);
            }
            ChangeBaseColor(eActorBodyColorType.normal);
            if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.CoBattle ||
                Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack ||
                Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Defense)
            {
                // CoBattle and global attack or defense battles recolour the boss rim for each
                // phase.
                SetBossColor(myRoots.Phase2_RimColor);
            }
        }
        else
        {
            IsStep2 = false;
            myAnimator.CrossFadeInFixedTime(eActorState.phase01.ToString(), mAnimaCrossTime);
            // Leaving phase 2 resets the phase-2 use flag only for the HP and timer triggers.
            if (memberData.P2Trigger == eP2TriggerType.LessHp || memberData.P2Trigger == eP2TriggerType.Timer)
            {
                memberData.SetUseP2Skill(false);
            }
            if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.CoBattle ||
                Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack ||
                Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Defense)
            {
                SetBossColor(myRoots.Phase1_RimColor);
            }
        }
    }

    /// <summary>
    /// 設定奧義進入/取消
    /// </summary>
    /// <param name="iState"></param>
    public void SetAwakeingState(bool iState, bool iNeedChangePhase = true)
    {
        // Actors without an awake skill or an animator controller keep their awake state
        // unchanged.
        if (GetSkill(eSkillType.awake) == null)
        {
            return;
        }
        if (myAnimator == null || myAnimator.runtimeAnimatorController == null)
        {
            return;
        }
        Awakening = iState;
        if (iState)
        {
            // Each awake entry is counted in the battle statistics.
            AC.AddBattleCount_Awake(this);
            // The phase animation changes only outside phase 2, and only when iNeedChangePhase is
            // set.
            if (!IsStep2 && iNeedChangePhase)
            {
                myAnimator.CrossFadeInFixedTime(eActorState.phase02.ToString(), mAnimaCrossTime);
            }
        }
        else
        {
            // Ending an awake resets the phase-2 flag for the UseAwake trigger, which
            // CompleteSkill sets after an awakeSub.
            if (memberData.P2Trigger == eP2TriggerType.UseAwake)
            {
                memberData.SetUseP2Skill(false);
            }
            if (actorData.TeamType == eBattleTeam.T_Player)
            {
                if (BC.IsLoadBattleUI)
                {
                    BC.SendMsgToUI(eBattleShowEventType.AwakeTip, actorData.SeatNumber, false);
                }
            }
            if (!IsStep2 && iNeedChangePhase)
            {
                myAnimator.CrossFadeInFixedTime(eActorState.phase01.ToString(), mAnimaCrossTime);
            }
        }
    }

    /// <summary>
    /// 添加時間物件控制源
    /// </summary>
    /// <param name="iGO"></param>
    private void AddTimeCtrlForGO(GameObject iGO)
    {
        // Objects that already carry an SWP_TimedGameObject are skipped, so one object is not
        // registered twice.
        if (iGO.GetComponent<SWP_TimedGameObject>() == null)
        {
            AC.AddTimeGroupToGO(iGO, this, false);
        }
    }
    #endregion
    #region 其他
    /// <summary>
    /// 加入怒氣值(次要因素)
    /// </summary>
    /// <param name="iType"></param>
    /// <param name="iDmg_Per"></param>
    public virtual void AddMp(eAddMpType iType, float iDmg_Per = 0.0f)
    {
        // NPC and hidden NPC teams never gain mana. No gain is added while the team's mana is at
        // its maximum.
        if (actorData.TeamType == eBattleTeam.T_NPC || actorData.TeamType == eBattleTeam.T_HidenNpc)
        {
            return;
        }
        if (AC.IsMaxMana(actorData.TeamType))
        {
            return;
        }
        int tAddIntMana = 0;
        switch (iType)
        {
            case eAddMpType.SuccessfulAtk:
                // Mana for a successful attack is AttackGetMana scaled by Get_Final_mana for this
                // actor.
                tAddIntMana = BattleFormula.Get_Final_mana(AC.AttackGetMana, this);
                AC.AddMana(tAddIntMana, actorData.TeamType);
                break;
            case eAddMpType.BuckleBlood:
                if (iDmg_Per <= AC.DefAttackGetManaPer)
                {
                    iDmg_Per = AC.DefAttackGetManaPer;
                }
                // Damage taken is counted as at least DefAttackGetManaPer. For example, 0.12
                // becomes 12 points times DefAttackGetMana, which is then scaled and capped at
                // DefAttackGetManaMax.
                int tDmgPerInt = BattleFormula.FloatToInt(iDmg_Per * 100.0f);
                int tBasisMana = tDmgPerInt * AC.DefAttackGetMana;
                tAddIntMana = BattleFormula.Get_Final_mana(tBasisMana, this);
                tAddIntMana = Mathf.Min(tAddIntMana, Singleton<ActorController>.Ins.DefAttackGetManaMax);

                AC.AddMana(tAddIntMana, actorData.TeamType);
                break;
            case eAddMpType.Killed:
                tAddIntMana = BattleFormula.Get_Final_mana(AC.KillGetMana, this);
                AC.AddMana(tAddIntMana, actorData.TeamType);
                break;
            case eAddMpType.CancleSpellByMyself:
                // With no current skill the refund is 0.
                if (m_NowUseSkill != eSkillType.none)
                {
                    tAddIntMana = GetSkill(m_NowUseSkill).SkillData.mainCost;
                }
                // The refund is CancelSpellManaPer times the main cost, floored. For example, a
                // cost of 1000 at 0.5 refunds 500. The cooldown of the cancelled active or loop
                // skill is also cleared.
                tAddIntMana = Mathf.FloorToInt(AC.CancelSpellManaPer * tAddIntMana);
                if (m_NowUseSkill == eSkillType.active)
                {
                    actorData.NextActiveSkillTime = 0;
                }
                else if (m_NowUseSkill == eSkillType.loop)
                {
                    actorData.NextLoopAtkTime = 0;
                }
                AC.AddMana(tAddIntMana, actorData.TeamType);
                break;
        }
    }
    /// <summary>
    /// 取消目前角色正在做的行為
    /// </summary>
    /// <param name="iPlayBreak"></param>
    public void CancelActorAction(bool iPlayBreak = false)
    {
        // Every ongoing cast, counter stance and shield is stopped before the actor returns to
        // standby.
        if (gameObject != null)
        {
            StopSpell();
            StopCounterState();
            StopThorns();
            PlayAnimatorAndChangeState(eActorState.StandbyFight);
            if (!actorData.IsFreeze && !actorData.IsStone)
            {
                // A player's active skill may have paused every group, so all of them are resumed.
                if (actorData.TeamType == eBattleTeam.T_Player && GetNowUseSkillType() == eSkillType.active)
                {
                    BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
                }
                BC.TimeGroupController.ResumeGroupTimeForRPS(actorData.TimeGroupID);
            }
            else
            {
                // Frozen or stoned actors resume their group with the extra flag set.
                BC.TimeGroupController.ResumeGroupTimeForRPS(actorData.TimeGroupID, true);
            }
            // CompleteSkill runs last, and it may replace the standby pose with the break pose
            // when iPlayBreak is set.
            CompleteSkill(iPlayBreak);
        }
    }
    /// <summary>
    /// 角色被打完，還原原本設定的行為
    /// </summary>
    public void ClearActorStateToDef()
    {
        BC.TimeGroupController.ResumeGroupTimeForRPS(actorData.TimeGroupID);
        CancelActorAction();
        ChangeBaseColor(eActorBodyColorType.normal);
        // The actor's effects are cleared last, after CancelActorAction has ended its skill.
        Singleton<SkillEffectManager>.Ins.ClearActorEffect(this);

    }
    /// <summary>
    /// 角色死了做的事
    /// </summary>
    public void SetIsDead()
    {
        // Death runs only once.
        if (IsDead)
        {
            return;
        }

        IsDead = true;
        // State is reset before the death animation, so no skill or lock keeps running.
        ClearActorStateToDef();
        if (m_nowUseSkillVfx != null)
        {
            SetToVfxPool(m_nowUseSkillVfx);
            m_nowUseSkillVfx = null;
        }
        // The wave handler is removed, so ChangeAreaEvent no longer heals or resets a dead actor.
        BC.RemoveChangeWaveEvent(new Action(ChangeAreaEvent));
        mMove_Ctrl.DisableNavAgent();

        BC.TimeGroupController.ResumeAllGroupTimeForRPS(this);
        BC.SendMsgToUI(eBattleShowEventType.CloseSkillName, this, true);

        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.YiMoBattle &&
            actorData.TeamType == eBattleTeam.T_Enemy)
        {
            BC.SetYimoDieEndStatue(false);

            // In YiMo battles, the player's first enemy plays the damage reaction. The full death
            // animation plays only when this is the last part left.
            TeldatiaThread.Start(ShowYimoDieAnima());
        }
        else
        {
            // Non-player actors in story and experiment battles flicker and are then disabled
            // after the death animation.
            PlayAnimatorAndChangeState(eActorState.Die, true, "", "", true);
            if (actorData.TeamType != eBattleTeam.T_Player)
            {
                if (BC.thisBattleType == eBattleType.Stroy || BC.thisBattleType == eBattleType.Experiment)
                {
                    StartCoroutine("DelayDisableSelf");
                }
            }
        }
    }

    /// <summary>
    /// 多絲魔 真-死亡時演出可被玩家操作
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowYimoDieAnima()
    {
        Actor tTargetBoss = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them)[0];
        tTargetBoss.PlayAnimatorAndChangeState(eActorState.Damage, false, string.Empty, string.Empty, true);
        // One frame passes so the animator reports the length of the new state.
        yield return null;
        // The wait is the clip length minus the crossfade time.
        float tNowStopTime = tTargetBoss.GetNowAnimationLength() - mAnimaCrossTime;
        if (tNowStopTime > 0.0f)
        {
            yield return new WaitForSeconds(tNowStopTime);
        }

        // 只有1個部位時才跑完死亡動畫
        if (BC.YiMoLeastPart.Count == 1 && BC.YiMoLeastPart.Contains(BC.NowYiMoPart))
        {
            tTargetBoss.PlayAnimatorAndChangeState(eActorState.Die, false, string.Empty, string.Empty, true);
            yield return null;
            tNowStopTime = tTargetBoss.GetNowAnimationLength();
            if (tNowStopTime > 0.0f)
            {
                yield return new WaitForSeconds(tNowStopTime);
            }
            BC.SetYimoDieEndStatue(true);
        }
        else
        {
            // Both branches set the end status to true once the death presentation has finished.
            BC.SetYimoDieEndStatue(true);
        }
    }
    /// <summary>
    /// 生存時間過後 角色進入死亡狀態~!!
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayDisableSelf()
    {
        // The first wait covers the crossfade into the Die state, and the second covers the rest
        // of that state's length.
        yield return new WaitForSeconds(mAnimaCrossTime);
        float tDieTime = myAnimator.GetCurrentAnimatorStateInfo(0).length - mAnimaCrossTime;
        yield return new WaitForSeconds(tDieTime);
        // The configured time is split into 5 steps. For example, 1000 ms gives 0.2 s per mesh
        // off/on flicker before the object is disabled.
        float tDisableTime = BC.GetBattleSettingValue(eBattleSettingsData.ActorDieDisableTime) / 1000.0f / 5.0f;
        yield return new WaitForSeconds(tDisableTime);
        EnableActorMesh(false);
        yield return new WaitForSeconds(tDisableTime);
        EnableActorMesh(true);
        yield return new WaitForSeconds(tDisableTime);
        EnableActorMesh(false);
        yield return new WaitForSeconds(tDisableTime);
        EnableActorMesh(true);
        yield return new WaitForSeconds(tDisableTime);
        EnableActorMesh(false);
        if (this != null && gameObject != null)
        {
            gameObject.SetActive(false);
        }
        StopCoroutine("DelayDisableSelf");

    }
    /// <summary>
    /// 取得角色位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPos()
    {
        // this == null uses Unity's destroyed-object check, so a destroyed actor returns the zero
        // vector.
        if (this == null)
        {
            return Vector3.zero;
        }
        if (transform == null)
        {
            return Vector3.zero;
        }
        return transform.position;
    }
    /// <summary>
    /// 取得角色頂部的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetTopPos()
    {
        if (this == null)
        {
            return Vector3.zero;
        }
        if (myRoots == null)
        {
            return Vector3.zero;
        }
        if (transform == null)
        {
            return Vector3.zero;
        }

        Vector3 tHeadRootPos = Vector3.zero;
        // The higher of the head root and the target root is used. With neither present, the
        // result is the zero vector.
        if (myRoots.Head_Root != null)
        {
            tHeadRootPos = myRoots.Head_Root.transform.position;
        }
        if (myRoots.Target_Root != null)
        {
            if (myRoots.Target_Root.transform.position.y > tHeadRootPos.y)
            {
                tHeadRootPos = myRoots.Target_Root.transform.position;
            }
        }

        return tHeadRootPos;
    }
    /// <summary>
    /// 角色轉向目標
    /// </summary>
    /// <param name="iTarget"></param>
    public void ChangeActorForward(Actor iTarget)
    {
        // Hidden NPCs never turn.
        if (actorData.TeamType == eBattleTeam.T_HidenNpc)
        {
            return;
        }
        if (iTarget == null)
        {
            return;
        }
        Vector3 tWhereIWannaGo = iTarget.GetPos() - transform.position;
        // Facing is kept horizontal, and an actor never turns toward itself.
        tWhereIWannaGo = new Vector3(tWhereIWannaGo.x, 0, tWhereIWannaGo.z);
        if (transform.forward != tWhereIWannaGo && iTarget != this)
        {
            transform.forward = tWhereIWannaGo;
        }
    }
    /// <summary>
    /// 取得角色戰鬥狀態
    /// </summary>
    /// <returns></returns>
    public eActorState GetActorState()
    {
        return nowState;
    }
    /// <summary>
    /// 取得角色目前技能類型
    /// </summary>
    /// <returns></returns>
    public eSkillType GetNowUseSkillType()
    {
        return m_NowUseSkill;
    }
    /// <summary>
    /// 取得技能資料
    /// </summary>
    /// <returns></returns>
    public SkillData_Catch GetNowUseSkillData()
    {
        // The enum value is used as an index into ActorSkills, so it must be below that array's
        // length.
        if ((int)m_NowUseSkill < memberData.ActorSkills.Length)
        {
            // Negative enum values return null.
            if (m_NowUseSkill < 0)
            {
                return null;
            }
            else if (GetSkill(m_NowUseSkill) != null)
            {
                return GetSkill(m_NowUseSkill).SkillData;
            }
            else
            {
                if (actorData.TeamType != eBattleTeam.T_HidenNpc)
                {
                    Debug.LogError("角色的 " + transform.name + " : " + m_NowUseSkill + " 技能為空~!!");
                }
                return null;
            }
        }
        else
        {
            Debug.LogError(m_NowUseSkill + " > GetSkill(m_NowUseSkill)");
            return null;
        }
    }

    /// <summary>
    /// 取得指定技能的技能資料
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public SkillData_Catch GetActorTargetSkillData(eSkillType iType)
    {
        // Same bounds as GetNowUseSkillData, but a missing skill returns null without logging.
        if ((int)iType < memberData.ActorSkills.Length)
        {
            if (iType < 0)
            {
                return null;
            }
            else if (GetSkill(iType) != null)
            {
                return GetSkill(iType).SkillData;
            }
            else
            {
                return null;
            }
        }
        else
        {
            Debug.LogError(iType + " > GetSkill(m_NowUseSkill)");
            return null;
        }
    }
    /// <summary>
    /// 取得指定角色技能
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public Skill GetActorTargetSkill(eSkillType iType)
    {
        if ((int)iType < memberData.ActorSkills.Length)
        {
            if (iType < 0)
            {
                return null;
            }
            else if (GetSkill(iType) != null)
            {
                return GetSkill(iType);
            }
            else
            {
                return null;
            }
        }
        else
        {
            Debug.LogError(iType + " > GetSkill(m_NowUseSkill)");
            return null;
        }
    }
    /// <summary>
    /// 角色設定動畫速度
    /// </summary>
    /// <param name="_ani"></param>
    public void SetActorAtkSpd(Animator _ani = null)
    {
        if (_ani == null)
        {
            if (myAnimator != null)
            {
                myAnimator.SetFloat("AtkSpeed", actorData.AtkSpeed);
            }
        }
        else
        {
            _ani.SetFloat("AtkSpeed", actorData.AtkSpeed);
        }
    }
    /// <summary>
    /// 取得角色碰撞體半徑
    /// </summary>
    /// <returns></returns>
    public float GetActorColliderRadius()
    {
        // 0.5 is the fallback radius when neither a nav agent nor a collider setting exists.
        float returnValue = 0.5f;
        float tSizePer = 1.0f;
        if (memberData.EliteData != null)
        {
            // eliteScale_per is in ten-thousandths. For example, 15000 gives 1.5 times the radius.
            // Values of zero or below fall back to 1.
            tSizePer = memberData.EliteData.eliteScale_per / 10000.0f;
            tSizePer = tSizePer > 0 ? tSizePer : 1.0f;
            returnValue *= tSizePer;
        }

        if (mMove_Ctrl != null)
        {
            // The nav agent radius wins over the collider setting, and both are scaled by the
            // elite size. For example, a radius of 0.6 with 15000 gives 0.9.
            if (mMove_Ctrl.GetNavAgent() != null)
            {
                return mMove_Ctrl.GetNavAgent().radius * tSizePer;
            }
            else
            {
                if (mCollider != null)
                {
                    if (mCollider.GetCollideSetting() != null)
                    {
                        return mCollider.GetCollideSetting().radius * tSizePer;
                    }
                    else
                    {
                        return returnValue;
                    }
                }
                else
                {
                    return returnValue;
                }
            }
        }
        else
        {
            if (mCollider != null)
            {
                if (mCollider.GetCollideSetting() != null)
                {
                    return mCollider.GetCollideSetting().radius * tSizePer;
                }
                else
                {
                    return returnValue;
                }
            }
            else
            {
                return returnValue;
            }
        }
    }
    /// <summary>
    /// 角色的移動控制器(for TimeScriptMoveToPoint)
    /// </summary>
    /// <returns></returns>
    public NewActorMoveController GetActorMoveController()
    {
        return mMove_Ctrl;
    }
    /// <summary>
    /// 角色是否正在使用技能
    /// </summary>
    /// <returns></returns>
    public bool GetIsUseSkill()
    {
        return m_useingSkill;
    }
    /// <summary>
    /// 角色是否能操作
    /// </summary>
    /// <returns></returns>
    public bool GetCanControllActor(bool iIsUICall = false, SkillEnum.eSkillType iType = SkillEnum.eSkillType.none)
    {
        bool tSuccess = true;
        // A step2 skill passes even when the actor is locked or busy. Every refusal also stops
        // movement.
        if (!m_CanControlActor && iType != SkillEnum.eSkillType.step2)
        {
            tSuccess = false;
        }
        if (IsDead)
        {
            Debug.Log((Name + " 死人還放什麼技能ˋ ˊ#"));
            tSuccess = false;
        }
        // UI calls may start a skill while another is in use. RealUseActiveOrAwakeSkill then
        // completes the old skill first.
        if (m_useingSkill && !iIsUICall && iType != SkillEnum.eSkillType.step2)
        {
            tSuccess = false;
        }
        if (!tSuccess)
        {
            if (mMove_Ctrl != null)
            {
                mMove_Ctrl.Stop();
            }
        }
        // Tutorial players are always controllable, although a refusal above has already stopped
        // movement.
        if (BC.GetIsTurtorial() && actorData.TeamType == eBattleTeam.T_Player)
        {
            return true;
        }
        return tSuccess;
    }
    /// <summary>
    /// 角色是否準備好動作
    /// </summary>
    /// <returns></returns>
    public bool GetIsCanFight()
    {
        return mIsCanFight;
    }
    #endregion
    #region 測試中的資訊
    public override string ToString()
    {
        // Builds a multi-line debug summary of level, HP, barriers and combat stats.
        string tMsg = string.Empty;
        tMsg = Name + "=>LV " + memberData.Level + "\n";
        tMsg += "actorData : \n";
        tMsg += actorData.Hp + " / " + actorData.MaxHP + "\n";
        tMsg += "Barrier : " + actorData.Barrier + "\n";
        tMsg += "HpBarrier : " + actorData.HpBarrier + "\n";

        tMsg += "pAtk : " + actorData.pAtk + "\n";
        tMsg += "mAtk : " + actorData.mAtk + "\n";
        tMsg += "pDef : " + actorData.pDef + "\n";
        tMsg += "mDef : " + actorData.mDef + "\n";
        tMsg += "AtkSpeed : " + actorData.AtkSpeed + "\n";

        tMsg += "\n";
        tMsg += "TotalHit : " + actorData.TotalHit + "\n";
        tMsg += "TotalDodge : " + actorData.TotalDodge + "\n";
        tMsg += "\n";
        tMsg += "Blk : " + actorData.Blk + "\n";
        tMsg += "Blk_Pre : " + actorData.Blk_Pre + "\n";
        tMsg += "CritAmp : " + actorData.CritAmp + "\n";
        tMsg += "CritAmp_Pre : " + actorData.CritAmp_Pre + "\n";
        tMsg += "\n";
        tMsg += "DmgAmp : " + actorData.DmgAmp + "\n";
        tMsg += "DmgRdc : " + actorData.DmgRdc + "\n";
        tMsg += "pDmgAmp : " + actorData.pDmgAmp + "\n";
        tMsg += "mDmgAmp : " + actorData.mDmgAmp + "\n";
        tMsg += "pDmgRdc : " + actorData.pDmgRdc + "\n";
        tMsg += "mDmgRdc : " + actorData.mDmgRdc + "\n";
        tMsg += "pDefPen : " + actorData.pDefPen + "\n";
        tMsg += "mDefPen : " + actorData.mDefPen + "\n";
        return tMsg;
    }
    #endregion
}
