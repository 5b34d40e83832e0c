/*
 * Design preview tool: ticking showActive, showLoop or showAwake makes Update hide all cached
 * effects, restart the animator from StandbyFight, cross-fade into the matching eActorState and
 * show that option's effect pair. Effects are instantiated once under ActorRoots.Main_Root and
 * reused afterwards. Both ActorRoots and Animator must sit on the same object, or the component
 * disables itself.
 */
using System.Collections;
using UnityEngine;

public class RoleAnimatorTestForDesign : MonoBehaviour
{
    ActorRoots mActorRoots;
    Animator mAnimator;

    /// <summary>
    /// 演出 : 第5-6回合,每回合音浪可使我方全員發動主動攻擊技1次，以此反覆到第16-17回合。
    /// </summary>
    public bool showActive;
    public GameObject activeVfx;
    public GameObject activeTargetVfx;
    GameObject mActiveVfx;
    GameObject mActiveTargetVfx;

    /// <summary>
    /// 演出 : 第3-4回合，音浪會使我方全員的連續攻擊技攻擊量上升20%。
    /// </summary>
    public bool showLoop;
    public GameObject loopVfx;
    public GameObject loopTargetVfx;
    GameObject mLoopVfx;
    GameObject mLoopTargetVfx;

    /// <summary>
    /// 演出 : 第9-10回合，音浪會使我方全員的連續攻擊技攻擊量再上升40%。
    /// </summary>
    public bool showAwake;
    public GameObject awakeVfx;
    public GameObject awakeTargetVfx;
    GameObject mAwakeVfx;
    GameObject mAwakeTargetVfx;

    public float targetDistance = 3.5f;

    /// <summary>
    /// A disabled component gets no Update, so missing dependencies stop the preview before
    /// Main_Root or the animator is touched.
    /// </summary>
    void Awake()
    {
        mActorRoots = this.GetComponent<ActorRoots>();
        if (mActorRoots == null)
        {
            this.enabled = false;
            Debug.LogError("該人物身上 沒有 ActorRoot 請檢察~!!");
        }

        mAnimator = this.GetComponent<Animator>();
        if (mAnimator == null)
        {
            this.enabled = false;
            Debug.LogError("該人物身上 沒有 Animator 請檢察~!!");
        }
    }
    void Update()
    {
        // One option runs per frame, checked in order active, loop, awake; ResetAnimatorStatus
        // clears all flags, so ticking two together plays only the first.
        if (showActive)
        {
            ResetAnimatorStatus();
            StartCoroutine(DelayCallAnimator(eActorState.ActiveSkill));
            ShowEffectVfx(activeVfx, ref mActiveVfx, activeTargetVfx, ref mActiveTargetVfx);
        }


        else if (showLoop)
        {
            ResetAnimatorStatus();
            StartCoroutine(DelayCallAnimator(eActorState.LoopSkill));
            ShowEffectVfx(loopVfx, ref mLoopVfx, loopTargetVfx, ref mLoopTargetVfx);
        }
        else if (showAwake)
        {
            ResetAnimatorStatus();
            StartCoroutine(DelayCallAnimator(eActorState.AwakeSub));
            ShowEffectVfx(awakeVfx, ref mAwakeVfx, awakeTargetVfx, ref mAwakeTargetVfx);
        }
    }

    /// <summary>
    /// Clearing the flags makes each tick fire once; hiding every cached effect leaves only the
    /// newly chosen pair visible.
    /// </summary>
    void ResetAnimatorStatus()
    {
        showActive = false;
        showLoop = false;
        showAwake = false;
        if (mActiveVfx != null)
        {
            mActiveVfx.SetActive(false);
        }
        if (mActiveTargetVfx != null)
        {
            mActiveTargetVfx.SetActive(false);
        }
        if (mLoopVfx != null)
        {
            mLoopVfx.SetActive(false);
        }
        if (mLoopTargetVfx != null)
        {
            mLoopTargetVfx.SetActive(false);
        }
        if (mAwakeVfx != null)
        {
            mAwakeVfx.SetActive(false);
        }
        if (mAwakeTargetVfx != null)
        {
            mAwakeTargetVfx.SetActive(false);
        }
    }
    void ShowEffectVfx(GameObject iVfxPrefab, ref GameObject iVfx, GameObject iTargetPrefab, ref GameObject iTarget)
    {
        // Deactivating then reactivating a cached instance re-runs its OnEnable logic, replaying
        // it without a new Instantiate.
        if (iVfx != null)
        {
            iVfx.SetActive(false);
            iVfx.SetActive(true);
        }
        else if (iVfxPrefab != null)
        {
            iVfx = Instantiate(iVfxPrefab);
            iVfx.transform.position = mActorRoots.Main_Root.transform.position;
            iVfx.transform.localEulerAngles = mActorRoots.Main_Root.transform.localEulerAngles;
            // Parent is set last; assigning transform.parent keeps the world position just set,
            // then the effect follows Main_Root.
            iVfx.transform.parent = mActorRoots.Main_Root.transform;
        }


        if (iTarget != null)
        {
            iTarget.SetActive(false);
            iTarget.SetActive(true);
        }
        else if (iTargetPrefab != null)
        {
            iTarget = Instantiate(iTargetPrefab);
            iTarget.transform.position = mActorRoots.Main_Root.transform.position;
            iTarget.transform.localEulerAngles = mActorRoots.Main_Root.transform.localEulerAngles;
            // Pushes the target effect along its own forward, e.g. targetDistance 3.5 puts it 3.5
            // units ahead of Main_Root.
            iTarget.transform.position += iTarget.transform.forward * targetDistance;
            iTarget.transform.parent = mActorRoots.Main_Root.transform;
        }
    }
    /// <summary>
    /// StandbyFight is played and two frames pass before the cross-fade, so each preview blends
    /// from the same pose; state names come from eActorState.ToString().
    /// </summary>
    IEnumerator DelayCallAnimator(eActorState iStastus)
    {
        if (mAnimator != null)
        {
            mAnimator.Play(eActorState.StandbyFight.ToString());
            yield return null;
            yield return null;
            mAnimator.CrossFade(iStastus.ToString(), 0.2f);
        }
    }

    /// <summary>
    /// Destroyed objects compare equal to null in Unity, so after this the next trigger
    /// instantiates fresh effects.
    /// </summary>
    [ContextMenu("清除緩存物件")]
    void ClearAllTemp()
    {
        DestroyGo(mActiveVfx);
        DestroyGo(mActiveTargetVfx);

        DestroyGo(mLoopVfx);
        DestroyGo(mLoopTargetVfx);

        DestroyGo(mAwakeVfx);
        DestroyGo(mAwakeTargetVfx);
    }

    void DestroyGo(GameObject iGo)
    {
        if (iGo != null)
        {
            Destroy(iGo);
        }
    }
}
