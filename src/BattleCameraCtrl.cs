/*
 * Drives the battle camera: a follow object chases a point between the two teams while a formation
 * object walks and turns toward each wave's position, and the follow object copies that turn.
 * Update ticks this at a fixed gap, and only in four battle types. Init must run first, since it
 * sets BC, builds the follow and formation objects and calls the given callback before it returns.
 * Field of view follows how far apart the fighters are, or a skill value while a skill target is
 * set. Yaw comes from three preset angles, the player's drag within limits, and a timed return to
 * the default angle.
 */
using UnityEngine;

public class BattleCameraCtrl : MonoBehaviour
{

    /// <summary>
    /// Shake component found under this object; it is kept disabled until a shake, a stop or a
    /// skill mask call turns it on.
    /// </summary>
    private CameraShake mCameraShack;

    #region Camera Follow
    SmoothFollow m_smoothFollow;
    CustomSmoothFollow m_CustomSmooth;

    /// <summary>
    /// Index 0 or 1 of the profile copied from CustomSmoothFollow, and index 0, 1 or 2 of the
    /// preset yaw; both are read from and written back to UIPreferecneModule.
    /// </summary>
    int mCameraSetting = 0;
    int mCameraAngleNum = 0;
    bool mIsNeedBackToDefAngle = false;
    bool IsNeedBackToDefAngle
    {
        get
        {
            return mIsNeedBackToDefAngle;
        }
        set
        {
            mIsNeedBackToDefAngle = value;
        }
    }

    /// <summary>
    /// Yaw that the back-to-default easing in MoveCamera aims for; CopyCameraSetting sets it to
    /// DefAngle1.
    /// </summary>
    float mTargetEulerAngle = 0f;

    /// <summary>
    /// Used two ways: as the share of the remaining gap the follow object closes per second, and as
    /// the formation object's walking speed in units per second.
    /// </summary>
    public float CameraMoveSpeed = 3.5f;
    public float MyTeamPriority = 1f;
    public float EnemyTeamPriority = 1f;

    // 源相机的近剪辑平面距离，用于切磋的一个 bug 修正
    public float mDefCameraNear = 5f;

    /// <summary>
    /// Follow object spawned from an asset; MoveCamera moves it, and its child "Target" is the
    /// pivot the smooth follow watches and whose local yaw is turned.
    /// </summary>
    GameObject CameraFollowObj;
    GameObject ChangeAreaFormationObj;
    Transform CameraTargetCenter;
    /// <summary>
    /// Paths from BattleMapSystem. Only the first entry is used, for the start position and the
    /// spawn points.
    /// </summary>
    PathObj[] nowUsePath;

    BattleCenter BC;
    float nowEulerAngle = 0;
    /// <summary>
    /// Minimum time between camera ticks; at 0.02 seconds that is at most 50 ticks per second.
    /// </summary>
    float mGapTime = 0.02f;

    /// <summary>
    /// Seconds since the last wave change, used directly as the blend factor of the formation turn,
    /// so the turn ends one second after ChangeWaveEvent.
    /// </summary>
    float changeTotleTime = 0f;

    public Camera Battle_MainCamera;
    Camera SkillCamera;
    public GameObject ActiveSkillMask;
    /// <summary>
    /// Invoked once, at the end of InitChangeAreaFormationObj.
    /// </summary>
    System.Action InitComplectCallBack;

    /// <summary>
    /// Empty object whose forward is the current wave direction; FormationObjCtrl turns the
    /// formation toward its yaw.
    /// </summary>
    GameObject AreaForward;
    Animator CameraAnimator;

    eBattleType mBattleType;

    #endregion

    /// <summary>
    /// Time of the next allowed tick; GetIsCanUpdate moves it forward by mGapTime on each tick it
    /// allows.
    /// </summary>
    float mNextRefreshTime = 0f;

    #region Init

    /// <summary>
    /// 战斗时用的相机
    /// </summary>
    /// <param name="iCallBack"></param>
    public void Init(System.Action iCallBack)
    {
        IsNeedBackToDefAngle = false;

        BC = Singleton<BattleCenter>.Ins;
        // On each wave change, ChangeWaveEvent aims AreaForward again and restarts the formation
        // turn.
        BC.AddChangeWaveEvent(ChangeWaveEvent);

        mBattleType = BC.thisBattleType;

        //抓主相机
        Battle_MainCamera = Camera.main;
        //先隐藏，否则转场前可以看到小地图

        Battle_MainCamera.enabled = false;
        Battle_MainCamera.backgroundColor = Color.black;
        // The skill camera's field of view is copied from the main camera at the end of every
        // CameraFOVCtrl call.
        SkillCamera = this.transform.Find("Pivot/SkillCamera").GetComponent<Camera>();

        mCameraShack = this.GetComponentInChildren<CameraShake>();
        mCameraShack.enabled = false;

        InitComplectCallBack = iCallBack;
        // Builds the follow and formation objects and may swap Battle_MainCamera; the callback
        // runs inside this call.
        InitBattleCamera();
    }

    /// <summary>
    /// -1 marks that no target is known yet, so the first CameraFOVCtrl call always records a
    /// starting field of view.
    /// </summary>
    float mLastTargetFov = -1f;
    float mNowTargetFov = -1f;

    #endregion

    public float MinTop = 1f;
    public float MaxTop = 1.5f;
    public float RateTop = 0.5f;

    void Update()
    {
        // While the battle is in StartBattle, every frame turns the main camera on and calls
        // FadeIn again.
        if (BC.GetBattleState() == BattleState.StartBattle)
        {
            Battle_MainCamera.enabled = true;
            BC.Battle_Fade.FadeIn();
        }

        // Other battle types never move the camera here; CameraFOVCtrl and the follow code only
        // run for these four.
        if (mBattleType == eBattleType.S_NormalMap
            || mBattleType == eBattleType.PVP
            || mBattleType == eBattleType.WuDouPVP
            || mBattleType == eBattleType.Experiment)
        {
            //需求是30fps 但是相机晃动80ms其实运行23ms，改成相机tick 不走 update
            if (GetIsCanUpdate() == false)
            {
                return;
            }
            MoveCamera();
            FormationObjCtrl();

            CameraBackDefault();
        }
    }

    /// <summary>
    /// The deadline moves by a fixed step and not from Time.time. After a slow frame it can lag
    /// behind the clock, and then each following frame passes until it catches up.
    /// </summary>
    bool GetIsCanUpdate()
    {
        if (Time.time < mNextRefreshTime)
        {
            return false;
        }
        mNextRefreshTime += mGapTime;
        return true;
    }

    /// <summary>
    /// A non-null iTarget makes MoveCamera snap to that actor and use SkillTargetFOV. iNeedFocus is
    /// later passed as the skill flag of CameraFOVCtrl, which picks SkillZoomInSpeed and drops the
    /// min/max clamp. An iCullingMask of -1 sets every layer bit, so the main camera renders all
    /// layers.
    /// </summary>
    public void SkillMaskCtrl(bool iOpen, bool iOpenMainCamera, Actor iTarget = null, bool iNeedFocus = true, bool iSetNear = false,int iCullingMask = -1)
    {
        if (mCameraShack != null)
        {
            mCameraShack.enabled = true;
            mCameraShack.StopShakingTheCamera();
        }

        if (ActiveSkillMask != null)
        {
            ActiveSkillMask.SetActive(iOpen);
        }


        if (Battle_MainCamera != null)
        {
            if (iSetNear == true)
            {
                //切磋相机佬太近了
                Battle_MainCamera.nearClipPlane = 0.001f;
            }
            else
            {
                Battle_MainCamera.nearClipPlane = mDefCameraNear;
            }
            // This acts on whichever camera CheckBattleType left in Battle_MainCamera, which may
            // be a boss camera and not Camera.main.
            Battle_MainCamera.enabled = iOpenMainCamera;
			Battle_MainCamera.cullingMask = iCullingMask;
        }

        mIsNeedFocus = iNeedFocus;
        UseSkillTarget = iTarget;
    }

    Actor UseSkillTarget;
    /// <summary>
    /// 相机是否持续聚焦技能释放者
    /// </summary>
    bool mIsNeedFocus = false;

    /// <summary>
    /// Actor whose top position lifts the camera centre while mNeedFollowTop is set.
    /// </summary>
    Actor mNeedFollowTopActor;
    bool mNeedFollowTop = false;

    /// <summary>
    /// 舞斗相机的顶头追踪
    /// </summary>
    /// <param name="iActor"></param>
    /// <param name="iStatus"></param>
    public void NeedTopFollow(Actor iActor, bool iStatus)
    {
        // Both values are only read by GetCameraCenterPoint, which runs only while a battle is on.
        mNeedFollowTopActor = iActor;
        mNeedFollowTop = iStatus;
    }

    /// <summary>
    /// Registered in Init. It snapshots the formation's present yaw as the start of the turn and
    /// zeroes the timer, so FormationObjCtrl turns from there toward the new wave direction over
    /// one second.
    /// </summary>
    void ChangeWaveEvent()
    {
        AreaForward.transform.forward = Singleton<BattleMapSystem>.Ins.GetWaveForward();
        nowEulerAngle = ChangeAreaFormationObj.transform.eulerAngles.y;
        changeTotleTime = 0f;
    }

    /// <summary>
    /// Order matters here: the follow object must exist before CameraTargetCenter is read, and
    /// InitChangeAreaFormationObj runs last because it copies the follow object's position and
    /// forward.
    /// </summary>
    private void InitBattleCamera()
    {
        #region Init BattleCamera
        m_smoothFollow = this.GetComponent<SmoothFollow>();
        m_CustomSmooth = this.GetComponent<CustomSmoothFollow>();

        nowUsePath = Singleton<BattleMapSystem>.Ins.GetNowUsePath();

        object iCameraFollowObj = Singleton<AssetCreatorModule>.Ins.LoadForBattle("CameraFollowObj");
        CameraFollowObj = UnityEngine.Object.Instantiate(iCameraFollowObj as GameObject);
        CameraFollowObj.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);

        // With no paths, the follow object stays at the spot where it was created.
        if (nowUsePath != null && nowUsePath.Length > 0)
        {
            CameraFollowObj.transform.position = nowUsePath[0].transform.position;
        }
        CameraFollowObj.transform.forward = Singleton<BattleMapSystem>.Ins.GetWaveForward();
        AreaForward = new GameObject("AreaForward");
        AreaForward.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);
        AreaForward.transform.forward = Singleton<BattleMapSystem>.Ins.GetWaveForward();

        CameraTargetCenter = CameraFollowObj.transform.Find("Target");
        DefaultY = CameraTargetCenter.localEulerAngles.y;

        CameraAnimator = this.GetComponent<Animator>();

        // In PVP and WuDouPVP the Animator drives the camera and the smooth follow gets no target;
        // SetTargetOnSmooth must be called later to hand over control.
        if (mBattleType == eBattleType.PVP
            || mBattleType == eBattleType.WuDouPVP)
        {
            if (CameraAnimator != null)
            {
                CameraAnimator.enabled = true;
            }
        }
        else
        {
            if (CameraAnimator != null)
            {
                CameraAnimator.enabled = false;
            }

            DefaultY = CameraTargetCenter.localEulerAngles.y;
            m_smoothFollow.target = CameraTargetCenter;
        }

        // AutoSetCameraAngle runs after CopyCameraSetting, since the copy resets yaw to DefAngle1
        // and the saved angle must override that.
        if (m_smoothFollow != null && m_CustomSmooth != null)
        {
            mCameraSetting = Singleton<UIPreferecneModule>.Ins.Battle_CameraSetting;
            mCameraAngleNum = Singleton<UIPreferecneModule>.Ins.Battle_CameraAngleSetting;

            if (mCameraSetting == 0)
            {
                CopyCameraSetting(m_CustomSmooth.Camera1_Setting);
            }
            else
            {
                CopyCameraSetting(m_CustomSmooth.Camera2_Setting);
            }

            AutoSetCameraAngle(mCameraAngleNum);
        }

        #endregion Init BattleCamera

        // 阵法对象
        InitChangeAreaFormationObj();
    }

    /// <summary>
    /// Copies one profile into SmoothFollow, then resets the pivot yaw to DefAngle1. DefaultY and
    /// CameraEulerAngle become that yaw, so the return to default has nothing left to do. Draging
    /// is cleared, which starts a CameraBackDefault pass.
    /// </summary>
    private void CopyCameraSetting(CustomSmoothFollowMember _cameraSetting)
    {
        if (m_smoothFollow != null)
        {
            m_smoothFollow.distance = _cameraSetting.distance;
            m_smoothFollow.distanceMin = _cameraSetting.distanceMin;
            m_smoothFollow.distanceMax = _cameraSetting.distanceMax;
            m_smoothFollow.height = _cameraSetting.height;
            m_smoothFollow.heightMin = _cameraSetting.heightMin;
            m_smoothFollow.heightMax = _cameraSetting.heightMax;
            m_smoothFollow.heightDamping = _cameraSetting.heightDamping;
            m_smoothFollow.MaxFOV = _cameraSetting.MaxFOV;
            m_smoothFollow.MinFOV = _cameraSetting.MinFOV;
            m_smoothFollow.UnitFOV = _cameraSetting.UnitFOV;
            m_smoothFollow.ChangeAreaFOV = _cameraSetting.ChangeAreaFOV;
            m_smoothFollow.CameraZoomInSpeed = _cameraSetting.CameraZoomInSpeed;

            m_smoothFollow.SkillTargetFOV = _cameraSetting.SkillTargetFOV;
            m_smoothFollow.CameraZoomInSpeed = _cameraSetting.CameraZoomInSpeed;
            m_smoothFollow.canDragRotation = _cameraSetting.canDragRotation;

            // Whatever was in mTargetEulerAngle before, the yaw here always becomes DefAngle1.
            float iDefY = mTargetEulerAngle;
            iDefY = DefAngle1;
            mTargetEulerAngle = iDefY;
            Vector3 iEuler = new Vector3(CameraTargetCenter.localEulerAngles.x,
                iDefY,
                CameraTargetCenter.localEulerAngles.z);
            CameraTargetCenter.localEulerAngles = iEuler;

            DefaultY = CameraTargetCenter.localEulerAngles.y;
            CameraEulerAngle = CameraTargetCenter.localEulerAngles.y;

            Draging = false;

        }
        else
        {
            Debug.LogError("SmoothFollow Is Null~!!");
        }
    }
    /// <summary>
    /// Only has an effect while the Animator is present; it blends into the "PVPFadeIn" state over
    /// 0.1 seconds.
    /// </summary>
    public void ShowPVPFadeIn()
    {
        if (CameraAnimator != null)
        {
            CameraAnimator.CrossFade("PVPFadeIn", 0.1f);
        }
    }
    /// <summary>
    /// Hands the camera from the Animator to the smooth follow for PVP battles, which
    /// InitBattleCamera leaves without a target.
    /// </summary>
    public void SetTargetOnSmooth()
    {
        if (CameraAnimator != null)
        {
            CameraAnimator.enabled = false;
        }
        m_smoothFollow.target = CameraTargetCenter;
    }
    public void OpenBattleCamera()
    {
        if (Battle_MainCamera != null)
        {
            Battle_MainCamera.enabled = true;
        }
    }

    /// <summary>
    /// Places the formation on the follow object and copies the first path's spawn points onto the
    /// formation's points, matched by index. A point is only copied when the path has a point at
    /// the same index. Then it publishes the formations to ActorController, snaps the camera, swaps
    /// in a special camera if needed and runs the callback.
    /// </summary>
    private void InitChangeAreaFormationObj()
    {
        object iChangeAreaFormationObj = Singleton<AssetCreatorModule>.Ins.LoadForBattle("ChangeAreaFormation");
        ChangeAreaFormationObj = UnityEngine.Object.Instantiate(iChangeAreaFormationObj as GameObject);
        ChangeAreaFormationObj.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);
        BattleFormation iChangeAreaFormation = ChangeAreaFormationObj.GetComponent<BattleFormation>();
        ChangeAreaFormationObj.transform.position = CameraFollowObj.transform.position;
        ChangeAreaFormationObj.transform.forward = CameraFollowObj.transform.forward;

        if (iChangeAreaFormation.Points != null
            && nowUsePath != null
            && nowUsePath.Length > 0)
        {
            for (int i = 0; i < iChangeAreaFormation.Points.Length; i++)
            {
                if (iChangeAreaFormation.Points[i] != null
                    && nowUsePath[0] != null
                    && nowUsePath[0].CreatPoints != null
                    && nowUsePath[0].CreatPoints.Points.Length > i)
                {
                    iChangeAreaFormation.Points[i].transform.position = nowUsePath[0].CreatPoints.Points[i].transform.position;
                    iChangeAreaFormation.Points[i].transform.eulerAngles = nowUsePath[0].CreatPoints.Points[i].transform.eulerAngles;

                    // In global fights and NewCoBattle each formation point becomes a child of its
                    // path point, so it moves with that point from then on.
                    if (Singleton<BattleCenter>.Ins.IsGlobalFight
						|| mBattleType == eBattleType.NewCoBattle)
                    {
                        iChangeAreaFormation.Points[i].transform.parent = nowUsePath[0].CreatPoints.Points[i].transform;
                    }
                }
            }
        }

        // This yaw is the start of the first formation turn, before any wave change.
        nowEulerAngle = ChangeAreaFormationObj.transform.eulerAngles.y;

        Singleton<ActorController>.Ins.ChangeAreaFormation = iChangeAreaFormation;

        if (nowUsePath != null && nowUsePath.Length > 0 && nowUsePath[0] != null
             && nowUsePath[0].NPCCreatPoints != null)
        {
            Singleton<ActorController>.Ins.NPCFormation = nowUsePath[0].NPCCreatPoints;
        }

        //BattleInit，camera直接走到position目标点
        m_smoothFollow.SetFinalPos();

        // CheckBattleType may replace Battle_MainCamera, so the callback sees the final camera.
        CheckBattleType();
        InitComplectCallBack();
    }

    /// <summary>
    /// For Global_Attack, Global_Defense and NewCoBattle it takes the first scene camera named
    /// "BossBatlleCamera". For YiMoBattle with boss part data it loads that part's camera prefab
    /// and takes the first child camera under "Pivot". Either way a GlobalCameraCtrl is stored in
    /// BattleCenter.OtherBattleCamera, and the found camera replaces Battle_MainCamera.
    /// </summary>
    void CheckBattleType()
    {
        Camera iCamera = null;
        if (mBattleType == eBattleType.Global_Attack || mBattleType == eBattleType.Global_Defense || mBattleType == eBattleType.NewCoBattle)
        {
            Camera[] iCameraList = GameObject.FindObjectsOfType<Camera>();
            if (iCameraList != null)
            {
                for (int i = 0; i < iCameraList.Length; i++)
                {
                    if (iCameraList[i].gameObject.name == "BossBatlleCamera")
                    {
                        iCamera = iCameraList[i];

                        if (iCamera.gameObject.GetComponent<GlobalCameraCtrl>() == null)
                        {
                            Singleton<BattleCenter>.Ins.OtherBattleCamera = iCamera.gameObject.AddComponent<GlobalCameraCtrl>();
                        }
                        else
                        {
                            Singleton<BattleCenter>.Ins.OtherBattleCamera = iCamera.gameObject.GetComponent<GlobalCameraCtrl>();
                        }
                        break;
                    }
                }
            }
        }
        else if (mBattleType == eBattleType.YiMoBattle && Singleton<YimoBattleModule>.Ins.NowBossPartData != null)
        {
            // The asset name comes from the current boss part's battleCamera field.
            object iCameraParent = Singleton<AssetCreatorModule>.Ins.LoadForBattle(Singleton<YimoBattleModule>.Ins.NowBossPartData.PartData.battleCamera);
            if (iCameraParent != null)
            {
                GameObject iParent = UnityEngine.Object.Instantiate(iCameraParent as GameObject);
                GameObject iCameraRoot = iParent.transform.Find("Pivot").gameObject;
                for (int i = 0; i < iCameraRoot.transform.childCount; i++)
                {
                    Camera iCameraTemp = iCameraRoot.transform.GetChild(i).GetComponent<Camera>();
                    if (iCameraTemp != null)
                    {
                        iCamera = iCameraTemp;
                        iCamera.enabled = false;
                        // The control component goes on the Pivot object and not on the camera
                        // child itself. The camera stays disabled.
                        Singleton<BattleCenter>.Ins.OtherBattleCamera = ExtendFunction.GetorAddComponent<GlobalCameraCtrl>(iCameraRoot);
                        break;
                    }
                }
                iParent.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);
            }
        }

        // The old main camera is switched off. From then on FOV control and skill masks drive the
        // replacement camera.
        if (iCamera != null)
        {
            Battle_MainCamera.enabled = false;
            Battle_MainCamera = iCamera;
        }
    }

    #region Camera
    /// <summary>
    /// With no skill target, the follow object closes CameraMoveSpeed times deltaTime of its gap to
    /// the centre point each tick. For example, at 3.5 and 0.02 seconds it closes 7% of the gap.
    /// With a skill target it jumps straight to the actor. Either way it copies the formation's
    /// rotation.
    /// </summary>
    void MoveCamera()
    {
        if (UseSkillTarget == null)
        {
            var iCenterPoint = GetCameraCenterPoint();
            Vector3 iDistance = iCenterPoint - CameraFollowObj.transform.position;
            CameraFollowObj.transform.position += iDistance * Time.deltaTime * CameraMoveSpeed;
            CameraFollowObj.transform.eulerAngles = ChangeAreaFormationObj.transform.eulerAngles;
        }
        else
        {
            // mIsNeedFocus picks the skill zoom speed and skips the clamp to MinFOV and MaxFOV.
            CameraFOVCtrl(m_smoothFollow.SkillTargetFOV, mIsNeedFocus);

            Vector3 iTargetPoint = UseSkillTarget.GetPos();
            if (mCameraShack != null)
            {
                mCameraShack.enabled = true;
                mCameraShack.StopShakingTheCamera();
            }

            CameraFollowObj.transform.position = iTargetPoint;
            CameraFollowObj.transform.eulerAngles = ChangeAreaFormationObj.transform.eulerAngles;
        }

        // The damping velocity starts at zero on every call, and the smooth time is very short.
        // The flag clears once a step leaves the yaw unchanged.
        if (IsNeedBackToDefAngle == true)
        {
            float i_SmoothTime = 0.002f;
            float i_DampingSpeed = 0;
            float iTargetAngle = Mathf.SmoothDamp(CameraTargetCenter.localEulerAngles.y, mTargetEulerAngle, ref i_DampingSpeed, i_SmoothTime);

            if (CameraTargetCenter != null)
            {
                if (iTargetAngle == CameraTargetCenter.localEulerAngles.y)
                {
                    IsNeedBackToDefAngle = false;
                }
                CameraTargetCenter.localEulerAngles = new Vector3(
                    CameraTargetCenter.localEulerAngles.x,
                    iTargetAngle,
                    CameraTargetCenter.localEulerAngles.z);
            }
        }
    }

    /// <summary>
    /// Editor only: draws a blue line between each pair of living actors from the two sides, as
    /// GetCameraCenterPoint pairs them.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        var nowPlayer = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
        var nowEnemy = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);

        for (int i = 0; i < nowPlayer.Length; i++)
        {
            if (nowPlayer[i].IsDead)
            {
                continue;
            }

            if (nowEnemy == null)
            {
                continue;
            }

            for (int j = 0; j < nowEnemy.Length; j++)
            {
                if (nowEnemy[j].IsDead)
                {
                    continue;
                }

                Gizmos.color = Color.blue;
                Gizmos.DrawLine(nowPlayer[i].GetPos(), nowEnemy[j].GetPos());
            }
        }
    }

    /// <summary>
    /// Over all pairs of living actors, one from each side, it keeps the midpoint x of the pair
    /// with the widest x gap, the midpoint z of the pair with the widest z gap, and the largest
    /// straight-line distance. For example, a player at (0,0,0) and an enemy at (4,0,6) give centre
    /// x 2, centre z 3 and distance about 7.21. While Fighting, that distance times UnitFOV becomes
    /// the FOV target.
    /// </summary>
    Vector3 GetCameraCenterPoint()
    {
        // Returns the origin while ActorController is not set up.
        if (Singleton<ActorController>.Ins.GetIsInit() == false)
        {
            return Vector3.zero;
        }

        var nowPlayer = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
        var nowEnemy = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);

        float nowDistance = 0f;

        float distanceX = 0f;
        float distanceCenterX = 0f;

        float distanceY = 0f;
        float distanceCenterY = 0f;

        float targetTopMax = 0f;
        // 摄像机中点高度
        float centerHeight = 0f;



        #region 舞斗特殊处理
        // Height is half of the actor's top y, with negative values treated as 0. It is divided by
        // 1.8 further down.
        if (mNeedFollowTop == true)
        {
            // 特殊能力顶头
            float targetTop = 0f;
            if (mNeedFollowTopActor != null)
            {
                targetTop = mNeedFollowTopActor.GetTopPos().y;
                targetTop = Mathf.Max(0, targetTop);
                if (Mathf.Abs(targetTop) > targetTopMax)
                {
                    targetTopMax = Mathf.Abs(targetTop);
                    centerHeight = targetTop / 2f;
                }
            }
        }

        #endregion

        for (int i = 0; i < nowPlayer.Length; i++)
        {
            // 空检查

            if (nowPlayer[i] == null)
            {
                continue;
            }

            if (nowPlayer[i].gameObject == null)
            {
                continue;
            }

            if (nowPlayer[i].IsDead)
            {
                continue;
            }

            // With no enemy array, every player is skipped, so the centre stays at zero and the
            // first-player fallback is used.
            if (nowEnemy == null)
            {
                continue;
            }

            for (int j = 0; j < nowEnemy.Length; j++)
            {
                if (nowEnemy[j] == null)
                {
                    continue;
                }

                if (nowEnemy[j].gameObject == null)
                {
                    continue;
                }

                if (nowEnemy[j].IsDead)
                {
                    continue;
                }

                var iDistance = Vector3.Distance(nowPlayer[i].GetPos(), nowEnemy[j].GetPos());
                var x = nowPlayer[i].GetPos().x - nowEnemy[j].GetPos().x;
                if (Mathf.Abs(x) > distanceX)
                {
                    distanceX = Mathf.Abs(x);
                    distanceCenterX = (nowPlayer[i].GetPos().x + nowEnemy[j].GetPos().x) / 2f;
                }

                var z = nowPlayer[i].GetPos().z - nowEnemy[j].GetPos().z;
                if (Mathf.Abs(z) > distanceY)
                {
                    distanceY = Mathf.Abs(z);

                    distanceCenterY = (nowPlayer[i].GetPos().z + nowEnemy[j].GetPos().z) / 2f;
                }

                if (iDistance > nowDistance)
                {
                    nowDistance = iDistance;
                }

            }
        }

        if (BC.GetBattleState() == BattleState.Fighting)
        {
            // A midpoint coordinate of exactly 0 is treated as no valid pair found, even when a
            // real pair has its centre on that axis.
            if (distanceCenterX == 0 || distanceCenterY == 0)
            {
                return GetFirstPlayerPoint(nowPlayer, nowEnemy);
            }

            CameraFOVCtrl((nowDistance) * m_smoothFollow.UnitFOV, false);
            // Example: a top y of 4 gives 2 here, and then about 1.11. That is clamped to
            // MinTop..MaxTop, 1 to 1.5 by default. A result below MinTop drops the height to 0.
            centerHeight /= 1.8f;
            if (mNeedFollowTop == true)
            {
                if (centerHeight < MinTop)
                {
                    return new Vector3(distanceCenterX, 0, distanceCenterY);
                }

                centerHeight = Mathf.Clamp(centerHeight, MinTop, MaxTop);
                return new Vector3(distanceCenterX, centerHeight, distanceCenterY);
            }
            else
            {
                return new Vector3(distanceCenterX, 0, distanceCenterY);
            }
        }
        return GetFirstPlayerPoint(nowPlayer, nowEnemy);
    }


    /// <summary>
    /// 检查Camera位置是否在场景中点
    /// </summary>
    /// <returns></returns>
    public bool CheckCameraPosition()
    {
        // Uses the same 0.3 unit tolerance at which FormationObjCtrl stops walking the formation.
        if (Vector3.Distance(CameraFollowObj.transform.position, Singleton<BattleMapSystem>.Ins.GetWavePosition()) < 0.3f)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 出现意外情况时
    /// </summary>
    /// <returns></returns>
    Vector3 GetFirstPlayerPoint(Actor[] iPlayer, Actor[] iEnemy)
    {
        // Fallback used outside Fighting, or when no valid pair gave a centre. It aims at
        // ChangeAreaFOV and the first living player. With none alive it returns the follow
        // object's own position, so the camera holds still.
        Actor iSelect = null;
        CameraFOVCtrl(m_smoothFollow.ChangeAreaFOV, false);

        for (int i = 0; i < iPlayer.Length; i++)
        {
            if (iPlayer[i].IsDead)
            {
                continue;
            }
            iSelect = iPlayer[i];
            break;
        }

        if (iSelect == null)
        {
            return CameraFollowObj.transform.position;
        }

        return iSelect.GetPos();
    }

    /// <summary>
    /// Moves the field of view toward iFOV at a fixed speed in degrees per second, without passing
    /// the target. A negative speed snaps to the target.
    /// </summary>
    void CameraFOVCtrl(float iFOV, bool isUseSkill = false)
    {
        float nowSpeed = 0f;
        #region FOV控制

        if (isUseSkill == false)
        {
            if (iFOV < m_smoothFollow.MinFOV)
            {
                iFOV = m_smoothFollow.MinFOV;
            }
            else if (iFOV > m_smoothFollow.MaxFOV)
            {
                iFOV = m_smoothFollow.MaxFOV;
            }

            nowSpeed = m_smoothFollow.CameraZoomInSpeed;
        }
        else
        {
            // Skill FOV values are used as given, with no clamp to MinFOV or MaxFOV.
            nowSpeed = m_smoothFollow.SkillZoomInSpeed;
        }

        // A new target records the present FOV as the start point. The step direction and the
        // 2-degree check below compare against this start and not against the present FOV.
        if (mLastTargetFov != iFOV)
        {
            mLastTargetFov = iFOV;
            mNowTargetFov = Battle_MainCamera.fieldOfView;
        }

        if (nowSpeed < 0f)
        {
            Battle_MainCamera.fieldOfView = mLastTargetFov;
        }
        else if (Battle_MainCamera.fieldOfView != mLastTargetFov)
        {
            // Example: from 40 to 50 with speed 20 and deltaTime 0.02, each call adds 0.4 until it
            // reaches 50. If the target is 2 degrees or less from the start but not equal to it,
            // the main camera's FOV is left as it is.
            float difValues = mLastTargetFov - mNowTargetFov;
            if (difValues == 0)
            {
                Battle_MainCamera.fieldOfView = mLastTargetFov;
                SkillCamera.fieldOfView = Battle_MainCamera.fieldOfView;
            }
            else if (System.Math.Abs(difValues) > 2)
            {
                float add = (difValues / System.Math.Abs(difValues) * Time.deltaTime * nowSpeed);
                float target = Battle_MainCamera.fieldOfView + add;
                if (add > 0)
                {
                    if (target >= mLastTargetFov)
                    {
                        Battle_MainCamera.fieldOfView = mLastTargetFov;
                    }
                    else
                    {
                        Battle_MainCamera.fieldOfView = target;
                    }
                }

                else if (target <= mLastTargetFov)
                {
                    Battle_MainCamera.fieldOfView = mLastTargetFov;
                }
                else
                {
                    Battle_MainCamera.fieldOfView = target;
                }
            }
        }
        // Keeps the skill camera's FOV matched to the main camera on every call.
        SkillCamera.fieldOfView = Battle_MainCamera.fieldOfView;
        #endregion
    }

    /// <summary>
    /// While in ChangeArea or Fighting, it walks the formation toward the wave position at
    /// CameraMoveSpeed units per second and stops within 0.3 units. It turns the formation's yaw
    /// from the snapshot toward AreaForward, with the blend factor set by the seconds since the
    /// last wave change.
    /// </summary>
    void FormationObjCtrl()
    {
        changeTotleTime += Time.deltaTime;
        if (ChangeAreaFormationObj)
        {
            // 走到换场景位置
            if (BC.GetBattleState() == BattleState.ChangeArea || BC.GetBattleState() == BattleState.Fighting)
            {
                float distance = Vector3.Distance(ChangeAreaFormationObj.transform.position, Singleton<BattleMapSystem>.Ins.GetWavePosition());
                if (distance > 0.3f)
                {
                    Vector3 distanceabc = Singleton<BattleMapSystem>.Ins.GetWavePosition() - ChangeAreaFormationObj.transform.position;
                    ChangeAreaFormationObj.transform.position += (distanceabc / distance) * Time.deltaTime * CameraMoveSpeed;
                }
            }

            // LerpAngle clamps its factor to 1, so once a second has passed the yaw stays on
            // AreaForward.
            float targetRotateY = Mathf.LerpAngle(nowEulerAngle, AreaForward.transform.eulerAngles.y, changeTotleTime);
            ChangeAreaFormationObj.transform.eulerAngles = new Vector3(0f, targetRotateY, 0f);
        }
    }
    #endregion

    #region 相机操作

    /// <summary>
    /// Drag input value seen on the previous call; StartDragCamera resets it to 0, so the first
    /// move is measured from 0.
    /// </summary>
    float lastPoint = 0.0f;
    /// <summary>
    /// Shared flag: false lets CameraBackDefault ease the yaw home, and true lets
    /// CameraHorizontalCtrl rotate. CameraBackDefault sets it true when it finishes, which also
    /// turns drag input on.
    /// </summary>
    bool Draging = false;
    /// <summary>
    /// Degrees of yaw per unit of change in the drag input.
    /// </summary>
    float CameraRotateSpeed = 200f;
    /// <summary>
    /// 开始拖动相机
    /// </summary>
    public void StartDragCamera()
    {
        IsNeedBackToDefAngle = false;
        lastPoint = 0f;
        Draging = true;
    }

    /// <summary>
    /// 相机左右拖动控制
    /// </summary>
    /// <param name="iValue"></param>
    public void CameraHorizontalCtrl(float iValue)
    {
        // Each drag call stops any back-to-default easing in MoveCamera.
        IsNeedBackToDefAngle = false;
        if (Draging)
        {
            // The change since the last input, times 200. For example, input going from 0.1 to
            // 0.15 turns the yaw by +10 degrees.
            Vector3 abc = new Vector3(0.0f, lastPoint - iValue, 0.0f) * CameraRotateSpeed;//获取前后坐标反向相减
            if (abc.y == 0)
            {
                return;
            }
            // A limit of 360 or more on either side allows free rotation with no clamp.
            if (m_smoothFollow.canDragRotationMax >= 360f || m_smoothFollow.canDragRotationMin >= 360f)
            {
                // 360度随便转
                CameraTargetCenter.localEulerAngles -= abc;
            }
            else
            {
                // 处理下限制
                Vector3 iTargetEuler = CameraTargetCenter.localEulerAngles - abc;
                // localEulerAngles reports yaw in 0..360, so crossing 360 makes the value jump.
                // For example, with DefaultY 315 and limits of 30, the range is 285..345. A yaw
                // that wrapped to 5 while turning up becomes 365 here and is then clamped to 345.
                if (iTargetEuler.y <= DefaultY - m_smoothFollow.canDragRotationMin && abc.y < 0)
                {
                    iTargetEuler.y += 360f;
                }
                else if (iTargetEuler.y >= DefaultY + m_smoothFollow.canDragRotationMax && abc.y > 0)
                {
                    iTargetEuler.y -= 360f;
                }

                iTargetEuler.y = Mathf.Clamp(iTargetEuler.y,
                    DefaultY - m_smoothFollow.canDragRotationMin,
                    DefaultY + m_smoothFollow.canDragRotationMax);

                CameraTargetCenter.localEulerAngles = iTargetEuler;
            }

            lastPoint = iValue;
        }
    }

    /// <summary>
    /// A zero input is ignored; other values are handed to SmoothFollow unchanged.
    /// </summary>
    public void CameraHightAndDistanceCtrl(float iValue)
    {
        if (iValue == 0)
        {
            return;
        }
        m_smoothFollow.SetHightAndDistance(iValue);
    }
    #region 私有方法和变量
    /// <summary>
    /// Yaw at the start of a return to default; it is the start value of the LerpAngle in
    /// CameraBackDefault.
    /// </summary>
    float CameraEulerAngle = 0;
    float CameraRotateTime = 0.0f;

    /// <summary>
    /// Starts a return to DefaultY from the present yaw. It clears Draging, resets the timer and
    /// snapshots the yaw.
    /// </summary>
    public void CameraGoBackDefault()
    {
        Draging = false;
        CameraRotateTime = 0;
        if (CameraTargetCenter != null)
        {
            CameraEulerAngle = CameraTargetCenter.localEulerAngles.y;
        }
    }

    /// <summary>
    /// Home yaw, read back from the transform after each preset angle is applied, so it holds the
    /// reported 0..360 form of DefAngle1, DefAngle2 or DefAngle3.
    /// </summary>
    float DefaultY = 0.0f;
    /// <summary>
    /// Eases the yaw back toward DefaultY at a fraction of 0.6 per second, then sets Draging to
    /// true once the return is complete. It also zeroes the X and Z rotation.
    /// </summary>
    void CameraBackDefault()
    {
        // With the 0.6 rate, a full return takes about 1.67 seconds.
        if (!Draging)
        {
            CameraRotateTime += Time.deltaTime * 0.6f;
            //相机恢复到默认位置
            float angleY = Mathf.LerpAngle(CameraEulerAngle, DefaultY, CameraRotateTime);
            CameraTargetCenter.localEulerAngles = new Vector3(0, angleY, 0);
            if (CameraRotateTime >= 1f)
            {
                Draging = true;
            }
        }
    }

    /// <summary>
    /// 镜头震动事件
    /// </summary>
    public void ShakeCamera()
    {
        if (mCameraShack != null)
        {
            mCameraShack.enabled = true;
            // The parameterless overload always plays shake index 0.
            mCameraShack.Shake(0);
        }
    }

    /// <summary>
    /// 镜头震动事件
    /// </summary>
    public void ShakeCamera(int iIndex)
    {
        if (mCameraShack != null)
        {
            mCameraShack.enabled = true;
            // The component is turned on before each call, since Init leaves it disabled.
            mCameraShack.Shake(iIndex);
        }
    }

    /// <summary>
    /// 停止镜头震动事件
    /// </summary>
    public void StopShake()
    {
        if (mCameraShack != null)
        {
            mCameraShack.enabled = true;
            mCameraShack.StopShakingTheCamera();
            
        }
    }
    #endregion

    #endregion

    /// <summary>
    /// 切换相机设定
    /// </summary>
    /// <returns>自动返回切换后的结果</returns>
    [ContextMenu("ChangeCameraSetting")]
    public int SwitchCameraSetting()
    {
        // Ignored during ChangeArea, and then it returns the unchanged setting.
        if (BC.GetBattleState() == BattleState.ChangeArea)
        {
            return mCameraSetting;
        }
        else
        {
            // Switching the profile also resets the yaw to DefAngle1 through CopyCameraSetting,
            // while mCameraAngleNum keeps its value.
            if (mCameraSetting == 0)
            {
                mCameraSetting = 1;
                CopyCameraSetting(m_CustomSmooth.Camera2_Setting);
            }
            else
            {
                mCameraSetting = 0;
                CopyCameraSetting(m_CustomSmooth.Camera1_Setting);
            }

            // The new choice is saved right away, so InitBattleCamera picks it up in the next
            // battle.
            Singleton<UIPreferecneModule>.Ins.Battle_CameraSetting = mCameraSetting;

            return mCameraSetting;
        }
    }

    /// <summary>
    /// 切换相机视角 （左上 正上 右上 循环切换）
    /// </summary>
    /// <returns></returns>
    [ContextMenu("ChangeCameraAngle")]
    public int SwitchCameraAngle()
    {
        // Also ignored during ChangeArea. Otherwise it cycles 0, 1, 2 and back to 0.
        if (BC.GetBattleState() == BattleState.ChangeArea)
        {
            return mCameraAngleNum;
        }
        else
        {
            if(mCameraAngleNum == 0)
            {
                mCameraAngleNum = 1;
            }
            else if(mCameraAngleNum == 1)
            {
                mCameraAngleNum = 2;
            }
            else
            {
                mCameraAngleNum = 0;
            }

            AutoSetCameraAngle(mCameraAngleNum);

            return mCameraAngleNum;
        }
    }

    /// <summary>
    /// Any value other than 0 or 1 selects DefAngle3. The index is saved to preferences even when
    /// it is out of range.
    /// </summary>
    public void AutoSetCameraAngle(int iNum)
    {
        mCameraAngleNum = iNum;
        Singleton<UIPreferecneModule>.Ins.Battle_CameraAngleSetting = iNum;

        float iDefY = 0f;

        if (mCameraAngleNum == 0)
        {
            iDefY = DefAngle1;
        }
        else if(mCameraAngleNum == 1)
        {
            iDefY = DefAngle2;
        }
        else
        {
            iDefY = DefAngle3;
        }

        Vector3 iEuler = new Vector3(CameraTargetCenter.localEulerAngles.x,
                iDefY,
                CameraTargetCenter.localEulerAngles.z);
        CameraTargetCenter.localEulerAngles = iEuler;
        // DefaultY and the return start both become the new yaw, so a following CameraBackDefault
        // pass leaves it in place, and drag limits are measured from it.
        DefaultY = CameraTargetCenter.localEulerAngles.y;
        CameraEulerAngle = CameraTargetCenter.localEulerAngles.y;
    }
    /// <summary>
    /// 获取 相机角度
    /// </summary>
    public int GetCameraAngleNum()
    {
        return mCameraAngleNum;
    }

    /// <summary>
    /// 获取 当前用的相机设定
    /// </summary>
    public int GetNowUseCameraSetting()
    {
        return mCameraSetting;
    }

   /// <summary>
   /// Preset yaws, in degrees, for angle indices 0, 1 and 2; DefAngle1 is also the yaw set by every
   /// profile copy.
   /// </summary>
   public float DefAngle1 = -45;
    public float DefAngle2 = -90;
    public float DefAngle3 = -135;
}
