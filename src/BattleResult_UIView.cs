/*
 * Shows the end-of-battle result screen and animates how much experience each team member gained.
 * OpenPVEResult is the entry point. SetIsTorturial and SetBonuData must be called before it,
 * because the flag and the bonus both change its path. It fills the hero slots through
 * SetRoleIconData and then starts the RoleIconUIUpdate coroutine. That coroutine waits until the
 * asynchronously created icons have registered in m_RoleMainIcon, then counts each role's
 * experience up frame by frame. If a map bonus was set, it finally plays a gift animation and
 * hands over to the reward screens. The buttons route through ResultBtnClick, which closes the
 * view and tells BattleCenter where to go next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BattleResult_UIView : BattleResult_BaseUIView
{
    /// <summary>
    /// Used both as the child object name looked up under each hero slot and as the animator state
    /// played on it.
    /// </summary>
    private const string anima_LevelUp = "ResultLevelUp";

    GameObject m_battleResultUI;
    Text m_playerExp;
    Text m_playerCoin;
    Text m_clearTime;
    Animator m_starAnim;

    BattleResultModule m_dataModule;
    /// <summary>
    /// The indices are fixed by Awake: 0 info, 1 leave, 2 replay, 3 next. Indices 1 to 3 double as
    /// eBattleResultBackType values in ResultBtnClick.
    /// </summary>
    GameObject[] m_resultBtn = new GameObject[4];
    GameObject[] m_resultHero = new GameObject[5];
    GameObject ItemDataChild;
    GameObject m_scrollRectObj;

    /// <summary>
    /// Keyed by roleMainID and filled from the icon module's callbacks in SetRoleIconData. Its
    /// Count is what RoleIconUIUpdate polls to know that the icons exist.
    /// </summary>
    private Dictionary<int, RoleMainIcon> m_RoleMainIcon = new Dictionary<int, RoleMainIcon>();
    private Text[] m_starCondition = new Text[3];

    /// <summary>
    /// Parallel to m_starCondition: entry i is the star animator played when condition i is
    /// complete.
    /// </summary>
    Animator[] m_starAnimaPersonal = new Animator[3];

    GameObject m_StarLightingBackground;

    Text RankText;

    Animator LvUpAnimator;

    /// <summary>
    /// Non-null means a map bonus follows the result. The loading overlay then stays up until the
    /// experience animation ends, and the gift sequence runs afterwards.
    /// </summary>
    ReceiveMapBonusRes mMapBonus;

    bool mIsTorturial = false;
    Text mAutoBattleTip;

    public BattleResult_UIView() { }

    /// <summary>
    /// The numeric values of BackToMap, DoAgain and GoNext equal the button indices 1 to 3, so
    /// ResultBtnClick can cast its index directly to this enum.
    /// </summary>
    public enum eBattleResultBackType
    {
        None = -1,
        BackToMap = 1,
        DoAgain = 2,
        GoNext = 3,
        Torturial = 4
    }

    public override void OnCreateUISend(params object[] iObjects) { }
    public override void OnDirectlyCloseThisUI() { UnityEngine.Object.Destroy(this.gameObject); }
    public override void OnUIMessage(params object[] iObject) { }
    /// <summary>
    /// Refreshing the view recolours the star conditions again, which also replays the star sound
    /// effect.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) { SetSectionStarStatic(); }
    public override void OnEscKeyCalled() { }

    void Awake()
    {
        // Looks up every widget by name once. Lookups whose parent group is missing leave the
        // field null, and the rest of the class checks many of these for null before use.
        m_battleResultUI = GetGO("BattleResult_Main");
        mAutoBattleTip = GetGO("Text_Tip").GetComponent<Text>();

        GameObject _itemRoot = GetGO("Item");

        if (_itemRoot != null)
        {
            ItemDataChild = GetGO(_itemRoot.transform, "list");
            m_scrollRectObj = GetGO(_itemRoot.transform, "content");
        }

        GameObject _top = GetGO("Top");
        if (_top != null)
        {
            GameObject _exp = GetGO(_top.transform, "Exp");
            GameObject _coin = GetGO(_top.transform, "Coin");
            GameObject _time = GetGO(_top.transform, "Time");

            if (_exp != null) { m_playerExp = GetGO(_exp.transform, "Text").GetComponent<Text>(); }
            if (_coin != null) { m_playerCoin = GetGO(_coin.transform, "Text").GetComponent<Text>(); }
            if (_time != null) { m_clearTime = GetGO(_time.transform, "Text").GetComponent<Text>(); }

            RankText = GetGO("RankText").GetComponent<Text>();
            if (RankText != null)
            {
                RankText.text = Singleton<PlayerModule>.Ins.lv.ToString();
            }
            LvUpAnimator = _top.GetComponent<Animator>();
        }

        m_resultBtn[0] = GetGO("Btn_info");
        m_resultBtn[1] = GetGO("Btn_Leave");
        m_resultBtn[2] = GetGO("Btn_Replay");
        m_resultBtn[3] = GetGO("Btn_Next");

        GameObject _condition = GetGO("Condition");
        if (_condition != null)
        {
            m_starCondition[0] = GetGO("Text1").GetComponent<Text>();
            m_starCondition[1] = GetGO("Text2").GetComponent<Text>();
            m_starCondition[2] = GetGO("Text3").GetComponent<Text>();
        }

        GameObject _starAnima1st = GetGO("Anima_Level_ALL_Star1");
        if (_starAnima1st != null) { m_starAnimaPersonal[0] = GetGO(_starAnima1st.transform, "AnimaStar").GetComponent<Animator>(); }

        GameObject _starAnima2st = GetGO("Anima_Level_ALL_Star2");
        if (_starAnima2st != null) { m_starAnimaPersonal[1] = GetGO(_starAnima2st.transform, "AnimaStar").GetComponent<Animator>(); }

        GameObject _starAnima3st = GetGO("Anima_Level_ALL_Star3");
        if (_starAnima3st != null) { m_starAnimaPersonal[2] = GetGO(_starAnima3st.transform, "AnimaStar").GetComponent<Animator>(); }

        m_resultHero[0] = GetGO("Hero1");
        m_resultHero[1] = GetGO("Hero2");
        m_resultHero[2] = GetGO("Hero3");
        m_resultHero[3] = GetGO("Hero4");
        m_resultHero[4] = GetGO("Hero5");

        // In auto-fight mode every button only shows the auto-battle hint, so the player cannot
        // leave while the countdown runs. Otherwise each button calls ResultBtnClick with its
        // index as the custom object and an ID formatted as "24_00" to "24_03".
        for (int i = 0; i < m_resultBtn.Length; ++i)
        {
            if (!Singleton<StageModule>.Ins.IsNeedAutoFight)
            {
                m_resultBtn[i].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, ResultBtnClick, string.Format("24_{0:00}", i));
            }
            else 
            {
                m_resultBtn[i].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                {
                    Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
                };
            }
        }
        
        // Set after the loop so the leave button carries this ID in both the normal and the
        // auto-fight branch.
        m_resultBtn[1].GetComponent<BtnClickEvent>().InputID = "24_01";

        // Starts hidden; OpenPVEResult activates it once the data has been filled in.
        m_battleResultUI.SetActive(false);

        m_dataModule = Singleton<BattleResultModule>.Ins;

        GameObject _textNext = GetGO(m_resultBtn[3].transform, "Text");
        ExtendFunction.SetText(_textNext, GetGameText(eGameText.UIPhrase.Stage.next));

        GameObject _textItem = GetGO(GetGO("Item").transform, "Text");
        ExtendFunction.SetText(_textItem, GetGameText(eGameText.UIPhrase.Stage.get_item));

        GameObject _textExp = GetGO(GetGO(GetGO("Hero").transform, "Title").transform, "Text");
        ExtendFunction.SetText(_textExp, GetGameText(eGameText.UIPhrase.Stage.get_exp));

        GameObject _textRank = GetGO("RankName");
        ExtendFunction.SetText(_textRank, GetGameText(eGameText.UIPhrase.Stage.get_rank));
    }

    void Start()
    {
        UIInitEnd();
    }

    public void SetIsTorturial(bool iState)
    {
        mIsTorturial = iState;
    }

    public void SetBonuData(ReceiveMapBonusRes iBonusData)
    {
        mMapBonus = iBonusData;
    }

    /// <summary>
    /// iIsLvUp plays the player rank-up animation, iNowSectionID selects teaching triggers and is
    /// passed to ShowItem, and iUnknowBox is forwarded to ShowItem.
    /// </summary>
    public void OpenPVEResult(bool iIsLvUp = false, int iNowSectionID = -1, UnknowBoxGetNewRole iUnknowBox = null)
    {
        // The overlay turned on here is turned off in one of three places: in the tutorial branch
        // below, at the start of RoleIconUIUpdate when there is no map bonus, or after the
        // experience count-up.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

        //_____________________当完成玩法教學第一階段前置戰斗：時觸發///////////////////////////
        if (iNowSectionID == 102000002)
        {
            // Each of the three section IDs below triggers its own teaching point; any other
            // section triggers none.
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000013);
        }
        //_____________________當完成玩法教學第二階段前置戰斗：時觸發///////////////////////////
        else if (iNowSectionID == 102000012)
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000010);
        }
        //_____________________當完成玩法教學第三階段前置戰斗：時觸發///////////////////////////
        else if (iNowSectionID == 102000052)
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000011);
        }

        if (LvUpAnimator != null && iIsLvUp)
        {
            LvUpAnimator.CrossFade("BattleResultRankUP", 0);
            Singleton<SoundModule>.Ins.PlaySE("se_clearing_player_upgrade");
        }

        RoleMain[] _roleMain = null;
        
        // The tutorial path hides replay and next and builds slots from the player actors instead
        // of the saved team.
        if (mIsTorturial == true)
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            m_resultBtn[2].gameObject.SetActive(false);
            m_resultBtn[3].gameObject.SetActive(false);
            Actor[] loActor = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player);
            
            if (loActor != null)
            {
                int[] _TempRoleExp = new int[9];

                for (int j = 0; j < _TempRoleExp.Length; j++)
                {
                    if (j == 0 || j == 1)
                    {
                        _TempRoleExp[j] = 0;
                    }
                    else
                    {
                        _TempRoleExp[j] = 1;
                    }
                }

                _roleMain = new RoleMain[loActor.Length];

                for (int i = 0; i < m_resultHero.Length; ++i)
                {
                    if (i < loActor.Length)
                    {
                        RoleMain newRole = null;
                        if (i < m_dataModule.RoleListExp.Length && _roleMain[i] != null)
                        {
                            newRole = RPSUtility.Convert.ToRoleExpCstrct(_roleMain[i].RoleMainID, _roleMain[i].StarLv, m_dataModule.RoleListExp[i], _roleMain[i].GetAllSkillLv());
                            newRole.StarLv = m_dataModule.RoleListStarLv[i];
                        }

                        SetRoleIconData(m_resultHero[i], _roleMain[i], newRole, i);
                    }
                    else
                    {
                        SetRoleIconData(m_resultHero[i], null, null, i);
                    }
                }
            }
        }
        else
        {
            // Normal path: the in-use PVE team gives the roles in slot order, and the next button
            // is shown only after a win.
            Team _team = Singleton<TeamModule>.Ins.GetPVE_InUseTeam();
            _roleMain = _team.GetAllMember();
            bool _isWin = Singleton<BattleCenter>.Ins.WinTheBattle;

            m_resultBtn[3].SetActive(_isWin);

            // This loop is bounded by the team size, not by m_resultHero. Each non-null member
            // with an entry in RoleListExp is rebuilt with its stored experience and star level as
            // the "before" state.
            for (int i = 0; i < _roleMain.Length; ++i)
            {
                RoleMain newRole = null;
                if (i < m_dataModule.RoleListExp.Length && _roleMain[i] != null) 
                {
                    newRole = RPSUtility.Convert.ToRoleExpCstrct(_roleMain[i].RoleMainID, _roleMain[i].StarLv, m_dataModule.RoleListExp[i], _roleMain[i].GetAllSkillLv());
                    newRole.StarLv = m_dataModule.RoleListStarLv[i];
                }
                // Slots with a null member still get activated through SetRoleIconData, with both
                // roles null.
                SetRoleIconData(m_resultHero[i], _roleMain[i], newRole, i);
            }
        }
        
        m_battleResultUI.SetActive(true);

        // The whole experience group is hidden when the player earned no experience. The text
        // below is still filled either way.
        if (m_dataModule.PlayerExp == 0) {
            GameObject go = GetGO(this.transform, "Exp_Root");
            go.SetActive(false);
        }

        m_playerExp.text = m_dataModule.PlayerExp.ToString();
        m_playerCoin.text = m_dataModule.PlayerCoin.ToString();
        m_clearTime.text = m_dataModule.Time.ToString();

        // Assumes GetStarConditionText returns at least three entries, one per condition text, in
        // the same order as the stars.
        for (int i = 0; i < m_starCondition.Length; i++)
        {
            m_starCondition[i].text = m_dataModule.GetStarConditionText()[i];
        }

        SetSectionStarStatic();

        // Item, equipment, role and gemstone rewards are laid out by the base class under the item
        // list and scroll content found in Awake.
        ShowItem(ItemDataChild, m_scrollRectObj, "Shred_Root", m_dataModule.GetItems(), m_dataModule.GetEquips(), m_dataModule.GetRoles(), m_dataModule.GetGemstones(), iNowSectionID, iUnknowBox);

        if (_roleMain != null)
        {
            // Runs only when a role array exists, which is always on the normal path. In the
            // tutorial path it requires the player actor list to be non-null.
            StartCoroutine(RoleIconUIUpdate(_roleMain));
        }

        eBattleType _type = Singleton<BattleCenter>.Ins.thisBattleType;

        if (_type == eBattleType.PVE)
        {
            // The auto-fight countdown applies only to the two club area types. When it expires it
            // acts as if the replay button was pressed, passing DoAgain's underlying value, 2.
            if (Singleton<StageModule>.Ins.nowSection.areaID.areaType == StageModule.eSpAreaType.ClubStory.GetHashCode() ||
                Singleton<StageModule>.Ins.nowSection.areaID.areaType == StageModule.eSpAreaType.ClubMaterial.GetHashCode())
            {
                if (Singleton<StageModule>.Ins.IsNeedAutoFight)
                {
                    mAutoBattleTip.gameObject.SetActive(true);
                    Singleton<StageModule>.Ins.StartAutoCountDown(mAutoBattleTip, () =>
                    {
                        ResultBtnClick(true, eBattleResultBackType.DoAgain.GetHashCode());
                    });
                }
                else
                {
                    mAutoBattleTip.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Counts the non-zero entries in Stars and plays the matching one-, two- or three-star sound.
    /// With zero stars every condition text gets the not-complete colour.
    /// </summary>
    private void SetSectionStarStatic() 
    {
        Color _completeColor = Singleton<BattleResultModule>.Ins.CompleteConditionColor;
        Color _nonCompleteColor = Singleton<BattleResultModule>.Ins.NotCompleteConditionColor;

        int _hasStarTimes = 0;
        foreach (int Star in m_dataModule.Stars)
        {
            if (Star != 0)
                ++_hasStarTimes;
        }

        if (_hasStarTimes == 1) { Singleton<SoundModule>.Ins.PlaySE("se_clearing_star_1"); }
        else if (_hasStarTimes == 2) { Singleton<SoundModule>.Ins.PlaySE("se_clearing_star_2"); }
        else if (_hasStarTimes == 3) { Singleton<SoundModule>.Ins.PlaySE("se_clearing_star_3"); }

        if (_hasStarTimes == 0)
        {
            for (int i = 0; i < m_starCondition.Length; ++i)
            {
                if (m_starCondition[i] != null)
                {
                    m_starCondition[i].color = _nonCompleteColor;
                }
            }
        }
        else
        {
            // With at least one star, the complete-condition list is read per index: a value of 1
            // colours that condition as complete and plays its star animator. Any other value uses
            // the not-complete colour. For example, the list [1,0,1] lights stars 1 and 3.
            int[] _listCompleteCondition = m_dataModule.GetCompleteCondition(true).ToArray();

            for (int i = 0; i < m_starCondition.Length; ++i)
            {
                if (m_starCondition[i] != null)
                {
                    if (_listCompleteCondition[i] == 1)
                    {
                        m_starCondition[i].color = _completeColor;
                        m_starAnimaPersonal[i].Play("AnimaStar");
                    }
                    else
                    {
                        m_starCondition[i].color = _nonCompleteColor;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts each role's battle experience up onto its icon. Progress is tracked per serialID,
    /// while icons are looked up by roleMainID.
    /// </summary>
    IEnumerator RoleIconUIUpdate(RoleMain[] iRoles)
    {
        // Without a pending map bonus the overlay is lifted before the count-up starts. With a
        // bonus it stays until the count-up ends.
        if (mMapBonus == null)
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        }
        Animator _rootAnim = m_battleResultUI.GetComponent<Animator>();

        AnimatorClipInfo[] myAnimatorClip = null;

        if (_rootAnim != null)
        {
            // Reads the clip currently playing on layer 0 of the result root so the count-up
            // begins only after the opening animation.
            myAnimatorClip = _rootAnim.GetCurrentAnimatorClipInfo(0);
        }

        if (myAnimatorClip != null && myAnimatorClip.Length > 0)
        {
            // Waits for the clip's length plus one frame's deltaTime. Without an animator or clip
            // it waits a single frame's worth of seconds.
            yield return new WaitForSeconds(myAnimatorClip[0].clip.length + Time.deltaTime);
        }
        else
        {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //1.var Role
        RoleMain[] TempRole = new RoleMain[iRoles.Length];
        // Holds the last level shown for each slot, so a level change during the count-up can be
        // detected and the level-up effect fired once per new level.
        int[] _roleLv = new int[iRoles.Length];

        // Counts the same roles that SetRoleIconData registers an icon for: non-null and inside
        // RoleListExp.
        int _realRoleNum = 0;

        for (int i = 0; i < iRoles.Length; ++i)
        {
            if (iRoles[i] == null || i >= m_dataModule.RoleListExp.Length)
                continue;

            // The starting values are built again from the same RoleListExp and RoleListStarLv
            // entries used for the icons, so the animation starts from the value the icon already
            // shows. As in the opening loop, a slot with no entry in RoleListExp is skipped.
            TempRole[i] = RPSUtility.Convert.ToRoleExpCstrct(iRoles[i].RoleMainID, iRoles[i].StarLv, m_dataModule.RoleListExp[i], iRoles[i].GetAllSkillLv());
            TempRole[i].StarLv = m_dataModule.RoleListStarLv[i];
            _roleLv[i] = TempRole[i].Level;

            ++_realRoleNum;
        }
        //等待UI生成
        while (m_RoleMainIcon.Count < _realRoleNum)
        {
            // Polls once per frame until the icon module callbacks have added at least as many
            // icons as there are counted roles.
            yield return null;
        }

        // Per serialID, these hold the experience added so far, the per-frame step, and whether
        // the role has reached its target.
        Dictionary<int, int> _addTotalExp = new Dictionary<int, int>();
        Dictionary<int, int> _needAddExp = new Dictionary<int, int>();

        Dictionary<int, bool> _addExpFinish = new Dictionary<int, bool>();
        bool _isFinish = false;

        while (!_isFinish)
        {
            //2.開始快速增值
            for (int i = 0; i < iRoles.Length; ++i)
            {
                // Roles without a converted start state never enter the finish dictionary, and the
                // finish check below skips them too.
                if (iRoles[i] == null || TempRole[i] == null)
                    continue;

                if (_addExpFinish.ContainsKey(iRoles[i].serialID) && _addExpFinish[iRoles[i].serialID])
                    continue;

                // The target is the experience gained in battle; a role missing from RoleExp gets
                // 0.
                int _targetExp = m_dataModule.RoleExp.ContainsKey(iRoles[i].serialID) ? m_dataModule.RoleExp[iRoles[i].serialID] : 0;
                if (!_addTotalExp.ContainsKey(iRoles[i].serialID)) 
                {
                    _addTotalExp.Add(iRoles[i].serialID, 0);
                    
                    // The step is about a tenth of the target, with a floor of 1. For a target of
                    // 100 the step is 10, so the role reaches 100 after ten frames. A target of 0
                    // still gets a step of 1.
                    int _add = BattleFormula.FloatToInt((_targetExp / 10f));
                    _add = _add > 0 ? _add : 1;
                    _needAddExp.Add(iRoles[i].serialID, _add);
                }
                

                // The last step is clamped so the total lands exactly on the target. For a target
                // of 25 with a step of 3 (if 2.5 rounds to 3), the ninth frame adds only 1, ending
                // at 25 instead of 27.
                if ((_addTotalExp[iRoles[i].serialID] + _needAddExp[iRoles[i].serialID]) > _targetExp)
                {
                    TempRole[i].Exp += _targetExp - _addTotalExp[iRoles[i].serialID];
                    _addTotalExp[iRoles[i].serialID] = _targetExp;
                }
                else
                {
                    TempRole[i].Exp += _needAddExp[iRoles[i].serialID];
                    _addTotalExp[iRoles[i].serialID] += _needAddExp[iRoles[i].serialID];
                }

                //更新UI
                if (m_RoleMainIcon.ContainsKey(TempRole[i].RoleDataSetting.roleMainID) && TempRole[i].ExpMax > 0)
                {
                    // Refreshes the yellow bar with the progress within the current level. It is
                    // skipped when the icon is not registered or ExpMax is not positive.
                    m_RoleMainIcon[TempRole[i].RoleDataSetting.roleMainID].SetRoleProgressBar_Yellow(TempRole[i].ExpDiff, TempRole[i].ExpMax);
                }

                // A change in the converted role's Level while Exp grows means a level boundary
                // was crossed this frame. The effect plays, the sound fires, and the icon's level
                // text updates.
                if (_roleLv[i] != TempRole[i].Level)
                {
                     //Play Level Up Animation
                    GameObject LevelUp_Anime = GetGO(m_resultHero[i].transform, anima_LevelUp);
                    Animator _lvUpAnim = null;
                    
                    if (LevelUp_Anime != null) 
                    {
                        _lvUpAnim = GetGO(m_resultHero[i].transform, anima_LevelUp).GetComponent<Animator>();
                    }

                    // Stores the new level before playing the effect, so the next frame only fires
                    // again if yet another level is crossed.
                    _roleLv[i] = TempRole[i].Level;
                    if (_lvUpAnim != null) 
                    {
                        _lvUpAnim.gameObject.SetActive(true);
                        _lvUpAnim.Play(anima_LevelUp);
                    }

                    Singleton<SoundModule>.Ins.PlaySE("se_clearing_character_upgrade");

                    if (m_RoleMainIcon.ContainsKey(TempRole[i].RoleDataSetting.roleMainID))
                    {
                        m_RoleMainIcon[TempRole[i].RoleDataSetting.roleMainID].SetRoleLv(TempRole[i].Level);
                    }
                }

                if (!_addExpFinish.ContainsKey(iRoles[i].serialID))
                {
                    // The first pass only creates the flag as false, even when the target is
                    // already reached. A role is marked finished on a later pass, so a target of 0
                    // completes on the second frame.
                    _addExpFinish.Add(iRoles[i].serialID, false);
                }
                else 
                {
                    _addExpFinish[iRoles[i].serialID] = (_addTotalExp[iRoles[i].serialID] == _targetExp);
                }
            }

            yield return null;

            // The loop ends only when every role that has a start state has a flag and all flags
            // are true.
            bool _checkFinish = true;
            
            for (int i = 0; i < iRoles.Length; ++i)
            {
                if (iRoles[i] == null || TempRole[i] == null)
                    continue;
                if (_addExpFinish.ContainsKey(iRoles[i].serialID))
                {
                    if (!_addExpFinish[iRoles[i].serialID])
                    {
                        _checkFinish = false;
                        break;
                    }
                }
                else
                {
                    _checkFinish = false;
                    break;
                }
            }

            if (_checkFinish)
                _isFinish = true;
        }

        // Clears the overlay for the map bonus case; in the other case it was already cleared at
        // the top.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);

        if (mMapBonus != null)
        {
            // The gift prefab is parented under the battle resource root. The delayed reward
            // screen starts only if the prefab contains a GiftOpen_Anima animator, and it waits
            // for that controller's first clip length.
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("Global_GiftOpen", (iGo) =>
            {
                if (iGo != null)
                {
                    iGo.transform.SetParent(Singleton<BattleCenter>.Ins.BattleResRoot);

                    float _delayTime = 0;
                    Animator _animator = GetGO(iGo.transform, "GiftOpen_Anima").GetComponent<Animator>();
                    if (_animator != null)
                    {
                        _delayTime = _animator.runtimeAnimatorController.animationClips[0].length;
                        TeldatiaThread.Start(DelayShowGiftOpen(_delayTime, iGo));
                    }
                }
            });
        }
    }

    /// <summary>
    /// After the gift animation, the gift and this result view are hidden, and the rewards from
    /// mMapBonus are shown.
    /// </summary>
    private IEnumerator DelayShowGiftOpen(float iDelayTime, GameObject iGo)
    {
        yield return new WaitForSeconds(iDelayTime);

        iGo.SetActive(false);
        this.gameObject.SetActive(false);

        GetObjClass _mergeGetObjToOne = mMapBonus.rewardList.GetObjClassMany_to_One();

        // New or repeated roles take the longer path. The win camera is disabled, the merged
        // rewards are written to the data modules, and the new-role presentation runs first. Its
        // callback reactivates this view and the camera, then shows the reward frame with the
        // highlight list.
        if ((_mergeGetObjToOne.roleList != null && _mergeGetObjToOne.roleList.Count > 0) || mMapBonus.repeatRoleID.Count > 0)
        {
            if (Singleton<BattleCenter>.Ins.WinCameraRoot != null)
            {
                Singleton<BattleCenter>.Ins.WinCameraRoot.enabled = false;
            }
            _mergeGetObjToOne.SetToDataModule_ReturnDiff();

            Singleton<GlobalUIModule>.Ins.Congradulate_GetNewRole(mMapBonus.rewardList, mMapBonus.repeatRoleID, (iList_ItemFrameHighlight) =>
            {
                //生成獲得物UI
                this.gameObject.SetActive(true);
                if (Singleton<BattleCenter>.Ins.WinCameraRoot != null)
                {
                    Singleton<BattleCenter>.Ins.WinCameraRoot.enabled = true;
                }
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_mergeGetObjToOne, false, () =>
                    {
                        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                    }, iList_ItemFrameHighlight, GlobalUIModule.eCongratutualType.StageBox);
            });
        }
        else
        {
            // Without role rewards the reward frame is shown directly from a fresh merge, with the
            // second argument set to true and no highlight list. In both paths the frame's
            // callback shows the broadcast.
            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(mMapBonus.rewardList.GetObjClassMany_to_One(), true, () =>
                {
                    Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                }, null, GlobalUIModule.eCongratutualType.StageBox);
        }
    }

    /// <summary>
    /// iOldRole is the converted pre-battle state the icon is built from. iRole only controls
    /// whether the icon is switched to its role type and given the yellow bar. iIndex is not read
    /// here.
    /// </summary>
    private void SetRoleIconData(GameObject iResultHero, RoleMain iRole, RoleMain iOldRole, int iIndex)
    {
        // The slot is activated before the asynchronous icon request, so empty slots are still
        // shown.
        iResultHero.SetActive(true);
        GameObject _heroPic = GetGO(iResultHero.transform, "HeroRoot");
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iOldRole, (iRoleMain, iRoleMainIcon) =>
        {
            if (iRoleMainIcon == null)
                return;
            if (iRole != null)  // 表示經驗有異動 決定是否要顯示黃色經驗條
            {
                iRoleMainIcon.SetIconType_Role(false);
                if (iOldRole != null && iOldRole.ExpMax > 0)
                {
                    iRoleMainIcon.SetRoleProgressBar_Yellow(iOldRole.ExpDiff, iOldRole.ExpMax);
                }
            }
            if (iOldRole != null)
            {
                // Registers the icon under roleMainID for RoleIconUIUpdate. A second slot with the
                // same roleMainID replaces the first entry instead of adding one.
                if (!m_RoleMainIcon.ContainsKey(iOldRole.RoleDataSetting.roleMainID))
                {
                    m_RoleMainIcon.Add(iOldRole.RoleDataSetting.roleMainID, iRoleMainIcon);
                }
                else
                {
                    m_RoleMainIcon[iOldRole.RoleDataSetting.roleMainID] = iRoleMainIcon;
                }
            }

            // The icon is parented under the slot's HeroRoot whenever it was created, even when
            // neither role was given.
            Utility.AddChild(iRoleMainIcon.gameObject, _heroPic);

        });
    }

    /// <summary>
    /// iBtnStatus is not read. Index 0 opens the battle count view and leaves the result open;
    /// indices 1 to 3 close the view and pass their index on as the back type.
    /// </summary>
    private void ResultBtnClick(bool iBtnStatus, int iIndex)
    {
        switch (iIndex)
        {
            case 0:
                m_dataModule.InitBattleCountView();
                break;
            case 1:
            case 2:
            case 3:
                
                OnUIDismiss(() =>
                {
                    //自動戰斗判斷
                    if (iIndex != eBattleResultBackType.DoAgain.GetHashCode())
                    {
                        //非戰斗結算更換章節停止自動戰斗
                        Singleton<StageModule>.Ins.SetAutoFightStatus(false);
                    }

                    // Runs inside the dismiss callback: auto-fight is stopped for every choice
                    // except replay, the view destroys itself, and BattleCenter clears assets for
                    // the chosen destination. Tutorial results always use Torturial, whatever
                    // button was pressed.
                    DesrtoyUIView_MySelf();

                    if (mIsTorturial == false)
                    {
                        Singleton<BattleCenter>.Ins.ClearAsset((eBattleResultBackType)iIndex);
                    }
                    else
                    {
                        Singleton<BattleCenter>.Ins.ClearAsset(eBattleResultBackType.Torturial);
                    }
                });
                break;
        }
    }

    /// <summary>
    /// Clones iTargetObj under iFatherObj, then asynchronously creates the asset iAssetID under the
    /// clone's child named iChildRootName, or under the clone itself if that child is missing.
    /// iCallBack receives the created object. Nothing happens if either object is null.
    /// </summary>
    void AddChildToList(string iAssetID, GameObject iTargetObj, GameObject iFatherObj, string iChildRootName, Action<GameObject> iCallBack)
    {
        GameObject _newInstantiate = null;

        if (iTargetObj != null && iFatherObj != null)
        {
            _newInstantiate = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);

            if (_newInstantiate != null)
            {
                Utility.AddChild(_newInstantiate, iFatherObj);

                GameObject _childRoot = GetGO(_newInstantiate.transform, iChildRootName);
                if (_childRoot == null)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _newInstantiate);
                }
                else
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _childRoot);
                }
            }
        }

    }

    /// <summary>
    /// Clones iTargetObj under iFatherObj and returns the clone's child named iChildRootName,
    /// falling back to the clone itself. It returns null when instantiation yields nothing.
    /// </summary>
    GameObject AddChildToList(GameObject iTargetObj, GameObject iFatherObj, string iChildRootName)
    {
        GameObject _newInstantiate = null;

        _newInstantiate = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);

        if (_newInstantiate != null)
        {
            Utility.AddChild(_newInstantiate, iFatherObj);

            GameObject _childRoot = GetGO(_newInstantiate.transform, iChildRootName);
            if (_childRoot != null)
            {
                return _childRoot;
            }
        }
        return _newInstantiate;
    }
}
