/*
 * Runs the on-screen interface for a player-versus-player battle. It builds the pause page, the
 * control buttons and the two top info panels, then refreshes them each frame once setup is done.
 * Start calls InitBase, which reads the speed settings and fills the info panels at once, then
 * loads the pause prefab asynchronously. Only that load's callback sets mIsInitFinish and wires
 * the buttons, so Update does nothing before it. After that, NeedUpdate refreshes the countdown,
 * both sides' HP and SP bars, and the enemy spell warning. Button clicks, the Esc key and battle
 * messages arrive through BattleBtnClick, OnEscKeyCalled and OnUIMessage, and all of them change
 * battle state through the shared BattleCenter.
 */
using com.teldatia.game.protobuf;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// BD用
/// </summary>
public class Battle_PVPUIView: Battle_BaseUIView
{
    /// <summary>
    /// Indexed by OtherBtn values. It stays null until the pause prefab load callback runs
    /// InitOtherBtns, which creates and fills it.
    /// </summary>
    private GameObject[] m_Other_Btns;                  //其他按鈕
    /// <summary>
    /// Each member name is also the scene object name looked up for that button, and its value is
    /// that button's slot in m_Other_Btns. The lookup loop starts at 0, so Null is never looked up,
    /// and MAX (9) sets the array length.
    /// </summary>
    public enum OtherBtn
    {
        Null = -1,

        Btn_Pause,
        Btn_AutoFight,
        Btn_AutoOn,
        /// <summary>
        /// The speed buttons form a cycle in Event_BattleSpeed: pressing the visible X1 button
        /// switches to the second speed and shows X2, X2 leads to X4, and X4 wraps back to X1. The
        /// button on screen therefore names the speed now in effect.
        /// </summary>
        Btn_X1Speed,
        Btn_X2Speed,
        Btn_X4Speed,
        Btn_Continue,
        Btn_Back,
        Btn_Lock,

        MAX
    }

    /// <summary>
    /// InitBase looks this object up again by the same name and reassigns it before parenting the
    /// pause prefab under it.
    /// </summary>
    [TeldatiaUIAutoFindObj("PausePage_Root", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public GameObject m_PausePage_Root;            //暫停PAGE

    /// <summary>
    /// InitBase also reassigns this label directly from the object named Text_Time.
    /// </summary>
    [TeldatiaUIAutoFindObj("Text_Time", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public Text Text_Time;                        //戰鬥時間

    [TeldatiaUIAutoFindObj("Img_WaveRoad", TeldatiaUIAutoFindObj.eObjType.Obj, "")]
    public Image Img_WaveRoad;

    public Image TotalHpBar;
    public Image TotalHpBar_Back;

    /// <summary>
    /// Filled once in InitPVPTopInfo and never rebuilt, so dead actors stay in these arrays;
    /// Refresh_EnemySpellTip skips them by IsDead.
    /// </summary>
    private Actor[] m_MyPlayers;
    private Actor[] m_EnemyPlayers;


    /// <summary>
    /// Holds the UI references for one side's top panel. A field stays null when its scene object
    /// is not found, and RefreshTopInfo checks these fields before using them.
    /// </summary>
    public class PVP_Info
    {
        public Image HpBar;
        public Text PlayerName;
        public GameObject IconRoot;

        public Image SpBar;
        public Text SpText;
    }


    //無 連線 Start
    //******************************************************************
    private bool mIsInitFinish = false;                 //是否初始化結束
    /// <summary>
    /// These are defaults only. InitBase overwrites all three with battle settings divided by
    /// 10000, so a setting of 15000 becomes 1.5. mGameSpeed1 is also the speed restored when
    /// leaving through the back button.
    /// </summary>
    private float mGameSpeed1 = 1f;                        //遊戲速度_文字資料
    private float mGameSpeed2 = 1.5f;                        //遊戲速度_文字資料
    private float mGameSpeed3 = 2f;                        //遊戲速度_文字資料
    /// <summary>
    /// Holds the last countdown string written. Starting empty guarantees that the first
    /// UpdateBattleTime writes the label.
    /// </summary>
    private string mTimeStr = string.Empty;

    private PVP_Info mEnemyInfo = new PVP_Info();
    private PVP_Info mMyInfo = new PVP_Info();
    

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    /// <summary>
    /// 強制關閉此UI
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// The array is positional: element 0 is an eBattleShowEventType and the rest are that event's
    /// arguments, cast directly by index. A sender must match each case's exact types and order. A
    /// null array returns at once, and unlisted types fall to default and do nothing.
    /// </summary>
    public override void OnUIMessage(params object[] _Object)
    {
        //配套Event_ContinueEvent
        //object[0]                     = type

        if (_Object == null)
            return;

        switch ((eBattleShowEventType)_Object[0])
        {
            case eBattleShowEventType.Number:
                //actor, _form
                CreatBattleNumberTextOnUI((Actor)_Object[1], (BattleNumberType)_Object[2], _Object[3].ToString(), _Object.Length >= 5 ? (eAttributes)_Object[4] : eAttributes.None, _Object.Length >= 6 ? (bool)_Object[5] : false);
                break;
            case eBattleShowEventType.BuffText:
                //actor, _form
                CreatBattleBuffTextOnUI((Actor)_Object[1], (string)_Object[2], (bool)_Object[3]);
                break;
            case eBattleShowEventType.SkillName:
                //skill
                SetAndShowSkillName((SkillData_Catch)_Object[1], (Actor)_Object[2]);
                break;
            case eBattleShowEventType.CloseSkillName:
                CloseSkillName((Actor)_Object[1], (bool)_Object[2]);
                break;
            case eBattleShowEventType.BattleBarrage:
                CreatBattleBarrage((Actor)_Object[1]);
                break;
            case eBattleShowEventType.ShowBreakBar:
                HUDShowSpellBreak((Actor)_Object[1]);
                break;
            case eBattleShowEventType.ShowFlowTip:
                ShowFlowTip(_Object);
                break;
            // Element 3 picks the side: T_Player shows the player's awakening name, and any other
            // team shows the enemy's.
            case eBattleShowEventType.AwakeName:
                //int iLv, bool iCanPlay
                if ((eBattleTeam)_Object[3] == eBattleTeam.T_Player)
                {
                    ShowAwakeName_Player((int)_Object[1], (bool)_Object[2]);
                }
                else
                {
                    ShowAwakeName_Enemy((int)_Object[1], (bool)_Object[2]);
                }
                break;
            case eBattleShowEventType.AwakeTip:
                //int iLv, bool iCanPlay
                ShowAwakeTip((int)_Object[1], (bool)_Object[2]);
                break;
            case eBattleShowEventType.ControlUI:
                ControlUIInOut(_Object);
                break;
            case eBattleShowEventType.CloseActorHUD:
                CloseActorHUD(_Object);
                break;
            case eBattleShowEventType.RemoveActorHUD:
                RemoveActorHUD(_Object);
                break;
            case eBattleShowEventType.ClearObjectPool:
                ClearPoolObject();
                break;
            case eBattleShowEventType.ShowCounterIcon:
                //actor, bool
                SetCounterStatus((Actor)_Object[1], (eCounterIconStatus)_Object[2]);
                break;
            case eBattleShowEventType.ShowComboUIEffect:
                ShowComboUIEffect((TimeToEffect)_Object[1], (int)_Object[2]);
                break;
            case eBattleShowEventType.ShowInterupUIEffect:
                ShowInterupUIEffect();
                break;
            default:
                break;
        }
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    { 
    }

    //按下esc呼叫
    public override void OnEscKeyCalled()
    {
        // Esc is ignored outside an active battle, in WuDouPVP, in the tutorial, while awakening
        // is in use, and while the buff sub-UI is shown. Otherwise it toggles the pause page
        // according to whether the page is currently visible.
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle ||
           Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None)
            return;

        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
            return;

        if (Singleton<BattleCenter>.Ins.GetIsTurtorial())
            return;

        //如果開始獎勵
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
            return;

        //只要有開啟任何UI，且按下暫停，就不顯示任何地方
        if (mBuff_SubUI != null && mBuff_SubUI.gameObject != null && mBuff_SubUI.gameObject.activeInHierarchy == true)
            return;


        //開關暫停頁面
        if (m_PausePage_Root.activeInHierarchy == true)
        {
            Event_Pause(false);
        }
        else
        {
            Event_Pause(true);
        }


    }
    //******************************************************************
    //無 連線 End




    //有 連線 Start
    //******************************************************************
    private void Start()
    {
        // Cleared so that Update stays idle until the pause prefab callback finishes setup.
        mIsInitFinish = false;
        InitBase();
    }

    private void Update()
    {
        // Only the pause prefab load callback sets this flag, right before the buttons are built,
        // so NeedUpdate never runs ahead of that setup.
        if(!mIsInitFinish)
        {
            return;
        }

        if (!GetIsCanUpdate())
            return;

        NeedUpdate();
    }


    /// <summary>
    /// The code after base.InitBase runs immediately without waiting for its callback. The speed
    /// values, the time label and the top panels are therefore ready before the pause prefab
    /// arrives.
    /// </summary>
    public override void InitBase(System.Action iCallBack = null)
    {
        //設定是否需要大BOSS血條
        SetNeedEliteBar(false);
        SetEnemyIsNeedHud(true);
        // Runs when base setup finishes. It starts the PVP_Pause prefab load, and only that load's
        // callback completes initialization.
        base.InitBase(delegate () 
        {

            m_PausePage_Root = GetGO("PausePage_Root");

            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("PVP_Pause", delegate (GameObject iGo)
            {
                if (iGo != null)
                {
                    // Stretches the prefab under the root and then hides the root, so the page
                    // starts closed while the prefab itself stays active. The page appears
                    // whenever Event_Pause activates the root.
                    Utility.AddChild_Stretch(iGo, m_PausePage_Root, true);
                    m_PausePage_Root.SetActive(false);
                    iGo.SetActive(true);
                    GetGO(iGo.transform, "Text_Pause").SetText(eGameText.UIPhrase.Global.format_between_dash, GetGameText(eGameText.UIPhrase.BattleEffectUI.pause));
                    GetGO(iGo.transform, "Text_Btn_Continue").SetText(eGameText.UIPhrase.BattleEffectUI.continue_fight);
                    GetGO(iGo.transform, "Text_Btn_Back").SetText(eGameText.UIPhrase.BattleEffectUI.exit_fight);
                }

                // Set even when the prefab failed to load, so updates and buttons still start,
                // only without pause page content.
                mIsInitFinish = true;
                InitOtherBtns();
            }, false);
        });

        //取得遊戲速度資料
        mGameSpeed1 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX1) / 10000f;
        mGameSpeed2 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX2) / 10000f;
        mGameSpeed3 = GetBC().GetBattleSettingValue(eBattleSettingsData.BattleRunSpeedX3) / 10000f;

        //取得元件
        Text_Time = GetGO("Text_Time").GetComponent<Text>();
        // Registers EndBattleWantToDo so that the view destroys itself when the battle ends.
        GetBC().AddEndBattleEvent(EndBattleWantToDo);

        InitPVPTopInfo();
    }

    /// <summary>
    /// Runs the base update first, then the countdown, the top bars and the enemy spell warning,
    /// once per frame after init.
    /// </summary>
    public override void NeedUpdate()
    {
        base.NeedUpdate();
        UpdateBattleTime();      //戰鬥時間
        RefreshTopInfo();
        Refresh_EnemySpellTip();
    }

    /// <summary>
    /// Returns the local player's icon data from the network module that matches the battle type.
    /// For types other than PVP and WuDouPVP it returns null, and InitPVPTopInfo then leaves the
    /// name and icon unset.
    /// </summary>
    IconClass GetMyIcon()
    {
        IconClass _iconClz = null;

        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.PVP)
        {
            _iconClz = Singleton<PvPNetWorkModule>.Ins.MyIconClz;
        }
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
        {
            _iconClz = Singleton<WuDouPvPNetWorkModule>.Ins.MyIconClz;
        }

        return _iconClz;
    }

    IconClass GetTargetIcon()
    {
        IconClass _iconClz = null;

        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.PVP)
        {
            _iconClz = Singleton<PvPNetWorkModule>.Ins.TargetIconClz;
        }
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
        {
            _iconClz = Singleton<WuDouPvPNetWorkModule>.Ins.TargetIconClz;
        }

        return _iconClz;
    }

    private void InitPVPTopInfo()
    {
        // Both queries use team T_Player and differ only in Our versus Them, so each panel tracks
        // one player's whole side.
        m_MyPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
        m_EnemyPlayers = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);

        //***************************
        //我的Info
        GameObject _myInfo = GetGO("PVPMyInfo");
        if (_myInfo != null)
        {
            mMyInfo.HpBar = GetGO(_myInfo.transform, "Hp_Bar").GetComponent<Image>();
            mMyInfo.PlayerName = GetGO(_myInfo.transform, "Text_name").GetComponent<Text>();
            mMyInfo.IconRoot = GetGO(_myInfo.transform, "Hero_icon_root");

            IconClass _iconClz = GetMyIcon();

            if (_iconClz != null)
            {
                mMyInfo.PlayerName.text = _iconClz.accNickName;

                // The icon arrives asynchronously, and the callback parents it under IconRoot. A
                // null icon leaves the root empty.
                Singleton<GlobalIconModule>.Ins.GetPlayerIcon(_iconClz, PlayerIcon.ePlayerIconType.SOCIAL_PIC, delegate (IconClass iRole, PlayerIcon iRoleMainIcon)
                {
                    if (iRoleMainIcon == null)
                        return;

                    Utility.AddChild(iRoleMainIcon.gameObject, mMyInfo.IconRoot);
                });
            }
        }

        GameObject _myMp = GetGO("PVPMy_Sp");
        if(_myMp != null)
        {
            mMyInfo.SpBar = GetGO(_myMp.transform, "Sp_Bar").GetComponent<Image>();
            mMyInfo.SpText = GetGO(_myMp.transform, "Text_Number").GetComponent<Text>();
        }


        //***************************
        //敵人Info
        GameObject _enemyInfo = GetGO("PVPEnemyInfo");
        if (_enemyInfo != null)
        {
            mEnemyInfo.HpBar = GetGO(_enemyInfo.transform, "Hp_Bar").GetComponent<Image>();
            mEnemyInfo.PlayerName = GetGO(_enemyInfo.transform, "Text_name").GetComponent<Text>();
            mEnemyInfo.IconRoot = GetGO(_enemyInfo.transform, "Hero_icon_root");

            IconClass _iconClz = GetTargetIcon();
            if (_iconClz != null)
            {
                mEnemyInfo.PlayerName.text = _iconClz.accNickName;

                Singleton<GlobalIconModule>.Ins.GetPlayerIcon(_iconClz, PlayerIcon.ePlayerIconType.SOCIAL_PIC, delegate (IconClass iRole, PlayerIcon iRoleMainIcon)
                {
                    if (iRoleMainIcon == null)
                        return;

                    Utility.AddChild(iRoleMainIcon.gameObject, mEnemyInfo.IconRoot);
                });
            }
        }

        GameObject _enemyMp = GetGO("PVPEnemy_Sp");
        if (_enemyMp != null)
        {
            mEnemyInfo.SpBar = GetGO(_enemyMp.transform, "Sp_Bar").GetComponent<Image>();
            mEnemyInfo.SpText = GetGO(_enemyMp.transform, "Text_Number").GetComponent<Text>();
        }
    }

    private void InitOtherBtns()
    {
        // A button whose object is not found keeps a null slot and gets no click handler.
        m_Other_Btns = new GameObject[(int)OtherBtn.MAX];
        for (int i = 0; i < m_Other_Btns.Length; i++)
        {
            string _name = ((OtherBtn)i).ToString();

            m_Other_Btns[i] = GetGO(_name);

            if (m_Other_Btns[i] != null)
            {
                // Registers the loop index i with the button, so a click reaches BattleBtnClick as
                // iIndex, which is cast back to OtherBtn.
                m_Other_Btns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, BattleBtnClick);
            }
        }

        //鎖住的按鈕在這一版不用出現
        m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(false);
        // Auto, lock and X1 buttons are hidden first, and the code below decides which of them
        // return.
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_Lock].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);

        // Re-shows the one speed button that matches the stored UI_Speed and applies that speed.
        ShowSpeedBtn(true);
        //本機模式時
        m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(true);

        int _vip = Singleton<PlayerModule>.Ins.vip;
        // With forced auto, auto fight is switched on and the AutoFight, AutoOn and Lock buttons
        // are shown. Clicks on the auto buttons then only show a hint.
        if (IsForceAuto)
        {
            GetBC().AutoFight = true;
            m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
            m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
            m_Other_Btns[(int)OtherBtn.Btn_Lock].gameObject.SetActive(true);
        }
        else
        {
            m_Other_Btns[(int)OtherBtn.Btn_Lock].gameObject.SetActive(false);

            // At or above VipLimit_Auto, the battle keeps its current AutoFight state. Below it,
            // auto is switched off and AutoOn is hidden.
            if (_vip >= VipLimit_Auto)
            {
                m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(GetBC().AutoFight);
            }
            else
            {
                m_Other_Btns[(int)OtherBtn.Btn_AutoFight].gameObject.SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(false);
                Event_AutoFight(false);
            }
        }

        //如果是教學或是競技場，不可以暫停
        if (Singleton<BattleCenter>.Ins.GetIsTurtorial()
            || Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
        {
            m_Other_Btns[(int)OtherBtn.Btn_Pause].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 顯示速度按鈕
    /// </summary>
    private void ShowSpeedBtn(bool iState)
    {
        // All three speed buttons are hidden here. Event_BattleSpeed then shows exactly one of
        // them when iState is true.
        m_Other_Btns[(int)OtherBtn.Btn_X1Speed].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X2Speed].gameObject.SetActive(false);
        m_Other_Btns[(int)OtherBtn.Btn_X4Speed].gameObject.SetActive(false);


        if (iState)
        {
            //取得當下速度
            eBattleSpeed _nowSpeed = Singleton<BattleCenter>.Ins.UI_Speed;

            //如果沒解開，取不到速度資料
            if (_nowSpeed == eBattleSpeed.X2 && Singleton<PlayerModule>.Ins.vip < VipLimit_X2)
            {
                _nowSpeed = eBattleSpeed.X1;
            }
            else if (_nowSpeed == eBattleSpeed.X4 && Singleton<PlayerModule>.Ins.vip < VipLimit_X4)
            {
                _nowSpeed = eBattleSpeed.X1;
            }

            //初始化速度顯示
            if (_nowSpeed == eBattleSpeed.X1 || _nowSpeed == eBattleSpeed.X2 || _nowSpeed == eBattleSpeed.X4)
            {
                // Event_BattleSpeed moves to the speed after the button it receives, so each case
                // passes the button one step before the wanted speed: X4 passes Btn_X2Speed, X2
                // passes Btn_X1Speed, and X1 passes Btn_X4Speed.
                if (_nowSpeed == eBattleSpeed.X4)
                {
                    Event_BattleSpeed(OtherBtn.Btn_X2Speed);
                }
                else if (_nowSpeed == eBattleSpeed.X2)
                {
                    Event_BattleSpeed(OtherBtn.Btn_X1Speed);
                }
                else
                {
                    Event_BattleSpeed(OtherBtn.Btn_X4Speed);
                }
            }
        }
        //關閉
        else
        {
            //強制改回x1
            GetBC().BattleUIRunSpeed = mGameSpeed1;
        }
    }

    /// <summary>
    /// 戰鬥時間 (更改成192、191字樣)
    /// </summary>
    private void UpdateBattleTime()
    {
        // The label is written only when the string changes, so unchanged seconds cost no text
        // update.
        if(mTimeStr.Equals(GetBattleTimeForBattle()) == false)
        {
            mTimeStr = GetBattleTimeForBattle();
            Text_Time.text = mTimeStr;
        }
    }

    /// <summary>
    /// 取得戰鬥時間給戰鬥用的
    /// </summary>
    private string GetBattleTimeForBattle()
    {
        // Remaining time is the limit minus elapsed time, clamped at 0. For example, a limit of
        // 180 with 200 elapsed shows "0".
        float _battleTime = GetBC().battleLimitTime - GetBC().GetBattleTime();
        if (_battleTime < 0)
            _battleTime = 0;

        return BattleFormula.FloatToInt(_battleTime).ToString();
    }

    /// <summary>
    /// 更新上方Info的狀態
    /// </summary>
    private void RefreshTopInfo()
    {
        RefreshTopInfo(mMyInfo, m_MyPlayers);
        RefreshTopInfo(mEnemyInfo, m_EnemyPlayers);
    }

    /// <summary>
    /// The HP fill comes from BattleCenter.GetHpRate over the side's whole actor array. The SP part
    /// uses only the first actor, and only to learn which team's mana to read.
    /// </summary>
    private void RefreshTopInfo( PVP_Info iInfo, Actor[] iActors)
    {
        if(iInfo.HpBar != null)
        {
            SetImageFillment(iInfo.HpBar, Singleton<BattleCenter>.Ins.GetHpRate(iActors), false);
        }
        if (iInfo.SpBar != null && iInfo.SpText != null && iActors[0] != null)
        {
            //設定_玩家或怪物Tag
            eBattleTeam _thisActorTeamType = iActors[0].actorData.TeamType;

            float _setValue = 1;
            int _intText = 0;
            // Below max, the bar shows the fractional part of mana and the text shows its whole
            // part via FloatToInt; for example, mana 3.4 fills 0.4 of the bar. At max, the bar is
            // shown full.
            if (Singleton<ActorController>.Ins.IsMaxMana(_thisActorTeamType) == false)
            {
                _setValue = Singleton<ActorController>.Ins.GetNowManaByCost(_thisActorTeamType) % 1;

                _intText = (BattleFormula.FloatToInt(Singleton<ActorController>.Ins.GetNowManaByCost(_thisActorTeamType)));
            }
            else
            {
                //沒有小數計算
                _setValue = 1;
                _intText = (BattleFormula.FloatToInt(Singleton<ActorController>.Ins.GetNowManaByCost(_thisActorTeamType)));
            }

            SetImageFillment(iInfo.SpBar, _setValue, false);

            // The text is reassigned only when the number changes.
            if (iInfo.SpText.text != _intText.ToString())
            {
                iInfo.SpText.text = _intText.ToString();
            }
        }
    }



    //如果有需要顯示下一個致命技的話提示
    private void Refresh_EnemySpellTip()
    {
        // Selects, among living enemies in Spell state whose current skill has a remind text that
        // is neither empty nor "-1", the one with the largest NeedToSpellTime. _time starts at 0,
        // so only positive times count; for example, enemies at 1.2 and 2.5 show the remind text
        // of the one at 2.5.
        bool _isNeedShow = false;
        string _notetip = string.Empty;
        float _time = 0;

        for (int i = 0; i < m_EnemyPlayers.Length; i++)
        {
            //如果死亡，則不計算
            if (m_EnemyPlayers[i].IsDead == true)
                continue;

            SkillData_Catch _spellSkill = m_EnemyPlayers[i].GetNowUseSkillData();


            //有頓帧提示
            if (_spellSkill != null
                && _spellSkill.remind != "-1" && _spellSkill.remind.Length > 0
                && m_EnemyPlayers[i].GetActorState() == eActorState.Spell
                && m_EnemyPlayers[i] != null
                && _spellSkill != null
                && m_EnemyPlayers[i].NeedToSpellTime > _time)
            {
                _time = m_EnemyPlayers[i].NeedToSpellTime;
                _notetip = _spellSkill.remind;
                _isNeedShow = true;
            }
        }

        //顯示出來
        if (_isNeedShow == true)
        {
            // The warning is shown or stopped on every frame, so it disappears as soon as no enemy
            // qualifies.
            ShowSkillDeadlyModInfo(_notetip, _time);
        }
        else
        {
            StopShowSkillDeadlyModInfo();
        }
    }

    /// <summary>
    /// 其他按鈕
    /// </summary>
    private void BattleBtnClick(bool iBtnStatus, int iIndex)
    {
        // Clicks are ignored outside an active battle and while awakening is in use.
        if (Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.AfterBattle || Singleton<BattleCenter>.Ins.GetBattleState() == BattleState.None)
        {
            return;
        }

        //如果開始獎勵
        if (Singleton<BattleCenter>.Ins.GetIsUseAwake())
        {
            return;
        }

        switch ((OtherBtn)iIndex)
        {
            case OtherBtn.Btn_Pause:                   //暫停
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                // The click sound still plays, but pausing is refused in WuDouPVP.
                if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.WuDouPVP)
                    return;    //PVP不可暫停

                Event_Pause(true);
                break;

            case OtherBtn.Btn_AutoFight:                //自動戰鬥開關

                //跳出提示，確定停止PVP自動發動
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                // The AutoFight button turns auto on, and AutoOn, shown only while auto is on,
                // turns it off. Both refuse with a hint when auto is forced, or when vip is below
                // VipLimit_Auto unless IsTool.
                if (IsForceAuto)
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.message_wuduoPVP_ForceAuto));
                    return;
                }

                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && GetBC().IsTool() == false)
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
                    return;
                }

                //關閉，停止PVP自動發動
                Event_AutoFight(true);
                break;

            case OtherBtn.Btn_AutoOn:                   //自動戰鬥開關
                //跳出提示，確定停止PVP自動發動
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                if (IsForceAuto)
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.message_wuduoPVP_ForceAuto));
                    return;
                }

                if (Singleton<PlayerModule>.Ins.vip < VipLimit_Auto && GetBC().IsTool() == false)
                {
                    HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_Auto.ToString()));
                    return;
                }

                //關閉，開始PVP自動發動
                Event_AutoFight(false);
                break;

            case OtherBtn.Btn_X1Speed:
            case OtherBtn.Btn_X2Speed:
            case OtherBtn.Btn_X4Speed:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                // The X1 button leads to the second speed and needs VipLimit_X2. Without
                // VipLimit_X4, the X2 button is handled as the X4 button, so the cycle skips X4
                // and wraps back to X1.
                if (iIndex == (int)OtherBtn.Btn_X1Speed)
                {
                    if (Singleton<PlayerModule>.Ins.vip < VipLimit_X2 && GetBC().IsTool() == false)
                    {
                        HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_vip_not_enough_lv), VipLimit_X2.ToString()));
                        return;
                    }
                }
                if (iIndex == (int)OtherBtn.Btn_X2Speed && Singleton<PlayerModule>.Ins.vip < VipLimit_X4 && GetBC().IsTool() == false)
                {
                    // GetHashCode on an int-based enum yields its underlying value, so this is the
                    // Btn_X4Speed index.
                    iIndex = OtherBtn.Btn_X4Speed.GetHashCode();
                }
                Event_BattleSpeed((OtherBtn)iIndex);
                break;

            case OtherBtn.Btn_Continue:                   //繼續
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                Event_Pause(false);
                break;

            case OtherBtn.Btn_Back:                    //回村莊
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                // Leaves the battle through OnBtnClearEvent with the DoAgain back type.
                OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType.DoAgain);
                break;
        }

    }

    /// <summary>
    /// 按按鈕關閉
    /// </summary>
    private void OnBtnClearEvent(BattleResult_UIView.eBattleResultBackType iType)
    {
        // Pauses the battle, resets the time scale to the base speed and shows loading before the
        // dismiss. Once the dismiss finishes, loading is hidden, the view is destroyed and battle
        // assets are cleared with the given type.
        GetBC().SetIsPause(true);
        GetBC().SetTimeScale(mGameSpeed1, false);
        Singleton<LoadingViewModule>.Ins.Loading(true);
        OnUIDismiss(delegate ()
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);

            DesrtoyUIView_MySelf();
            GetBC().ClearAsset(iType);
        });
    }

    /// <summary>
    /// 暫停
    /// </summary>
    private void Event_Pause(bool iPause)
    {
        // Pausing sets the time scale to 0 and hides MaskOfMove. Resuming restores
        // BattleUIRunSpeed and then clears the battle pause flag.
        m_PausePage_Root.SetActive(iPause);
        if (iPause)
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(false);
            }
            GetBC().SetTimeScale(0, true);
        }
        else
        {
            if (MaskOfMove != null)
            {
                MaskOfMove.SetActive(true);
            }

            //避免顯示怪在平移中
            GetBC().SetTimeScale(GetBC().BattleUIRunSpeed, true);
            GetBC().SetIsPause(false);
        }
    }

    /// <summary>
    /// 開關自動戰鬥
    /// </summary>
    private void Event_AutoFight(bool iOpen)
    {
        // The AutoOn button's visibility always mirrors the auto fight flag set here.
        GetBC().AutoFight = iOpen;
        m_Other_Btns[(int)OtherBtn.Btn_AutoOn].gameObject.SetActive(iOpen);
    }

    /// <summary>
    /// 戰鬥速度
    /// </summary>
    private void Event_BattleSpeed(OtherBtn iBtnName)
    {
        // Each case sets both the time scale and UI_Speed, and ShowSpeedBtn reads UI_Speed back at
        // the next init to restore the same speed.
        switch (iBtnName)
        {
            //切換x2速料
            case OtherBtn.Btn_X1Speed:
                GetBC().SetTimeScale(mGameSpeed2, true);

                //假如為Local本機
                Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X2;

                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
            //切換x4速料
            case OtherBtn.Btn_X2Speed:
                //read cs Set_TimeScale
                GetBC().SetTimeScale(mGameSpeed3, true);

                //假如為Local本機
                Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X4;
                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(true);
                break;

            //切換x1速料
            case OtherBtn.Btn_X4Speed:
                //read cs Set_TimeScale
                GetBC().SetTimeScale(mGameSpeed1, true);

                //假如為Local本機
                Singleton<BattleCenter>.Ins.UI_Speed = eBattleSpeed.X1;

                m_Other_Btns[(int)OtherBtn.Btn_X1Speed].SetActive(true);
                m_Other_Btns[(int)OtherBtn.Btn_X2Speed].SetActive(false);
                m_Other_Btns[(int)OtherBtn.Btn_X4Speed].SetActive(false);
                break;
        }
    }

    //戰鬥結束時關閉此UI
    private void EndBattleWantToDo()
    {
        // Registered through AddEndBattleEvent in InitBase.
        DesrtoyUIView_MySelf();
    }

    //******************************************************************
    //有 連線 End
}
