/*
 * Moves an actor by switching between a NavMeshAgent and a carving NavMeshObstacle. While
 * travelling the agent is enabled; once the actor arrives or is stopped, ActorRotateToTarget turns
 * it, disables the agent and enables the obstacle so others path around it. Init must run first:
 * it builds the agent, obstacle and kinematic Rigidbody, or destroys them for global fights and
 * two battle types, after which the agent null checks make movement calls return. Move records a
 * target point and whether a path search is needed, then MoveToTarget either sets a destination or
 * stops and turns. A stall detector shrinks the radius and adds a random destination offset when
 * the actor barely progresses.
 */
using UnityEngine;
using UnityEngine.AI;

public class NewActorMoveController : MonoBehaviour
{
    Actor mOwnerActor = null;

    NavMeshAgent MyNavMeshAgent = null;

    NavMeshObstacle MyNavMeshObstacle = null;

    Actor mTargetActor = null;
    /// <summary>
    /// Target most recently given to Move. It becomes mTargetActor only on arrival, so later Move
    /// calls with that same actor skip the path search and just turn.
    /// </summary>
    Actor mTempTargetActor = null;

    ActorDMGTrigger mDMG_Collider = null;
    int mDefaultPriority = 0;

    float mDefaultSpeed = 1;
    float mDefaultRotationSpeed = 1;

    float RotateSpeed = 4;

    Vector3 mTargetPos = Vector3.zero;

    /// <summary>
    /// True makes MoveToTarget set a destination; false makes it only turn in place.
    /// </summary>
    bool mIsNeedSearch = true;

    float mDefaultRadius = 0.5f;

    float mLastMoveTime = 0.0f;

    /// <summary>
    /// Position where progress was last counted; the stall timer in MoveToTarget compares against
    /// it.
    /// </summary>
    Vector3 mLastPos = Vector3.zero;

    float mCheckMoveLimitTime = 0.333f;

    /// <summary>
    /// Set only by DisableNavAgent and never cleared here. It blocks moving, speed changes and
    /// trigger handling.
    /// </summary>
    bool mIsDisableNav = false;

    /// <summary>
    /// Random offset added to the destination to get unstuck or to spread out from allies. It is
    /// cleared once real progress resumes or when the actor turns to face its target.
    /// </summary>
    Vector3 mDestinationOffset = Vector3.zero;
    
    BattleCenter mBattleCenter;

    /// <summary>
    /// Set by BeKnockAway. Normal moves and stops are rejected until ResumeForceMove clears it.
    /// </summary>
    bool mIsForceMove = false;
    
    #region 初始
    public void Init(Actor iActor, ActorDMGTrigger iCollider, int iPriority)
    {
        mOwnerActor = iActor;
        mIsForceMove = false;
		mBattleCenter = Singleton<BattleCenter>.Ins;
        // Returning here leaves the agent null, so CheckCanMove rejects every later move.
        if (iCollider == null)
        {
            Debug.LogError("此怪物沒有碰撞設定 視覺請檢察~!! 請找掰掰~!!");
            return;
        }
        mDMG_Collider = iCollider;

        MyNavMeshAgent = this.gameObject.GetComponent<NavMeshAgent>();
        if (MyNavMeshAgent == null)
        {
            MyNavMeshAgent = this.gameObject.AddComponent<NavMeshAgent>();
            MyNavMeshAgent.radius = mDMG_Collider.GetCollideSetting().radius;
            MyNavMeshAgent.height = mDMG_Collider.GetCollideSetting().height;
        }
        // The 10% enlargement applies to reused and new agents alike, e.g. a collider radius of
        // 0.6 gives 0.66.
        MyNavMeshAgent.radius = MyNavMeshAgent.radius * 1.1f;//稍為放大

        // The obstacle starts disabled because the agent and obstacle are switched so only one is
        // active at a time.
        if (MyNavMeshObstacle == null)
        {
            MyNavMeshObstacle = this.gameObject.AddComponent<NavMeshObstacle>();
            MyNavMeshObstacle.enabled = false;
            // Each box side is 30% of the agent radius, e.g. 0.198 for radius 0.66, so the carved
            // hole stays small.
            float newSize = MyNavMeshAgent.radius * 0.3f;
            MyNavMeshObstacle.size = new Vector3(newSize, newSize, newSize);
            MyNavMeshObstacle.height = MyNavMeshAgent.height * 1.2f; // 這樣檢查路徑才不會有問題
            MyNavMeshObstacle.shape = NavMeshObstacleShape.Box;
            MyNavMeshObstacle.carving = true;
            MyNavMeshObstacle.carvingMoveThreshold = MyNavMeshObstacle.radius;
            // A zero time to stationary makes the obstacle carve as soon as it is enabled.
            MyNavMeshObstacle.carvingTimeToStationary = 0;
        }

        mDestinationOffset = Vector3.zero;

        MyNavMeshAgent.enabled = true;
        // These defaults are the bases that SetSpeed and SetRotationSpd multiply, and the radius
        // that gets restored later.
        mDefaultSpeed = MyNavMeshAgent.speed;
        mDefaultRotationSpeed = MyNavMeshAgent.angularSpeed;
        mDefaultRadius = MyNavMeshAgent.radius;
        SetMyNavMeshAgentPriority(iPriority);
        mDefaultPriority = iPriority;

        Rigidbody iRigidbody = null;
        iRigidbody = this.gameObject.GetComponent<Rigidbody>();

        if (iRigidbody == null)
        {
            iRigidbody = this.gameObject.AddComponent<Rigidbody>();
        }

        // A kinematic Rigidbody without gravity lets OnTriggerEnter fire while the agent still
        // controls the position.
        iRigidbody.useGravity = false;
        iRigidbody.isKinematic = true;

        mLastPos = this.gameObject.transform.position;

        bool isCase = (!mBattleCenter.IsGlobalFight
                    && Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.NewCoBattle
                    && Singleton<BattleCenter>.Ins.thisBattleType != eBattleType.YiMoBattle);
        if (isCase)
        {
            mIsNeedSearch = true;
        }
        else
        {
            //移除會造成 路徑計算會當機的計算（原因不明）
            GameObject.Destroy(MyNavMeshAgent);
            GameObject.Destroy(MyNavMeshObstacle);
            GameObject.Destroy(iRigidbody);
        }
    }
    #endregion

    /// <summary>
    /// Only stops the agent during a pause. Nothing here resumes it; a later path search in
    /// MoveToTarget calls ToResume.
    /// </summary>
    void Update()
    {
        if (Singleton<BattleCenter>.Ins.GamePause || Singleton<BattleCenter>.Ins.ActorPasueTime) // 劇情暫停
        {
            if (MyNavMeshAgent != null)
            {
                ToStop();
            }
        }
    }

    public NavMeshAgent GetNavAgent()
    {
        return MyNavMeshAgent;
    }

    /// <summary>
    /// Guarded because Unity reports an error when isStopped is set on an inactive agent.
    /// </summary>
    void SetNavAgent_IsStopped(bool iIsStopped)
    {
        if (MyNavMeshAgent.enabled)
        {
            GetNavAgent().isStopped = iIsStopped;
        }
    }

    void ToStop()
    {
        SetNavAgent_IsStopped(true);
    }

    void ToResume()
    {
        SetNavAgent_IsStopped(false);
    }

    /// <summary>
    /// Maps iPriority to 50 + iPriority clamped to 0–99, e.g. -60 gives 0 and 70 gives 99; lower
    /// values mean higher avoidance priority in Unity.
    /// </summary>
    void SetMyNavMeshAgentPriority(int iPriority)
    {
        if (MyNavMeshAgent != null)
        {
            MyNavMeshAgent.avoidancePriority = Mathf.Clamp((50 + iPriority), 0, 99);
        }
    }

    /// <summary>
    /// A one-way switch: no method here re-enables navigation after this call.
    /// </summary>
    public void DisableNavAgent()
    {
        if (MyNavMeshAgent != null)
        {
            MyNavMeshAgent.enabled = false;
            if (MyNavMeshObstacle != null)
            {
                MyNavMeshObstacle.enabled = false;
            }
            mIsDisableNav = true;
        }
    }

    // 速度調整
    public void SetSpeed(float iRate)
    {
        if (!mIsDisableNav) // 非就緒狀態則跳過
        {
            if (MyNavMeshAgent != null)
            {
                MyNavMeshAgent.speed = mDefaultSpeed * iRate;
            }
        }
    }

    // 轉向速度調整
    public void SetRotationSpd(float iRate)
    {
        if (!mIsDisableNav) // 非就緒狀態則跳過
        {
            if (MyNavMeshAgent != null)
            {
                MyNavMeshAgent.angularSpeed = mDefaultRotationSpeed * iRate;
            }
        }
    }

    #region 移動控制
    /// <summary>
    /// Checks run in order: owner, force flag (skipped when iIsFource is true), agent, disabled
    /// flag, then pause, which also halts the agent.
    /// </summary>
    bool CheckCanMove(bool iIsFource = false)
    {
        if (mOwnerActor == null)
        {
            return false;
        }

        if (!iIsFource)
        {
            if (mIsForceMove)
            {
                return false;
            }
        }

        if (MyNavMeshAgent == null)
        {
            return false;
        }

        if (mIsDisableNav) // 不是就緒狀態不可以動
        {
            return false;
        }

        if (Singleton<BattleCenter>.Ins.GamePause || Singleton<BattleCenter>.Ins.ActorPasueTime) // 劇情暫停
        {
            ToStop(); // 劇情暫停中
            return false; //返回真則永久暫停......
		}

        return true;
    }

    /// <summary>
    /// While the actor has not yet arrived at iTarget, each call recomputes the point and requests
    /// a search. Once the actor has arrived, the stored point is reused and the actor only turns.
    /// </summary>
    public void Move(Actor iTarget)
    {
        if (!CheckCanMove())
        {
            return;
        }

        if (iTarget == null) // 計算目標點時要排除無目標時的狀態
        {
            return;
        }

        #region 重新計算 路徑終點
        if (mTargetActor != iTarget)
        {
            mTempTargetActor = iTarget;
            if (MyNavMeshObstacle != null)
            {
                // Aims at a point in front of the target, offset by the obstacle radius along the
                // target's facing.
                mTargetPos = mTempTargetActor.transform.position + mTempTargetActor.transform.forward * MyNavMeshObstacle.radius;
            }
            else
            {
                mTargetPos = mTempTargetActor.transform.position;
            }

            mIsNeedSearch = true;
        }
        else
        {
            mIsNeedSearch = false;
        }
        #endregion

        #region 開始做移動行為
        MoveToTarget();
        #endregion
    }

    /// <summary>
    /// Clears both target actors, so the next Move(Actor) call counts as a new target and searches
    /// again.
    /// </summary>
    public void Move(Vector3 iTargetPos)
    {
        if (!CheckCanMove())
        {
            return;
        }

        mIsNeedSearch = true;
        mTempTargetActor = null;
        mTargetActor = null;
        mTargetPos = iTargetPos;
        MoveToTarget();
    }

    /// <summary>
    /// Without iActor it only halts the agent. With iActor it also turns toward that actor, which
    /// disables the agent and enables the obstacle.
    /// </summary>
    public void Stop(Actor iActor = null)
    {
        if (!CheckCanMove())
        {
            return;
        }

        mIsNeedSearch = false;
        mTempTargetActor = null;
        mTargetActor = null;
        ToStop();
        if (iActor != null)
        {
            mTargetPos = iActor.GetPos();
            ActorRotateToTarget();
        }
    }

    public void Stop(Vector3 iPos)
    {
        if (!CheckCanMove())
        {
            return;
        }

        mIsNeedSearch = false;
        mTempTargetActor = null;
        mTargetActor = null;
        mTargetPos = iPos;
        ToStop();
        ActorRotateToTarget();
    }

    /// <summary>
    /// Uses the forced check so it works during an earlier knock-back. It pushes the actor backward
    /// at 4 units/s through the agent, e.g. 0.08 units when deltaTime is 0.02.
    /// </summary>
    public void BeKnockAway()
    {
        if (!CheckCanMove(true))
        {
            return;
        }

        mIsForceMove = true;
        mIsNeedSearch = false;

        MyNavMeshObstacle.enabled = false;
        MyNavMeshAgent.enabled = true;

        //指定移動方向並且移動
        Vector3 dir = Vector3.zero;
        dir = Vector3.back;
        dir = this.transform.TransformDirection(dir);
        dir *= 4;

        //開始移動
        if (MyNavMeshAgent.enabled)
        {
            MyNavMeshAgent.Move(dir * Time.deltaTime);
        }
    }

    public void ResumeForceMove()
    {
        mIsForceMove = false;
    }

    /// <summary>
    /// Reuses the current mTargetPos and search flag, and ignores the force flag.
    /// </summary>
    public void PVPMoveToFight()
    {
        //單純被釨走 無需處理目標
        if (!CheckCanMove(true))
        {
            return;
        }

        MoveToTarget();
    }

    public void NarrowNavAgentCollider()
    {
        if (MyNavMeshAgent != null)
        {
            MyNavMeshAgent.radius = 0.2f;
        }
    }

    public void SetBackNavAgentCollider()
    {
        if (MyNavMeshAgent != null)
        {
            // Sets the collider radius itself, not mDefaultRadius, which includes the 10%
            // enlargement.
            MyNavMeshAgent.radius = mDMG_Collider.GetCollideSetting().radius;
        }
    }
    #endregion

    #region 移動實作 + 轉向實作
    void MoveToTarget()
    {
        if (mIsDisableNav)
        {
            return;
        }

        // The agent is switched back on before any query because ActorRotateToTarget leaves it
        // disabled.
        MyNavMeshObstacle.enabled = false;
        MyNavMeshAgent.enabled = true;

        if (mIsNeedSearch == false)
        {
            ActorRotateToTarget();
        }
        else
        {
            if (MyNavMeshAgent != null)
            {
                // Stop distance is half this agent's radius plus half the target's collider
                // radius, e.g. 0.33 + 0.3 = 0.63 for radii 0.66 and 0.6.
                float stopMinDis = MyNavMeshAgent.radius / 2.0f;

                if (mTempTargetActor != null)
                {
                    ActorDMGTrigger tDMGT = mTempTargetActor.GetComponent<ActorDMGTrigger>();
                    if (tDMGT != null && tDMGT.GetCollideSetting() != null)
                    {
                        stopMinDis += tDMGT.GetCollideSetting().radius / 2.0f;
                    }
                }
                
                if (Vector3.Distance(this.gameObject.transform.position, mTargetPos) <= stopMinDis) // 已經到達目標附近一段距離, 不用做 SetDestination
                {
                    if (mTempTargetActor != null)
                    {
                        // Promoting the target marks arrival, so later Move calls with the same
                        // actor skip the search.
                        mTargetActor = mTempTargetActor;
                    }

                    ToStop();

                    ActorRotateToTarget();
                }
                else // <== 重要, 飛行中不會組局
                {
                    ToResume();

                    if (MyNavMeshAgent.enabled)
                    {
                        MyNavMeshAgent.SetDestination(mTargetPos + mDestinationOffset);
                    }
                    // 紀錄上次移動的資訊, 用於防止卡在地板不移動
                    float iDeltaMove = Vector3.Distance(this.gameObject.transform.position, mLastPos);

                    // Progress counts once the actor has moved a tenth of the default radius from
                    // mLastPos, e.g. 0.066 units for radius 0.66.
                    if (iDeltaMove >= mDefaultRadius / 10) // 有一定以上的距離移動以後 = 走動開啟
                    {
                        mDestinationOffset = Vector3.zero; // 取消隨機目標位移

                        mLastPos = this.gameObject.transform.position;

                        mLastMoveTime = Time.time;

                        // During an area change the radius is left as is, not restored.
                        if (Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.ChangeArea)
                        {
                            MyNavMeshAgent.radius = mDefaultRadius;
                        }
                    }
                    else // 沒有移動超過節點, 看是否有卡在地板不動
                    {
                        // mLastMoveTime starts at zero, so the first stall starts the clock here.
                        if (mLastMoveTime <= 0.0f)
                        {
                            mLastMoveTime = Time.time;
                        }

                        if ((Time.time - mLastMoveTime > mCheckMoveLimitTime)) // <== 重要, 這邊是解決角色站在起始路線線上，但被 NavMesh 擋到進不去的問題, 千萬不能動這個值
                        {
                            if (MyNavMeshAgent.enabled)
                            {
                                // Each further 0.333 s without progress shrinks the radius again,
                                // e.g. 0.66 to 0.594 to 0.535, until progress restores
                                // mDefaultRadius. The offset lies within twice the current radius.
                                MyNavMeshAgent.ResetPath();

                                // 碰撞體縮小 0.9 倍, 避免因為 Carving 縮小可通行範圍而讓角色無法通行
                                MyNavMeshAgent.radius *= 0.9f;

                                mDestinationOffset = Random.insideUnitSphere * MyNavMeshAgent.radius * 2.0f;
                            }
                            mLastMoveTime = Time.time;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns at most RotateSpeed (4) radians per second toward mTargetPos in the horizontal plane,
    /// about 0.067 rad per frame at 60 fps. It then always parks the actor: speed rates reset to 1,
    /// the offset is cleared, the agent is disabled and the obstacle is enabled.
    /// </summary>
    void ActorRotateToTarget()
    {
        //取得目標方向
        Vector3 targetDir = mTargetPos - transform.position;
        
        //以一固定旋轉速度 朝目標方向 平滑校正當前方向
        float singleStep = Time.deltaTime * RotateSpeed;
        
        Vector3 newDir = Vector3.RotateTowards(new Vector3(transform.forward.x, 0, transform.forward.z),
                                               new Vector3(targetDir.x, 0, targetDir.z), 
                                               singleStep,
                                               0f);

        //設定方向
        Quaternion toRoataion =  Quaternion.LookRotation(newDir);

        // While the facing still changes, the stall reference, search flag, priority and radius
        // are reset, so a following PVPMoveToFight keeps turning instead of searching.
        if (transform.rotation.Equals(toRoataion) == false)
        {
            transform.rotation = toRoataion;

            mLastPos = this.gameObject.transform.position;

            mIsNeedSearch = false;

            if (MyNavMeshAgent != null)
            {
                if (Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.ChangeArea)
                {
                    SetMyNavMeshAgentPriority(mDefaultPriority);
                }
                MyNavMeshAgent.radius = mDefaultRadius;
            }
        }

        // 歸位速度
        SetSpeed(1);
        SetRotationSpd(1);
        mDestinationOffset = Vector3.zero;

        if (MyNavMeshAgent != null)
        {
            MyNavMeshAgent.enabled = false;
        }

        if (MyNavMeshObstacle != null)
        {
            MyNavMeshObstacle.enabled = true;
        }
    }

    #endregion

    /// <summary>
    /// Acts only while a target is being pursued. Touching an actor on the target's team makes it
    /// the owner's attack target. Touching an ally of the owner adds one random offset if none is
    /// active, so allies spread out.
    /// </summary>
    void OnTriggerEnter(Collider iCollider)
    {
        if (mIsDisableNav) // 非就緒狀態則跳過
        {
            return;
        }

        if (iCollider != null)
        {
            if (mTempTargetActor == null)
            {
                return;
            }

            ActorDMGTrigger iDMG_Collider = iCollider.GetComponent<ActorDMGTrigger>();
            if (iDMG_Collider == null)
            {
                return;
            }
            
            if (iDMG_Collider.OwnerActor.actorData.TeamType == mTempTargetActor.actorData.TeamType)
            {
                if (mOwnerActor != null)
                {
                    mOwnerActor.AtkTagetActor = iDMG_Collider.OwnerActor;
                }
            }
            else
            {
                // 到潛在目標的碰撞範圍內, 則自動修正目標位置的 offset
                if (mOwnerActor != null && iDMG_Collider.OwnerActor.actorData.TeamType == mOwnerActor.actorData.TeamType)
                {
                    if (mDestinationOffset == Vector3.zero)
                    {
                        mDestinationOffset = Random.insideUnitSphere * MyNavMeshAgent.radius * 2.0f;
                    }
                }
            }
        }
    }

}
