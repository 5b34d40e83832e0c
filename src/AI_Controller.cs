/*
 * Per-actor AI host component. InitAiSys binds an Actor and an AI_StateManager, caches the battle
 * singletons, and passes itself to the manager, which then starts its default state. After that,
 * each UpdateAIStep or UpdatePassiveAIStep call forwards one tick to the manager. States run their
 * delayed steps through RunCoroutine, so those steps last only as long as this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Controller : MonoBehaviour
{
    #region 初始化相關相關
    private BattleCenter mBC;
    private ActorController mAC;
    private SkillEffectManager mSEM;
    private Actor mActor;
    private AI_StateManager mAI_StateManager;
    public BattleCenter BC
    {
        get
        {
            return mBC;
        }
    }
    public ActorController AC
    {
        get
        {
            return mAC;
        }
    }
    public SkillEffectManager SEM
    {
        get
        {
            return mSEM;
        }
    }
    public Actor AI_Holder
    {
        get
        {
            return mActor;
        }
    }
    public AI_StateManager AI_Manager
    {
        get
        {
            return mAI_StateManager;
        }
    }

    /// <summary>
    /// The manager is stored before the actor check. A null actor therefore leaves it assigned, but
    /// disables this component and skips both the singleton lookup and the state start.
    /// </summary>
    public void InitAiSys(Actor iActor, AI_StateManager iAiManager)
    {
        mAI_StateManager = iAiManager;
        mActor = iActor;

        if (mActor == null)
        {
            this.enabled = false;
            return;
        }

        mBC = Singleton<BattleCenter>.Ins;
        mAC = Singleton<ActorController>.Ins;
        mSEM = Singleton<SkillEffectManager>.Ins;

        mAI_StateManager.InitAI_State(this);
    }
    #endregion


    #region 執行相關
    /// <summary>
    /// 更新AI Step
    /// </summary>
    public void UpdateAIStep()
    {
        mAI_StateManager.UpdateAIStep();
    }

    public void UpdatePassiveAIStep()
    {
        mAI_StateManager.UpdatePassiveAIStep();
    }

    public void RunCoroutine(IEnumerator iEnumerator)
    {
        if (iEnumerator == null)
        {
            return;
        }
        StartCoroutine(iEnumerator);
    }
    #endregion
    /// <summary>
    /// Stops any delayed condition advance still pending for the states, because those coroutines
    /// run on this component.
    /// </summary>
    private void OnDestroy()
    {
        this.StopAllCoroutines();
    }
}
