/*
 * Base MonoBehaviour for a battle actor: it caches its components, plays Animator states while
 * tracking an FSM state, reads skill costs and skill effect data from member data, moves the
 * actor's GameObjects between render layers, and tints its materials for status colors, hit
 * flashes and a boss rim color. Init must run before the other methods, because it fills
 * myAnimator, myRoots, myMaterials and mTimeObject and reads the hit-flash time and starting color
 * from the BattleCenter singleton. Layer changes share two cached GameObject lists, filled by a
 * recursive hierarchy walk. Color changes share m_BaseColor: ChangeBaseColor sets it and
 * ChangeColorToBase applies it, including after each hit flash ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActorBase : MonoBehaviour
{ //角色本身的基本資料
    #region[參數區]
    protected const string commandAoE_TargetVfx = "AOE_{0}X{1}_Fx";
    protected const string commandAoE_BulletVfx = "Bullet_1X1_Fx";
    /// <summary>
    /// 是否已死
    /// </summary>
    public bool IsDead = false;
    /// <summary>
    /// 是否為第二階段
    /// </summary>
    public bool IsStep2 = false;
    /// <summary>
    /// 沉默
    /// </summary>
    public bool Silence = false;
    /// <summary>
    /// 淨化
    /// </summary>
    public bool Awakening = false;
    /// <summary>
    /// 計算變色的時間用
    /// </summary>
    private float mColorDisplayTime = 0;
    /// <summary>
    /// base 的顏色種類
    /// </summary>
    protected eActorBodyColorType m_BaseColorType;
    /// <summary>
    /// 甦醒前的底色
    /// </summary>
    protected eActorBodyColorType m_BeforeAwakeColorType;
    /// <summary>
    /// 角色的原始顏色
    /// </summary>
    private Color m_BaseColor;

    /// <summary>
    /// actor的資料
    /// </summary>
    public ActorData actorData;
    /// <summary>
    /// 本人會員的資料
    /// </summary>
    public MemberData memberData;
    /// <summary>
    /// 角色身上零件
    /// </summary>
    public ActorRoots myRoots;
    /// <summary>
    /// 身上需要調整或是紀錄的材質
    /// </summary>
    public ActorMaterial myMaterials;
    /// <summary>
    /// 角色的移動控制
    /// </summary>
    protected NewActorMoveController mMove_Ctrl;
    /// <summary>
    /// 本人的傷害碰撞器
    /// </summary>
    public ActorDMGTrigger mCollider;
    /// <summary>
    /// 計時器
    /// </summary>
    public SWP_TimedGameObject mTimeObject;
    /// <summary>
    /// 角色身上的 FSM 狀態
    /// </summary>
    public eActorState nowState;
    /// <summary>
    /// 角色身上的動畫控制
    /// </summary>
    public Animator myAnimator;
    /// <summary>
    /// 動畫轉換時間
    /// </summary>
    protected const float mAnimaCrossTime = 0.2f;
    /// <summary>
    /// 此角色身上 Animator 的所有狀態名稱
    /// </summary>
    protected Dictionary<string, string> mMyAnimatorStateList = new Dictionary<string, string>();
    /// <summary>
    /// 需要被改變 Layer 的 GameObj 列表
    /// </summary>
    protected List<GameObject> mNeedChangeLayerGO = new List<GameObject>();
    /// <summary>
    /// 需要被改變 Layer 的額外 GameObj 列表
    /// </summary>
    protected List<GameObject> mNeedChangeLayerAddtionGO = new List<GameObject>();
    /// <summary>
    /// 角色使用的 Layer
    /// </summary>
    protected string mActorLayer = string.Empty;
    /// <summary>
    /// 角色使用額外的 Layer
    /// </summary>
    protected string mActorAddLayer = string.Empty;
    /// <summary>
    /// 表面顏色
    /// </summary>
    Color hitColor = new Color(0.5f, 0.5f, 0.5f, 1.0f);
    #endregion
    #region[屬性區]
    /// <summary>
    /// Name
    /// </summary>
    public string Name { get { return memberData.RoleName; } }
    #endregion
    #region[方法區]

    #region GetSkill
    /// <summary>
    /// 取得角色技能
    /// </summary>
    /// <param name="ieSkillType"></param>
    /// <returns></returns>
    public Skill GetSkill(SkillEnum.eSkillType ieSkillType)
    { return memberData.GetSkill(ieSkillType); }
    #endregion

    #region Init
    public virtual void Init()
    {
        // Clears the death flag so a reused actor can change state and animate again;
        // PlayAnimatorAndChangeState refuses every unforced call while IsDead is true.
        IsDead = false;
        //取得動畫播放器
        myAnimator = gameObject.GetComponent<Animator>();
        // myRoots and myMaterials may come back null; the color methods check myMaterials, but the
        // rim-color branch below reads myRoots without a check.
        myRoots = gameObject.GetComponent<ActorRoots>();
        myMaterials = gameObject.GetComponent<ActorMaterial>();
        mTimeObject = gameObject.GetComponent<SWP_TimedGameObject>();
        // The setting is divided by 1000 to get the seconds used by WaitForSeconds in
        // ChangeBodyColor, so a setting of 300 gives a 0.3 second hit flash.
        mColorDisplayTime = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.HurtDisplayTime) / 1000f;
        // Starts from the global normal color rather than the phase colors in myRoots, and applies
        // it at once; ChangeBaseColor(normal) later switches to the phase colors.
        m_BaseColor = Singleton<BattleCenter>.Ins.Color_Normal;
        ChangeColorToBase();

        eBattleType battleType = Singleton<BattleCenter>.Ins.thisBattleType;
        // Only these three battle types get the phase-one rim color; in other battles the
        // material's rim color is left as it was.
        if (battleType == eBattleType.CoBattle || battleType == eBattleType.Global_Attack || battleType == eBattleType.Global_Defense)
        {
            SetBossColor(myRoots.Phase1_RimColor);
        }
    }
    #endregion


    #region PlayAnimatorAndChangeState
    /// <summary>
    /// 取得動畫狀態
    /// </summary>
    public void GetAllAnimatorState()
    {
        // Only recreates the dictionary if it was set to null; nothing here fills it.
        if (mMyAnimatorStateList == null)
        {
            mMyAnimatorStateList = new Dictionary<string, string>();
        }
    }
    /// <summary>
    /// 播放動畫並且改變角色的 FSM 狀態
    /// </summary>
    /// <param name="iState"></param>
    /// <param name="iNeedToChange"></param>
    /// <param name="iAnimaState"></param>
    /// <param name="iAnimaTriggerStr"></param>
    /// <param name="iIsForce"></param>
    /// <returns></returns>
    public virtual string PlayAnimatorAndChangeState(eActorState iState, bool iNeedToChange = true, string iAnimaState = "", string iAnimaTriggerStr = "", bool iIsForce = false)
    {
        //狀態相同不需要變換
        if (nowState == iState && !iIsForce)
        {
            // A null return tells the caller nothing was played, here because the actor is already
            // in the requested state; iIsForce skips this check and the death check.
            return null;
        }

        //死亡不需要改變 (這遊戲的死亡比較有操作性....只要 HP 回來加
        if (IsDead && !iIsForce)
        { return null; }

        // Without an Animator or a controller nothing can play, so the FSM state is also left
        // unchanged.
        if (myAnimator == null || myAnimator.runtimeAnimatorController == null)
        {
            return null;
        }

        //是否要改變狀態
        if (iNeedToChange) { nowState = iState; }

        //是否要執行trigger
        if (!string.IsNullOrEmpty(iAnimaTriggerStr)) { myAnimator.SetTrigger(iAnimaTriggerStr); }

        //動畫的名稱
        string animaState = iState.ToString();

        //名稱非空或是沒有長度
        if (string.IsNullOrEmpty(iAnimaState) || iAnimaState.Length == 0)
        {
            // Default names are the enum name, and in phase two or while awakened they get an
            // "Awake_" prefix. Example: iState Attack with IsStep2 true during battle plays
            // "Awake_Attack". It stays "Attack" once the battle state is AfterBattle, or when
            // iState is AwakeSub.
            if (IsStep2 || Awakening)
            {//是否為二階或是有甦醒
                if (Singleton<BattleCenter>.Ins.GetBattleState() != BattleState.AfterBattle &&
                    iState != eActorState.AwakeSub)
                {//不是結算狀態
                    //加上 awake 從中取得狀態名稱
                    animaState = "Awake_" + animaState;
                }
            }
        }
        else
        {//自訂的動畫狀態名稱
            // A custom state name is played exactly as given and never gets the "Awake_" prefix.
            // With iNeedToChange false, the animation still plays but nowState keeps its old
            // value, so the same-state check above keeps comparing against that old state.
            animaState = iAnimaState;
        }

        //播放動畫
        myAnimator.CrossFadeInFixedTime(animaState, mAnimaCrossTime);

        // Returns the name actually passed to the cross-fade, which can differ from iState because
        // of the prefix or the custom name.
        return animaState;
    }
    #endregion

    #region GetNowAnimationLength
    /// <summary>
    /// 取得動畫的長度
    /// </summary>
    /// <returns></returns>
    public float GetNowAnimationLength()
    {
        // Reads layer 0 only and returns 0 when there is no controller; myAnimator itself is not
        // null-checked here.
        if (myAnimator.runtimeAnimatorController != null && myAnimator.runtimeAnimatorController.animationClips != null)
        {
            return myAnimator.GetCurrentAnimatorStateInfo(0).length;
        }
        return 0;
    }
    #endregion

    #region GetSkillCost
    /// <summary>
    /// 取得技能消耗的魔素
    /// </summary>
    /// <param name="iSkill"></param>
    /// <returns></returns>
    public int GetSkillMainCost(SkillEnum.eSkillType iSkill)
    {
        // GetSkill is called again on each of these lines; a missing skill or missing skill data
        // gives a cost of 0.
        if (GetSkill(iSkill) == null) { return 0; }
        if (GetSkill(iSkill).SkillData == null) { return 0; }
        return GetSkill(iSkill).SkillData.mainCost;
    }

    /// <summary>
    /// 取得技能消耗的血量
    /// </summary>
    /// <param name="iSkill"></param>
    /// <returns></returns>
    public int GetSkillSubCost(SkillEnum.eSkillType iSkill)
    {

        if (GetSkill(iSkill) == null) { return 0; }
        if (GetSkill(iSkill).SkillData == null) { return 0; }
        // subCost is a share of TotalHP in units of 1/10000. Example: TotalHP 5000 with subCost
        // 1500 gives 5000 × 0.15 = 750 before FloatToInt converts it.
        int cost = BattleFormula.FloatToInt(memberData.TotalHP * (GetSkill(iSkill).SkillData.subCost / 10000f));
        return cost;
    }
    #endregion

    #region GetSkillVfx
    /// <summary>
    /// 取得角色的技能特效
    /// </summary>
    /// <param name="iSkill"></param>
    /// <returns></returns>
    public SkillVFXData GetSkillVfx(SkillEnum.eSkillType iSkill)
    {
        // none is rejected before it would be used as an array index.
        if (iSkill == SkillEnum.eSkillType.none)
        {
            Debug.LogWarning(Name + "為什麼要近來拿 none的特效~!!");
            return null;
        }

        // The skill enum's integer value is the index into the effect array. IsUseP2Skill picks
        // the phase-one array or the awakened array.
        if (!memberData.IsUseP2Skill)
        {
            // Only the upper bound is checked; an index past the end logs an error and returns
            // null rather than throwing.
            if ((int)iSkill < memberData.SkillVfxs.Length)
            { return memberData.SkillVfxs[(int)iSkill]; }
            else
            {
                Debug.LogError(iSkill + " > memberData.SkillVfxs");
                return null;
            }
        }
        else
        {
            //如果甦醒技能是空的話用原本的技能
            if (memberData.AwakeSkillVfxs == null)
            {
                // A null awakened array falls back to the phase-one effects. The error is logged
                // on every call in this state.
                Debug.LogError(Name + " 的階段二技能為空~!! 先用階段一的~!!");
                if ((int)iSkill < memberData.SkillVfxs.Length)
                { return memberData.SkillVfxs[(int)iSkill]; }
                else
                {
                    Debug.LogError(iSkill + " > memberData.SkillVfxs");
                    return null;
                }
            }

            // When the awakened array exists but is shorter than the index, there is no fallback
            // to phase one: the result is null.
            if ((int)iSkill < memberData.AwakeSkillVfxs.Length)
            { return memberData.AwakeSkillVfxs[(int)iSkill]; }
            else
            {
                Debug.LogError(iSkill + " > memberData.AwakeSkillVfxs");
                return null;
            }
        }
    }
    #endregion

    #region SetSkillScale
    /// <summary>
    /// 設定技能大小，菁英角色為放大
    /// </summary>
    /// <param name="iSkillVfxGo"></param>
    public void SetSkillScale(GameObject iSkillVfxGo)
    {
        //菁英角ㄙ大小
        if (memberData.EliteData != null && memberData.EliteData.eliteScale_per > 10000)
        {//超過 10000 表示超過百分百 
            // eliteScale_per is a percentage in units of 1/10000, so 15000 scales by 1.5. It
            // multiplies the current localScale, so calling this twice on the same object
            // compounds to 2.25. Values of 10000 or less never shrink the effect.
            float eliteScale = memberData.EliteData.eliteScale_per / 10000f;
            Vector3 newScale = new Vector3(
                iSkillVfxGo.transform.localScale.x * eliteScale,
                iSkillVfxGo.transform.localScale.y * eliteScale,
                iSkillVfxGo.transform.localScale.z * eliteScale);
            iSkillVfxGo.transform.localScale = newScale;
        }
    }
    #endregion

    #region ChangeGameObjToLayer
    /// <summary>
    /// 改變角色 Layer
    /// </summary>
    /// <param name="iLayer"></param>
    public void ChangeGameObjToLayer(SkillEnum.eSkillType iNowUseSkill, string iLayerName, Actor iCallActor = null, bool iNeedChangeAdd = true)
    {
        // With no caller given, every actor is re-layered. For awake, awakeSub and step2 skills
        // with a caller given, only the caster itself changes.
        if (iCallActor != null)
        {
            if (iNowUseSkill == SkillEnum.eSkillType.awake || iNowUseSkill == SkillEnum.eSkillType.awakeSub || iNowUseSkill == SkillEnum.eSkillType.step2)
            {
                if (iCallActor != this)
                {//只有發動甦醒技能的本人會被改變
                    return;
                }
            }
        }

        // NameToLayer returns -1 for a name that is not defined in the project's layer settings.
        int layer = LayerMask.NameToLayer(iLayerName);

        //改變本體 layerName
        if (!mActorLayer.Equals(iLayerName))
        {//與紀錄的 Layer 不相同才需要改變
            mActorLayer = iLayerName;
            if (mNeedChangeLayerGO == null)
            { mNeedChangeLayerGO = new List<GameObject>(); }

            // On the first change the list is empty, so the recursive walk both sets the layers
            // and saves every visited object into mNeedChangeLayerGO. Later calls only loop over
            // that saved list, so children added to the hierarchy afterwards are not re-layered
            // here.
            if (mNeedChangeLayerGO.Count > 0)
            {
                for (int i = 0; i < mNeedChangeLayerGO.Count; i++)
                {
                    // Destroyed objects compare equal to null under Unity's equality, so they are
                    // removed and i is stepped back so the next element is not skipped.
                    if (mNeedChangeLayerGO[i] != null)
                    { mNeedChangeLayerGO[i].layer = layer; }
                    else
                    { mNeedChangeLayerGO.RemoveAt(i); i--; }
                }
            }
            else
            {
                ChangeGameObjToLayerRec(this.gameObject.transform, iLayerName, true);
            }
        }

        // The extra list keeps its own cached layer name. When iNeedChangeAdd is false,
        // mActorAddLayer keeps its old value, so the next call with true still brings those
        // objects up to date.
        if (iNeedChangeAdd)
        {//除了本體需要一併改變的部分
            //額外記錄面也需要改
            if (!mActorAddLayer.Equals(iLayerName))
            {//與紀錄的 Layer 不相同才需要改變
                mActorAddLayer = iLayerName;
                if (mNeedChangeLayerAddtionGO == null)
                { mNeedChangeLayerAddtionGO = new List<GameObject>(); }

                // Unlike the body list, an empty extra list is never filled by a hierarchy walk;
                // it only holds objects registered through AddToActorLayerObjs.
                for (int i = 0; i < mNeedChangeLayerAddtionGO.Count; i++)
                {
                    if (mNeedChangeLayerAddtionGO[i] != null)
                    { mNeedChangeLayerAddtionGO[i].layer = layer; }
                    else
                    { mNeedChangeLayerAddtionGO.RemoveAt(i); i--; }
                }
            }
        }
    }

    /// <summary>
    /// 紀錄二次被新增的物件一併改變
    /// </summary>
    /// <param name="iGo"></param>
    public void AddToActorLayerObjs(GameObject iGo)
    {
        // Registers an object attached after the first layer walk. The object and its descendants,
        // minus any "Target" subtrees, are stored in the extra list through the recursive walk.
        if (mNeedChangeLayerAddtionGO == null)
        { mNeedChangeLayerAddtionGO = new List<GameObject>(); }
        
        // Only the root object is checked for duplicates here; the descendants are de-duplicated
        // one by one in SaveObjectToLayerPool.
        if (!mNeedChangeLayerAddtionGO.Contains(iGo))
        {
            // The layer is chosen by priority: the last extra layer, then the body layer, then
            // "ActiveSkill" if no layer change has happened yet.
            if (!string.IsNullOrEmpty(mActorAddLayer) && mActorAddLayer.Length > 0)
            {
                ChangeGameObjToLayerRec(iGo.transform, mActorAddLayer, true, true);
                iGo.transform.gameObject.layer = LayerMask.NameToLayer(mActorAddLayer);
            }
            else if (!string.IsNullOrEmpty(mActorLayer) && mActorLayer.Length > 0)
            {
                ChangeGameObjToLayerRec(iGo.transform, mActorLayer, true, true);
                iGo.transform.gameObject.layer = LayerMask.NameToLayer(mActorLayer);
            }
            else
            {
                ChangeGameObjToLayerRec(iGo.transform, "ActiveSkill", true, true);
                iGo.transform.gameObject.layer = LayerMask.NameToLayer("ActiveSkill");
            }
        }
    }

    /// <summary>
    /// 遞迴改變 Layer
    /// </summary>
    /// <param name="iTrans"></param>
    /// <param name="iLayerName"></param>
    protected void ChangeGameObjToLayerRec(Transform iTrans, string iLayerName,
        bool iNeedSave = false, bool iIsAdd = false)
    {
        // The root of the walk is always changed, even if its own name contains "Target"; the name
        // check applies only to children.
        int layer = LayerMask.NameToLayer(iLayerName);
        iTrans.gameObject.layer = layer;

        if (iNeedSave)
        {
            //記錄非要員曾經改變過的
            SaveObjectToLayerPool(iIsAdd, iTrans.gameObject.gameObject);
        }

        for (int i = 0; i < iTrans.childCount; i++)
        {//我就不信沒有第二個點得先假設兩層
            // A child whose name contains "Target" is skipped together with its whole subtree,
            // because the continue comes before the recursion.
            if (iTrans.GetChild(i).gameObject.name.Contains("Target"))
            {//排除技能打擊區
                continue;
            }
            // Each child is set here and again at the start of its own recursive call;
            // SaveObjectToLayerPool's Contains check keeps the list free of duplicates.
            iTrans.GetChild(i).gameObject.layer = layer;
            if (iNeedSave)
            {
                //記錄非要員曾經改變過的
                SaveObjectToLayerPool(iIsAdd, iTrans.GetChild(i).gameObject);
            }

            if (iTrans.GetChild(i).childCount > 0)
            {
                ChangeGameObjToLayerRec(iTrans.GetChild(i),
                    iLayerName,
                    iNeedSave, iIsAdd);
            }
        }
    }

    /// <summary>
    /// 遞迴改變 Layer
    /// </summary>
    /// <param name="iTrans"></param>
    /// <param name="iLayer"></param>
    protected void ChangeGameObjToLayerRec(Transform iTrans, int iLayer,
        bool iNeedSave = false, bool iIsAdd = false)
    {
        // Same walk as the string overload, but it takes a ready layer index so NameToLayer is not
        // called again at every level. The root is written only when its layer differs.
        int tempLayer = iLayer;
        if (iTrans.gameObject.layer != tempLayer)
        { iTrans.gameObject.layer = tempLayer; }

        if (iNeedSave)
        {
            //記錄非要員曾經改變過的
            SaveObjectToLayerPool(iIsAdd, iTrans.gameObject.gameObject);
        }

        for (int i = 0; i < iTrans.childCount; i++)
        {//我就不信沒有第二個點得先假設兩層
            Transform trans = iTrans.GetChild(i);
            // Same "Target" exclusion as the string overload: the matching child and all of its
            // descendants keep their layer.
            if (trans.gameObject.name.Contains("Target"))
            {//排除技能打擊區
                continue;
            }
            trans.gameObject.layer = tempLayer;
            if (iNeedSave)
            {
                //記錄非要員曾經改變過的
                SaveObjectToLayerPool(iIsAdd, trans.gameObject.gameObject);
            }

            if (trans.childCount > 0)
            {
                ChangeGameObjToLayerRec(trans,
                    tempLayer,
                    iNeedSave, iIsAdd);
            }
        }
    }

    /// <summary>
    /// 記錄需要施放的
    /// </summary>
    /// <param name="iIsAdd"></param>
    /// <param name="iGo"></param>
    private void SaveObjectToLayerPool(bool iIsAdd, GameObject iGo)
    {
        // iIsAdd picks the extra list or the body list. Both lists are assumed to be non-null; the
        // field initializers and the null checks in the public callers keep them that way.
        // Contains is a linear search, so saving a large hierarchy costs time that grows with the
        // square of the object count.
        if (!iIsAdd)
        {
            if (!mNeedChangeLayerGO.Contains(iGo))
            { mNeedChangeLayerGO.Add(iGo); }
        }
        else
        {
            if (!mNeedChangeLayerAddtionGO.Contains(iGo))
            { mNeedChangeLayerAddtionGO.Add(iGo); }
        }
    }

    #endregion

    #region ChangeBaseColor
    /// <summary>
    /// 改變角色的 BaseColor
    /// </summary>
    /// <param name="iType"></param>
    public void ChangeBaseColor(eActorBodyColorType iType)
    {
        //變成原本的
        if (iType == eActorBodyColorType.normal)
        {
            // Without myRoots the phase colors cannot be read, so the global normal color is used
            // instead.
            if (myRoots == null)
            {
                Debug.LogError("MyRoot == NULL 請檢察~!! " + Name);
                m_BaseColor = Singleton<BattleCenter>.Ins.Color_Normal;
            }
            else
            {
                // Normal means the current phase's own color, so the result depends on IsStep2 at
                // the moment of the call.
                if (IsStep2)
                { m_BaseColor = myRoots.Phase2_Color; }
                else
                { m_BaseColor = myRoots.Phase1_Color; }
            }
        }
        else if (iType == eActorBodyColorType.freeze)
        {
            m_BaseColor = Singleton<BattleCenter>.Ins.Color_Froze;
        }
        else if (iType == eActorBodyColorType.burn)
        {
            m_BaseColor = Singleton<BattleCenter>.Ins.Color_Burn;
        }
        else if (iType == eActorBodyColorType.stone)
        {
            m_BaseColor = Singleton<BattleCenter>.Ins.Color_Stone;
        }
        else if (iType == eActorBodyColorType.shock)
        {
            m_BaseColor = Singleton<BattleCenter>.Ins.Color_Shock;
        }
        else if (iType == eActorBodyColorType.light)
        {
            m_BaseColor = Singleton<BattleCenter>.Ins.Color_Light;
        }
        else if (iType == eActorBodyColorType.dark)
        {
            m_BaseColor = Singleton<BattleCenter>.Ins.Color_Dark;
        }
        // A type with no branch above leaves m_BaseColor unchanged but is still recorded and
        // reapplied.
        m_BaseColorType = iType;
        // Applied at once, which cuts short any running hit flash; that flash's coroutine still
        // ends by reapplying this same base color.
        ChangeColorToBase();
    }
    #endregion

    #region Damage Color

    /// <summary>
    /// 被打到瞬間改變顏色
    /// </summary>
    public void BeHitChangeColor()
    {
        // Stopping by string name ends a flash that was started by string name, so a new hit
        // restarts the timer instead of letting two flashes run and restore at different times.
        if (myMaterials == null)
        { return; }
        //已經有在變色的話就不需要執行
        StopCoroutine("ChangeBodyColor");


        // Unity refuses to start a coroutine on an inactive GameObject, and the overloaded this !=
        // null check catches an actor that has already been destroyed.
        if (this != null && this.gameObject != null && this.gameObject.activeInHierarchy)
        {
            //開始變顏色(延遲改變顏色效果)
            StartCoroutine("ChangeBodyColor");
        }
    }

    /// <summary>
    /// 改變角色的 actorMeshRender 與 actorSkinnedMeshRender 顏色
    /// </summary>
    /// <returns></returns>
    private IEnumerator ChangeBodyColor()
    {
        // Only renderers active in the hierarchy get the hit tint. The restore afterwards goes
        // through ChangeColorToBase, which sets every non-null renderer, hidden ones included.
        for (int i = 0; i < myMaterials.actorMeshRender.Length; i++)
        {
            if (myMaterials.actorMeshRender[i] == null) { continue; }

            if (myMaterials.actorMeshRender[i].gameObject == null)
            { continue; }
            if (myMaterials.actorMeshRender[i].gameObject.activeInHierarchy == false)
            { continue; }

            foreach (Material mat in myMaterials.actorMeshRender[i].materials)
            {
                if (mat != null)
                {
                    mat.color = hitColor;
                }
            }
        }

        for (int i = 0; i < myMaterials.actorSkinnedMeshRender.Length; i++)
        {
            if (myMaterials.actorSkinnedMeshRender[i] == null) { continue; }

            if (myMaterials.actorSkinnedMeshRender[i].gameObject == null)
            { continue; }
            if (myMaterials.actorSkinnedMeshRender[i].gameObject.activeInHierarchy == false)
            { continue; }

            foreach (Material mat in myMaterials.actorSkinnedMeshRender[i].materials)
            {
                if (mat != null)
                {
                    mat.color = hitColor;
                }
            }
        }

        // The wait comes from the battle setting read in Init. If the flash is stopped and
        // restarted during this wait, the base color is reapplied only when the newest flash ends.
        yield return new WaitForSeconds(mColorDisplayTime);

        ChangeColorToBase();
    }

    /// <summary>
    /// 改變角色身體的 Color
    /// </summary>
    private void ChangeColorToBase()
    {
        // Used by Init, ChangeBaseColor and the end of the hit flash. It writes m_BaseColor to
        // every material of every non-null renderer.
        if (myMaterials == null)
        { Debug.LogWarning(name + " myMaterials is Null~!!"); return; }

        for (int i = 0; i < myMaterials.actorMeshRender.Length; i++)
        {
            if (myMaterials.actorMeshRender[i] == null) { continue; }

            foreach (Material mat in myMaterials.actorMeshRender[i].materials)
            {
                if (mat != null)
                {
                    // The color is written only when it differs, which skips redundant material
                    // writes.
                    if (mat.color != m_BaseColor)
                    { mat.color = m_BaseColor; }
                }
                else
                { Debug.LogError(this.gameObject.name + " : 的材質為空請檢察 MyMaterials.actorMeshRender~!!"); }
            }
        }

        for (int i = 0; i < myMaterials.actorSkinnedMeshRender.Length; i++)
        {
            if (myMaterials.actorSkinnedMeshRender[i] == null) { continue; }

            foreach (Material mat in myMaterials.actorSkinnedMeshRender[i].materials)
            {
                if (mat != null)
                {
                    if (mat.color != m_BaseColor)
                    { mat.color = m_BaseColor; }
                }
                else
                { Debug.LogError(this.gameObject.name + " : 的材質為空請檢察 MyMaterials.actorSkinnedMeshRender~!!"); }
            }
        }
 
    }
    #endregion

    #region Boss color
    /// <summary>
    /// 設定 Boss 的本身顏色
    /// </summary>
    public void SetBossColor()
    {
        // A missing myRoots returns silently, unlike the color methods, which log a warning.
        if (myRoots == null)
        {
            return;
        }
        SetBossColor(myRoots.Boss_RimColor);
    }
    /// <summary>
    /// 設定 Boss 的本身顏色
    /// </summary>
    public void SetBossColor(Color _color)
    {
        // This sets the shader's "_RimColor" property rather than the main color, so it works
        // alongside the status and hit colors instead of replacing them.
        if (myMaterials == null)
        { Debug.LogWarning(name + " myMaterials is Null~!!"); return; }

        for (int i = 0; i < myMaterials.actorMeshRender.Length; i++)
        {
            if (myMaterials.actorMeshRender[i] == null) { continue; }

            foreach (Material mat in myMaterials.actorMeshRender[i].materials)
            {
                if (mat != null)
                {
                    mat.SetColor("_RimColor", _color);
                }
                else
                { Debug.LogError(this.gameObject.name + " : 的材質為空請檢察 MyMaterials.actorMeshRender~!!"); }
            }
        }

        for (int i = 0; i < myMaterials.actorSkinnedMeshRender.Length; i++)
        {
            if (myMaterials.actorSkinnedMeshRender[i] == null) { continue; }

            foreach (Material mat in myMaterials.actorSkinnedMeshRender[i].materials)
            {
                if (mat != null)
                {
                    mat.SetColor("_RimColor", _color);
                }
                else
                { Debug.LogError(this.gameObject.name + " : 的材質為空請檢察 MyMaterials.actorSkinnedMeshRender~!!"); }
            }
        }
    }
    #endregion

    #region EnableActorMesh
    /// <summary>
    /// 取得角色本死的顯示開關
    /// </summary>
    /// <returns></returns>
    protected void EnableActorMesh(bool iState)
    {
        // Only the renderers are toggled; the GameObjects stay active, so components on them keep
        // working while the mesh is hidden. myMaterials is not null-checked here.
        for (int i = 0; i < myMaterials.actorMeshRender.Length; i++)
        {//取得角色身上的材質
            //今天角色還是要顯現，因為按鈕在角色身上
            if (myMaterials.actorMeshRender[i] == null) { continue; }
            myMaterials.actorMeshRender[i].enabled = iState;
        }

        for (int i = 0; i < myMaterials.actorSkinnedMeshRender.Length; i++)
        {//取得角色身上的材質
            //今天角色還是要顯現，因為按鈕在角色身上
            if (myMaterials.actorSkinnedMeshRender[i] == null) { continue; }
            myMaterials.actorSkinnedMeshRender[i].enabled = iState;
        }
    }
    #endregion
    #endregion
}
