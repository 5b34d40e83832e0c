/*
 * Shows a battle overlay listing each side's heroes with their HP, skill cooldown, awakening
 * state, job badge, active buffs and the enemies each hero is targeting, plus the player's energy
 * gauge. ShowBuff is the entry point: it refreshes everything from the current actors and then
 * waits for a click or Escape to run the stored cancel callback. Slot widgets are cloned from
 * hidden templates once and kept in two slot-indexed dictionaries, reused on later calls. Buff
 * icons and target lines are destroyed and rebuilt on every refresh. Target lines are drawn a few
 * frames later, after the old ones have been destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class Battle_BuffSubUIView : SubUIBase
{
    #region My var
    /// <summary>
    /// Stored by ShowBuff and run once when the player dismisses the overlay.
    /// </summary>
    Action mCancelCallBack = null;
    /// <summary>
    /// Set once the callback has fired, so Update ignores further input until ShowBuff clears it
    /// again.
    /// </summary>
    bool mIsCallBack = false;
    /// <summary>
    /// False for the first frames after enabling, so the click that opened the overlay does not
    /// close it at once.
    /// </summary>
    bool mCanTouch = false;

    #region GameObject
    GameObject mBuffIconPackCopy = null;
    GameObject mHeroIconCopy = null;
    GameObject mMyBuffIconRoot = null;
    GameObject mMyHeroIconRoot = null;
    GameObject mMyLine = null;

    GameObject mEnemyBuffIconRoot = null;
    GameObject mEnemyHeroIconRoot = null;
    GameObject mEnemyLine = null;
    #endregion

    /// <summary>
    /// Keyed by slot index 0 to ROLE_COUNT_IN_PVE_TEAM - 1. SetActorStatus and the line code index
    /// these directly with the loop counter, so the keys must stay contiguous from 0.
    /// </summary>
    Dictionary<int, HeroIconInfoMember> mHeroIconInfo = new Dictionary<int, HeroIconInfoMember>();
    Dictionary<int, HeroIconInfoMember> mEnemyIconInfo = new Dictionary<int, HeroIconInfoMember>();

    /// <summary>
    /// Holds the widgets cloned for one hero slot and the actor currently shown there. TargetActor
    /// is compared on refresh to decide whether the portrait must be reloaded.
    /// </summary>
    class HeroIconInfoMember
    {
        public GameObject HeroRootGo = null;
        public GameObject BuffRootGo = null;
        public List<GameObject> LineGos = null;
        public Actor TargetActor = null;
        public Animator AwakeAnima = null;
        public Animator ControlSkill = null;
        /// <summary>
        /// Filled from the eHeroIconInfo names with None and Max dropped, so the array positions
        /// follow the enum values. For example, index 1 is HP, 5 is FbIcon and 6 is IconRoot.
        /// </summary>
        public GameObject[] HeroIconInfoGos = null;
        public GameObject BuffIconRoot = null;
        public GameObject BuffIconChildRoot = null;
        public GameObject JobIcon = null;
    }

    BattleEnergy MyEnergy = null;
    public class BattleEnergy
    {
        public Image EnergyBar = null;
        public Image EnergyBar_Back = null;
        public Text EnergyText = null;
        public Animator MainEnergyAnima = null;

        public GameObject EnergyMax3 = null;
        public GameObject EnergyMax = null;

        #region 水柱
        GameObject mWaterFlow = null;
        /// <summary>
        /// Assigning the water object also caches its starting local position. SetEnergy offsets
        /// from this base each time instead of from the current position, so repeated refreshes do
        /// not accumulate.
        /// </summary>
        public GameObject WaterFlow {
            get
            {
                return mWaterFlow;
            }
            set
            {
                mWaterFlow = value;
                if (mWaterFlow != null)
                {
                    mBaseWaterFlowPos = mWaterFlow.GetComponent<RectTransform>().localPosition;
                }
            }
        }

        public const float WaterFlow_Min = 0f;
        /// <summary>
        /// SetEnergy multiplies this by the bar fill (0 to 1) to get the upward offset of the water
        /// object in local units.
        /// </summary>
        public const float WaterFlow_Max = 100f;

        Vector3 mBaseWaterFlowPos = Vector3.zero;
        public Vector3 GetBaseWaterLocalPos {
            get
            {
                return mBaseWaterFlowPos;
            }
        }
        #endregion

        /// <summary>
        /// Passes the whole energy count to the animator's "Energy" integer parameter, which the
        /// animator can use to pick its visual state.
        /// </summary>
        public void SetEnergyColor(int iNum)
        {
            if (MainEnergyAnima != null) {
                MainEnergyAnima.SetInteger("Energy", iNum);
            }            
        }
    }
    #endregion

    #region UnityFunction 
    /// <summary>
    /// Resolves the templates and root containers by name and hides the templates, because slots
    /// and lines are cloned from them later. It also fills the static labels with localized text.
    /// </summary>
    public void Awake()
    {
        mBuffIconPackCopy = GetGO("BuffIconGroupCopy");
        mHeroIconCopy = GetGO("Hero_Btn_Copy");        
        mBuffIconPackCopy.SetActive(false);
        mHeroIconCopy.SetActive(false);

        //---Buff 區塊---//       
        GameObject MyRoot = GetGO("Bottom");
        if (MyRoot != null) {
            mMyBuffIconRoot   =  GetGO(MyRoot.transform, "Buff_connect");
            mMyHeroIconRoot   =  GetGO(MyRoot.transform, "HerosRange_connect");
        }

        GameObject EnemyRoot = GetGO("Top");
        if (EnemyRoot != null)
        {
            mEnemyBuffIconRoot = GetGO(EnemyRoot.transform, "Buff_connect");
            mEnemyHeroIconRoot = GetGO(EnemyRoot.transform, "HerosRange_connect");
        }

        //---Line區塊---//   
        GameObject IineRoot = GetGO("LineRoot");
        if (IineRoot != null) 
        {
            mMyLine     = GetGO(IineRoot.transform, "MyTeamLine");
            mEnemyLine  = GetGO(IineRoot.transform, "EnemyTeamLine");
            // The line templates stay hidden. Only their active clones made in SetTargetLine are
            // visible.
            mMyLine.SetActive(false);
            mEnemyLine.SetActive(false);
        }

        //---底層文字---//
        ExtendFunction.SetText(GetGO("Text_My"), eGameText.UIPhrase.BattleEffectUI.mine_attack_target);
        ExtendFunction.SetText(GetGO("Text_Enemy"), eGameText.UIPhrase.BattleEffectUI.enemy_attack_target);

        //---底部角色狀態列表---//

        Transform TypeIconRoot = GetGO(GetGO("Type_Attack").transform, "Pic").transform;
        ExtendFunction.SetText(GetGO(GetGO(TypeIconRoot, "1").transform, "Text"), eGameText.UIPhrase.Team.info_defense);//前排
        ExtendFunction.SetText(GetGO(GetGO(TypeIconRoot, "2").transform, "Text"), eGameText.UIPhrase.Team.info_attack_front);//鄰近
        ExtendFunction.SetText(GetGO(GetGO(TypeIconRoot, "3").transform, "Text"), eGameText.UIPhrase.Team.info_attack_select);//單體
        ExtendFunction.SetText(GetGO(GetGO(TypeIconRoot, "4").transform, "Text"), eGameText.UIPhrase.Team.info_attack_range);//範圍
        ExtendFunction.SetText(GetGO(GetGO(TypeIconRoot, "5").transform, "Text"), eGameText.UIPhrase.Team.info_help);//後排

        ExtendFunction.SetText(GetGO(GetGO("Type_Attack").transform, "Title_Text"), eGameText.UIPhrase.Team.info_type);
        ExtendFunction.SetText(GetGO(GetGO("Type_Element").transform, "Title_Text"), eGameText.UIPhrase.ElementEffectUI.element_buff_nerf);
    }
    /// <summary>
    /// Each time the overlay is shown, touch is blocked and then re-enabled by DelayCanTouch,
    /// started through TeldatiaThread.
    /// </summary>
    void OnEnable()
    {
        //---讓他一開始不能點 稍等個幾偵再能點---//
        mCanTouch = false;
        TeldatiaThread.Start(DelayCanTouch());

    }
    /// <summary>
    /// Each yield waits one frame, so input is accepted from the sixth frame after enabling.
    /// </summary>
    IEnumerator DelayCanTouch() {
        yield return null; 
        yield return null; 
        yield return null; 
        yield return null; 
        yield return null; 
        mCanTouch = true;
    }
    /// <summary>
    /// Polls for a mouse release or Escape. It does nothing while touch is still blocked or after
    /// the callback has already fired.
    /// </summary>
    public void Update()
    {
        if (mIsCallBack) { return; }
        if (mCanTouch) 
        {
            // In the tutorial, input only counts while the teaching module's current input is the
            // fight button. Closing then also resumes the tutorial through StartTurtoise before
            // running the callback.
            if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
            {
                if (Singleton<TeachingModule>.Ins.GetCurrentEnableTeachingInputID() == TeachingModule.FighttingBtnID)
                {
                    if (Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Escape))
                    {
                        if (Singleton<BattleCenter>.Ins.GetTurtorial() != null)
                        {
                            Singleton<BattleCenter>.Ins.GetTurtorial().StartTurtoise();
                        }

                        mIsCallBack = true;
                        mCanTouch = false;
                        if (mCancelCallBack != null)
                        {
                            mCancelCallBack();
                        }
                    }
                }
            }
            else
            {


                if (Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Escape))
                {
                    mIsCallBack = true;
                    mCanTouch = false;
                    if (mCancelCallBack != null)
                    {
                        mCancelCallBack();
                    }
                }
            }
        }
    }
    #endregion

    #region Buff Main Function
    /// <summary>
    /// A null argument keeps the previously stored callback. mIsCallBack is cleared after the
    /// refresh so Update can fire the callback again.
    /// </summary>
    public void ShowBuff(Action iCallBack)
    {
        if (iCallBack != null) {
            mCancelCallBack = iCallBack;
        }
        InitUIStatus();
        mIsCallBack = false;
    }
    
    /// <summary>
    /// The team arrays are read first because every later step indexes them. Energy widgets and
    /// slot dictionaries are built lazily, only while incomplete.
    /// </summary>
    void InitUIStatus() 
    {
        mMyTeam     = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
        mEnemyTeam  = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);

        if (MyEnergy == null)
        {
            InitEnergyGo();       
        }       
        if (mHeroIconInfo.Count < RPS_Const.ROLE_COUNT_IN_PVE_TEAM) {
            InitHeroIconDic(mHeroIconInfo);
        }
        if (mEnemyIconInfo.Count < RPS_Const.ROLE_COUNT_IN_PVE_TEAM) {
            InitHeroIconDic(mEnemyIconInfo, true);
        }
       
        SetActorStatus(mHeroIconInfo, mMyTeam);
        SetActorStatus(mEnemyIconInfo, mEnemyTeam);
        SetEnergy();

        // Target lines are started as coroutines on this component, separately from the status
        // refresh above.
        StartCoroutine(DelaySetActorLineStatus(mHeroIconInfo, mMyTeam));
        StartCoroutine(DelaySetActorLineStatus(mEnemyIconInfo, mEnemyTeam));        
    }
    /// <summary>
    /// Slots past the team's length hide both the portrait and the buff pack. For example, with 5
    /// slots and 3 actors, slots 3 and 4 are hidden.
    /// </summary>
    void SetActorStatus(Dictionary<int, HeroIconInfoMember> iDic ,Actor[] iActor) 
    {
        for (int i = 0; i < iDic.Keys.Count; i++)
        {
            if (i >= iActor.Length)
            {
                iDic[i].HeroRootGo.SetActive(false);
                iDic[i].BuffRootGo.SetActive(false);
                continue;
            }

            SetHeroIconStatus(i, iDic, iActor);
            SetHeroBuffStatus(i, iDic, iActor);
        }
    }
    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the code waits three frames after
    /// removing the old lines before drawing new ones.
    /// </summary>
    IEnumerator DelaySetActorLineStatus(Dictionary<int, HeroIconInfoMember> iDic, Actor[] iActor) 
    {
        //---要清掉重刷的 先刪掉---//
        for (int i = 0; i < iDic.Keys.Count; i++)
        {
            // Slots without a live actor, or never given a line list, have nothing to remove.
            if (i >= iActor.Length || iDic[i].LineGos == null) { continue; }
            foreach (var line in iDic[i].LineGos)
            {
                if (line != null) {
                    UnityEngine.Object.Destroy(line);                
                }                
            }            
        }

        yield return null;
        yield return null;
        yield return null;

        for (int i = 0; i < iDic.Keys.Count; i++)
        {
            if (i >= iActor.Length) { continue; }
            SetTargetLine(i, iDic, iActor);
        }        
    }
    /// <summary>
    /// Clears every buff icon under the slot's group, then instantiates one icon per effect still
    /// running on the actor. It stops after 9 icons. Dead or missing actors end up with an empty,
    /// visible buff pack.
    /// </summary>
    void SetHeroBuffStatus(int iKey, Dictionary<int, HeroIconInfoMember> iDic, Actor[] iActor) 
    {
        List<GameObject> DelBuffGos = new List<GameObject>();
        // Children are collected into a list first, then destroyed in a second pass.
        for (int i = 0; i < iDic[iKey].BuffIconRoot.transform.childCount; i++)
        {
            DelBuffGos.Add(iDic[iKey].BuffIconRoot.transform.GetChild(i).gameObject);

        }
        foreach (var buff in DelBuffGos)
        {
            if (buff != null) {
                UnityEngine.Object.Destroy(buff);
            }            
        }
        
        iDic[iKey].BuffRootGo.SetActive(true);

        // Both checks run after the old icons are removed, so a dead hero's slot is left without
        // buffs.
        if (iActor == null) { return; }
        if (iActor[iKey] == null || iActor[iKey].IsDead) { return; }

        List<TimeToEffect> List_TimeToEffect = Singleton<SkillEffectManager>.Ins.GetActorEffectList(iActor[iKey]);
        if (List_TimeToEffect == null || List_TimeToEffect.Count == 0)
        {
            return;
        }

        int Bufficoncount = 0;
        string _LastBuffIconName = "-1";
        foreach (TimeToEffect t2e in List_TimeToEffect)
        {
            if (t2e.ToEffectType().buffIcon.Contains(_LastBuffIconName))
            {
                continue;
            }

            // Remaining seconds are the effect's end time minus the battle clock, converted by
            // BattleFormula.FloatToInt. Effects whose result is 0 are not shown.
            int NowTime = BattleFormula.FloatToInt(t2e.EndTime - Singleton<BattleCenter>.Ins.GetBattleTime());
            if (NowTime == 0)
            {
                continue;
            }

            // Nine icons is the cap. Later effects in the list are dropped for this refresh.
            if (Bufficoncount >= 9)
                return;

            GameObject Buff_GameObject   = GameObject.Instantiate(iDic[iKey].BuffIconChildRoot);
            Buff_GameObject.SetActive(true);
            Utility.AddChild(Buff_GameObject, iDic[iKey].BuffIconRoot);

            //---改點東西---//
            GameObject icon_img_root     = GetGO(Buff_GameObject.transform, "icon_img_root");
            GameObject TextCountDownNum  = GetGO(Buff_GameObject.transform, "NumText");

            // A positive effectTime shows the remaining seconds, clamped at 0. Any other value
            // shows the localized infinity text instead.
            if (t2e.skillEffect.effectTime > 0)
            {
                NowTime = Mathf.Max(0, NowTime);
                TextCountDownNum.GetComponent<Text>().text = NowTime.ToString();
            }
            else
            {
                //---無限~!!---//
                ExtendFunction.SetText(TextCountDownNum, eGameText.UIPhrase.Global.infinity_format);
             }

            TextCountDownNum.GetComponent<Text>().enabled = true;
            // Loads the effect's buffIcon prefab under icon_img_root. The completion callback does
            // nothing, so the icon just stays attached there.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<int>(t2e.ToEffectType().buffIcon, iKey, (GameObject iCreatePrefabGObj, int iconKey) =>
            {
            }, null, icon_img_root, false, false);

            ++Bufficoncount;
        }       
    }
    /// <summary>
    /// Refreshes one portrait: icon, HP fill, control state, cooldown mask, job badge, awakening
    /// animation, and in global fights the owner's social picture.
    /// </summary>
    void SetHeroIconStatus(int iKey, Dictionary<int, HeroIconInfoMember> iDic, Actor[] iActor) 
    {
        Actor TargetActor = iActor[iKey];

        iDic[iKey].HeroRootGo.SetActive(true);
        {
            // The portrait prefab is only reloaded when a different actor now occupies the slot.
            // The load callback then stores the created object in the HeroIcon_Root entry.
            if (iDic[iKey].TargetActor != TargetActor)
            {
                iDic[iKey].TargetActor = TargetActor;

                GameObject IconRoot = iDic[iKey].HeroIconInfoGos[(int)eHeroIconInfo.HeroIcon_Root];
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab_withCustomObj<int>(TargetActor.memberData.RoleIcon_ID, iKey, (GameObject iCreatePrefabGObj, int slotKey) =>
                {
                    iDic[slotKey].HeroIconInfoGos[(int)eHeroIconInfo.HeroIcon_Root] = iCreatePrefabGObj;
                }, null, IconRoot, false, false);
            }
        }
       
        //--- HP & 奧義值 ---//
        Image Hp_Image = iDic[iKey].HeroIconInfoGos[(int)eHeroIconInfo.HP].GetComponent<Image>();
        // The cast makes the division floating-point. For example, Hp 300 and MaxHP 1200 give a
        // fill of 0.25.
        Hp_Image.fillAmount = (float)TargetActor.actorData.Hp / TargetActor.actorData.MaxHP;
        // When the actor cannot cast skills, the control animator crossfades to "Start" over 0.2
        // seconds.
        if (!TargetActor.CanCastSkill)
        {
            //---控制中~~---//
            iDic[iKey].ControlSkill.CrossFade("Start", 0.2f);
        }

        //---CD時間---//
        Image CDImageFillment = iDic[iKey].HeroIconInfoGos[(int)eHeroIconInfo.CDMask].GetComponent<Image>();
        // Dead heroes show a full mask. Living ones show the cooldown fraction, and the mask is
        // hidden entirely when that fraction is 0.
        if (TargetActor.IsDead)
        {
            CDImageFillment.fillAmount = 1;
            CDImageFillment.gameObject.SetActive(true);
        }
        else
        {
            CDImageFillment.fillAmount = GetCDFillment(TargetActor);
            CDImageFillment.gameObject.SetActive(CDImageFillment.fillAmount == 0 ? false : true);
        }
        SetRoleProfessionIcon(TargetActor, iDic[iKey].JobIcon, true);
       
        // Three states: no awake skill plays "NoAwake", currently awakened plays "HeroAwake", and
        // otherwise "HasAwake".
        if (TargetActor.GetSkill(SkillEnum.eSkillType.awake) == null)
        {
            //---沒有奧義技>>灰暗化---//
            iDic[iKey].AwakeAnima.Play("NoAwake");
        }else{
            if (TargetActor.Awakening)
            {
                //---開奧義技~~扣血血中~!!---//
                iDic[iKey].AwakeAnima.Play("HeroAwake");

                TimeToEffect AwakeTime = Singleton<SkillEffectManager>.Ins.GetMyAwakeTime(TargetActor);
                if (AwakeTime != null)
                {
                    float TotalTime = AwakeTime.skillEffect.GetEffectTime();
                    // Remaining time is the total minus the time elapsed since StartTime. For
                    // example, total 10, start 5 and now 8 give 7 remaining, so the fill is 0.7.
                    float NowTime = TotalTime  - (Singleton<SkillEffectManager>.Ins.GetNowTime() - AwakeTime.StartTime);

                    Image AwakeTimeImage = iDic[iKey].HeroIconInfoGos[(int)eHeroIconInfo.AwakePoint].GetComponent<Image>();
                    AwakeTimeImage.fillAmount = NowTime / TotalTime;
                }
            }
            else {                
                iDic[iKey].AwakeAnima.Play("HasAwake");
            }
        }

        // Index 5 is FbIcon and index 6 is IconRoot. The frame stays hidden until GlobalIconModule
        // returns a player icon, which is then attached under IconRoot before the frame is shown.
        if (Singleton<BattleCenter>.Ins.IsGlobalFight)
        {
            iDic[iKey].HeroIconInfoGos[5].SetActive(false);
            var FriendData = Singleton<WorldBossModule>.Ins.GetFriendIconClass(TargetActor.memberData.RoleMain.serialID);
            if (FriendData != null)
            {
                Singleton<GlobalIconModule>.Ins.GetPlayerIcon(FriendData, PlayerIcon.ePlayerIconType.SOCIAL_PIC, (com.teldatia.game.protobuf.IconClass iIconClass, PlayerIcon iPlayerIcon) =>
                {
                    if (iPlayerIcon == null)
                        return;
                    Utility.AddChild(iPlayerIcon.gameObject, iDic[iKey].HeroIconInfoGos[6]);
                    iDic[iKey].HeroIconInfoGos[5].SetActive(true);
                });
            }
        }
        else
        {
            iDic[iKey].HeroIconInfoGos[5].SetActive(false);
        }
    }

    //---玩家Icon List---//
    Actor[] mMyTeam = null;
    Actor[] mEnemyTeam = null;


    /// <summary>
    /// Picks the dictionary by the actor's team and returns the slot showing that actor. It returns
    /// null when no slot holds it.
    /// </summary>
    HeroIconInfoMember GetHeroInfoMember(Actor iActor) 
    {
        if (iActor == null) {
            return null;
        }

        HeroIconInfoMember HeroInfo = null;
        if (iActor.actorData.TeamType == eBattleTeam.T_Player)
        {
            foreach (var Key in mHeroIconInfo.Keys) {
                if (mHeroIconInfo[Key].TargetActor == iActor) {
                    HeroInfo = mHeroIconInfo[Key];
                    break;
                }
            }
        }
        else
        {
            foreach (var Key in mEnemyIconInfo.Keys)
            {
                if (mEnemyIconInfo[Key].TargetActor == iActor)
                {
                    HeroInfo = mEnemyIconInfo[Key];
                    break;
                }
            }
        }
        return HeroInfo;
    }
    #endregion

    #region Energy Function
    /// <summary>
    /// The bar shows only the fractional part of the current energy, and the text shows the whole
    /// part. For example, 2.4 energy shows "2" with a 0.4 fill and raises the water by 40 units. At
    /// max mana the bar is full and the Max effect replaces the Max3 effect.
    /// </summary>
    void SetEnergy() 
    {
        if (MyEnergy != null)
        {
            float MyNowmeg = Singleton<ActorController>.Ins.GetNowManaByCost(eBattleTeam.T_Player);

            if (MyEnergy.EnergyBar != null) 
            {
                float FillPct = 1;
                if (!Singleton<ActorController>.Ins.IsMaxMana(eBattleTeam.T_Player))
                {
                    FillPct = MyNowmeg % 1;
                    MyEnergy.EnergyMax.SetActive(false);

                    // The Max3 effect is shown from 3 energy upward, but only while below max
                    // mana.
                    if (MyNowmeg >= 3)
                    {
                        MyEnergy.EnergyMax3.SetActive(true);
                    }
                    else {
                        MyEnergy.EnergyMax3.SetActive(false);
                    }
                }
                else {

                    FillPct = 1;
                    MyEnergy.EnergyMax.SetActive(true);
                    MyEnergy.EnergyMax3.SetActive(false);
                }

                MyEnergy.EnergyBar.fillAmount = FillPct;
                MyEnergy.WaterFlow.GetComponent<RectTransform>().localPosition = new Vector3(MyEnergy.GetBaseWaterLocalPos.x, MyEnergy.GetBaseWaterLocalPos.y + (BattleEnergy.WaterFlow_Max *FillPct), MyEnergy.GetBaseWaterLocalPos.z);
            } 
            
            int MyIntNowmeg = Mathf.FloorToInt(MyNowmeg);
            if (MyEnergy.EnergyText != null){
                MyEnergy.EnergyText.text = MyIntNowmeg.ToString();
            }
            MyEnergy.SetEnergyColor(MyIntNowmeg);
        }
    }
    /// <summary>
    /// Rebuilds the slot's line list, then adds one line per opposing target in SkillTarget. Each
    /// line runs from the higher icon's BottomRoot to the lower icon's TopRoot, with length and
    /// angle set on the RectTransform.
    /// </summary>
    void SetTargetLine(int iKey, Dictionary<int, HeroIconInfoMember> iDic, Actor[] iActor)
    {
        if (iActor == null) {
            return;
        }

        Actor Targets = iActor[iKey];

        if (Targets == null) {
            return;
        }
        if (Targets.IsDead) {
            return;
        }

        // A new list is assigned before the null-target check, so the next refresh only destroys
        // lines made here.
        iDic[iKey].LineGos = new List<GameObject>();
        Actor[] TargetList = Targets.SkillTarget;
        GameObject LinePre = null;
        if (Targets.actorData.TeamType == eBattleTeam.T_Player)
        {
            LinePre = mMyLine;
        }
        else{
            LinePre = mEnemyLine;
        }

        if (TargetList == null) {
            return;
        }

        for (int i2 = 0; i2 < TargetList.Length; ++i2)
        {
            // Targets on the same team as the caster get no line.
            if (TargetList[i2].actorData.TeamType == Targets.actorData.TeamType) {
                continue;
            }
            GameObject Obj = GameObject.Instantiate(LinePre);
            iDic[iKey].LineGos.Add(Obj);

            Obj.SetActive(true);
            HeroIconInfoMember TargetInfo = GetHeroInfoMember(TargetList[i2]);
            // A target with no slot still keeps its line in LineGos. The log names it and the loop
            // moves on.
            if (TargetInfo == null) {
                if (TargetList[i2] != null) {
                    Debug.LogError("找不到" + TargetList[i2].transform.name + "位置~!!");
                }                
                //---target 可能死掉 跟 被BOSS BUFF SUMMON~唉~---//
                continue;
            }

            Vector3 Pos0 = iDic[iKey].HeroRootGo.GetComponent<RectTransform>().position;
            Vector3 Pos1 = TargetInfo.HeroRootGo.GetComponent<RectTransform>().position;
           
            //---判斷誰是在上面的>>是他掛上面~!!~---//
            if (Pos0.y > Pos1.y)
            {
                Vector3 TmpPos = GetGO(iDic[iKey].HeroRootGo.transform, "BottomRoot").GetComponent<RectTransform>().position;
                Vector3 TmpPos4Target = GetGO(TargetInfo.HeroRootGo.transform, "TopRoot").GetComponent<RectTransform>().position;
                Pos0 = TmpPos;
                Pos1 = TmpPos4Target;
            }else{
                Vector3 TmpPos = GetGO(TargetInfo.HeroRootGo.transform, "BottomRoot").GetComponent<RectTransform>().position;
                Vector3 TmpPos4Target = GetGO(iDic[iKey].HeroRootGo.transform, "TopRoot").GetComponent<RectTransform>().position;
                Pos0 = TmpPos4Target;
                Pos1 = TmpPos;
            }
            Utility.AddChild(Obj, iDic[iKey].HeroRootGo);
            RectTransform LineRect = Obj.GetComponent<RectTransform>();

            float Angle = AngleInDeg(Pos0, Pos1);
            // Length is 640 divided by the absolute sine of the line angle. A vertical line (90
            // degrees) is 640 long, and one at 30 degrees is 1280.
            float Length = 640 / Mathf.Abs(Mathf.Sin((Angle / 180f) * 3.1415927f));

            //---Anchor 各地方並不一致.因爲玩家是從SRceen(-666~666)的地方射出去的阿~,敵人是從(666~-666)的地方射出去的阿~~,其他大略相同~~~---//
            if (Targets.actorData.TeamType == eBattleTeam.T_Player) 
            {                
                LineRect.anchorMin = new Vector2(0.5f,0);
                LineRect.anchorMax = new Vector2(0.5f, 0);
                LineRect.pivot     = new Vector2(0f, 0f);
                LineRect.anchoredPosition = new Vector3(0, 130, 0);
            }else{
                
                LineRect.anchorMin = new Vector2(0.5f, 1);
                LineRect.anchorMax = new Vector2(0.5f, 1);
                LineRect.pivot = new Vector2(0f, 1f);
                LineRect.anchoredPosition = new Vector3(0, -130, 0);
            }

            LineRect.sizeDelta = new Vector2(Length, 10);
            LineRect.localEulerAngles = new Vector3(0,0, Angle);
            // Assigning transform.parent keeps the world position, so the line moves under the
            // template's container without jumping on screen.
            Obj.transform.parent = LinePre.transform.parent;

            //---調整一下XYZ---//
            if (Targets.actorData.TeamType == eBattleTeam.T_Player)
            {
                // After reparenting, only the vertical anchored offset is reset: 6 for player
                // lines, -6 for enemy lines.
                LineRect.anchoredPosition = new Vector3(LineRect.anchoredPosition.x, 6f);
            }else{                
                LineRect.anchoredPosition = new Vector3(LineRect.anchoredPosition.x, -6);
            } 
        }                      
    }

    public float AngleInRad(Vector3 vec1, Vector3 vec2)
    {
        // Atan2 gives the direction from vec1 to vec2 in radians, from -pi to pi.
        return Mathf.Atan2(vec2.y - vec1.y, vec2.x - vec1.x);
    }
    public float AngleInDeg(Vector3 vec1, Vector3 vec2)
    {
        // Converts radians to degrees. For example, a difference of (1, 1) gives 45.
        return AngleInRad(vec1, vec2) * 180 / 3.1415927f;
    }
    #endregion

    #region HeroIcon 
  
    /// <summary>
    /// Value order matters: the names from 0 to 6 become the child lookup list for each slot, and
    /// their values are used as indexes into HeroIconInfoGos.
    /// </summary>
    enum eHeroIconInfo
    {
        None = -1,
        HeroAwake=0,
        HP,
        AwakePoint,
        HeroIcon_Root,
        CDMask,
        FbIcon,
        IconRoot,
        Max,
    }

    /// <summary>
    /// Returns the fraction of the cooldown still left. For example, with NowActiveSkillTime 4,
    /// NextActiveSkillTime 10 and battle time 7, it returns 3 / 6 = 0.5. It is 0 when the actor is
    /// dead, the cooldown has passed, or the window is not positive.
    /// </summary>
    float GetCDFillment(Actor iActor) 
    {
        if (iActor == null) {
            return 0f;
        }
        if (iActor.IsDead) {
            return 0f;
        }
        if (Singleton<BattleCenter>.Ins.GetBattleTime() > iActor.actorData.NextActiveSkillTime) {
            return 0f;
        }

        float NowTime   = iActor.actorData.NextActiveSkillTime - Singleton<BattleCenter>.Ins.GetBattleTime();
        float MaxTime   = iActor.actorData.NextActiveSkillTime - iActor.actorData.NowActiveSkillTime;

        if (MaxTime <= 0f){
            return 0f;
        }
        return Mathf.Clamp01(NowTime / MaxTime);
    }
    /// <summary>
    /// Clones one portrait and one buff pack per slot into the side's roots. An existing key is
    /// logged and skipped rather than replaced.
    /// </summary>
    void InitHeroIconDic(Dictionary<int, HeroIconInfoMember> iDic, bool iIsEnemy = false) 
    {
        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; ++i) 
        {
            if (iDic.ContainsKey(i)) {
                Debug.LogError("重複新增 BUFF ICON 英雄圖示 請檢察~!!");
                continue;
            }

            //============
            // 英雄肖像區
            //============
            GameObject HeroRootGo = GameObject.Instantiate(mHeroIconCopy);            
            if (!iIsEnemy) {
                Utility.AddChild(HeroRootGo, mMyHeroIconRoot);
            }else{
                Utility.AddChild(HeroRootGo, mEnemyHeroIconRoot);
            }
            // Every new clone goes first among its siblings, so slot 0 ends up last in sibling
            // order and the highest slot first.
            HeroRootGo.transform.SetAsFirstSibling();

            HeroIconInfoMember AddInfo = new HeroIconInfoMember();
            AddInfo.HeroRootGo   = HeroRootGo;            
            AddInfo.AwakeAnima   = GetGO(HeroRootGo.transform,  "HeroAwake").GetComponent<Animator>();
            // The child name includes a trailing space, and the lookup must match it exactly.
            AddInfo.ControlSkill = GetGO(HeroRootGo.transform, "Control skill ").GetComponent<Animator>();
            AddInfo.HeroIconInfoGos    = GetGOs(HeroRootGo.transform, EnumToStringArray<eHeroIconInfo>());

            AddInfo.JobIcon = GetGO(HeroRootGo.transform, "Class_Root");


            //============
            // BUFF 區塊
            //============ 
            GameObject BuffPackRoot = GameObject.Instantiate(mBuffIconPackCopy);
            if (!iIsEnemy)
            {
                Utility.AddChild(BuffPackRoot, mMyBuffIconRoot);
            }
            else {
                Utility.AddChild(BuffPackRoot, mEnemyBuffIconRoot);
            }

            AddInfo.BuffRootGo          = BuffPackRoot;
            AddInfo.BuffIconRoot        = GetGO(BuffPackRoot.transform,"BuffIconGroup");
            AddInfo.BuffIconChildRoot   = GetGO(BuffPackRoot.transform, "BuffIcon");
            AddInfo.BuffIconChildRoot.SetActive(false);

            BuffPackRoot.transform.SetAsFirstSibling();

            iDic.Add(i, AddInfo);
        }
    }
    /// <summary>
    /// Loads the job badge prefab into iGobj and then sets its visibility to iDefault. A null or
    /// empty badge ID leaves the object untouched.
    /// </summary>
    void SetRoleProfessionIcon(Actor iActor, GameObject iGobj, bool iDefault = false) 
    {
        if (iActor == null || iGobj == null) {
            return;
        }

        //---BadgeIcon--
        string IconID = Utility.GetJobBadgeAssetID(iActor.memberData.RoleMain);
        if (IconID == null || IconID.Equals(string.Empty)) {
            return;
        }

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(IconID, (GameObject iCreatePrefabGObj) =>
        {
            iGobj.SetActive(iDefault);
        }, null, iGobj, false, false);
    }
    #endregion
    /// <summary>
    /// MyEnergy is assigned before the EnergyBar_root lookup, so after the early return it stays
    /// non-null with only the animator set, and InitUIStatus never retries. SetEnergy's null checks
    /// then skip the bar and text.
    /// </summary>
    void InitEnergyGo() 
    {
        GameObject Bottom = GetGO("Bottom");
        GameObject BattleHeroBtn_Root = GetGO(Bottom.transform, "BattleHeroBtn_Root");

        MyEnergy = new BattleEnergy();
        MyEnergy.MainEnergyAnima = BattleHeroBtn_Root.GetComponent<Animator>();
        GameObject EnergyBar_root = GetGO(BattleHeroBtn_Root.transform, "EnergyBar_root");        
        if (EnergyBar_root == null) {
            Debug.LogError("EnergyBar_root == NULL~!! 找 掰掰");
            return;
        }

        GameObject Energy = GetGO(EnergyBar_root.transform, "Energy");
        if (Energy != null){
            MyEnergy.EnergyBar = GetGO(Energy.transform, "Image_Front").GetComponent<Image>();
        }

        MyEnergy.WaterFlow = GetGO(EnergyBar_root.transform, "waterFlow");        
        MyEnergy.EnergyText = GetGO(EnergyBar_root.transform, "EnergyNumber").GetComponent<Text>();
        MyEnergy.EnergyMax3 = GetGO(EnergyBar_root.transform, "vfx_BattleEnergy_Max3");
        MyEnergy.EnergyMax = GetGO(EnergyBar_root.transform, "vfx_BattleEnergy_Max5");
    }
    /// <summary>
    /// Lists enum member names in the order Enum.GetNames gives, dropping None and Max whatever
    /// their case. For eHeroIconInfo this yields the seven names from HeroAwake to IconRoot.
    /// </summary>
    string[] EnumToStringArray<T>()
    {
        List<string> EmuToString = new List<string>();
        foreach (var item in Enum.GetNames(typeof(T)))
        {
            if (item == null) { continue; }

            string tmp = item.ToString().ToLower();
            if (tmp == "none" || tmp == "max") { continue; }
            EmuToString.Add(item.ToString());
        }
        return EmuToString.ToArray();
    }
}
