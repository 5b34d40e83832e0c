/*
 * Applies one skill's effects from a spawned effect object to the actors it reaches, as a
 * component on that object. Init stores the caster, per-instance effect copies and forced-outcome
 * flags. One of the Init*Vfx methods then fills a per-effect target list keyed by effect index,
 * and may attach a SkillCheckChildObj that reports actors in range. Animation events
 * (SkillEffectCheckPoint, NoEffectPoint, CallTarget*) each consume the effect at m_effectIndex and
 * advance it, wrapping to 0, so their order must match the effect array. Update runs the lifetime
 * timer, fires the completion callback once, and moves or times out flying projectiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class SkillCheck : MonoBehaviour
{
    /// <summary>
    /// Caster of the skill: the source for hit rolls, target selection, MP gain and every SetEffect
    /// call.
    /// </summary>
    private Actor m_holder;
    /// <summary>
    /// Filled in Init with CopyEffect results; SkillEffectCheckPoint temporarily rewrites ShareDmg
    /// values on these entries.
    /// </summary>
    private SkillEffect[] m_SkillEffectsData;
    /// <summary>
    /// Effect index → [original effectValuePercent, original effectValue], stored the first time
    /// ShareDmg runs for that index, so later check points divide the original numbers and not
    /// already-divided ones.
    /// </summary>
    private Dictionary<int, List<int>> m_ShareDmgCache = new Dictionary<int, List<int>>();
    /// <summary>
    /// Effect index → actors that effect may apply to; InitEffectTarget appends to an existing list
    /// rather than replacing it.
    /// </summary>
    private Dictionary<int, List<Actor>> m_dic_effectTartget = new Dictionary<int, List<Actor>>();
    /// <summary>
    /// Selection mode per effect, in the same index order as m_dic_effectTartget and
    /// m_SkillEffectsData.
    /// </summary>
    private List<eSelectTargetType> m_list_effectTargetType = new List<eSelectTargetType>();
    /// <summary>
    /// Checker on the DMG_Collider child that supplies in-range actors; created once by
    /// AddSkillCheckChild and then reused.
    /// </summary>
    private SkillCheckChildObj m_CheckObj;
    /// <summary>
    /// Cursor into m_SkillEffectsData; each event handler reads it and then increments it, and
    /// CheckIdx_CurrentEffect wraps it back to 0 once it reaches the array length.
    /// </summary>
    private int m_effectIndex;
    private System.Action m_CompleteSkillEvent;
    /// <summary>
    /// Lifetime in seconds; once m_totleTime reaches it, the completion callback fires.
    /// </summary>
    private float m_keepTime;
    /// <summary>
    /// Only advances after InitMySelfVfx or InitMySelfVfxForOther set m_InitDone; otherwise both
    /// values stay 0 and the completion check passes on the first Update.
    /// </summary>
    private float m_totleTime;
    private bool m_InitDone;
    /// <summary>
    /// Guards the completion callback so it runs at most once.
    /// </summary>
    private bool Completed;
    private Actor FlyingVfxTarget;
    /// <summary>
    /// World units per second; each flight frame moves forward by speed × deltaTime.
    /// </summary>
    private float m_flyingSpeed = 20f;
    /// <summary>
    /// Asset name of the effect spawned on hit; empty or "-1" means none, and the effects are then
    /// applied directly.
    /// </summary>
    private string m_AfterHitEffect = string.Empty;
    private SkillEnum.eSkillType m_SkillType;
    /// <summary>
    /// Only compared with zero: 0 skips the whole Update, so timing, completion and flight all
    /// pause.
    /// </summary>
    public float ScriptRunSpeed = 1;
    private SkillVFXData mVfxData;

    public enum eSelectTargetType
    {
        Null = -1,
        Normal = 0,
        Random = 1,
        LessHp = 2,
    }

    /// <summary>
    /// Default hurt effect; Init replaces it from the VFX data.
    /// </summary>
    private string m_hurtVfxName = "Debuff_Hurt";

    /// <summary>
    /// Ensures the caster gains MP from a successful attack at most once per instance.
    /// </summary>
    private bool AddedMp = false;
    private bool mSureHit = false;
    private bool mSureDodge = false;
    private bool mSureCrit = false;
    private bool mSureBlk = false;

    /// <summary>
    /// When true, the units digits of effectTargetType cap how many listed actors one check point
    /// affects; child hit-effect objects turn this off.
    /// </summary>
    private bool mIsNeesCheckRange = true;
    /// <summary>
    /// 設置效果傷害 為飛行類型時是否要判定 人數
    /// </summary>
    /// <param name="iStatue"></param>
    public void SetIsNeedCheckRange(bool iStatue)
    {
        mIsNeesCheckRange = iStatue;
    }

    /// <summary>
    /// Last hit/miss result per actor. Damage effects re-roll it; other effects reuse it, so an
    /// actor missed by an earlier damage effect is also skipped by following non-damage effects.
    /// </summary>
    Dictionary<Actor, bool> mLastHitRecord = new Dictionary<Actor, bool>();

    /// <summary>
    /// Actors already resolved by a piercing projectile, so each one is rolled once.
    /// </summary>
    Dictionary<Actor, bool> mIsDoThrough = new Dictionary<Actor, bool>();

    /// <summary>
    /// Set once the homing projectile resolves, so the arrival path in DoFlyObj does not apply
    /// effects a second time.
    /// </summary>
    bool mIsDoFly = false;
    /// <summary>
    /// A piercing projectile aims once, then keeps that heading.
    /// </summary>
    bool mIsSetForward = false;
    float mFlyTimer = 0;
    /// <summary>
    /// Flight lifetime in seconds; it stays 0 unless a flying Init ran, and 0 disables DoFlyObj.
    /// </summary>
    float mDestroyFlyTime = 0;

    SkillEnum.eDecideTarget mDecideTarget = SkillEnum.eDecideTarget.flying;

    /// <summary>
    /// True when a fixed target was given; GetRealDoEffectTarget then returns the stored list
    /// instead of querying the collider.
    /// </summary>
    bool mIsOneActor = false;

    /// <summary>
    /// Must run before any Init*Vfx method, because those iterate m_SkillEffectsData; iSkillEffects
    /// must be non-null since its Length is read directly.
    /// </summary>
    public void Init(Actor iHolder, SkillEnum.eSkillType iSkillType, SkillEffect[] iSkillEffects,
        SkillVFXData iVfxData,
                     bool iSureHit = false, bool iSureDodge = false, bool iSureCrit = false, bool iSureBlk = false,
                     System.Action iCallBack = null)
    {
        m_holder = iHolder;
        m_SkillEffectsData = new SkillEffect[iSkillEffects.Length];
        for (int i = 0; i < m_SkillEffectsData.Length; i++)
        {
            m_SkillEffectsData[i] = iSkillEffects[i].CopyEffect();
        }
        mIsOneActor = false;
        mVfxData = iVfxData;
        m_CompleteSkillEvent = iCallBack;
        mSureHit = iSureHit;
        mSureDodge = iSureDodge;
        mSureCrit = iSureCrit;
        mSureBlk = iSureBlk;
        // The object needs exactly one BattlePlaySound, so one is added only when it is absent.
        if (this.gameObject.GetComponent<BattlePlaySound>() == null)
        {
            this.gameObject.AddComponent<BattlePlaySound>();
        }

        // Sentinel codes: "-1" → Debuff_Hurt, "-2" → Debuff_Hurt_Critical, any other string is
        // used as the asset name; null data keeps the default.
        if (mVfxData != null)
        {
            if (mVfxData.vfxSkillHurt == "-1")
            {
                m_hurtVfxName = "Debuff_Hurt";
            }
            else if (mVfxData.vfxSkillHurt == "-2")
            {
                m_hurtVfxName = "Debuff_Hurt_Critical";
            }
            else
            {
                m_hurtVfxName = mVfxData.vfxSkillHurt;
            }
        }

        m_SkillType = iSkillType;
    }

    /// <summary>
    /// Looks up a child named DMG_Collider on this object or on the given one, logs an error when
    /// it is absent, and returns null in that case.
    /// </summary>
    private Transform Find_DMG_Collider(GameObject iTargetObj = null)
    {
        Transform theReturn = null;
        if (iTargetObj == null)
        {
            theReturn = this.gameObject.transform.Find("DMG_Collider");
        }
        else
        {
            theReturn = iTargetObj.transform.Find("DMG_Collider");
        }

        if (theReturn == null)
        {
            Debug.LogError(this.gameObject + " : => DMG_Collider == NULL~!!");
        }
        return theReturn;
    }

    /// <summary>
    /// Path for an effect anchored on the caster's own object: resolves targets, attaches the
    /// checker, validates animation events, then starts the lifetime timer.
    /// </summary>
    public void InitMySelfVfx(float iKeepTime)
    {
        Debug.Log("InitMySelfVfx");
        // 初始化 effectTarget 資料(技能效果的目標)
        InitEffectTarget();
        // 增加 SkillCheckChildObj 讓技能效果來決定套用目標
        AddSkillCheckChild();
        CheckEventCount();
        m_keepTime = iKeepTime;
        m_InitDone = true;
    }

    /// <summary>
    /// Starts only the lifetime timer; no targets or checker are set up, so check points on this
    /// instance find no checker and return early.
    /// </summary>
    public void InitMySelfVfxForOther(float iKeepTime)
    {
        Debug.Log("InitMySelfVfxForOther");
        m_keepTime = iKeepTime;
        m_InitDone = true;
    }

    /// <summary>
    /// With a given target, every effect targets only that actor and no collider is used. With
    /// null, per-effect rules pick the targets and the collider checker is attached.
    /// </summary>
    public void InitTargetVfx(Actor iTarget = null, bool iIsNeedCheck = true, string iHisEffect = "-1")
    {
        m_AfterHitEffect = iHisEffect;

        // 初始化指定目標(技能效果的目標)
        InitEffectTarget(iTarget);
        if (iTarget == null)
        {
            // 增加 SkillCheckChildObj 讓技能效果來決定套用目標
            AddSkillCheckChild();
            mIsOneActor = false;
        }
        else
        {
            mIsOneActor = true;
        }
        // CommandUseCallTarget passes false here because DelayCallTarget runs the event check
        // itself after its frame delay.
        if (iIsNeedCheck == true)
        {
            CheckEventCount();
        }
    }

    /// <summary>
    /// Set-up for the child spawned by CheckIsHasHitEffect. "-1" stops the child from spawning
    /// another after-hit effect, and iIsAll gives every effect its whole target team in Normal
    /// mode.
    /// </summary>
    public void InitTargetVfxForHitEffect()
    {
        m_AfterHitEffect = "-1";
        // 初始化指定目標(技能效果的目標)
        InitEffectTarget(null, true);
        // 增加 SkillCheckChildObj 讓技能效果來決定套用目標
        AddSkillCheckChild();
        CheckEventCount();
    }

    /// <summary>
    /// Non-flying checkers get a plain Init; flying ones get the matching callback: homing gets the
    /// target and DoFlyingEffects, piercing gets no target and DoFlyingThroughEffects.
    /// </summary>
    private void AddSkillCheckChild(bool iIsFlying = false, Actor iActor = null)
    {
        Transform tmpColObj = Find_DMG_Collider();
        if (tmpColObj != null)
        {
            if (m_CheckObj == null)
            {
                m_CheckObj = tmpColObj.gameObject.GetorAddComponent<SkillCheckChildObj>();
            }
            if (iIsFlying)
            {
                if (mDecideTarget == SkillEnum.eDecideTarget.flying)
                {
                    m_CheckObj.InitFlying(iActor, DoFlyingEffects, mDecideTarget);
                }
                else if (mDecideTarget == SkillEnum.eDecideTarget.through)
                {
                    m_CheckObj.InitFlying(null, DoFlyingThroughEffects, mDecideTarget);
                }
                else
                {
                    // Only flying and through are handled; any other mode leaves the checker
                    // without flight set-up.
                    Debug.LogError("擅未理道的飛行道具類型~!! ");
                }
            }
            else
            {
                m_CheckObj.Init();
            }
        }
    }

    /// <summary>
    /// 飛行型 特效 非貫通
    /// </summary>
    /// <param name="iFlyingSpeed"> 飛行速度 </param>
    /// <param name="iFlyingHit"> 飛行命中發出的特效 </param>
    public void InitFlyingVfx(Actor iTarget, int iFlyingSpeed, string iFlyingHit = "-1")
    {
        // The battle setting is in milliseconds; for example 3000 gives 3 seconds before DoFlyObj
        // destroys the projectile.
        mDestroyFlyTime = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.FlyTimeToDestroy) / 1000f;
        mDecideTarget = SkillEnum.eDecideTarget.flying;
        // Reset so this homing flight can still resolve its hit.
        mIsDoFly = false;

        InitEffectTarget(iTarget);
        AddSkillCheckChild(true, iTarget);

        FlyingVfxTarget = iTarget;
        m_flyingSpeed = iFlyingSpeed;
        m_AfterHitEffect = iFlyingHit;
    }

    /// <summary>
    /// 飛行型 特效 貫通
    /// </summary>
    /// <param name="iFlyingSpeed"> 飛行速度 </param>
    /// <param name="iFlyingHit"> 飛行命中發出的特效 </param>
    public void InitFlyingVfxThrough(Actor iTarget, int iFlyingSpeed, string iFlyingHit = "-1")
    {
        mDestroyFlyTime = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.FlyTimeToDestroy) / 1000f;
        mDecideTarget = SkillEnum.eDecideTarget.through;
        // Fresh record, so a reused component rolls every actor again for this flight.
        mIsDoThrough = new Dictionary<Actor, bool>();

        InitEffectTarget(iTarget);
        AddSkillCheckChild(true, iTarget);

        FlyingVfxTarget = iTarget;
        m_flyingSpeed = iFlyingSpeed;
        m_AfterHitEffect = iFlyingHit;
    }

    /// <summary>
    /// Order each frame: accumulate time, fire completion once, then advance flight when a flight
    /// lifetime was set.
    /// </summary>
    private void Update()
    {
        if (ScriptRunSpeed == 0)
        {
            return;
        }
        // 計算總計時間
        if (m_InitDone == true)
        {
            m_totleTime += Time.deltaTime;
        }

        // 當時間達到 特效時間 代表完成
        if (m_totleTime >= m_keepTime && Completed == false)
        {
            Completed = true;
            if (m_CompleteSkillEvent != null)
            {
                m_CompleteSkillEvent(); // 回呼函數
            }
        }

        if (mDestroyFlyTime > 0)
        {
            if (mDecideTarget == SkillEnum.eDecideTarget.flying || mDecideTarget == SkillEnum.eDecideTarget.through)
            {
                DoFlyObj();
            }
        }
    }

    /// <summary>
    /// 該物件被時間到時 強制刪除
    /// </summary>
    private void DoFlyObj()
    {
        // Destroy is deferred to the end of the frame, so the movement below still runs on the
        // frame the timeout hits.
        mFlyTimer += Time.deltaTime;
        if (mFlyTimer > mDestroyFlyTime && this != null)
        {
            GameObject.Destroy(this.gameObject);
        }

        //飛行且不貫通(飛行類型的一般虛彈)
        if (mDecideTarget == SkillEnum.eDecideTarget.flying)
        {
            // Unity's bool test is false for a destroyed target; the projectile then stops moving
            // and waits for the timeout.
            if (FlyingVfxTarget)
            {
                // Forward is recomputed every frame, so the projectile homes on a moving
                // Target_Root.
                this.transform.forward = FlyingVfxTarget.myRoots.Target_Root.position - this.transform.position;
                this.transform.position += this.transform.forward * Time.deltaTime * m_flyingSpeed;
                float iDistance = Vector3.Distance(FlyingVfxTarget.myRoots.Target_Root.position, this.transform.position);
                // Arrival is within half the collider radius; for example radius 1 at speed 20 and
                // 60 fps moves about 0.33 per frame and resolves within 0.5.
                if (iDistance < FlyingVfxTarget.GetActorColliderRadius() / 2f)
                {
                    if (mIsDoFly == false)
                    {
                        DoFlyingEffects();
                    }
                    GameObject.Destroy(this.gameObject);
                }
            }
        }
        //飛行且貫通(弓箭等道具）
        else if (mDecideTarget == SkillEnum.eDecideTarget.through)
        {
            // The first frame only aims and does not move; later frames move and test overlaps.
            if (!mIsSetForward)
            {
                if (FlyingVfxTarget != null)
                {
                    Vector3 iTargetPos = Vector3.zero;
                    if (m_holder != null)
                    {
                        // Aim comes from the caster's position when available, otherwise from the
                        // projectile itself.
                        iTargetPos = FlyingVfxTarget.myRoots.Main_Root.position - m_holder.transform.position;
                    }
                    else
                    {
                        iTargetPos = FlyingVfxTarget.myRoots.Main_Root.position - this.transform.position;
                    }
                    // The y component is zeroed so the projectile flies level even when the
                    // target's root is higher or lower.
                    this.transform.forward = new Vector3(iTargetPos.x, 0, iTargetPos.z);
                    mIsSetForward = true;
                }
            }
            else
            {
                this.transform.position += this.transform.forward * Time.deltaTime * m_flyingSpeed;
                DoFlyingThroughEffects();
            }
        }
    }

    /// <summary>
    /// Counts only events in the controller's first clip whose function names match the six
    /// effect-consuming handlers, then compares that count with the number of effects.
    /// </summary>
    private void CheckEventCount()
    {
        var iAnimator = this.GetComponent<Animator>();
        if (iAnimator == null)
        {
            Debug.LogError(this.gameObject + " 為什麼沒有 ANIMATOR 請找阿明~!!");
            return;
        }
        if (iAnimator.runtimeAnimatorController == null)
        {
            Debug.LogError(this.gameObject + " 為什麼沒有 runtimeAnimatorController 請找阿明~!!");
            return;
        }
        var events = iAnimator.runtimeAnimatorController.animationClips[0].events;
        int iCount = 0;
        for (int i = 0; i < events.Length; ++i)
        {
            if (events[i].functionName == "SkillEffectCheckPoint" ||
                events[i].functionName == "NoEffectPoint" ||
                events[i].functionName == "CallTargetVfx" ||
                events[i].functionName == "CallTargetForEffect" ||
                events[i].functionName == "CallTargetVfxOnGo" ||
                events[i].functionName == "CallTargetVfxOnGoForEffect")
            {
                ++iCount;
            }
        }
        // The mismatch is reported only when the caster's skill data for this skill type exists
        // and has keepTime 0; for example 3 effects with 2 matching events logs an error.
        if (iCount != m_SkillEffectsData.Length && m_holder != null && m_holder.GetActorTargetSkillData(m_SkillType) != null && m_holder.GetActorTargetSkillData(m_SkillType).keepTime == 0)
        {
            Debug.LogError("技能 : " + this.gameObject.name + "  Event數量與實際效果不符，請檢查是否有誤 !\nCheckPoint : " + iCount + "\nm_SkillEffectsData : " + m_SkillEffectsData.Length);
        }
    }

    /// <summary>
    /// 初始化 個別 Effect 作用目標
    /// </summary>
    private void InitEffectTarget(Actor iTarget = null, bool iIsAll = false)
    {
        // effectTargetType packs two values: hundreds = selection mode, units = target count. For
        // example 203 gives mode 2 (LessHp) and count 3.
        for (int i = 0; i < m_SkillEffectsData.Length; ++i)
        {
            if (!iIsAll)
            {
                Actor[] tmpTargets = null;
                int iValue = Mathf.FloorToInt(m_SkillEffectsData[i].effectTargetType / 100f);
                int iNO = m_SkillEffectsData[i].effectTargetType % 100;
                // A given target overrides the encoding; a count of 0 uses the caster's current
                // SkillTarget; any other count selects the whole target team of that effect.
                if (iTarget != null)
                {
                    tmpTargets = new Actor[] { iTarget };
                }
                else if (iNO == 0)
                {
                    tmpTargets = m_holder.SkillTarget;
                }
                else
                {
                    tmpTargets = Singleton<SkillTargetSelectManager>.Ins.SelectTargets(m_holder, m_SkillEffectsData[i].GetTargetTeam(), SkillEnum.eTargetType.All, 0);
                }
                if (m_dic_effectTartget.ContainsKey(i) == false)
                {
                    m_dic_effectTartget.Add(i, new List<Actor>());
                }
                if (tmpTargets != null)
                {
                    m_dic_effectTartget[i].AddRange(tmpTargets);
                }

                // One selection mode is added per effect, in effect order, so
                // m_list_effectTargetType stays indexed by m_effectIndex just like
                // m_dic_effectTartget.
                m_list_effectTargetType.Add((eSelectTargetType)iValue);
            }
            else
            {
                Actor[] tmpTargets = Singleton<SkillTargetSelectManager>.Ins.SelectTargets(m_holder, m_SkillEffectsData[i].GetTargetTeam(), SkillEnum.eTargetType.All, 0);

                if (m_dic_effectTartget.ContainsKey(i) == false)
                {
                    m_dic_effectTartget.Add(i, new List<Actor>());
                }
                if (tmpTargets != null)
                {
                    m_dic_effectTartget[i].AddRange(tmpTargets);
                }

                m_list_effectTargetType.Add(eSelectTargetType.Normal);
            }
        }
    }

    /// <summary>
    /// Linear membership test against the current effect's list; when the index has no entry it
    /// logs and returns false, so that actor is skipped.
    /// </summary>
    private bool ContainsTarget(Actor iHit)
    {
        if (m_effectIndex > m_dic_effectTartget.Count)
        {
            Debug.Log("m_effectIndex : " + m_effectIndex + "   Count : " + m_dic_effectTartget.Count);
        }
        else if (!m_dic_effectTartget.ContainsKey(m_effectIndex))
        {
            Debug.LogError("該效果 沒有作用目標請檢察 ~!!");
        }
        else
        {
            var tmpLIST = m_dic_effectTartget[m_effectIndex];
            for (int i = 0; i < tmpLIST.Count; ++i)
            {
                if (tmpLIST[i] == iHit)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shows a Miss number over the target; callers send it only when the battle UI is loaded.
    /// </summary>
    private void SendMsg_MissAttack(Actor iTarget)
    {
        Singleton<BattleCenter>.Ins.SendMsgToUI(new object[] { eBattleShowEventType.Number, iTarget, BattleNumberType.Miss, string.Empty, eAttributes.None, false });
    }

    /// <summary>
    /// One roll decides the whole projectile. A miss reports it and destroys the object.
    /// </summary>
    private void DoFlyingEffects()
    {
        var tmpOutCome = GetBase_HitAndDDdg(m_holder, FlyingVfxTarget);

        if (tmpOutCome == false)
        {
            mIsDoFly = true;
            if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
            {
                SendMsg_MissAttack(FlyingVfxTarget);
            }
            Singleton<ActorController>.Ins.CheckHasMissEffect(m_holder, FlyingVfxTarget);
            if (this.gameObject != null)
            {
                GameObject.Destroy(this.gameObject);
            }
            return;
        }
        else
        {
            if (!CheckIsHasHitEffect(FlyingVfxTarget))
            {
                // On a hit with no after-hit effect, every effect is applied in array order. The
                // index wraps after the last one, so 2 effects starting at 0 go 0 → 1 → 2, then
                // wrap to 0.
                for (int i = 0; i < m_SkillEffectsData.Length; ++i)
                {
                    DoEffectForTarget(FlyingVfxTarget);
                    m_effectIndex++;
                    CheckIdx_CurrentEffect();
                }
            }
            mIsDoFly = true;
            if (this.gameObject != null)
            {
                GameObject.Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Runs every flight frame. It skips the caster, actors already resolved and actors on the
    /// caster's team, then rolls each new actor once.
    /// </summary>
    private void DoFlyingThroughEffects()
    {
        if (m_CheckObj == null)
        {
            Debug.LogWarning(this.gameObject + "的 m_CheckObj == NULL~!! 請檢查~!!");
            return;
        }
        var tmpTargets = m_CheckObj.GetInRangeActors(m_holder, true, false);
        for (int i = 0; i < tmpTargets.Length; ++i)
        {
            if (mIsDoThrough.ContainsKey(tmpTargets[i]) || tmpTargets[i] == m_holder)
            {
                continue;
            }

            if (tmpTargets[i].actorData.TeamType == m_holder.actorData.TeamType)
            {
                continue;
            }
            var tmpOutCome = GetBase_HitAndDDdg(m_holder, tmpTargets[i]);

            mIsDoThrough.Add(tmpTargets[i], tmpOutCome);
            if (tmpOutCome == false)
            {
                if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
                {
                    SendMsg_MissAttack(tmpTargets[i]);
                }
                Singleton<ActorController>.Ins.CheckHasMissEffect(m_holder, tmpTargets[i]);
                // A miss ends this frame's pass; actors later in the array are not yet recorded,
                // so they are checked again next frame.
                return;
            }
            else
            {
                if (!CheckIsHasHitEffect(tmpTargets[i]))
                {
                    for (int j = 0; j < m_SkillEffectsData.Length; ++j)
                    {
                        DoEffectForTarget(tmpTargets[i]);
                        m_effectIndex++;
                        CheckIdx_CurrentEffect();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Consumes an effect slot without applying it. The wrap happens before the increment, so the
    /// index may equal the length afterwards; the next handler wraps it.
    /// </summary>
    private void NoEffectPoint()
    {
        CheckIdx_CurrentEffect();
        m_effectIndex++;
    }

    /// <summary>
    /// No bounds check here; every caller wraps m_effectIndex first.
    /// </summary>
    private SkillEffect GetCurrentEffect()
    {
        return m_SkillEffectsData[m_effectIndex];
    }

    private eSkillEffectTypeData GetEnum_CurrentEffect()
    {
        return GetCurrentEffect().ToEnum();
    }

    /// <summary>
    /// Resets only when at or past the end; for example with 3 effects, index 3 becomes 0, while 2
    /// stays.
    /// </summary>
    private void CheckIdx_CurrentEffect()
    {
        if (m_effectIndex >= m_SkillEffectsData.Length)
        {
            m_effectIndex = 0;
        }
    }

    /// <summary>
    /// Main event handler. It applies the current effect to listed actors currently in range, up to
    /// the target cap, then advances the index; the early returns below leave the index unchanged.
    /// </summary>
    private void SkillEffectCheckPoint()
    {
        CheckIdx_CurrentEffect();
        if (m_CheckObj == null && !mIsOneActor)
        {
            Debug.LogWarning(this.gameObject + "的 m_CheckObj == NULL~!! 請檢查~!!");
            return;
        }

        SkillEffect iCurrentEffect = GetCurrentEffect();

        if (iCurrentEffect == null)
        {
            // Empty effects are expected on step2 skills, so those return silently.
            if (m_SkillType != SkillEnum.eSkillType.step2)
            {
                Debug.LogError(m_holder.name + " 的 " + m_SkillType + " 的 第 " + m_effectIndex + " 技能效果為空~!! 請檢察");
            }
            return;
        }

        if (iCurrentEffect.effectType == null)
        {
            if (m_SkillType != SkillEnum.eSkillType.step2)
            {
                Debug.LogError(m_holder.name + " 的 " + m_SkillType + " 的 第 " + m_effectIndex + " 技能 Type 為空~!! 請檢察");
            }
            return;
        }

        int tmpCount = 0;
        eSkillEffectTypeData iEnumCurrentEffect = GetEnum_CurrentEffect();
        Actor[] tmpActors = GetRealDoEffectTarget();
        //傷害均分處理
        if (iEnumCurrentEffect == eSkillEffectTypeData.ShareDmg)
        {
            float tmpCountValue = 0;
            for (int j = 0; j < tmpActors.Length; ++j)
            {
                if (ContainsTarget(tmpActors[j]) == true)
                {
                    tmpCountValue++;
                    // Counting stops at the same cap as the main loop, so the divisor matches the
                    // number of actors that can be reached.
                    if (mIsNeesCheckRange == true && iCurrentEffect.effectTargetType != 0 && tmpCountValue >= iCurrentEffect.effectTargetType % 100)
                    {
                        break;
                    }
                }
            }

            if (tmpCountValue != 0)
            {
                if (m_ShareDmgCache.ContainsKey(m_effectIndex) == false)
                {
                    m_ShareDmgCache.Add(m_effectIndex, new List<int>() { iCurrentEffect.effectValuePercent, iCurrentEffect.effectValue });
                }

                iCurrentEffect.effectValuePercent = Mathf.FloorToInt(m_ShareDmgCache[m_effectIndex][0] / tmpCountValue);
                iCurrentEffect.effectValue = Mathf.FloorToInt(m_ShareDmgCache[m_effectIndex][1] / tmpCountValue);
            }
        }

        for (int i = 0; i < tmpActors.Length; ++i)
        {
            Actor tmpActor = tmpActors[i];
            if (tmpActor != null)
            {
                if (ContainsTarget(tmpActor) == true)
                {
                    // The cap counts listed actors even when they miss, because the count rises
                    // before the roll.
                    ++tmpCount;
                    // 傷害才需判定命中 和 閃避
                    if (iEnumCurrentEffect == eSkillEffectTypeData.Dmg || iEnumCurrentEffect == eSkillEffectTypeData.ShareDmg || (iEnumCurrentEffect == eSkillEffectTypeData.Dmg_Op) || iEnumCurrentEffect == eSkillEffectTypeData.ComboDmg
                         || iEnumCurrentEffect == eSkillEffectTypeData.BURN_S || iEnumCurrentEffect == eSkillEffectTypeData.SHOCK_S
                         || iEnumCurrentEffect == eSkillEffectTypeData.BURN_M || iEnumCurrentEffect == eSkillEffectTypeData.SHOCK_M
                         || iEnumCurrentEffect == eSkillEffectTypeData.BURN_L || iEnumCurrentEffect == eSkillEffectTypeData.SHOCK_L
                         || iEnumCurrentEffect == eSkillEffectTypeData.BURN_EL || iEnumCurrentEffect == eSkillEffectTypeData.SHOCK_EL
                         || iEnumCurrentEffect == eSkillEffectTypeData.Blooding || iEnumCurrentEffect == eSkillEffectTypeData.Poison_S || iEnumCurrentEffect == eSkillEffectTypeData.poisonhurt_S
                         || iEnumCurrentEffect == eSkillEffectTypeData.Poison_M || iEnumCurrentEffect == eSkillEffectTypeData.poisonhurt_M
                        || iEnumCurrentEffect == eSkillEffectTypeData.Poison_L || iEnumCurrentEffect == eSkillEffectTypeData.poisonhurt_L
                        || iEnumCurrentEffect == eSkillEffectTypeData.Poison_EL || iEnumCurrentEffect == eSkillEffectTypeData.poisonhurt_EL
                        )
                    {
                        if (mLastHitRecord.ContainsKey(tmpActor) == false)
                        {
                            mLastHitRecord.Add(tmpActor, GetBase_HitAndDDdg(m_holder, tmpActor));
                        }
                        else
                        {
                            mLastHitRecord[tmpActor] = GetBase_HitAndDDdg(m_holder, tmpActor);
                        }

                        if (mLastHitRecord[tmpActor] == false)
                        {
                            if (Singleton<BattleCenter>.Ins.IsLoadBattleUI)
                            {
                                SendMsg_MissAttack(tmpActor);
                            }
                            Singleton<ActorController>.Ins.CheckHasMissEffect(m_holder, tmpActor);
                            continue;
                        }
                    }
                    else
                    {
                        if (mLastHitRecord.ContainsKey(tmpActor) == false)
                        {
                            mLastHitRecord.Add(tmpActor, true);
                        }
                    }

                    if (mLastHitRecord[tmpActor] == true)
                    {
                        // When an after-hit effect is spawned, the child applies the effects
                        // instead of this object.
                        if (!CheckIsHasHitEffect(tmpActor))
                        {
                            DoEffectForTarget(tmpActor);
                        }
                    }
                    // effectTargetType 0 means no cap; otherwise, for example 102, the loop stops
                    // after 2 listed actors.
                    if (mIsNeesCheckRange == true && iCurrentEffect.effectTargetType != 0)
                    {
                        if (tmpCount >= iCurrentEffect.effectTargetType % 100)
                        {
                            break;
                        }
                    }
                }
            }
        }

        if (iEnumCurrentEffect == eSkillEffectTypeData.ShareDmg)
        {
            if (m_ShareDmgCache.ContainsKey(m_effectIndex))
            {
                iCurrentEffect.effectValuePercent = m_ShareDmgCache[m_effectIndex][0];
                iCurrentEffect.effectValue = m_ShareDmgCache[m_effectIndex][1];
            }
        }

        m_effectIndex++;
    }

    /// <summary>
    /// Returns true only when it spawned an after-hit object, which then runs its own SkillCheck
    /// against the whole target team.
    /// </summary>
    private bool CheckIsHasHitEffect(Actor iActor)
    {
        if (string.IsNullOrEmpty(m_AfterHitEffect))
        {
            return false;
        }
        else
        {
            if (m_AfterHitEffect == "-1")
            {
                return false;
            }
        }
        Vector3 tmpPos = Vector3.zero;
        if (iActor.myRoots.Target_Root != null)
        {
            tmpPos = iActor.myRoots.Target_Root.transform.position;
        }
        else
        {
            tmpPos = iActor.gameObject.transform.position;
        }
        // The effect spawns at the actor's Target_Root, or at the actor's own position when there
        // is no root.
        var iVfxObj = Singleton<BattleCenter>.Ins.InstantiateObj(Singleton<AssetCreatorModule>.Ins.LoadForBattle(m_AfterHitEffect), tmpPos, Quaternion.identity);
        if (iVfxObj == null)
        {
            Debug.LogError(m_AfterHitEffect + "不存在 請找 阿明~!!");
            return false;
        }
        GameObject tmpObj = null;
        tmpObj = iVfxObj;
        // Parented under the battle resource root when one exists, so it is not tied to the actor;
        // otherwise under the actor.
        if (Singleton<BattleCenter>.Ins.BattleResRoot != null)
        {
            tmpObj.transform.parent = Singleton<BattleCenter>.Ins.BattleResRoot;
        }
        else
        {
            tmpObj.transform.parent = iActor.gameObject.transform;
        }
        // The child gets no target cap, sure-hit when the caster is on the hidden-NPC team, and
        // sure-crit when the caster's current skill is CriticalAtk.
        var iTargetSkillCheck = tmpObj.AddComponent<SkillCheck>();
        iTargetSkillCheck.SetIsNeedCheckRange(false);
        iTargetSkillCheck.Init(m_holder, m_SkillType, m_SkillEffectsData, mVfxData,
            m_holder.actorData.TeamType == eBattleTeam.T_HidenNpc, false,
            m_holder.GetNowUseSkillType() == SkillEnum.eSkillType.CriticalAtk);
        iTargetSkillCheck.InitTargetVfxForHitEffect();
        return true;
    }

    /// <summary>
    /// Relies on m_list_effectTargetType holding an entry for every effect index.
    /// </summary>
    private bool IsCurrentEffectTarget(eSelectTargetType ieSelectTargetType)
    {
        return m_list_effectTargetType[m_effectIndex] == ieSelectTargetType;
    }

    /// <summary>
    /// A fixed-target instance returns its stored list. Otherwise actors come from the checker,
    /// shuffled for Random mode and sorted by HP ratio for LessHp mode.
    /// </summary>
    private Actor[] GetRealDoEffectTarget()
    {
        if (mIsOneActor == true)
        {
            return m_dic_effectTartget[m_effectIndex].ToArray();
        }

        if (m_CheckObj == null)
        {
            Debug.LogWarning(this.gameObject + "的 m_CheckObj == NULL~!! 請檢查~!!");
            return null;
        }
        Actor[] tmpActors = null;
        if (IsCurrentEffectTarget(eSelectTargetType.Random) == true)
        {
            //隨機對自己半徑中的角色發動效果
            tmpActors = m_CheckObj.GetInRangeActors(m_holder, false, false);
            if (tmpActors.Length > 1)
            {
                // Each slot is swapped with a randomly chosen slot, giving a random order before
                // the listed-target filter and cap are applied.
                for (int i = 0; i < tmpActors.Length; i++)
                {
                    var iRandomIndex = UnityEngine.Random.Range(0, tmpActors.Length);
                    if (iRandomIndex == i)
                    {
                        continue;
                    }
                    var iOldValue = tmpActors[i];
                    tmpActors[i] = tmpActors[iRandomIndex];
                    tmpActors[iRandomIndex] = iOldValue;
                }
            }
        }
        else if (IsCurrentEffectTarget(eSelectTargetType.LessHp) == true)
        {
            //對半徑中血量最少的角色發動效果
            tmpActors = m_CheckObj.GetInRangeActors(m_holder, true, false);
            List<Actor> tmpActorList = new List<Actor>();
            tmpActorList.AddRange(tmpActors);
            tmpActorList.Sort(ActorCompareWithLessHp);
            tmpActors = tmpActorList.ToArray();
        }
        else
        {
            tmpActors = m_CheckObj.GetInRangeActors(m_holder, true, false);
        }

        return tmpActors;
    }

    /// <summary>
    /// Sort key is Hp / MaxHP, with MaxHP ≤ 0 treated as full (1); for example 30/100 = 0.3 sorts
    /// before 80/100 = 0.8.
    /// </summary>
    private int ActorCompareWithLessHp(Actor iX_Actor, Actor iY_Actor)
    {
        float Hp_X = -1, Hp_Y = -1;
        if (iX_Actor != null)
        {
            if (iX_Actor.actorData.MaxHP <= 0)
            {
                Hp_X = 1;
            }
            else
            {
                Hp_X = (float)(iX_Actor.actorData.Hp) / (float)(iX_Actor.actorData.MaxHP);
            }
        }

        if (iY_Actor != null)
        {
            if (iY_Actor.actorData.MaxHP <= 0)
            {
                Hp_Y = 1;
            }
            else
            {
                Hp_Y = (float)(iY_Actor.actorData.Hp) / (float)(iY_Actor.actorData.MaxHP);
            }
        }

        if (Hp_X < 0 && Hp_Y < 0)
        {
            return 0;
        }
        else if ((Hp_X < 0))
        {
            return 1;
        }
        else if (Hp_X > Hp_Y)
        {
            return 1;
        }
        else if (Hp_X == Hp_Y)
        {
            return 0;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Precedence: a tutorial caster always hits, then sure-hit, then sure-dodge, and only then the
    /// normal roll in ActorController.
    /// </summary>
    private bool GetBase_HitAndDDdg(Actor iFrom, Actor iTarget)
    {

        if (Singleton<BattleCenter>.Ins.IsSpecialActorForTutorial(iFrom))
        {
            return true;
        }

        if (mSureHit == true)
        {
            return true;
        }
        if (mSureDodge == true)
        {
            return false;
        }

        return Singleton<ActorController>.Ins.GetBase_HitAndDDdg(iFrom, iTarget);
    }

    /// <summary>
    /// Start is the current effect-manager time and end is start plus the current effect's
    /// duration; the forced-outcome flags are copied across.
    /// </summary>
    private TimeToEffect CreateTTE(Actor iTarget)
    {
        TimeToEffect tmpTTE = new TimeToEffect();
        tmpTTE.FromActor = m_holder;
        tmpTTE.TargetActor = iTarget;
        tmpTTE.StartTime = Singleton<SkillEffectManager>.Ins.GetNowTime();
        tmpTTE.EndTime = Singleton<SkillEffectManager>.Ins.GetNowTime() + GetCurrentEffect().GetEffectTime();
        tmpTTE.skillType = m_SkillType;
        tmpTTE.SureHit = mSureHit;
        tmpTTE.SureDodge = mSureDodge;
        tmpTTE.SureCrit = mSureCrit;
        tmpTTE.SureBlk = mSureBlk;
        tmpTTE.SetSkillEffect(GetCurrentEffect());
        return tmpTTE;
    }

    /// <summary>
    /// Effects apply only while fighting or changing area, except that hidden-NPC casters always
    /// apply.
    /// </summary>
    private void DoEffectForTarget(Actor iTarget)
    {
        if (iTarget == null)
        {
            return;
        }

        if (Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.Fighting &&
            Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.ChangeArea &&
            m_holder.actorData.TeamType != eBattleTeam.T_HidenNpc)
        {
            return;
        }

        bool isInChange = false;

        // A tutorial caster skips the chance roll and also sets mSureHit for the rest of this
        // instance's life.
        if (Singleton<BattleCenter>.Ins.IsSpecialActorForTutorial(m_holder))
        {
            isInChange = true;
            mSureHit = true;
        }
        else
        {
            isInChange = Singleton<SkillEffectManager>.Ins.GetIsInChance(GetCurrentEffect(), iTarget);
        }

        if (isInChange)
        {
            eSkillEffectTypeData iEnumCurrentEffect = GetEnum_CurrentEffect();
            // Direct damage types also grant the caster MP once and play the hurt effect on the
            // target.
            if (iEnumCurrentEffect == eSkillEffectTypeData.Dmg || iEnumCurrentEffect == eSkillEffectTypeData.ShareDmg ||
                iEnumCurrentEffect == eSkillEffectTypeData.Dmg_Op || iEnumCurrentEffect == eSkillEffectTypeData.ComboDmg)
            {
                if (AddedMp == false)
                {
                    m_holder.AddMp(eAddMpType.SuccessfulAtk);
                    AddedMp = true;
                }
                Transform tmpRootTrans = null;
                if (iTarget.myRoots == null)
                {
                    tmpRootTrans = iTarget.transform;
                }
                else
                {
                    tmpRootTrans = iTarget.myRoots.Target_Root;
                }
                if (tmpRootTrans == null)
                {
                    tmpRootTrans = iTarget.transform;
                }

                GameObject tmpVrxObj = null;
                if (m_hurtVfxName == "-1")
                {
                    if (m_holder != null && m_holder.memberData != null)
                    {
                        Debug.LogError("該效果將受傷特效 特定為  - 1 : " + m_holder.Name + " : " + m_SkillType);
                    }
                }
                else
                {
                    tmpVrxObj = Singleton<BattleCenter>.Ins.InstantiateObj(Singleton<AssetCreatorModule>.Ins.LoadForBattle(m_hurtVfxName), tmpRootTrans.position, tmpRootTrans.rotation);
                }
                if (tmpVrxObj != null)
                {
                    // The target's layer is copied to the effect root and its direct children
                    // only, not to deeper descendants.
                    int tmpLayerNum = iTarget.gameObject.layer;
                    tmpVrxObj.gameObject.layer = tmpLayerNum;
                    for (int i = 0; i < tmpVrxObj.transform.childCount; ++i)
                    {
                        tmpVrxObj.transform.GetChild(i).gameObject.layer = tmpLayerNum;
                    }
                    tmpVrxObj.transform.SetParent(tmpRootTrans);
                    tmpVrxObj.transform.localScale = Vector3.one;
                    iTarget.SetSkillScale(tmpVrxObj);
                    iTarget.BeHitChangeColor();
                    // A vfxDelTime of 0 or less leaves the hurt effect in place with no timed
                    // destroy.
                    if (GetCurrentEffect().effectType.vfxDelTime > 0)
                    {
                        GameObject.Destroy(tmpVrxObj, GetCurrentEffect().effectType.vfxDelTime);
                    }
                }
            }
            //對 單體效果 啟動第一次
            Singleton<SkillEffectManager>.Ins.SetEffect(m_holder, iTarget, GetCurrentEffect(), m_SkillType, mSureHit, mSureDodge, mSureCrit, mSureBlk,
                                                        this.GetHashCode(), 0, true);
        }
    }

    /// <summary>
    /// Animation event: asks the caster to launch its flying effect with false; OnThrowNone passes
    /// true.
    /// </summary>
    private void OnThrow()
    {
        m_holder.CallFlyingVfx(false);
    }

    private void OnThrowNone()
    {
        m_holder.CallFlyingVfx(true);
    }

    /// <summary>
    /// The OnGo variants pass true for iNeedParent; the variants without an effect number use
    /// effect number 0.
    /// </summary>
    private void CallTargetVfxOnGo()
    {
        CommandUseCallTarget(0, true);
    }

    private void CallTargetVfxOnGoForEffect(int iEffectNum)
    {
        CommandUseCallTarget(iEffectNum, true);
    }

    private void CallTargetVfx()
    {
        CommandUseCallTarget(0);
    }

    private void CallTargetForEffect(int iEffectNum)
    {
        CommandUseCallTarget(iEffectNum);
    }

    /// <summary>
    /// If no checker exists yet, target lists and the checker are set up first and the gathering is
    /// delayed by a coroutine; otherwise targets are gathered at once.
    /// </summary>
    private void CommandUseCallTarget(int iEffectNum, bool iNeedParent = false)
    {
        CheckIdx_CurrentEffect();

        if (m_CheckObj == null)
        {
            InitTargetVfx(null, false);
            StartCoroutine(DelayCallTarget(iEffectNum, iNeedParent));
        }
        else
        {
            NoDelayCallTarget(iEffectNum, iNeedParent);
        }
    }

    /// <summary>
    /// Collects listed in-range actors up to the target cap, passes them to the caster to spawn
    /// target effects, then advances the index; a null actor array leaves the index unchanged.
    /// </summary>
    private void NoDelayCallTarget(int iEffectNum, bool iNeedParent = false)
    {
        CheckIdx_CurrentEffect();
        int tmpCount = 0;
        var tmpActors = GetRealDoEffectTarget();
        List<Actor> iTargetList = new List<Actor>();
        if (tmpActors != null)
        {
            var tmpEffectTargetCount = GetCurrentEffect().effectTargetType % 100;
            for (int i = 0; i < tmpActors.Length; ++i)
            {
                if (ContainsTarget(tmpActors[i]))
                {
                    tmpCount = tmpCount + 1;
                    iTargetList.Add(tmpActors[i]);
                }

                // Here a count of 0 stops after the first listed actor, unlike
                // SkillEffectCheckPoint, where 0 means no cap.
                if (tmpEffectTargetCount == 0)
                {
                    if (tmpCount > tmpEffectTargetCount)
                    {
                        break;
                    }
                }
                else
                {
                    if (tmpCount >= tmpEffectTargetCount)
                    {
                        break;
                    }
                }
            }
            m_holder.CallTargetEffectVfx(GetCurrentEffect(), iTargetList.ToArray(), iEffectNum, iNeedParent);
            m_effectIndex++;
        }
    }

    /// <summary>
    /// Waits five frames after the checker is attached, then runs the event-count check that
    /// InitTargetVfx skipped, and finally gathers the targets.
    /// </summary>
    private IEnumerator DelayCallTarget(int iEffectNum, bool iNeedParent = false)
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        CheckEventCount();
        NoDelayCallTarget(iEffectNum, iNeedParent);
    }
}
