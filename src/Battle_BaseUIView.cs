/*
 * Drives the battle HUD: hero buttons, the energy bar, buff icons, boss and awake panels, and the
 * tips that suggest when a player hero can interrupt or combo. Public fields marked with
 * TeldatiaUIAutoFindObj are filled by a reflection pass that can be run from the editor context
 * menu. It looks up each field's GameObject by name under this view or under a named parent, and
 * assigns either the object or a component of the field's type. InitBase runs the setup steps in a
 * fixed order. NeedUpdate does nothing until mIsInitFinish is true; after that it refreshes the
 * buttons, HUD, energy, skill tips and positive buffs on each call. GetIsCanUpdate can throttle
 * those calls to fixed 20 ms steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class Battle_BaseUIView : MainUIBase
{
    private eControlBattleUI mNowUIStatus = eControlBattleUI.None;
    /// <summary>
    /// Indexed in step with m_Players in RefreshPositiveBuff, and by GetActorPos in
    /// CheckIsNeedShowCombo, so slot i belongs to the same hero in both.
    /// </summary>
    private Battle_BaseUIView.BattleHeroBtn[] m_Hero_Btns;
    /// <summary>
    /// With eObjType.Obj, FindObjectWithEditor finds the named object under this view's root and
    /// assigns it directly, because the field is a GameObject.
    /// </summary>
    [TeldatiaUIAutoFindObj("CharacterBar_Main", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject CharacterBar_Main;
    [TeldatiaUIAutoFindObj("BattleNumber_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject BattleNumber_Root;
    [TeldatiaUIAutoFindObj("BattleBuff_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject BattleBuff_Root;
    /// <summary>
    /// Has no TeldatiaUIAutoFindObj attribute, so the reflection pass never assigns it; it must be
    /// set by other means.
    /// </summary>
    public GameObject BattleBarrage_Root;
    [TeldatiaUIAutoFindObj("HUD_Number_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject HUD_Number_Root;
    [TeldatiaUIAutoFindObj("HUD_SkillNumber_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject HUD_SkillNumber_Root;
    [TeldatiaUIAutoFindObj("SkillName_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject SkillName_Root;
    public Animator SkillName_Animator;
    /// <summary>
    /// With ByOtherObj, the parent named in the third argument is found first, and the object is
    /// then searched for beneath that parent only.
    /// </summary>
    [TeldatiaUIAutoFindObj("SkillName_Text", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "SkillName_Root")]
    public Text SkillName_Text;
    public Text SkillName_Text1;
    [TeldatiaUIAutoFindObj("HeroIcon_Root", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "SkillName_Root")]
    public Transform HeroIcon_Root;
    [TeldatiaUIAutoFindObj("AwakeTip", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject AwakeTip;
    [TeldatiaUIAutoFindObj("AwakeTipBar_Root", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "AwakeTip")]
    public RectTransform AwakeTipBar_Root;
    [TeldatiaUIAutoFindObj("AwakeName_Text", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "AwakeTip")]
    public Text AwakeName_Text;
    [TeldatiaUIAutoFindObj("AwakeName_TextBack", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "AwakeTip")]
    public Text AwakeName_TextBack;
    [TeldatiaUIAutoFindObj("AwakeTipEnemy", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject AwakeTipEnemy;
    /// <summary>
    /// Uses the same child name as AwakeName_Text; the different parent, AwakeTipEnemy, is what
    /// makes the lookup select the enemy copy.
    /// </summary>
    [TeldatiaUIAutoFindObj("AwakeName_Text", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "AwakeTipEnemy")]
    public Text AwakeNameEnemy_Text;
    [TeldatiaUIAutoFindObj("AwakeName_TextBack", TeldatiaUIAutoFindObj.eObjType.ByOtherObj, "AwakeTipEnemy")]
    public Text AwakeNameEnemy_TextBack;
    [TeldatiaUIAutoFindObj("MaskOfMove_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject MaskOfMove;
    /// <summary>
    /// With eObjType.Class, the pass recurses into the BattleEnergy instance held here and uses
    /// EnergyBar_root as the search root for its own marked fields. If MyEnergy is null, the
    /// recursive call returns at once and nothing inside it is filled.
    /// </summary>
    [TeldatiaUIAutoFindObj("EnergyBar_root", TeldatiaUIAutoFindObj.eObjType.Class, "")]
    public Battle_BaseUIView.BattleEnergy MyEnergy;
    [TeldatiaUIAutoFindObj("DeadlyBossMod_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject DeadlyBossModGoj;
    [TeldatiaUIAutoFindObj("TipWord_Text", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject TipWordGoj;
    [TeldatiaUIAutoFindObj("Boss_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject Boss_RootGoj;
    /// <summary>
    /// The field type is Image, so SetValueToObj stores the Image component found on the BossSpell
    /// object, not the object itself.
    /// </summary>
    [TeldatiaUIAutoFindObj("BossSpell", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public Image BossSp;
    [TeldatiaUIAutoFindObj("BossSpNum", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public Text BossSpNum;
    [TeldatiaUIAutoFindObj("BossSlowHp", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public Image BossSlowHp;
    [TeldatiaUIAutoFindObj("BossHp", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public Image BossHp;
    [TeldatiaUIAutoFindObj("BossIcon", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject BossIcon;
    public GameObject BossTalkBar;
    public GameObject BossTalkBarText;
    private Animator m_MainUIAnimator;
    /// <summary>
    /// This field is private, and the reflection pass only reads public instance fields, so
    /// FindObjectWithEditor does not act on this attribute.
    /// </summary>
    [TeldatiaUIAutoFindObj("FlowTip_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    private Animator mFlowTip;

    private Animator mComboTip;
    private Animator mBreakTip;

    private GameObject mCameraBtn;
    private GameObject mCameraSetting1;
    private GameObject mCameraSetting2;
    private GameObject mCameraSetting3;

    private GameObject mGlobalEventBtnRoot;
    private GameObject mGlobalEventBtn;
    
    public GameObject AutoTipBtn_On;
    public GameObject AutoTipBtn_Off;

    public GameObject SkillRight_Root;
    public GameObject SkillRight_Title;
    public GameObject SkillLeft_Root;
    public GameObject SkillLeft_Title;
    public GameObject AutoOffObj;

    private BattleCenter mBC;
    private float ShowHp;
    public Image Img_SceneColor;
    private bool mIsNeedPauseTime;
    private bool mIsInitFinish;
    private Action mInitCallBack;

    private const string SE_ActiveSkill = "se_battle_skill_blast";
    private const string SE_ActiveAwake = "se_com_AwakenSkill_001";
    private float preTouchTimeForDragCamera;
    private float dragGapTime = 0.33f;
    private float mNextShowComboTime = -1f;
    private static System.Action<GameObject> csp;

    /// <summary>
    /// Created up front so NeedUpdate can check IsShow on it without first creating it; its display
    /// ends when the left mouse button is released.
    /// </summary>
    private SkillDetailInfo m_LongPressSkill = new SkillDetailInfo();

    public Battle_BaseUIView()
        : base()
    {
    }

    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        // Destroys the whole GameObject this view sits on, not just the component.
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] _Object)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
    }

    /// <summary>
    /// Clones the buff template, attaches the clone under the template's own parent, and loads the
    /// effect's icon prefab into the clone's IconRoot. The clone is then activated and handed to
    /// callback. The remaining seconds are computed once, from EndTime minus the current battle
    /// time.
    /// </summary>
    public static void CreateBuffIcon(GameObject buffObject, TimeToEffect buffEffect, System.Action<GameObject> callback)
    {
        GameObject newBuffObject = Instantiate(buffObject);
        HeroBuffIcon tmpBuffInnerClass = newBuffObject.GetComponent<HeroBuffIcon>();
        GameObject icon = tmpBuffInnerClass.IconRoot;
        Text timeText = tmpBuffInnerClass.BuffText;
        // Converted through BattleFormula.FloatToInt at creation time; nothing here updates the
        // number afterwards.
        int sec = BattleFormula.FloatToInt(buffEffect.EndTime - Singleton<BattleCenter>.Ins.GetBattleTime());
        Utility.AddChild(newBuffObject, buffObject.transform.parent.gameObject, false);
        // A buffIcon of "-1" means no icon prefab; the error is logged with the effect type ID,
        // and the clone is still activated and returned without an icon.
        if (buffEffect.ToEffectType().buffIcon == "-1")
        {
            Debug.LogError("BuffIcon is -1 :" + buffEffect.ToEffectType().effectTypeID);
        }
        else
        {
            // sec is passed through as iDataObj, so the prefab callback writes the remaining
            // seconds into the clone's BuffText.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<int>
            (buffEffect.ToEffectType().buffIcon, sec, delegate(GameObject inner_o1, int iDataObj)
            {
                timeText.text = iDataObj.ToString();
            }, null, icon, false,false);
        }

        // Runs on both branches, so the callback always receives a live clone, even when the icon
        // could not be made.
        newBuffObject.SetActive(true);
        if (callback != null)
            callback(newBuffObject);
    }
#region Init
    Dictionary<int, System.Collections.Generic.List<BattleEncourangeData>> mEncourageWord = new Dictionary<int, System.Collections.Generic.List<BattleEncourangeData>>();
    float mCloseHpBarTime = 10f;
    float mInterrupTime = 2f;
    bool mIsNeedShowTipSkill = true;

    /// <summary>
    /// VIP限制的界線
    /// </summary>
    public int VipLimit_Auto
    {
        get
        {
            return GetOtherSettingValue(eOtherSettings.AutoBattle_EnableVip);
        }
    }
    /// <summary>
    /// Reads its threshold from the other-settings table, as VipLimit_Auto does, but keyed to the
    /// x2 speed setting; VipLimit_X4 uses the x4 setting.
    /// </summary>
    public int VipLimit_X2
    {
        get
        {
            return GetOtherSettingValue(eOtherSettings.BattleSpeedUp2_EnableVip);
        }
    }
    public int VipLimit_X4
    {
        get
        {
            return GetOtherSettingValue(eOtherSettings.BattleSpeedUp4_EnableVip);
        }
    }

    private Color mMySpellColor = Color.white;
    private Color mEnemySpellColor = Color.white;
    private Color mMyHpColor = Color.white;
    private Color mEnemyHpColor = Color.white;
    private Color mHeroIconDeadColor = Color.white;
#endregion

    /// <summary>
    /// Adds an inspector context menu entry, so the field binding can be run by hand in the editor
    /// on this component.
    /// </summary>
    [UnityEngine.ContextMenu("Find GameObject With Name")]
    public void FindObjectWithEditor()
    {
        this.FindObjectWithEditor(this, base.GetType(), base.gameObject);
    }

    /// <summary>
    /// Walks the public fields of iType on iObject and fills each marked field from the hierarchy
    /// under iGo. A field whose object or component cannot be found is skipped and keeps its old
    /// value. Returns at once on a null object or root, which also ends a Class recursion when the
    /// nested instance is null.
    /// </summary>
    private void FindObjectWithEditor(object iObject, System.Type iType, GameObject iGo)
    {
        if (iObject == null)
        {
            return;
        }
        if (iGo == null)
        {
            return;
        }
        // Only public instance fields are examined, so private or static fields carrying the
        // attribute are never bound.
        FieldInfo[] cFieldInfo = iType.GetFields(BindingFlags.Instance | BindingFlags.Public);
        if (cFieldInfo == null)
        {
            return;
        }
        for (int i = 0; i < cFieldInfo.Length; ++i)
        {
            Attribute cAttr = Attribute.GetCustomAttribute(cFieldInfo[i], typeof(TeldatiaUIAutoFindObj));
            if (cAttr == null)
            {
                continue;
            }
            TeldatiaUIAutoFindObj cNewAttr = (TeldatiaUIAutoFindObj)cAttr;
            // None and Max are not lookup kinds; such fields are logged and left unset.
            if (cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.None || cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.Max)
            {
                Debug.LogError("此狀態 [" + cNewAttr.objType + "] 沒有被處理到 請檢查~!! ");
                continue;
            }
            System.Type nowType = cFieldInfo[i].FieldType;
            if (cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.Obj || cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.Class)
            {
                // Obj and Class share the name lookup; they differ only in whether the found
                // object is assigned or used as the root of a nested binding.
                GameObject tmpGoj = GetBaseObj(iGo, cNewAttr.objName);
                if (tmpGoj == null)
                {
                    continue;
                }
                if (cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.Obj)
                {
                    SetValueToObj(cFieldInfo[i], nowType, iObject, tmpGoj);
                }
                else
                {
                    // The nested instance becomes the new target and the found object the new
                    // root. This fills the instance in place, so a reference-typed field is needed
                    // for the result to persist.
                    FindObjectWithEditor(cFieldInfo[i].GetValue(iObject), nowType, tmpGoj);
                }
            }
            else if (cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.Array)
            {
                Debug.LogError(@"TODO 等阿傑");
            }
            else if (cNewAttr.objType == TeldatiaUIAutoFindObj.eObjType.ByOtherObj)
            {
                // The lookup has two steps: find fatherObjName under the current root, then find
                // objName under that parent. A miss at either step skips the field.
                GameObject fatherGoj = GetBaseObj(iGo, cNewAttr.fatherObjName);
                if (fatherGoj == null)
                {
                    continue;
                }
                GameObject tmpGoj = GetBaseObj(fatherGoj, cNewAttr.objName);
                if (tmpGoj == null)
                {
                    continue;
                }
                SetValueToObj(cFieldInfo[i], nowType, iObject, tmpGoj);
            }
            else
            {
                Debug.LogError("出現未處理的屬性類型 請找阿傑~!!");
                continue;
            }
        }
    }

    /// <summary>
    /// Returns the root itself when its name matches. Otherwise it searches beneath it with GetGO,
    /// so a root named like its target matches before any child does.
    /// </summary>
    private GameObject GetBaseObj(GameObject iObj, string iName)
    {
        GameObject tmpGoj = null;
        if (iObj.name == iName)
        {
            tmpGoj = iObj;
        }
        else
        {
            tmpGoj = GetGO(iObj.transform, iName);
        }
        return tmpGoj;
    }

    /// <summary>
    /// GameObject fields take the object as is. Any other field type is filled with GetComponent of
    /// that exact type, and a missing component only logs and leaves the field untouched.
    /// </summary>
    private void SetValueToObj(FieldInfo iField, System.Type iType, object iObject, GameObject iValue)
    {
        if (iType == typeof(GameObject))
        {
            iField.SetValue(iObject, iValue);
        }
        else
        {
            Component comp = iValue.GetComponent(iType);
            if (comp != null)
            {
                iField.SetValue(iObject, comp);
            }
            else
            {
                Debug.LogError(iField.Name + "抓不到 " + iType + " 物件請檢察~!!");
            }
        }
    }

    /// <summary>
    /// Stores the callback without calling it, then runs the setup steps in this order. Later steps
    /// may read what earlier ones prepared, so reordering them is not safe without checking each
    /// one.
    /// </summary>
    public virtual void InitBase(Action iCallBack)
    {
        this.mInitCallBack = iCallBack;
        this.SetInitValue();
        this.SetInitObject();
        this.InitEliteInfo();
        this.InitCharacterBar();
        this.InitSkillHeroIcon();
        this.InitAwakeTip();
    }
#region Update
    /// <summary>
    /// Meant to be called repeatedly. It does nothing until mIsInitFinish is set, so nothing is
    /// refreshed against half-built UI.
    /// </summary>
    public virtual void NeedUpdate()
    {
        if (!this.mIsInitFinish)
        {
            return;
        }
        this.Refresh_HerosBtn();
        this.Refresh_CharacterHUD();
        this.Refresh_MyEnergyBar();
        this.Refresh_AutoSkillTip();
        RefreshPositiveBuff();
        // During a tutorial with mIsNeedPauseTime set, all time groups are paused again on every
        // refresh, so anything that resumes them is overridden on the next call.
        if (this.mIsNeedPauseTime && this.mBC.GetIsTurtorial())
        {
            this.mBC.TimeGroupController.PauseAllGroupForRPS();
        }
        // The long-press skill preview lasts only while the left button is held; releasing it on
        // any refresh closes the preview.
        if (m_LongPressSkill != null && m_LongPressSkill.IsShow && Input.GetMouseButtonUp(0))
        {
            m_LongPressSkill.StopShowActorSkill();
        }
    }
    /// <summary>
    /// Advances the next allowed time by a fixed gap rather than resetting it from Time.time, so
    /// missed steps are caught up. Example: next=1.000, Time.time=1.065 gives true and next=1.020;
    /// calls at the same time then return true at 1.020 and 1.040, and false once next reaches
    /// 1.080.
    /// </summary>
    public bool GetIsCanUpdate()
    {
        if (Time.time < this.mNextUIRefreshTime)
        {
            return false;
        }
        this.mNextUIRefreshTime += this.mNextUIRefreshGap;
        return true;
    }
    private float mNextUIRefreshTime;
    /// <summary>
    /// 0.020 s allows at most fifty refreshes per second of game time.
    /// </summary>
    private float mNextUIRefreshGap = 0.020f;
    /// <summary>
    /// -1 never equals a real mana value, so the first Refresh_MyEnergyBar always redraws.
    /// </summary>
    private float mTempMana = -1f;
    /// <summary>
    /// Stays negative until the first redraw, which stops the up or down effect from playing on
    /// that first update.
    /// </summary>
    private float mTempManaCost = -1f;
    public List<GameObject> mNumberPool = new List<GameObject>();
    public List<GameObject> mNowUseNumber = new List<GameObject>();

    public List<GameObject> mBuffPool = new List<GameObject>();
    public List<GameObject> mNowUseBuff = new List<GameObject>();

    public Dictionary<Actor, float> mLastShowDmgTime = new Dictionary<Actor, float>();
    public Dictionary<Actor, float> mLastShowBuffTime = new Dictionary<Actor, float>();

    float mNumObjectLifeTime = 1.5f;
    float mBuffTextLifeTIme = 1.5f;
    float mDialogShowTime = 1.0f;
    float mShowMaxTime = 1.0f;
    float mCounterIconShowTime = 1.0f;
    int mNumberPoolMax = 20;
    float mBuffGapTime = 0.4f;
    float mTextGapTime = 0.4f;
    int mBuffPoolMax = 13;
    float mShowEliteHpTime = 0.5f;

    Dictionary<string, GameObject> mCG_Pool = new Dictionary<string, GameObject>();

    public float DeleteHpPers = 1.0f;
    private bool mIsNeedShowElite = true;
    private bool mEnemyIsNeedHUD = true;//是否需要HUD
    #endregion

    #region StartBattle
    /// <summary>
    /// 設定我方的能量條
    /// </summary>
    private void Refresh_MyEnergyBar()
    {
        // The whole part of the team's mana is shown as the count, and the fractional part as the
        // fill toward the next point. All work is skipped while the value is unchanged from the
        // last pass.
        if (MyEnergy == null)
        {
            return;
        }
        float cManaCost = Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Player);
        if (cManaCost != mTempMana)
        {
            if (MyEnergy.EnergyBar != null)
            {
                float tmpFill = 1.0f;
                // 無限三
                if (!Singleton<ActorController>.Ins.IsMaxMana(eBattleTeam.T_Player))
                {
                    // Example: mana 2.75 gives fill 0.75, text "2" and EnergyMax3 hidden; mana 3.4
                    // gives fill 0.4, text "3" and EnergyMax3 shown. At full mana the fill is
                    // pinned to 1 and EnergyMax is shown instead.
                    tmpFill = cManaCost % 1.0f;
                    MyEnergy.EnergyMax.SetActive(false);
                    if (cManaCost >= 3.0f)
                    {
                        MyEnergy.EnergyMax3.SetActive(true);
                    }
                    else
                    {
                        MyEnergy.EnergyMax3.SetActive(false);
                    }
                }
                else
                {
                    tmpFill = 1.0f;
                    MyEnergy.EnergyMax.SetActive(true);
                    MyEnergy.EnergyMax3.SetActive(false);
                }
                
                MyEnergy.EnergyBar.fillAmount = tmpFill;
                // The water surface rises 100 units above its base position times the fill, so
                // fill 0.75 places it 75 units higher.
                MyEnergy.WaterFlow.GetComponent<RectTransform>().localPosition = new Vector3(MyEnergy.GetBaseWaterLocalPos.x,
                            MyEnergy.GetBaseWaterLocalPos.y + 100f * (tmpFill),
                            MyEnergy.GetBaseWaterLocalPos.z);
            }
            int iTempNowMana = Mathf.FloorToInt(cManaCost);
            if (MyEnergy.EnergyText != null)
            {
                MyEnergy.EnergyText.text = iTempNowMana.ToString();
            }
            if (mTempManaCost >= 0)
            {
                // The effect is turned off and on again so that an effect still showing restarts
                // when the whole count changes again.
                if (iTempNowMana > mTempManaCost)
                {
                    MyEnergy.EnergyUp.SetActive(false);
                    MyEnergy.EnergyUp.SetActive(true);
                }
                else if (iTempNowMana < mTempManaCost)
                {
                    MyEnergy.EnergyDown.SetActive(false);
                    MyEnergy.EnergyDown.SetActive(true);
                }
            }
            mTempMana = cManaCost;
            mTempManaCost = iTempNowMana;
            MyEnergy.SetEnergyColor(iTempNowMana);
        }
    }
    /// <summary>
    /// For each living player hero with effects, the button shows only those whose effect type
    /// value reaches the BuffGroupRange setting and whose skill effect has a positive duration.
    /// Dead heroes and heroes without effects get a null list, which clears their icons.
    /// </summary>
    private void RefreshPositiveBuff()
    {
        if (this.m_Players == null)
        {
            return;
        }
        if (this.m_Hero_Btns == null)
        {
            return;
        }
        for (int i = 0; i < this.m_Players.Length; i++)
        {
            if (this.m_Hero_Btns[i] == null)
            {
                continue;
            }
            if (this.m_Players[i].IsDead)
            {
                this.m_Hero_Btns[i].SetBuffIcon(null);
                continue;
            }
            int mBuffRange = Singleton<BattleCenter>.Ins.GetBattleSettingValue(eBattleSettingsData.BuffGroupRange);
            List<TimeToEffect> tmpEffectBuilder = Singleton<SkillEffectManager>.Ins.GetActorEffectList(this.m_Players[i]);
            if (tmpEffectBuilder == null || tmpEffectBuilder.Count == 0)
            {
                this.m_Hero_Btns[i].SetBuffIcon(null);
            }
            else
            {
                // The filtered result can be empty; an empty list is passed on rather than null.
                tmpEffectBuilder = Singleton<SkillEffectManager>.Ins.GetActorEffectList(this.m_Players[i]).FindAll(_e => _e.ToEffectType().effect >= mBuffRange && _e.skillEffect.effectTime > 0);
                this.m_Hero_Btns[i].SetBuffIcon(tmpEffectBuilder);
            }
        }
    }

    #endregion

#region 快捷換上場
    protected Battle_BuffSubUIView mBuff_SubUI;
#endregion

    #region 連續攻擊攻擊力
    private Actor mLastComboActor = null;
    private int mComboDmg = 0;
    const float mGapShowComboTime = 1f;
    #endregion
    #region 開大開小
    /// <summary>
    /// Player heroes in button order; m_Hero_Btns and the tip logic depend on this shared ordering.
    /// </summary>
    private Actor[] m_Players;
    /// <summary>
    /// Candidates for the interrupt tip; only the keys are read.
    /// </summary>
    private System.Collections.Generic.Dictionary<Actor, AutoSkillTipMember> m_CanInterupActor;
    /// <summary>
    /// Candidates whose skill-point icon may shine, driven by NeedShining and the Animator
    /// parameter in NeedShiningStr.
    /// </summary>
    private System.Collections.Generic.Dictionary<Actor, AutoSkillTipMember> m_CanStartComboActor;
    /// <summary>
    /// Candidates for the combo tip; each lists the enemy effect types that allow its combo.
    /// </summary>
    private System.Collections.Generic.Dictionary<Actor, AutoSkillTipMember> m_CanComboActor;
    const float mGapShowInterupTime = 1f;
    /// <summary>
    /// Fixed tip slots; each slot shows the actor in NowActor, and PlayBack is called when a slot
    /// is emptied.
    /// </summary>
    AutoSkillTipGoMember[] m_CanIntrupUI;
    AutoSkillTipGoMember[] m_CanComboUI;

    /// <summary>
    /// With tips turned off, every occupied slot in both tip arrays is emptied and played back.
    /// Otherwise the interrupt, combo and shine checks run each refresh.
    /// </summary>
    void Refresh_AutoSkillTip()
    {
        if (!this.mIsNeedShowTipSkill)
        {
            for (int i = 0; i < m_CanIntrupUI.Length; i++)
            {
                if (m_CanIntrupUI[i].NowActor != null)
                {
                    m_CanIntrupUI[i].NowActor = null;
                    m_CanIntrupUI[i].PlayBack();
                }
            }
            for (int i = 0; i < m_CanComboUI.Length; i++)
            {
                if (m_CanComboUI[i].NowActor != null)
                {
                    m_CanComboUI[i].NowActor = null;
                    m_CanComboUI[i].PlayBack();
                }
            }
        }
        else
        {
            CheckIsCanInterup();
            CheckIsCanCombo();
            CheckIsNeedShowCombo();
        }
    }
    void CheckIsCanInterup()
    {
        {
            if (m_CanInterupActor == null || m_CanInterupActor.Count == 0)
            {
                return;
            }
            Actor[] tmpAllEnemy = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our, -1);
            bool tmpCanInterup = false;
            for (int i = 0; i < tmpAllEnemy.Length; i++)
            {
                if (tmpAllEnemy[i].IsDead)
                {
                    continue;
                }
                // && binds tighter than ||, so an enemy who is spelling qualifies on its own. A
                // kept skill qualifies only outside the Counter and Thorn states.
                if (tmpAllEnemy[i].IsSpelling() || 
                    tmpAllEnemy[i].SkillCanKeepTime > 0 && tmpAllEnemy[i].GetActorState() != eActorState.Counter && tmpAllEnemy[i].GetActorState() != eActorState.Thorn)
                {
                    tmpCanInterup = true;
                    break;
                }
            }

            if (tmpCanInterup)
            {
                int _u = 0;
                bool tmpIsNeedMask = false;
                // Slots are filled in the dictionary's key order. Candidates that cannot cast have
                // their interrupt message cleared and take no slot.
                foreach (var start in m_CanInterupActor.Keys)
                {
                    if (start == null)
                    {
                        continue;
                    }
                    if (!CheckIsCanUseSkill(start,out tmpIsNeedMask))
                    {
                        SetActorExtraMsg(start, eExtraUIMsgType.Interup, false);
                        continue;
                    }
                    SetActorExtraMsg(start, eExtraUIMsgType.Interup, true);
                    m_CanIntrupUI[_u++].NowActor = start;
                }
            }
            else
            {
                // With no interrupt window, every occupied slot is emptied and its actor's
                // interrupt message cleared.
                for (int i = 0; i < m_CanIntrupUI.Length; i++)
                {
                    if (m_CanIntrupUI[i].NowActor != null)
                    {
                        SetActorExtraMsg(m_CanIntrupUI[i].NowActor, eExtraUIMsgType.Interup, false);
                        m_CanIntrupUI[i].NowActor = null;
                        m_CanIntrupUI[i].PlayBack();
                    }
                }
            }
        }
    }
    #region 開連擊頭的
    void CheckIsCanCombo()
    {
        {
            if (m_CanComboActor == null || m_CanComboActor.Count == 0)
            {
                return;
            }

            Actor[] tmpAllEnemy = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Enemy, eTargetTeam.Our, -1);

            // Acts as a set of effect types active on living enemies; only key presence is read
            // later. The sbyte starts at 0 and counts repeats after the first, so a type seen
            // twice holds 1.
            System.Collections.Generic.Dictionary<eSkillEffectTypeData, sbyte> NowEnemySkillEffect = new System.Collections.Generic.Dictionary<eSkillEffectTypeData, sbyte>();

            for (int i = 0; i < tmpAllEnemy.Length; i++)
            {
                if (tmpAllEnemy[i].IsDead)
                {
                    continue;
                }
                if (Singleton<SkillEffectManager>.Ins.ActorEffects.ContainsKey(tmpAllEnemy[i]))
                {
                    List<TimeToEffect> tmpList = Singleton<SkillEffectManager>.Ins.ActorEffects[tmpAllEnemy[i]];
                    foreach (TimeToEffect _ef in tmpList)
                    {
                        if (_ef != null)
                        {
                            // 1.小於0秒的效果不給看到(被動或是光環)
                            // 2.被其他繼續技能的效果打斷的不給看到
                            if (!(_ef.skillEffect.GetEffectTime() < 0 || _ef.BeOtherSkillCancle))
                            {
                                if (!NowEnemySkillEffect.ContainsKey(_ef.ToEnum_SkillEffect()))
                                {
                                    NowEnemySkillEffect.Add(_ef.ToEnum_SkillEffect(), 0);
                                }
                                else
                                {
                                    NowEnemySkillEffect[_ef.ToEnum_SkillEffect()]++;
                                }
                            }
                        }
                    }
                }
            }
            int _u = 0;
            bool tmpIsNeedMask = false;
            // A candidate takes a slot only when it can cast, a slot is still free, and at least
            // one of its CanComboEffectType entries is active on some enemy.
            foreach (var start in m_CanComboActor.Keys)
            {
                if (start == null)
                {
                    continue;
                }
                if (!CheckIsCanUseSkill(start,out tmpIsNeedMask))
                {
                    SetActorExtraMsg(start, eExtraUIMsgType.Combo, false);
                    continue;
                }
                // Once every slot is taken, later candidates are passed over and their combo
                // message keeps its previous state.
                if (_u >= m_CanComboUI.Length)
                {
                    continue;
                }
                bool tmpNowCanComboOn = false;
                for (int i = 0; i < m_CanComboActor[start].CanComboEffectType.Count; i++)
                {
                    if (NowEnemySkillEffect.ContainsKey(m_CanComboActor[start].CanComboEffectType[i]))
                    {
                        tmpNowCanComboOn = true;
                        break;
                    }
                }
                if (!tmpNowCanComboOn)
                {
                    SetActorExtraMsg(start, eExtraUIMsgType.Combo, false);
                    continue;
                }
                // When the slot already shows this actor, only the message is set and NowActor is
                // not reassigned.
                if (m_CanComboUI[_u].NowActor == start)
                {
                    SetActorExtraMsg(start, eExtraUIMsgType.Combo, true);
                    _u++;
                    continue;
                }
                SetActorExtraMsg(start, eExtraUIMsgType.Combo, true);
                m_CanComboUI[_u].NowActor = start;
                _u++;
            }
            // Slots not filled this pass are emptied. Example: with three slots and one qualifying
            // candidate, slots 1 and 2 are cleared; with none, all three are.
            if (_u == 0)
            {
                for (int i = 0; i < m_CanComboUI.Length; i++)
                {
                    if (m_CanComboUI[i].NowActor != null)
                    {
                        SetActorExtraMsg(m_CanComboUI[i].NowActor, eExtraUIMsgType.Combo, false);
                        m_CanComboUI[i].NowActor = null;
                        m_CanComboUI[i].PlayBack();
                    }
                }
            }
            else if (_u != m_CanComboUI.Length)
            {
                for (int i = _u; i < m_CanComboUI.Length; i++)
                {
                    if (m_CanComboUI[i].NowActor != null)
                    {
                        SetActorExtraMsg(m_CanComboUI[i].NowActor, eExtraUIMsgType.Combo, false);
                        m_CanComboUI[i].NowActor = null;
                        m_CanComboUI[i].PlayBack();
                    }
                }
            }
        }
    }
    #endregion
    #region 開連擊頭被動的
    /// <summary>
    /// Sets an Animator bool on each candidate's skill-point icon. It is true only when the hero
    /// can cast and NeedShining is set, otherwise false; candidates without a button, icon,
    /// Animator or parameter name are skipped.
    /// </summary>
    void CheckIsNeedShowCombo()
    {
        if (m_CanStartComboActor == null || m_CanStartComboActor.Count == 0)
        {
            return;
        }
        foreach (var tmp in m_CanStartComboActor.Keys)
        {
            if (tmp == null)
            {
                continue;
            }
            int index = GetActorPos(tmp);
            if (index < 0 || index >= m_Hero_Btns.Length)
            {
                continue;
            }
            if (m_Hero_Btns[index].SkillPointObj == null)
            {
                continue;
            }
            Animator cNowActorIcon = m_Hero_Btns[index].SkillPointObj.GetComponent<Animator>();
            if (cNowActorIcon == null)
            {
                continue;
            }
            if (!CheckIsCanUseSkillForStart(tmp))
            {
                if (!string.IsNullOrEmpty(m_CanStartComboActor[tmp].NeedShiningStr))
                {
                    cNowActorIcon.SetBool(m_CanStartComboActor[tmp].NeedShiningStr, false);
                }
                continue;
            }
            if (!m_CanStartComboActor[tmp].NeedShining)
            {
                if (!string.IsNullOrEmpty(m_CanStartComboActor[tmp].NeedShiningStr))
                {
                    cNowActorIcon.SetBool(m_CanStartComboActor[tmp].NeedShiningStr, false);
                }
                continue;
            }
            if (!string.IsNullOrEmpty(m_CanStartComboActor[tmp].NeedShiningStr))
            {
                cNowActorIcon.SetBool(m_CanStartComboActor[tmp].NeedShiningStr, true);
            }
        }
    }

    /// <summary>
    /// Shows the skill point when casting is allowed, and shows the cooldown image in its place
    /// when a mask is needed.
    /// </summary>
    void CheckCanCastSkillObj(Actor iActor, GameObject iPoint, Image iCD, bool iNeedMask)
    {
        iPoint.gameObject.SetActive(!iNeedMask);
        iCD.gameObject.SetActive(iNeedMask);
    }

    /// <summary>
    /// Null or dead actors return false with no mask, while cooldown, silence and low mana return
    /// false with the mask on. The comparison uses &gt;=, so a skill whose next time equals the
    /// current battle time is still blocked.
    /// </summary>
    bool CheckIsCanUseSkill(Actor iActor, out bool iNeedMask)
    {
        iNeedMask = false;
        if (iActor == null)
        {
            return false;
        }
        if (iActor.IsDead)
        {
            return false;
        }
        if (iActor.actorData.NextActiveSkillTime >= Singleton<BattleCenter>.Ins.GetBattleTime())
        {
            iNeedMask = true;
            return false;
        }
        if (iActor.Silence || iActor.actorData.IsSilentActive)
        {
            iNeedMask = true;
            return false;
        }
        // Mana is checked for the whole player team: casting needs at least one full point, so 0.9
        // blocks every hero.
        if (Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Player) < 1.0f)
        {
            iNeedMask = true;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Applies the same checks in the same order as CheckIsCanUseSkill, without reporting a mask.
    /// </summary>
    bool CheckIsCanUseSkillForStart(Actor iActor)
    {
        if (iActor == null)
        {
            return false;
        }
        if (iActor.IsDead)
        {
            return false;
        }
        if (iActor.actorData.NextActiveSkillTime >= Singleton<BattleCenter>.Ins.GetBattleTime())
        {
            return false;
        }
        if (iActor.Silence || iActor.actorData.IsSilentActive)
        {
            return false;
        }
        if (Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Player) < 1.0f)
        {
            return false;
        }
        return true;
    }
    #endregion

    private Dictionary<Actor, CharacterHUD> CharacterHUDs = new Dictionary<Actor, CharacterHUD>();

    /// <summary>
    /// iNum is the tip slot index; the slot's current actor, which may be null, is passed with that
    /// index to UI_UseSkill.
    /// </summary>
    void InterupHeroClick(bool iState, int iNum)
    {
        if (iNum >= m_CanIntrupUI.Length)
        {
            return;
        }
        if (m_CanIntrupUI[iNum] == null)
        {
            return;
        }
        Actor p = m_CanIntrupUI[iNum].NowActor;
        UI_UseSkill(p, iNum);
    }
    /// <summary>
    /// Works like InterupHeroClick but reads from the combo tip slots.
    /// </summary>
    void ComboHeroClick(bool iState, int iNum)
    {
        if (iNum >= m_CanComboUI.Length)
        {
            return;
        }
        if (m_CanComboUI[iNum] == null)
        {
            return;
        }
        Actor p = m_CanComboUI[iNum].NowActor;
        UI_UseSkill(p, iNum);
    }

    #endregion
    #region 強制預設戰鬥 ///
    protected bool IsForceAuto = false;
    #endregion
    #region AutoUI 不改的部份(不是屬於Create&Destroy Prefab 的部份)

    const float mHpUI_DeadRate = 0.145f;
    const float mAwakeUI_EndRate = 0.145f;

    public GameObject mBottomRoot;
    private bool IsSpell = false;
    #endregion
}
