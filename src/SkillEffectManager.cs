/*
 * Tracks every timed skill effect in a battle, keyed by the actor it acts on, and drives each
 * effect's lifetime. SetEffect builds a TimeToEffect on the battle clock, applies an optional
 * per-effect cooldown, and registers it under its target in ActorEffects. When asked, it chains
 * the skill's extra effects through CastExtraEffect and GetIsInChance, which call SetEffect again.
 * Update throttles CheckEffects, which removes and ends effects whose CheckMyEffect(true) returns
 * non-null. BuffVfxCtrl and RemoveBuffVfx keep one persistent visual per effect type and asset in
 * ActorBuffVfxs, the ClearActor* methods cancel effects by group, and a capped history of effects
 * is kept for a tool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * Actor被觸發Effect效果管理.
 */
public class SkillEffectManager : DataModuleBase
{
    // !!! 負責Actor上的SkillEffect與Time條件的時間控制 !!!
    //--------------------------------------------------------------------
    // 目的是做遊戲控制,把所有Actor的Buff都集中在同一控制, 每次spell時把Skill的Effect傳進來做管理.
    //  - AddEffect的資料在Dictionary內, Key是(Target)Actor.
    //    + List<TimeToEffect> : 接著就是使用的Actor底下的SkillEffect, 有多個Buff也可用List放類型.
    //--------------------------------------------------------------------

    private float NowTime = 0;
    /// <summary>
    /// 工具技能歷史紀錄表Temp
    /// </summary>
    private List<TimeToEffect> mTimeToEffect_ForTool = new List<TimeToEffect>();

    /// <summary>
    /// 工具技能歷史資訊Temp
    /// </summary>
    private List<string> mSkillInfo_ForTool = new List<string>();

    /// <summary>
    /// 工具紀錄上限X筆
    /// </summary>
    private int mMaxToolStorge = 200;
    /*
    #提醒：這邊如果都在Update時判斷，容易因為Timer相關問題，而導致判斷不及時，
    #造成效果提前結束！請盡量把狀態變化型或計數器型效果結束時間判斷點放在NowTime相關呼叫上
    */

    #region 2015-9-3 新增Effect包含VFX功能
    /*
     * 功能說明 : 用Dictionary去做關聯, Key是Actor Value也是Dictionary<string, VFX>
     * 用法 : 0.Trigger to addbuffVFX 1.Trigger to removebuffVfx.
     */
    public Dictionary<Actor, List<TimeToEffect>> ActorEffects = new Dictionary<Actor, List<TimeToEffect>>();
    /// <summary>
    /// Per actor, persistent buff visuals keyed by the effect type's enum name followed by its vfx
    /// asset path, as built in BuffVfxCtrl. RemoveBuffVfx matches these keys by substring. Timed
    /// visuals (vfxDelTime &gt; 0) are never stored here.
    /// </summary>
    public Dictionary<Actor, Dictionary<string, GameObject>> ActorBuffVfxs = new Dictionary<Actor, Dictionary<string, GameObject>>();    
    #endregion

    //每次判斷的時間間隔(秒).
    private float mNextUIRefreshGap = 0.03f;
    //計算下一次的時間間隔.
    private float mNextUIRefreshTime = 0;

    /// <summary>
    /// Cached resistance text, fetched on first use in ShowResistanceText. While the lookup yields
    /// an empty string, it is fetched again on every call.
    /// </summary>
    private string mResistanceStr = string.Empty;

    public SkillEffectManager()
    {
    }

    #region inherit
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    #endregion
    /// <summary>
    /// 剛進關卡時會做清掉Queue Effect的時間動作
    /// </summary>
    public void ClearActorEffectsForTool()
    {
        // Fresh lists replace the old ones, so lists handed out earlier by the two getters keep
        // their old contents.
        mTimeToEffect_ForTool = new List<TimeToEffect>();
        mSkillInfo_ForTool = new List<string>();
    }

    /// <summary>
    /// 設置每次跑 Actor的TimeToEffect用
    /// </summary>
    /// <param name="iEffect"></param>
    public void SetEffectListForTool(TimeToEffect iEffect, string iInfo = "")
    {
        // Trimming runs before the append. With 201 entries, count is 1, so the oldest entry of
        // each list is dropped and the append brings the list back to 201. Each list therefore
        // holds at most one entry more than mMaxToolStorge. Both lists are trimmed by the same
        // count and appended together, so entries stay paired by index.
        if (mTimeToEffect_ForTool.Count > mMaxToolStorge)
        {
            int count = mTimeToEffect_ForTool.Count - mMaxToolStorge;
            if (mTimeToEffect_ForTool.Count > count)
            {
                mTimeToEffect_ForTool.RemoveRange(0, count);
            }
            if (mSkillInfo_ForTool.Count > count)
            {
                mSkillInfo_ForTool.RemoveRange(0, count);
            }
        }
        mTimeToEffect_ForTool.Add(iEffect);
        mSkillInfo_ForTool.Add(iInfo);
    }

    public List<TimeToEffect> GetTimeToEffectListForTool()
    {
        // Returns the live list, not a copy; the manager keeps appending to it and trimming it.
        return mTimeToEffect_ForTool;
    }

    public List<string> GetSkillInfoForTool()
    {
        return mSkillInfo_ForTool;
    }

    /// <summary>
    ///  每次有施放技能時+1當做標記(用路徑的方式可能有問題)
    /// </summary>
    public int GetNowSkillSid()
    {
        // Pre-increment: after ResetSkillSid the first call returns 0, then 1, 2 and so on. Every
        // SetEffect call takes one number.
        mNowSkillSid++;
        return mNowSkillSid;
    }
    /// <summary>
    /// 遊戲初始化的時候重製技能標號
    /// </summary>
    public void ResetSkillSid()
    {
        mNowSkillSid = -1;
    }

    /// <summary>
    /// Last serial handed out; -1 means none since the last reset.
    /// </summary>
    private int mNowSkillSid = -1;
    void Update()
    {
        //如果角色Pause,不計算SkillEffect時間
        if (Singleton<BattleCenter>.Ins.ActorPasueTime)
        {
            return;
        }
        // NowTime only throttles the checks. Effect start, end and cooldown times come from the
        // battle clock through GetNowTime.
        NowTime += Time.deltaTime;

        if (NowTime < mNextUIRefreshTime)
        {
            return;
        }

        // The next tick moves by a fixed step instead of being set from NowTime, so after a long
        // frame it lags behind and CheckEffects also runs on the following frames until it catches
        // up. With NowTime 0.10 and next tick 0.03, ticks fall due at 0.03, 0.06 and 0.09 on three
        // consecutive frames. A tick that hits the pause or non-Fighting check below is used up
        // without any check.
        mNextUIRefreshTime += mNextUIRefreshGap;
        if ((Singleton<BattleCenter>.Ins.GamePause)
        || Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.Fighting || Singleton<BattleCenter>.Ins.ActorPasueTime)
            return;

        CheckEffects();
    }

    /// <summary>
    /// 刪除Dictionary內的ActorEffect字典內容.(離開遊戲時)
    /// </summary>
    public void InitAllActorEffect()
    {
        // Destroys every stored buff visual, then swaps in empty dictionaries. Timed visuals are
        // not in ActorBuffVfxs and are left to their own delayed Destroy. Code that still holds
        // the old dictionaries or effect lists keeps their contents.
        if (ActorBuffVfxs != null)
        {
            foreach (Dictionary<string, GameObject> _gos in ActorBuffVfxs.Values)
            {
                if (_gos != null)
                {
                    foreach (GameObject _g in _gos.Values)
                    {
                        if (_g != null)
                        {
                            UnityEngine.Object.Destroy(_g);
                        }
                    }
                }
            }
        }

        ActorEffects = new Dictionary<Actor, List<TimeToEffect>>();
        ActorBuffVfxs = new Dictionary<Actor, Dictionary<string, GameObject>>();
    }

    /// <summary>
    /// 由GameState呼叫.(載入時的動作)
    /// </summary>
    public void SetActors(Actor[] iActors)
    {
        // Gives each actor an empty visual table only if it has none; existing tables and their
        // visuals are kept.
        for (int i = 0; i < iActors.Length; ++i)
        {
            if (!ActorBuffVfxs.ContainsKey(iActors[i]))
            {
                ActorBuffVfxs.Add(iActors[i], new Dictionary<string, GameObject>());
            }
            //精英:角色直接放大
            if (iActors[i].memberData.EliteData != null && 
                iActors[i].memberData.EliteData.eliteScale_per > 0)
            {
                // eliteScale_per is in ten-thousandths: 15000 gives 1.5 and 5000 gives 0.5. The
                // factor multiplies the current local scale, so calling SetActors twice for the
                // same actor applies it twice.
                float _scale = iActors[i].memberData.EliteData.eliteScale_per / 10000f;
                iActors[i].transform.localScale = new Vector3(iActors[i].transform.localScale.x * _scale, iActors[i].transform.localScale.y * _scale, iActors[i].transform.localScale.z * _scale);
            }
        }
    }

    /// <summary>
    /// 目前的戰鬥時間.
    /// </summary>
    public float GetNowTime()
    {
        // StartTime, EndTime and NextCastSkillTime all use this battle clock from BattleCenter,
        // not NowTime.
        return Singleton<BattleCenter>.Ins.GetBattleTime();
    }

    /// <summary>
    /// 設定Effect資料.
    /// </summary>
    /// <param name="iFrom">施放者.</param>
    /// <param name="iTarget">作用目標.</param>
    /// <param name="iEffect">施放的SkillEffect邏輯效果.</param>
    /// <param name="iSkillType">技能類型.</param>
    /// <param name="iTrigger">觸發來源ID.</param>
    public TimeToEffect SetEffect(Actor iFrom, Actor iTarget, SkillEffect iEffect, SkillEnum.eSkillType iSkillType,
                     bool iSureHit = false, bool iSureDodge = false, bool iSureCrit = false, bool iSureBlk = false,
                     int iTrigger = -1, int iLastValue = 0, bool iNeedCheckExtraEffect = false)
    {
        if (iTarget == null)
        {
            Debug.LogError("作用目標為空~!! 請找阿Kai 技能類型 :" + iSkillType + " 技能效果 : " + iEffect.effectID);
        }

        TimeToEffect _effect = new TimeToEffect();
        _effect.TriggerID = iTrigger;
        // A serial is consumed on every call, even when the effect is later dropped by the
        // cooldown check.
        _effect.SkillSid = GetNowSkillSid();
        _effect.FromActor = iFrom;
        _effect.TargetActor = iTarget;
        _effect.StartTime = GetNowTime();
        _effect.EndTime = GetNowTime() + iEffect.GetEffectTime();
        _effect.SetSkillEffect(iEffect);
        // A type with no *Effect class makes no effect: it is not registered, so it neither counts in the stats nor lingers.
        if (_effect.MyEffect == null) return null;
        _effect.skillType = iSkillType;
        _effect.SureHit = iSureHit;
        _effect.SureDodge = iSureDodge;
        _effect.SureCrit = iSureCrit;
        _effect.SureBlk = iSureBlk;
        _effect.LastValue = iLastValue;

        //先預先計算起始CD
        if(_effect.skillEffect.SkillEffectDataSetting.extraEffectCDTime > 0)
        {
            float _battleTime = Singleton<BattleCenter>.Ins.GetBattleTime() ;
            // extraEffectCDTime is in milliseconds: 1500 at battle time 10 gives a
            // NextCastSkillTime of 11.5.
            _effect.NextCastSkillTime = _battleTime + _effect.skillEffect.SkillEffectDataSetting.extraEffectCDTime/ 1000f;
            // The new effect is not registered yet, so IsOverNextCastTime compares against an
            // earlier effect with the same effectID on the target. While that effect's
            // NextCastSkillTime is still ahead, nothing is registered and null is returned.
            if (!IsOverNextCastTime(_effect, iTarget))
            {
                Debug.LogWarning("SkillEffect CD 中喔~!!Sam Wu");
                return null;
            }
        }
        else
        {
            // -1 marks an effect that has no cooldown.
            _effect.NextCastSkillTime = -1;
        }

        //check 是否有新的特效vfx, 存在就更新
        if (!string.IsNullOrEmpty(_effect.skillEffect.SkillEffectDataSetting.vfxObjStr) &&
            !string.Equals(_effect.skillEffect.SkillEffectDataSetting.vfxObjStr,"-1"))
        {
            // When the setting names its own visual (neither empty nor "-1"), the skill effect's
            // effectType is replaced by the Clone() result. The visual asset and anchor are then
            // written through ToEffectType(), where BuffVfxCtrl and EndVfxCtrl read them.
            var _vfxSet = _effect.ToEffectType().Clone();
            _effect.skillEffect.effectType = _vfxSet;
            _effect.ToEffectType().effectVfx = _effect.skillEffect.SkillEffectDataSetting.vfxObjStr;
            _effect.ToEffectType().vfxAnchor = _effect.skillEffect.SkillEffectDataSetting.vfxObjAnchor;
        }

        //在此判斷加入的Effect加入誰的動態字典內
        if (ActorEffects.ContainsKey(iTarget))
        {
            ActorEffects[iTarget].Add(_effect);
        }
        else
        {
            ActorEffects.Add(iTarget, new List<TimeToEffect>() { _effect });
        }

        //確保ToDamage是最後的動作,後面static的sureHit才不會有問題
        _effect.CheckMyEffect(!(iNeedCheckExtraEffect && _effect.skillEffect.extraEffect != null));

        //apply extraeffect
        if (iNeedCheckExtraEffect && _effect.skillEffect.extraEffect != null)
        {
            // On this path CheckMyEffect above received false. The extras are cast first, and each
            // one may call SetEffect again with extra-effect checking on; only then does DoEffect
            // run for this effect.
            ExtraEffectCheck(_effect, iTarget);
            _effect.MyEffect.DoEffect(_effect);
        }

        // Null means there was no effect class or the cooldown blocked the effect; otherwise this
        // is the registered effect.
        return _effect;
    }

    /// <summary>
    /// 如果有附加特效者檢查是否可進行(防死循環)
    /// </summary>
    /// <param name="iEffect"></param>
    /// <param name="itarget"></param>
    void ExtraEffectCheck(TimeToEffect iEffect, Actor itarget)
    {
        // Special_Dmg effects never chain extra effects.
        if (iEffect == null || iEffect.ToEnum_SkillEffect() == eSkillEffectTypeData.Special_Dmg)
        {
            return;
        }
        // targetHasEffect lists the conditions checked on the target. Its list in ActorEffects
        // must already exist, which SetEffect ensures just before. The source effect's hash code
        // becomes the trigger ID of every chained effect.
        bool iCheck = CheckActorHasEffect(itarget, iEffect.skillEffect.targetHasEffect);
        if (iCheck)
        {
            //追加判定後迴圈
            CastExtraEffect(iEffect,
                iEffect.FromActor,
                itarget,
                iEffect.skillType,
                iEffect.SureHit,
                iEffect.SureDodge,
                iEffect.SureCrit,
                iEffect.SureBlk,
                iEffect.GetHashCode());
        }
    }

    /// <summary>
    /// 確保2件事: 1.NextCast為0時表示第一次Cast,決不限制. 2.NextCast已超過,容許下一次Cast的達成.
    /// true : 可使用, false : 不可使用.
    /// </summary>
    /// <param name="iTimeEffect"></param>
    /// <param name="iActor"></param>
    /// <returns></returns>
    private bool IsOverNextCastTime(TimeToEffect iTimeEffect, Actor iActor)
    {
        if (iTimeEffect == null || iTimeEffect.skillEffect == null || iActor == null)
        {
            // A missing effect, skill effect or actor counts as blocked.
            return false;
        }
        //0是初次Cast
        if (iTimeEffect.skillEffect.SkillEffectDataSetting.extraEffectCDTime <= 0)
        {
            // With no cooldown configured, casting is always allowed.
            return true;
        }
        if (!ActorEffects.ContainsKey(iActor))
        {
            return true;
        }
        // Find returns the first registered effect with the same effectID. When the target holds
        // several copies, only the earliest one's NextCastSkillTime decides.
        TimeToEffect _myTimeEffect = ActorEffects[iActor].Find(x => (x.skillEffect.SkillEffectDataSetting.effectID == iTimeEffect.skillEffect.SkillEffectDataSetting.effectID));
        if (_myTimeEffect == null)
        {
            return true;
        }
        // A NextCastSkillTime of 11.5 blocks at battle time 11.2 and allows casting at 11.5 or
        // later.
        if (Singleton<BattleCenter>.Ins.GetBattleTime() >= _myTimeEffect.NextCastSkillTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 給Actor全部判斷用的報告,清除用的
    /// </summary>
    public void CheckEffects()
    {
        // Iterates the dictionary's keys directly, so ActorEffects must not gain or lose keys
        // while this runs.
        foreach(Actor _actor in ActorEffects.Keys)
        {
            // Dead actors are skipped, so their effects stay in the list and are neither checked
            // nor ended here.
            if (_actor.IsDead)
            {
                continue;
            }

            //這邊會造成字典讀取錯誤,為造成錯誤請勿在函式外使用ActorEffects!!
            List<TimeToEffect> _delTtE = new List<TimeToEffect>();

            //新做的SafeGuard,表示若ActorEffects不存在則跳出
            if (!ActorEffects.ContainsKey(_actor))
                continue;

            List<TimeToEffect> _timeEffect = ActorEffects[_actor];
            if (_timeEffect.Count == 0)
                continue;

            //因為怕foreach會有for inside的問題, 因此使用for檢查一遍.
            for (int j = 0; j < _timeEffect.Count; j++)
            {
                // A non-null result from CheckMyEffect(true) marks the effect for removal.
                // Collecting first and removing afterwards keeps the indices of this scan valid.
                if (_timeEffect[j].CheckMyEffect(true) != null && _timeEffect != null)
                {
                    _delTtE.Add(_timeEffect[j]);
                    continue;
                }
            }

            //ActorEffects更新刪除
            for (int i = 0; i < _delTtE.Count; i++)
                ActorEffects[_actor].Remove(_delTtE[i]);

            // EndEffect runs only after every collected effect has left the actor's list.
            for (int i = 0; i < _delTtE.Count; ++i)
                if (_delTtE[i] != null)
                    _delTtE[i].EndEffect();
        }
    }

    /// <summary>
    /// Mark Actor BuffVfxs VFX.
    /// 由Actor.cs上面的AddEffect迴圈.
    /// </summary>
    /// <param name="iEffect"></param>
    /// <param name="iOpen"></param>
    public void BuffVfxCtrl(TimeToEffect iEffect, bool iOpen)
    {
        Actor _actor = iEffect.TargetActor;
        if (_actor == null)
        {
            return;
        }
        bool _isGlobalFight = Singleton<BattleCenter>.Ins.IsGlobalFight;
        bool _isNpcTeam = _actor.actorData.TeamType == eBattleTeam.T_NPC;
        // In a global fight, actors on the NPC team get no buff visuals at all.
        if (_isGlobalFight && _isNpcTeam)
        {
            return;
        }

        if (!ActorBuffVfxs.ContainsKey(_actor))
        {
            ActorBuffVfxs.Add(_actor, new Dictionary<string, GameObject>());
        }

        // The key is the effect type's enum name followed by the visual asset path, so effects
        // with the same type and asset share one GameObject.
        string _id = iEffect.ToEnum_SkillEffect().ToString() + iEffect.ToEffectType().effectVfx;

        if (ActorBuffVfxs[_actor].ContainsKey(_id))
        {
            if (ActorBuffVfxs[_actor][_id] != null)
            {
                if (!iOpen)
                {
                    //如果是同類型的效果 則不關閉
                    if (!iEffect.MyEffect.HaveSameTypeEffect(iEffect))
                    {
                        // Hiding is skipped while MyEffect reports another effect of the same
                        // type, so a shared visual stays on until the last of them ends.
                        ActorBuffVfxs[_actor][_id].SetActive(false);
                    }
                }
                else
                {
                    //已存在,則用bool直來回變化GameObject.
                    ActorBuffVfxs[_actor][_id].SetActive(iOpen);
                }
            }
        }
        else
        {
            //ActorEffects沒有, 則需要加入.
            if (!iOpen)
            {
                //新要求不添加, 返回.
                return;
            }

            //需要GameObject初始化生成.       
            GameObject _buffVfx = null;
            string _vfxAsset = iEffect.ToEffectType().effectVfx;
            // An asset of "-1" or a negative anchor means no visual: the log fires and nothing is
            // created or stored.
            if (_vfxAsset == "-1" || iEffect.ToEffectType().GetVfxAnchor() < 0)
            {
                Debug.Log("_vfxAsset == -1   effectTypeID : " + iEffect.ToEffectType().effectTypeID);
            }
            else
            {
                _buffVfx = UnityEngine.Object.Instantiate(Singleton<AssetCreatorModule>.Ins.LoadForBattle(_vfxAsset)) as GameObject;
            }
            
            if (_buffVfx)
            {
                var _vfxAnchor = iEffect.ToEffectType().GetVfxAnchor();
                // Any anchor other than Main, Target or Head root falls back to UI_Root.
                if (_vfxAnchor == eVfxAnchor.Main_Root)
                {
                    _buffVfx.transform.SetParent(_actor.myRoots.Main_Root);
                }
                else if (_vfxAnchor == eVfxAnchor.Target_Root)
                {
                    _buffVfx.transform.SetParent(_actor.myRoots.Target_Root);
                }
                else if (_vfxAnchor == eVfxAnchor.Head_Root)
                {
                    _buffVfx.transform.SetParent(_actor.myRoots.Head_Root);
                }
                else
                {
                    _buffVfx.transform.SetParent(_actor.myRoots.UI_Root);
                }

                _buffVfx.transform.localPosition = Vector3.zero;
                _buffVfx.transform.localRotation = Quaternion.identity;

                //調整圖檔大小為Skill子彈檔.
                _actor.SetSkillScale(_buffVfx);

                //替完全的buffVfx做時間刪除.
                if (iEffect.ToEffectType().vfxDelTime > 0)
                {
                    // Timed visuals are destroyed after vfxDelTime seconds and are never stored,
                    // so every opening call with the same key spawns a new one.
                    UnityEngine.Object.Destroy(_buffVfx, iEffect.ToEffectType().vfxDelTime);
                }
                else
                {
                    //狀態需要有特效讓玩家知道, 則需要利用Dic紀錄.                      
                    ActorBuffVfxs[_actor].Add(_id, _buffVfx);
                    // Stored visuals persist; later calls with the same key only toggle SetActive.
                    ActorBuffVfxs[_actor][_id].SetActive(iOpen);
                }
                // Both timed and stored visuals are registered with the actor's time group and
                // layer objects.
                Singleton<ActorController>.Ins.AddTimeGroupToGO(_buffVfx, _actor);
                _actor.AddToActorLayerObjs(_buffVfx);
            }
        }
    }

    public void EndVfxCtrl(TimeToEffect iEffect)
    {
        // Spawns a one-off end visual at the target's Main_Root position and parents it there. An
        // empty or "-1" setting spawns nothing.
        if (!string.IsNullOrEmpty(iEffect.ToEffectType().effectEndVfx)
            && iEffect.ToEffectType().effectEndVfx != "-1")
        {
            if (iEffect.TargetActor == null)
            {
                return;
            }

            UnityEngine.Object _tempObj = null;
            if (iEffect.ToEffectType().effectEndVfx == "-1")
            {
                Debug.LogError("效果結束特效不存在 effectEndVfx : " + iEffect.ToEffectType());
            }
            else
            {
                _tempObj = Singleton<AssetCreatorModule>.Ins.LoadForBattle(iEffect.ToEffectType().effectEndVfx);
            }

            // A failed load is logged and nothing is spawned.
            if (_tempObj == null)
            {
                Debug.LogError(iEffect.ToEffectType().effectEndVfx + " : 不存在 請找 小陳~!!");
                return;
            }
            GameObject _ef = Singleton<BattleCenter>.Ins.InstantiateObj((_tempObj as GameObject), iEffect.TargetActor.myRoots.Main_Root.position,
                                                                        Quaternion.identity);
            _ef.transform.SetParent(iEffect.TargetActor.myRoots.Main_Root);
        }
    }

    #region Actor的訊息查詢
    /// <summary>
    /// 回傳作用于該Actor 本身的所有Effect.
    /// </summary>
    /// <param name="actor"></param>
    /// <returns></returns>
    public List<TimeToEffect> GetActorEffectList(Actor actor)
    {
        List<TimeToEffect> tempEffectList;
        if (ActorEffects.TryGetValue(actor, out tempEffectList))
        {
            // Returns the manager's own list, so any change the caller makes affects the stored
            // effects.
            return tempEffectList;
        }

        // An unknown actor gets a new empty list that is not stored, so adding to it changes
        // nothing here.
        return new List<TimeToEffect>();
    }

    public TimeToEffect GetMyAwakeTime(Actor actor)
    {
        if (!ActorEffects.ContainsKey(actor))
            return null;
        // Returns the first Awake effect in registration order, or null.
        foreach (TimeToEffect _effect in ActorEffects[actor])
        {
            if (_effect.ToEnum_SkillEffect() == eSkillEffectTypeData.Awake)
                return _effect;
        }
        return null;
    }
    #endregion
    private bool IsEqual(eSkillEffectTypeData ieSkillEffectTypeData, int ieValue)
    {
        // Casts the raw int from the data to the enum before comparing.
        return ieSkillEffectTypeData.Equals((eSkillEffectTypeData)ieValue);
    }
    /// <summary>
    /// 推測說這個檢查是處理Target身上所有目前依然作用中的Effect.
    /// </summary>
    /// <param name="iTargetActor">iTargetActor.</param> 
    private bool CheckActorHasEffect(Actor iTargetActor, int[] iType)
    {
        bool _casting = false;

        // The indexer throws when the actor has no entry, so callers must register the actor
        // first.
        List<TimeToEffect> _effect = ActorEffects[iTargetActor];

        // Conditions are read in order. A None entry ends the scan with false, and a Spelling
        // entry always ends it with its own result. Any other condition that is met ends the scan
        // with true, while an unmet one moves on to the next entry.
        for (int i = 0; i < iType.Length; i++)
        {
            if (_casting == true)
                break;

            int _type = iType[i];

            if (IsEqual(eSkillEffectTypeData.None, _type))
            {
                _casting = false;
                break;
            }
            else if (IsEqual(eSkillEffectTypeData.HasCast, _type))
            {
                _casting = true;
                break;
            }
            else if (IsEqual(eSkillEffectTypeData.HitCast, _type) ||
                IsEqual(eSkillEffectTypeData.CriCast, _type) ||
                IsEqual(eSkillEffectTypeData.BlockCast, _type) ||
                IsEqual(eSkillEffectTypeData.DodgeCast, _type) ||
                IsEqual(eSkillEffectTypeData.HurtCast, _type))
            {
                // Hit, crit, block, dodge and hurt conditions are never satisfied by this check
                // and are skipped.
                continue;
            }
            else if (IsEqual(eSkillEffectTypeData.Health50_Per, _type) ||
                IsEqual(eSkillEffectTypeData.Health30_Per, _type) ||
                IsEqual(eSkillEffectTypeData.Health10_Per, _type) ||
                IsEqual(eSkillEffectTypeData.Spelling, _type))
            {
                // Hp as a fraction of MaxHP, clamped to 0..1. Hp 250 of 1000 gives 0.25, which
                // meets Health30_Per and Health50_Per but not Health10_Per.
                float _hpPct = Mathf.Clamp01((float)iTargetActor.actorData.Hp / (float)iTargetActor.actorData.MaxHP);

                if (IsEqual(eSkillEffectTypeData.Health10_Per, _type) && _hpPct <= 0.1f)
                {
                    _casting = true;
                    break;
                }
                if (IsEqual(eSkillEffectTypeData.Health30_Per, _type) && _hpPct <= 0.3f)
                {
                    _casting = true;
                    break;
                }
                if (IsEqual(eSkillEffectTypeData.Health50_Per, _type) && _hpPct <= 0.5f)
                {
                    _casting = true;
                    break;
                }
                if (IsEqual(eSkillEffectTypeData.Spelling, _type))
                {
                    // 詠唱中不一定是指正在施放大招
                    if (iTargetActor.GetActorState() == eActorState.Spell)
                    {
                        _casting = true;
                    }
                    else
                    {
                        // 如果在施放buff或debuff也算
                        if (iTargetActor.GetNowUseSkillType() != SkillEnum.eSkillType.none
                            && iTargetActor.SkillKeepTime > 0f
                            || iTargetActor.IsSpelling())
                        {
                            // && binds tighter than ||, so this is reached when a skill type is
                            // set with keep time left, or whenever IsSpelling() is true.
                            _casting = true;
                        }
                    }
                    break;
                }
            }
            else
            {
                for (int j = 0; j < _effect.Count; j++)
                {
                    // Any other value is an effect id, compared with ToEffectType().effect of each
                    // active effect on the target.
                    if (_effect[j].ToEffectType().effect == _type)
                    {
                        _casting = true;
                        break;
                    }
                }
            }
        }

        return _casting;
    }
    /// <summary>
    /// 施放另一個效果TimeToEffect, apply extraeffect方法
    /// </summary>    
    /// <param name="iTimeEffect"> 
    /// 來源nowEffect, 帶有effect資料, extra effect陣列.
    /// </param>
    /// <param name="iHolder"></param>
    /// <param name="iTarget"></param>
    /// <returns></returns>
    public void CastExtraEffect(TimeToEffect iTimeEffect,
                                       Actor iHolder,
                                       Actor iTarget,
                                       SkillEnum.eSkillType iType,
                                       bool iHit,
                                       bool iDoge,
                                       bool iCrit,
                                       bool iBlk,
                                       int iHash,
                                       int iValue = 0)
    {
        if (iTimeEffect == null)
        {
            return;
        }

        SkillEffect _effect = iTimeEffect.skillEffect;
        if (_effect == null || _effect.extraEffect == null)
        {
            return;
        }

        bool _crit = false;

        //對主角的compenent加效果, 再把effect加在目標上.
        for (int i = 0; i < _effect.extraEffect.Length; ++i)
        {
            if (_effect.extraEffect[i] == null)
            {
                continue;
            }

            // CriForStatus entries create no effect; they only roll to set SureCrit on the source
            // effect. A chance below 0, or of 100 or more, always succeeds. A chance of 30
            // succeeds when a roll in 0..100 is at most 30.
            if (_effect.extraEffect[i].ToEnum() == eSkillEffectTypeData.CriForStatus)
            {
                float _chance = _effect.extraEffect[i].chance;
                if (_chance < 0 || _chance >= 100)
                {
                    _crit = true;
                }
                else
                {
                    _crit = _chance >= UnityEngine.Random.Range(0f, 100f);
                }

                if (_crit){
                    // Only the source effect's SureCrit changes; the iCrit value passed to the
                    // SetEffect calls below stays as given.
                    iTimeEffect.SureCrit = true;
                }
            }
            else
            {
                bool _isforTeam = true;
                bool _isforTarget = true;
                // A team of Them sends the extra effect only through the target branch, and None
                // only through the team branch. Any other value goes through both branches, so the
                // effect can be applied twice.
                if (iTimeEffect.skillEffect.extraEffect[i].GetTargetTeam() == eTargetTeam.Them)
                {
                    _isforTeam = false;
                }
                else if (iTimeEffect.skillEffect.extraEffect[i].GetTargetTeam() == eTargetTeam.None)
                {
                    _isforTarget = false;
                }

                // One copy serves every SetEffect call for this entry. GetIsInChance can shorten
                // its effectTime in place, so a second call sees the already shortened time.
                SkillEffect _temp = iTimeEffect.skillEffect.extraEffect[i].CopyEffect();

                //教學中的特定角色是最後一刀可能無法施放技能所以一律成功
                bool _bIsInTutorial =Singleton<BattleCenter>.Ins.IsSpecialActorForTutorial(iHolder);
        
                // In the team branch, the effect goes to the target when holder and target are
                // both Main or NPC, or share any other team. Otherwise it goes back to the holder.
                // The chance is rolled against whoever receives it.
                if (_isforTeam)
                {
                    if(iHolder.actorData.TeamType == eBattleTeam.T_Main ||
                        iHolder.actorData.TeamType == eBattleTeam.T_NPC )
                    {
                        if( iTarget.actorData.TeamType == eBattleTeam.T_Main ||
                            iTarget.actorData.TeamType == eBattleTeam.T_NPC)
                        {
                            //確保被觸發的人 會放到技能
                            if (   _bIsInTutorial || GetIsInChance(_temp, iTarget) )
                                SetEffect(iHolder, iTarget, _temp, iType, iHit, iDoge, iCrit, iBlk, iHash,iValue,true);
                        }
                        else
                        {
                            if (   _bIsInTutorial || GetIsInChance(_temp, iHolder) )
                                SetEffect(iHolder, iHolder, _temp, iType, iHit, iDoge, iCrit, iBlk, iHash,iValue,true);
                        }
                    }
                    else
                    {
                        if (iHolder.actorData.TeamType == iTarget.actorData.TeamType)
                        {
                            if (  _bIsInTutorial || GetIsInChance(_temp, iTarget) )
                                SetEffect(iHolder, iTarget, _temp, iType, iHit, iDoge, iCrit, iBlk, iHash,iValue,true);
                        }
                        else
                        {
                            if (_bIsInTutorial || GetIsInChance(_temp, iHolder))
                                SetEffect(iHolder, iHolder, _temp, iType, iHit, iDoge, iCrit, iBlk, iHash,iValue,true);
                        }
                    }
                }
                // The target branch rolls against the target and applies to it, whatever its team.
                if (_isforTarget)
                {
                    if ( _bIsInTutorial || GetIsInChance(_temp, iTarget) )
                        SetEffect(iHolder, iTarget, _temp, iType, iHit, iDoge, iCrit, iBlk, iHash,iValue,true);
                }
            }
        }
    }

    /// <summary>
    /// SkillEffect是否可加到Actor, 主要判斷是否有第三方判定.
    /// </summary>
    /// <param name="iEffect"></param>
    /// <param name="iActor"></param>
    /// <returns></returns>
    public bool GetIsInChance(SkillEffect iEffect, Actor iActor)
    {
        if (iEffect == null)
        {
            return false;
        }

        if (iActor == null)
        {
            return false;
        }

        if (iEffect.chance < 0)
        {
            // A negative chance always succeeds, before invincibility or immunity are considered.
            return true;
        }

        //免疫
        if (iActor.actorData.IsInvincible)
        {
            // An invincible actor rejects negative effects here and shows the resistance text;
            // other effects go on to the roll.
            if (IsShowMsg_ImmuneNagetive(iEffect, iActor))
                return false;
        }

        //可被轉譯的機率
        float _trueChance = iEffect.chance;
        //CC類型的技能需要計算Actor的CC減少機率
        if (iEffect.effectType != null && iEffect.IsCrowdControlSkill())
        {
            // CC resistance scales the chance: a chance of 60 with Total_CC 0.25 gives 45.
            _trueChance = iEffect.chance * (1f - iActor.actorData.Total_CC);
            //有效時間減少
            if (iActor.actorData.CCTime_Rdc_Pre > 0f)
            {
                // The duration reduction is capped at 100%: effectTime 4000 with CCTime_Rdc_Pre
                // 0.5 becomes 2000. This writes into iEffect itself, even when the roll below then
                // fails.
                iEffect.effectTime = BattleFormula.FloatToInt(iEffect.effectTime
                    * (1f - Mathf.Min(1f, iActor.actorData.CCTime_Rdc_Pre)));
            }
        }

        //機率須大於0
        if (_trueChance > 0)
        {
            //添加免疫Effect判斷如果有就整個機率歸0
            float _ImmunePercent = iActor.actorData.GetImmunePercent(iEffect.effectType.effect);
            // A negative immune percent ends in failure. Otherwise it scales the chance, so 45
            // with 0.2 gives 36, and the effect lands when a roll in 0..100 is at most 36.
            if (_ImmunePercent >= 0)
            {
                _trueChance *= (1f - Mathf.Min(1f, _ImmunePercent));
                if (UnityEngine.Random.Range(0f, 100f) <= _trueChance)
                {
                    return true;
                }
            }
        }

        // Failed rolls, a zero chance and a negative immune percent all end here; the text shows
        // only for negative effects.
        IsShowMsg_ImmuneNagetive(iEffect, iActor);

        return false;
    }
    #region 災情警示畫面通示
    /// <summary>
    /// 是否是免疫負面效果
    /// </summary>
    /// <param name="iSkillEffect"></param>
    /// <param name="iActor"></param>
    private bool IsShowMsg_ImmuneNagetive(SkillEffect iSkillEffect, Actor iActor)
    {
        // Returns whether the effect is negative, and shows the resistance text as a side effect
        // when it is.
        bool _isNagetive = iSkillEffect.IsNagetiveEffect();
        if (_isNagetive)
        {
            ShowResistanceText(iActor);
        }
        return _isNagetive;
    }

    /// <summary>
    /// 顯示免疫字樣Show Resistance Text
    /// </summary>
    /// <param name="iActor"></param>
    private void ShowResistanceText(Actor iActor)
    {
        if (string.IsNullOrEmpty(mResistanceStr))
        {
            mResistanceStr = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.resistance);
        }
        Singleton<BattleCenter>.Ins.SendMsgToUI(new object[] { eBattleShowEventType.BuffText, iActor, mResistanceStr, true });
    }
    #endregion

    /// <summary>
    /// 清除Actor身上所有效果
    /// </summary>
    private void ClerarAllActorEffects()
    {
        // Clears all effects on every actor ActorController returns. Each clear runs its own
        // CheckEffects pass.
        Actor[] _enemies = Singleton<ActorController>.Ins.GetAllActor();
        for (int _e = 0; _e < _enemies.Length; _e++)
        {
            ClearActorEffect(_enemies[_e]);
        }
    }
    /// <summary>
    /// 清除特定Actor身上所有效果
    /// </summary>
    public void ClearActorEffect(Actor iActor)
    {
        // Group 0 selects every effect on the actor.
        ClearActorEffect(iActor, 0);
    }

    /// <summary>
    /// 清除Actor身上的所有Debuff
    /// </summary>
    /// <param name="iActor"></param>
    public void ClearActorDebuff(Actor iActor)
    {
        ClearActorEffect(iActor, -1);
    }

    /// <summary>
    /// 清除Actor身上所有Buff
    /// </summary>
    /// <param name="iActor"></param>
    public void ClearActorBuff(Actor iActor)
    {
        ClearActorEffect(iActor, 1);
    }
    /// <summary>
    /// 清除Actor身上的所有Debuff or Buff or ALL
    /// </summary>
    /// <param name="iActor"></param>
    private void ClearActorEffect(Actor iActor, int _effectGroup)
    {
        //0:ALL 1:Buff -1:Debuff
        //kill buff vfx
        List<eSkillEffectTypeData> _toRemoveEffect = new List<eSkillEffectTypeData>();
        if (iActor == null)
        {
            return;
        }

        if (ActorEffects.ContainsKey(iActor))
        {
            // The group is clamped to -1..1. With a nonzero group, an effect matches when its
            // effect id has the same sign. Group -1 with id -12 gives 12 > 0, so that effect is
            // removed. Id 0 never matches a buff or debuff group.
            _effectGroup = Mathf.Clamp(_effectGroup, -1, 1);
            foreach (TimeToEffect _timeToEffect in ActorEffects[iActor])
            {
                if (_timeToEffect == null)
                {
                    continue;
                }
                if (_effectGroup == 0)
                {
                    // BeOtherSkillCancle flags the effect before CheckMyEffect(true) runs on it.
                    // The list itself is pruned only by the CheckEffects call at the end.
                    _timeToEffect.BeOtherSkillCancle = true;
                    _toRemoveEffect.Add(_timeToEffect.ToEnum_SkillEffect());
                }
                else
                {
                    if (_effectGroup * _timeToEffect.ToEffectType().effect > 0)
                    {
                        _timeToEffect.BeOtherSkillCancle = true;
                        _toRemoveEffect.Add(_timeToEffect.ToEnum_SkillEffect());
                    }
                    else
                    {
                        continue;
                    }
                }
                _timeToEffect.CheckMyEffect(true);
            }
        }

        // Visuals whose key contains a removed type name are hidden. Only a full clear also
        // empties the actor's visual table.
        RemoveBuffVfx(iActor, _toRemoveEffect, _effectGroup == 0 ? true : false);
        // This pass runs over all actors. It removes and ends effects whose CheckMyEffect now
        // returns non-null.
        CheckEffects();
    }
    /// <summary>
    /// 清除特定Actor身上的效果
    /// </summary>
    public void ClearActorEffect(Actor iActor, List<int> iRemovEffects)
    {
        //kill buff vfx
        List<eSkillEffectTypeData> _toRemoveEffect = new List<eSkillEffectTypeData>();
        if (iRemovEffects == null)
        {
            return;
        }
        if (iActor == null)
        {
            return;
        }

        if (ActorEffects.ContainsKey(iActor))
        {
            foreach (TimeToEffect _timeToEffect in ActorEffects[iActor])
            {
                if (_timeToEffect == null)
                {
                    continue;
                }
                // iRemovEffects holds raw effect ids, compared with ToEffectType().effect.
                if (iRemovEffects.Contains(_timeToEffect.ToEffectType().effect))
                {
                    _timeToEffect.BeOtherSkillCancle = true;
                    _toRemoveEffect.Add(_timeToEffect.ToEnum_SkillEffect());
                }
                else
                {
                    continue;
                }
                _timeToEffect.CheckMyEffect(true);
            }
        }

        // No CheckEffects pass runs here. Cancelled effects leave ActorEffects on the next
        // CheckEffects run, normally the one from Update.
        RemoveBuffVfx(iActor, _toRemoveEffect, false);
    }

    /// <summary>
    /// 移除特定類型的特效 kill buff vfx
    /// </summary>
    /// <param name="iActor"></param>
    /// <param name="iSkillEffect"></param>
    private void RemoveBuffVfx(Actor iActor, List<eSkillEffectTypeData> iSkillEffect, bool iNeedClear = false)
    {
        if (ActorBuffVfxs.ContainsKey(iActor))
        {
            foreach (string _id in ActorBuffVfxs[iActor].Keys)
            {
                foreach (eSkillEffectTypeData _skillEffectType in iSkillEffect)
                {
                    // This is a substring match: a key matches when the enum name appears anywhere
                    // in it, including inside its asset path.
                    if (_id.Contains(_skillEffectType.ToString()))
                    {
                        if (ActorBuffVfxs[iActor][_id] != null)
                        {
                            ActorBuffVfxs[iActor][_id].SetActive(false);
                        }
                    }
                }
            }

            //清除所有bufVfx
            if (iNeedClear)
            {
                // Clear only drops the references; the hidden GameObjects are not destroyed here.
                ActorBuffVfxs[iActor].Clear();
            }
        }
    }
}
