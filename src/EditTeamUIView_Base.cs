/*
 * Builds and drives the team-editing screen that several battle modes share. InitTeamEditGO loads
 * the editor prefab under Fight_team_Root and wires the sort, order, filter and one-touch buttons.
 * It then picks the start button and tips for the current edit type, loads a hidden template
 * RoleMainIcon and only then runs the finish callback. Sorting and filtering change local state
 * and hand control back through the callbacks given at init. Derived views fill one shared loop
 * scroll through the protected content setters and can set up a render-texture camera with
 * per-slot hero HUDs. Most clicks are ignored while mIsLoadingUI is true.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine.UI;

/// <summary>
/// Base view that derived team-edit screens extend. It holds the editor's widget references, the
/// current sort state and the callbacks supplied at init, and it exposes protected helpers for
/// filling rows and HUDs.
/// </summary>
public class EditTeamUIView_Base : MainUIBase
{

    /// <summary>
    /// Page tabs of the world-boss page group. The values index TeamPage, and EnumToStringArray
    /// drops None, so found object 0 is Btn_Friend and found object 1 is Btn_My.
    /// </summary>
    public enum eEditTeam
    {
        None = -1,
        Btn_Friend = 0,
        Btn_My,
    }
    /// <summary>
    /// Twelve names in two halves. The first six are the buttons shown by default and the last six
    /// are their swapped-in twins, so the twin of value i sits at i + 6 (Btn_Fire1 = 0 pairs with
    /// Btn_Fire = 6). Each name is also the GameObject name looked up in InitBaseBtn.
    /// </summary>
    public enum eAttributeFilterBtn
    {
        Btn_Fire1 = 0,
        Btn_earth1,
        Btn_Wind1,
        Btn_Water1,
        Btn_Light1,
        Btn_Dark1,
        Btn_Fire,
        Btn_earth,
        Btn_Wind,
        Btn_Water,
        Btn_Light,
        Btn_Dark
    }
    /// <summary>
    /// Half the enum length: 12 / 2 = 6. It runs as a static initialiser before any instance
    /// exists, so the instance array below is always sized 6 * 2 = 12.
    /// </summary>
    private static int AttributeFilterBtnCount = Enum.GetNames(typeof(eAttributeFilterBtn)).Length/2;
    /// <summary>
    /// Indexed by eAttributeFilterBtn value and filled in InitBaseBtn. An entry stays null when no
    /// object with that name is found.
    /// </summary>
    private GameObject[] Btn_AttributeFilter = new GameObject[AttributeFilterBtnCount * 2];
    private GameObject mBaseRootGo;
    /// <summary>
    /// Asset ID of the editor prefab that InitTeamEditGO instantiates and parents under
    /// Fight_team_Root.
    /// </summary>
    private const string TeamEdit_AssetID = "Fight_team_Anime_old_0723";

    #region Editer UI

    private Text mNowConditionText;
    private GameObject mDownImage;
    private GameObject mUpImage;
    private GameObject mConditionRoot;
    /// <summary>
    /// Five cloned rows of the sort list. A row's index is cast straight to eSequenceCondition, so
    /// the labels InitSortType gives rows 0 to 4 (Rear, LV, FightingPower, Quality, Star) only
    /// match when the enum's numbers follow that order.
    /// </summary>
    private GameObject[] mSelectConditionGo;
    /// <summary>
    /// Recycling list shared by the hero and friend content setters. It is added to the FriendMask
    /// object in CheckNowUseEditType and stays null until then, which the setters check.
    /// </summary>
    private LoopVerticalScrollRect mTeamLoopScroll;
    private GameObject mHeroListCopy;
    private GameObject mWorldBoss_Tip;     //世界王_提示
    private GameObject mNormal_Tip;
    private GameObject mOneTouch_Btn;
    /// <summary>
    /// Hidden template icon, loaded last in InitTeamEditGO. When it exists, the content setters
    /// clone it; otherwise they request an icon from GlobalIconModule.
    /// </summary>
    private RoleMainIcon m_commandRoleMainIcon;

    /// <summary>
    /// Indices into a row's InfoContents array. Max is a count marker, not a child.
    /// </summary>
    public enum eInfoContent
    { 
        None = -1,
        Image_Btn = 0,     
        Icon_Root,          
        FigthText,
        FightNumText,
        nameText,		    
        Sex_Root,	
        attackType_Root,
        Reco,
        ChoiceButton,
        Max
    }

    /// <summary>
    /// Row component that caches selection, in-team, dead and green-bar state, because the icon
    /// arrives asynchronously after the row is set up. Assigning Icon replays the cached state onto
    /// the new icon. Each Set method stores first and forwards immediately when an icon is already
    /// present.
    /// </summary>
    public class MyHeroBaseUI : MonoBehaviour
    {
        private RoleMainIcon mIcon;
        public GameObject FatherGo;
        /// <summary>
        /// Indexed by eInfoContent. The setters null-check Reco, Sex_Root and Icon_Root before use
        /// but read nameText, FightNumText and attackType_Root directly.
        /// </summary>
        public GameObject[] InfoContents;

        private bool mIsSelect = false;
        private bool mIsTeamStatus = false;
        private bool mIsDead = false;
        /// <summary>
        /// -1 means unset. The Icon setter replays only values above zero, so a stored 0 is not
        /// pushed to a newly assigned icon. SetGreenPercent forwards any value to an icon that
        /// already exists.
        /// </summary>
        private float mGreenPercent = -1;
        public RoleMainIcon Icon
        {
            // Only true flags and a positive percent are replayed, so false states are not applied
            // to the incoming icon. A null value still overwrites the stored icon before the error
            // is logged.
            set
            {
                mIcon = value;
                if (mIcon != null)
                {
                    if (mIsSelect)
                    {
                        mIcon.SetCheckStatus(true);
                    }
                    if (mIsTeamStatus)
                    {
                        mIcon.SetInTeamStatus(true);
                    }
                    if (mGreenPercent > 0)
                    {
                        mIcon.SetRoleProgressBar_Green(mGreenPercent);
                    }
                    if (mIsDead)
                    {
                        mIcon.SetDieStatus(true);
                    }
                    mIcon.LongPressEnterLibary();
                }
                else
                {
                    Debug.LogError("RoleMainIcon == NULL~!!");
                }
            }
            get
            {
                return mIcon;
            }
        }

        public bool IsSelect
        {
            get 
            {
                return mIsSelect;
            }
        }
        /// <summary>
        /// The flag is stored even without an icon, so it survives until the Icon setter replays
        /// it.
        /// </summary>
        public void SetIsSelect(bool iStatus)
        {
            mIsSelect = iStatus;
            if (mIcon != null)
                mIcon.SetCheckStatus(mIsSelect);
        }

        public bool IsTeamStatus
        {
            get
            {
                return mIsTeamStatus;
            }
        }
        public void SetTeamStatus(bool iStatus)
        {
            mIsTeamStatus = iStatus;
            if (mIcon != null)
                mIcon.SetInTeamStatus(iStatus);
        }

        /// <summary>
        /// A value set before the icon exists is replayed later only if it is above zero.
        /// </summary>
        public void SetGreenPercent(float iValue)
        {
            mGreenPercent = iValue;
            if (mIcon != null)
                mIcon.SetRoleProgressBar_Green(mGreenPercent);
        }

        public bool IsDead
        {
            get
            {
                return mIsDead;
            }
        }
        public void SetDead(bool iStatus)
        {
            mIsDead = iStatus;
            if (mIcon != null)
                mIcon.SetDieStatus(mIsDead);
        }
    }
    /// <summary>
    /// Row for one of the player's heroes. SetInfoContent reads RoleMain for name, icon and click
    /// payload (serialID) and shows FightPower as given.
    /// </summary>
    public class MyHeroMember : MyHeroBaseUI
    {
        public RoleMain RoleMain;
        public int FightPower;
    }

    /// <summary>
    /// Row for a friend entry. SetFriInfoContent shows FriendData's account nickname and Power,
    /// builds icons from RoleMain, and sends FriendData.playerID on icon click.
    /// </summary>
    public class FriendMember : MyHeroBaseUI
    {
        public WorldBossInvitedClass FriendData;
        public int Power;
        public RoleMain RoleMain;
    }

    /// <summary>
    /// Filled only by WorldBossType_Handle and indexed by eEditTeam, so page handling works only in
    /// that mode.
    /// </summary>
    private GameObject[] TeamPage;
    /// <summary>
    /// Starts at Btn_Friend, the enum's zero value, until a page click records another page.
    /// </summary>
    private eEditTeam mNowPage;
    /// <summary>
    /// Optional. It is invoked with the new page after each accepted world-boss tab click.
    /// </summary>
    private Action<eEditTeam> TeamPageClick;

    #endregion

    #region 資料設定
    //排序

    private Action mSortChange;
    /// <summary>
    /// Invoked by the filter button. The owner decides what filtering means.
    /// </summary>
    private Action mFilterChange;
    /// <summary>
    /// Target of every start button and of the auto-fight countdown, always reached through
    /// ExecuteStartClick.
    /// </summary>
    private Action mStartClick;
    /// <summary>
    /// Receives the sorted list from quickAttributeFilter. When it is null at init, InitBaseBtn
    /// hides all attribute buttons.
    /// </summary>
    private Action<List<RoleMain>> mSetRoleTeamInfo;
    /// <summary>
    /// Reset to FightingPower and Down on every InitTeamEditGO. Both are read by
    /// quickAttributeFilter and exposed to derived views for their own sorting.
    /// </summary>
    private eSequenceCondition mNowCondition = eSequenceCondition.FightingPower;
    private eSequenceOrder mNowOrder = eSequenceOrder.Down;
    /// <summary>
    /// Chooses the mode handler in UseNowType. It stays None until InitTeamEditGO stores the
    /// caller's type.
    /// </summary>
    private eEditTeamType mNowEditType = eEditTeamType.None;

    //編隊
    private const int MaxRoleCount = 10;
    /// <summary>
    /// Captured once when the view is constructed and used by InitMapGo.
    /// </summary>
    private BattleMapSystem mBattleMapSys = Singleton<BattleMapSystem>.Ins;
    private bool mIsEditMode = false;
    public bool IsEditMode
    {
        get
        {
            return mIsEditMode;
        }
    }
    /// <summary>
    /// While true, the one-touch, filter, order, sort-row and page clicks return early.
    /// InitTeamEditGO, OnUpdateUI and ResetLoadingUIStatus set it back to false.
    /// </summary>
    private bool mIsLoadingUI = false;


    #endregion

    public override void OnCreateUISend(params object[] iObject) { }

    public override void OnDirectlyCloseThisUI() { }

    /// <summary>
    /// The view destroys itself only from the dismiss callback, so it stays alive until OnUIDismiss
    /// invokes it.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnUIDismiss(() =>
        {
			DesrtoyUIView_MySelf ();
        });
    }

    public override void OnUIMessage(params object[] iObject) { }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        // Re-enables clicks when the view is refreshed, before global settings are reapplied in
        // the OnUpdate state.
        ResetLoadingUIStatus();
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
    }

    public eSequenceCondition NowCondition
    {
        get
        {
            return mNowCondition;
        }
    }
    public eSequenceOrder NowOrder 
    {
        get
        {
            return mNowOrder;
        }
    }

    public LoopVerticalScrollRect TeamLoopScroll
    {
        get
        {
            return mTeamLoopScroll;
        }
    }

    public eEditTeam NowPage
    {
        get
        {
            return mNowPage;
        }
    }

    public void ResetLoadingUIStatus()
    {
        mIsLoadingUI = false;
    }

    /// <summary>
    /// Single start entry shared by every mode's start button, the world-boss purchase completion
    /// and the auto-fight countdown. With no start callback they all do nothing.
    /// </summary>
    void ExecuteStartClick()
    {
        if (mStartClick != null)
            mStartClick();
    }

    /// <summary>
    /// Starts the stage module's countdown on iText with ExecuteStartClick as its end action, but
    /// only when auto fight is pending. Otherwise it does nothing.
    /// </summary>
    protected void CheckIsNeedAuto(Text iText)
    {
        bool mIsNeedAuto = Singleton<StageModule>.Ins.IsNeedAutoFight;

        if (mIsNeedAuto == true)
        {
            Singleton<StageModule>.Ins.StartAutoCountDown(iText, ExecuteStartClick);
        }
    }

    #region 操作開始
    /// <summary>
    /// Must run before the other setup here. It stores the callbacks, resets the sort state and
    /// loads the editor prefab asynchronously. If Fight_team_Root is missing, or the prefab comes
    /// back null, nothing is wired and iFinish never runs. Callers should wait for iFinish before
    /// filling content, because the template icon and the loop scroll exist only by then.
    /// </summary>
    public void InitTeamEditGO(Action iFinish, eEditTeamType iEditType, Action iSortChange, Action iFilterChange,  Action iStartBtnClick, Action<List<RoleMain>> iSetRoleTeamInfo, Action<eEditTeam> iClickTeamPage = null, Action iAutoTeam = null, Action iOpenEditMode = null)
    {
        // Auto fight is switched off on every init, even when the root lookup then fails.
        Singleton<StageModule>.Ins.SetAutoFightStatus(false);
        GameObject _teamRoot = GetGO("Fight_team_Root");
        // Cleared before the root check, so clicks are accepted again even if the init stops
        // early.
        mIsLoadingUI = false;
        if (_teamRoot == null)
        {
            return;
        }
        mNowEditType = iEditType;
        TeamPageClick = iClickTeamPage;
        mSortChange = iSortChange;
        mFilterChange = iFilterChange;
        mStartClick = iStartBtnClick;
        mSetRoleTeamInfo = iSetRoleTeamInfo;
        mNowCondition = eSequenceCondition.FightingPower;
        mNowOrder = eSequenceOrder.Down;

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(TeamEdit_AssetID, (iGO) =>
        {
            if (iGO != null)
			{
				// Inside the load callback the order matters. The button lookups below search
				// under the prefab, so it must be parented first.
				Utility.AddChild(iGO, _teamRoot, false);

                //一鍵設定
				mOneTouch_Btn = GetGO(_teamRoot.transform, "OneTouch_Btn");
				ExtendFunction.SetText(GetGO(mOneTouch_Btn.transform, "OneTouchText"), eGameText.UIPhrase.CharacterGrowth.one_key_to_team);
			    //升降級
				ExtendFunction.SetText(GetGO(iGO.transform, "DownText"), eGameText.UIPhrase.Global.sort_descend);
				ExtendFunction.SetText(GetGO(iGO.transform, "UpText"), eGameText.UIPhrase.Global.sort_rise);
				//過濾
				ExtendFunction.SetText(GetGO(iGO.transform, "SelectText"), eGameText.UIPhrase.CharacterGrowth.sift);

                

				//一鍵自動組隊
                if (iAutoTeam == null)
                {
                    // Without an auto-team callback the one-touch button is hidden and keeps
                    // whatever handler it had.
                    mOneTouch_Btn.SetActive(false);
                }
                else
                {
                    mOneTouch_Btn.SetActive(true);
                    // A handler is attached only when the button has no BtnClickEvent yet. A later
                    // init therefore keeps the closure, and the iAutoTeam it captured, from the
                    // first init.
                    if (mOneTouch_Btn.GetComponent<BtnClickEvent>() == null)
                    {
                        ExtendFunction.GetorAddComponent<BtnClickEvent>(mOneTouch_Btn).OnBtnClickCall = () =>
						{
                            if (mIsLoadingUI == true)
                                return;
							if (iAutoTeam != null)
								iAutoTeam();
						};
                    }
                    mOneTouch_Btn.GetComponent<BtnClickEvent>().InputID = "26_06";
                }

                
                // Stored before the mode handler runs, because CheckNowUseEditType and every
                // *_Handle method search under mBaseRootGo.
                mBaseRootGo = iGO;
				// InitBaseBtn must run before InitSortType, since SetSequenceCondition at the end
				// of InitSortType writes to mNowConditionText.
				InitBaseBtn(iGO);
				InitSortType(iGO);
                CheckNowUseEditType();
                
                // The template icon is parented hidden under the editor prefab, with RoleMainIcon
                // added if the prefab lacks it. iFinish runs only here, after everything above is
                // wired.
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("RoleMainIcon", (go) =>
				{
					m_commandRoleMainIcon = go.GetorAddComponent<RoleMainIcon>();
                    go.gameObject.SetActive(false);
					Utility.AddChild(go.gameObject, iGO, false);
					if (iFinish != null)
					{
						iFinish();
					}
				}, false);
            }
        });
    }

    /// <summary>
    /// Looks up the fixed widgets by name and binds their click handlers. The tips and attribute
    /// buttons use the one-argument GetGO rather than a search under iGo.
    /// </summary>
    private void InitBaseBtn(GameObject iGo)
    {
        if (iGo == null)
            return;

        //我的英雄
        GameObject _selectBtn = GetGO(iGo.transform, "Select_Btn");
        _selectBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = SelectBtn_Click;
        //排序條件按鈕
        GameObject _rank = GetGO(iGo.transform, "Soring_Condition");
        mNowConditionText = GetGO(_rank.transform, "Text").GetComponent<Text>();
        _rank.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ConditionBtn_Click;

        //升降指令
        GameObject _order = GetGO(iGo.transform, "Soring_Order");
        mDownImage = GetGO(_order.transform, "DownImage");
        mUpImage = GetGO(_order.transform, "UpImage");
        _order.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OrderBtn_Click;
        //世界王
        mWorldBoss_Tip = GetGO("World_Tip");
        ExtendFunction.SetText(GetGO(mWorldBoss_Tip.transform, "InfoText"), eGameText.UIPhrase.Team.tip_worldBossTip);
        //其他
        mNormal_Tip = GetGO("Normal_Tip");
        ExtendFunction.SetText(GetGO(mNormal_Tip.transform, "InfoText"), eGameText.UIPhrase.Team.tip_normalTip);

        // Without mSetRoleTeamInfo all twelve buttons are hidden, since quickAttributeFilter sends
        // its result there. Otherwise the first six show and the last six start hidden, and each
        // button is tagged with its own enum value as the click payload.
        foreach (eAttributeFilterBtn item in Enum.GetValues(typeof(eAttributeFilterBtn)))
        {
            Btn_AttributeFilter[(int)item] = GetGO(item.ToString());
            if (mSetRoleTeamInfo == null)
            {
                // Hidden when no team-info callback was given. A missing button object is skipped.
                if (Btn_AttributeFilter[(int)item] != null)
                    Btn_AttributeFilter[(int)item].SetActive(false);
            }
            else if (Btn_AttributeFilter[(int)item]!=null)
            {
                // Example: Btn_Water1 (3) is shown because 3 < 6, and Btn_Water (9) is hidden.
                Btn_AttributeFilter[(int)item].SetActive((int)item< AttributeFilterBtnCount);
                Btn_AttributeFilter[(int)item].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)item, AttributesFilterBtn_Click);
            }
            else
                    Debug.Log("cant find "+item.ToString());
        }


    }

    /// <summary>
    /// Sets map data for the id and battle type. It loads the map scene only when the current home
    /// background has a different name, and runs iCallBack at once when the names match. If the map
    /// system, the map data or its asset id is missing, iCallBack is never called.
    /// </summary>
    public void InitMapGo(int iId, eBattleType iBattleType, Action iCallBack)
    {
        if (mBattleMapSys != null)
        {
            mBattleMapSys.SetMapData(iId, iBattleType);

            MapData _mapData = mBattleMapSys.GetMapData();
            if (_mapData != null && !string.IsNullOrEmpty(_mapData.mapAssetID) && _mapData.mapAssetID.Length > 0)
            {
                // The comparison is by GameObject name against the map asset id, so the loaded
                // background's name must equal that id for a repeat call to skip reloading.
                if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name != _mapData.mapAssetID)
                {
                    //先Lodadng 地圖
                    Singleton<SceneModule>.Ins.LoadLevel(_mapData.mapAssetID, (iGo) =>
                        {
                            StartCoroutine(DelayShowEditTeamData(iGo, iCallBack));
                        });
                }
                else
                {
                    if (iCallBack != null)
                        iCallBack();
                }
            }
        }
    }

    /// <summary>
    /// Waits three frames after the level load before swapping backgrounds. The old home background
    /// is deleted by name, and the newly loaded object becomes the current one and is activated.
    /// </summary>
    private IEnumerator DelayShowEditTeamData(GameObject iGo, Action iCallBack)
    {
        yield return null;
        yield return null;
        yield return null;

        // When the load returns null, the old background stays current, but iCallBack below still
        // runs.
        if (iGo != null)
        {
            Singleton<SceneModule>.Ins.DeleteSceneObj(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iGo;
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
        }

        if (iCallBack != null)
            iCallBack();
    }

    #endregion

    #region 操作排序

    private void SelectBtn_Click()
    {
        // The click sound plays before the loading check, so it is heard even when the filter does
        // not open.
        PlaySE("01_ClickInto");
        if (mIsLoadingUI == true)
            return;

        if (mFilterChange != null)
            mFilterChange();
    }

    /// <summary>
    /// 當點擊排序條件時需要打開
    /// </summary>
    private void ConditionBtn_Click()
    {
        // Toggles the sort list by its hierarchy state. Unlike the other handlers it ignores
        // mIsLoadingUI, so the list can open during loading, though row clicks are still blocked
        // then.
        PlaySE("01_ClickInto");
        if (!mConditionRoot.activeInHierarchy)
        {
            mConditionRoot.SetActive(true);
        }
        else 
        {
            mConditionRoot.SetActive(false);
        }
    }

    /// <summary>
    /// 當點擊升降指令時需要切換
    /// </summary>
    private void OrderBtn_Click()
    {
        // Flips between Down and Up and shows the matching arrow. mNowOrder is updated before
        // mSortChange runs, so the owner's sort already sees the new NowOrder.
        PlaySE("01_ClickInto");

        if (mIsLoadingUI == true)
            return;
        if (mNowOrder == eSequenceOrder.Down)
            mNowOrder = eSequenceOrder.Up;
        else
            mNowOrder = eSequenceOrder.Down;

        mDownImage.SetActive(mNowOrder == eSequenceOrder.Down);
        mUpImage.SetActive(mNowOrder == eSequenceOrder.Up);

        if (mSortChange != null)
            mSortChange();

    }

    /// <summary>
    /// S:初始化排序條件
    /// </summary>
    /// <param name="iGo"></param>
    private void InitSortType(GameObject iGo)
    {
        // Clones the hidden copy row five times under Connent, labels each row and binds its index
        // as the click payload. If copy or Connent is missing it returns early and leaves
        // mSelectConditionGo null.
        if (iGo == null)
            return;
        // Must equal the fixed 5 in SetSequenceCondition, which reads every row of
        // mSelectConditionGo.
        int _sortTypeCount = 5;
        mConditionRoot = GetGO(iGo.transform, "SortingList");
        GameObject _copy =  GetGO(mConditionRoot.transform, "copy");
        GameObject _parent = GetGO(mConditionRoot.transform, "Connent");
        if (_copy == null || _parent == null)
            return;

        // The template is hidden so only the five clones show. Each clone is re-activated right
        // after it is instantiated.
        _copy.SetActive(false);

        mSelectConditionGo = new GameObject[_sortTypeCount];
        for (int i = 0; i < _sortTypeCount; i++)
        {
            GameObject _selectSequenceObj = Instantiate(_copy);
            _selectSequenceObj.SetActive(true);
            Utility.AddChild(_selectSequenceObj, _parent, false);
            Text _showText = GetGO(_selectSequenceObj.transform, "Text").GetComponent<Text>();
            if (i == 1)
            {
                _showText.text = GetConditionStr(eSequenceCondition.LV);
            }
            else if (i == 2)
            {
                _showText.text = GetConditionStr(eSequenceCondition.FightingPower);
            }
            else if (i == 3)
            {
                _showText.text = GetConditionStr(eSequenceCondition.Quality);
            }
            else if (i == 4)
            {
                _showText.text = GetConditionStr(eSequenceCondition.Star);
            }
            else if (i == 0)
            {
                _showText.text = GetConditionStr(eSequenceCondition.Rear);
            }
            else 
            { 
                Debug.LogError("超出範圍~!!請檢察 eSequenceCondition"); 
            }

            mSelectConditionGo[i] = _selectSequenceObj;
            ExtendFunction.GetorAddComponent<BtnClickEvent>(mSelectConditionGo[i]).SetBtnClick_CallWithCustomObj<int>(i, SequenceConditionClick);
            
        }
        // Marks the current condition (FightingPower after init) and closes the list, because
        // SetSequenceCondition also hides mConditionRoot.
        SetSequenceCondition((int)mNowCondition);

    }

    
    //==== 找英雄功能 ====//

    private void AttributesFilterBtn_Click(bool iBtnStatus, int iEnumOnBtnClick)
    {
        // All twelve buttons are first reset to the default layout. A first-half click (0 to 5)
        // swaps that button for its twin and filters by index + 1. Clicking a twin (6 to 11) only
        // resets and filters with -1, which keeps every attribute. Example: Btn_Wind1 = 2 shows
        // Btn_Wind at 8 and filters with 3, Wind.
        Debug.Log("iBtnStatus = " + iBtnStatus + " , iEnumOnBtnClick = " + iEnumOnBtnClick);
        resetAttributeFilterBtn();
        int iType = iEnumOnBtnClick;
        if (iType < AttributeFilterBtnCount)
        {
            Btn_AttributeFilter[iType + AttributeFilterBtnCount].SetActive(true);
            Btn_AttributeFilter[iType].SetActive(false);
            quickAttributeFilter(iType + 1);
        }
        else
        {
            quickAttributeFilter(-1);
        }
        
        

    }

    /// <summary>
    /// Builds one fixed filter, with both attack types, the five jobs, the four role sorts, the
    /// three skill types and an empty sex list. Only the attribute list varies: 1 to 6 pick Fire,
    /// Earth, Wind, Water, Light or Dark (the button order), and anything else selects all six plus
    /// None. All roles are then sorted with the current condition and order and passed to
    /// mSetRoleTeamInfo.
    /// </summary>
    private void quickAttributeFilter(int filterAttribute)
    {
        List<eAttributes> _attribute = new List<eAttributes>();
        switch (filterAttribute)
        {
            case 1:
                _attribute.Add(eAttributes.Fire);
                break;
            case 2:
                _attribute.Add(eAttributes.Earth);
                break;
            case 3:
                _attribute.Add(eAttributes.Wind);
                break;
            case 4:
                _attribute.Add(eAttributes.Water);
                break;
            case 5:
                _attribute.Add(eAttributes.Light);
                break;
            case 6:
                _attribute.Add(eAttributes.Dark);
                break;
            // Reached through -1 from a twin click. It also lists None, unlike the
            // single-attribute cases.
            default:
                _attribute.Add(eAttributes.Fire);
                _attribute.Add(eAttributes.Water);
                _attribute.Add(eAttributes.Earth);
                _attribute.Add(eAttributes.Wind);
                _attribute.Add(eAttributes.Dark);
                _attribute.Add(eAttributes.Light);
                _attribute.Add(eAttributes.None);
                break;
        }

        List<eAttributeType> _Attack = new List<eAttributeType> ();
        _Attack.Add(eAttributeType.Matk);
        _Attack.Add(eAttributeType.Patk);

        List<eJobData> _jobList = new List<eJobData>();
        _jobList.Add(eJobData.archer);
        _jobList.Add(eJobData.cleric);
        _jobList.Add(eJobData.mage);
        _jobList.Add(eJobData.rogue);
        _jobList.Add(eJobData.solidier);

        List<eRoleSort> _sortList = new List<eRoleSort>();
        _sortList.Add(eRoleSort.Knight_12);
        _sortList.Add(eRoleSort.Hero);
        _sortList.Add(eRoleSort.Monstar_B);
        _sortList.Add(eRoleSort.Monstar_A);

        List<eActiveSkillType> _SkillType = new List<eActiveSkillType>();
        _SkillType.Add(eActiveSkillType.Interup);
        _SkillType.Add(eActiveSkillType.StartCombo);
        _SkillType.Add(eActiveSkillType.EndCombo);

        // Left empty and passed as is to GetRoleMainSort.
        List<eSexType> _sexType = new List<eSexType>();

        List<RoleMain> _teamMain = new List<RoleMain>();
        // NowCondition and NowOrder are read at click time, so a later sort or order change
        // affects only the next filter click.
        _teamMain.AddRange(Singleton<RoleMainModule>.Ins.GetRoleMainSort(Singleton<RoleMainModule>.Ins.GetAllRole(), _sexType, _Attack, _sortList, _jobList, _attribute, _SkillType, NowCondition, NowOrder));
        mSetRoleTeamInfo(_teamMain);
    }

    /// <summary>
    /// Restores the default layout: indices 0 to 5 shown and 6 to 11 hidden.
    /// </summary>
    private void resetAttributeFilterBtn()
    {
        for (int i = 0; i < Btn_AttributeFilter.Length; i++)
        {
            Btn_AttributeFilter[i].SetActive(i< AttributeFilterBtnCount);
        }
    }

    /// <summary>
    /// Maps the five sort conditions to localized labels. Any other value logs an error and returns
    /// an empty string.
    /// </summary>
    private string GetConditionStr(eSequenceCondition iType)
    {
        if (iType == eSequenceCondition.LV)
        {
            return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_level);
        }
        else if (iType == eSequenceCondition.FightingPower)
        {
            return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_fighting);
        }
        else if (iType == eSequenceCondition.Quality)
        {
            return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_quality);
        }
        else if (iType == eSequenceCondition.Star)
        {
            return GetGameText(eGameText.UIPhrase.CharacterGrowth.sort_type_star);
        }
        else if (iType == eSequenceCondition.Rear)
        {
            return GetGameText(eGameText.UIPhrase.CharacterGrowth.rarity);
        }
        else
        {
            Debug.LogError("超出範圍~!!請檢察 eSequenceCondition");
        }
        return String.Empty;
    }

    /// <summary>
    /// The sound plays first, even when loading blocks the click.
    /// </summary>
    private void SequenceConditionClick(bool iState,int iNum)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (mIsLoadingUI == true)
            return;
        // Runs before the comparison, so the highlight, label and list closing happen even when
        // the current row is clicked again. mSortChange fires only when the index differs from
        // mNowCondition.
        SetSequenceCondition(iNum);
        if ((int)mNowCondition != iNum)
        {
            mNowCondition = (eSequenceCondition)iNum;
            if (mSortChange != null)
                mSortChange();
        }
        
    }

    /// <summary>
    /// Activates only the Select child of row iNum. The label comes from casting iNum, so a value
    /// outside 0 to 4 leaves no row highlighted and logs from GetConditionStr. It needs
    /// InitSortType to have filled all five rows.
    /// </summary>
    private void SetSequenceCondition(int iNum)
    {
        for (int i = 0; i < 5; i++)
        {
            GameObject SelectGO = GetGO(mSelectConditionGo[i].transform, "Select");
            if (i == iNum)
            {
                SelectGO.SetActive(true);
            }
            else 
            {
                SelectGO.SetActive(false);
            }
        }
        mNowConditionText.text = GetConditionStr((eSequenceCondition)iNum);
        // Every selection closes the list, including the initial call from InitSortType.
        mConditionRoot.SetActive(false);
    }
    #endregion

    #region 開始編隊

    /// <summary>
    /// The loop scroll is created on FriendMask with Hero_ListCopy as its item template before the
    /// mode handler runs, so every mode gets the same list.
    /// </summary>
    private void CheckNowUseEditType()
    {
        GameObject _mask = GetGO(mBaseRootGo.transform, "FriendMask");
        mTeamLoopScroll = ExtendFunction.GetorAddComponent<LoopVerticalScrollRect>(_mask);
        mHeroListCopy = GetGO(mBaseRootGo.transform, "Hero_ListCopy");
        mTeamLoopScroll.InitLoopScrollRect(mHeroListCopy, null);

        UseNowType();
    }

    /// <summary>
    /// Each handler sets which tip is visible. Most also activate one start button and bind
    /// ExecuteStartClick, while ROLE, PVP_DEF and WuDouPVP_DEF only set tips. Handlers activate
    /// buttons but never hide ones a previous call showed. An unhandled type only logs.
    /// </summary>
    public void UseNowType()
    {
        switch (mNowEditType)
        {
            case eEditTeamType.WorldBoss:
                WorldBossType_Handle();
                break;
            case eEditTeamType.Experiment:
                ExperimentType_Handle();
                break;
            case eEditTeamType.PVE:
                PVEType_Handle();
                break;
            case eEditTeamType.Daily:
                DailyType_Handler();
                break;
            case eEditTeamType.ROLE:
                RoleType_Handle();
                break;
            case eEditTeamType.PVP:
                PVPType_Handle();
                break;
            case eEditTeamType.WuDouPVP:
                WuDouPVPType_Handle();
                break;
            case eEditTeamType.PVP_DEF:
                PVP_DEFType_Handle();
                break;
            case eEditTeamType.WuDouPVP_DEF:
                WuDouPVP_DEFType_Handle();
                break;
            case eEditTeamType.Activity:
                ActivityType_Handle();
                break;
            case eEditTeamType.Yimo:
                YimoType_Handle();
                break;
            default:
                Debug.LogError("尚未處理到的類型~!! mNowEditType ");
                break;
        }
    }

    /// <summary>
    /// Chooses the start button by remaining attempts. The plain World_Btn is used when no
    /// extra-buy item is defined or nowTimes &gt; 0; otherwise World_Money_Btn pays for another
    /// attempt. The plain button shows nowTimes/maxTimes through the fraction text and starts
    /// directly, and the money button shows the item cost.
    /// </summary>
    private void WorldBossType_Handle()
    {
        mWorldBoss_Tip.SetActive(true);
        mNormal_Tip.SetActive(false);

        bool _extraBuyStatus = false;
        GameObject _btn = null;
        if (Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem == null) 
        {
            _btn = GetGO(mBaseRootGo.transform, "World_Btn");
        }
        else if (Singleton<WorldBossModule>.Ins.nowTimes > 0)
        {
            _btn = GetGO(mBaseRootGo.transform, "World_Btn");
        }
        else
        {
            _btn = GetGO(mBaseRootGo.transform, "World_Money_Btn");
            _extraBuyStatus = true;
        }
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        _btn.SetActive(true);
        if (!_extraBuyStatus)
        {
            ExtendFunction.SetText(GetGO(_btn.transform, "NumText"), GetGameText(eGameText.UIPhrase.Global.fraction,Singleton<WorldBossModule>.Ins.nowTimes,Singleton<WorldBossModule>.Ins.maxTimes));
            _btn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
        }
        else 
        {
            ExtendFunction.SetText(GetGO(_btn.transform, "NumText"), Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount.ToString());
            // The held amount is checked first. Example: with a cost of 50 and 30 held, the
            // shortage dialog shows and nothing is bought. Otherwise a confirmation dialog opens,
            // and on OK loading is shown and the purchase is synced with ExecuteStartClick as its
            // completion.
            _btn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ()=>{
                if (Singleton<ItemModule>.Ins.GetItem(Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.itemID).amount < Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty,string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_something_not_enought),Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.Name));
                    return;
                }

                string _message = string.Empty;
                _message = string.Format(GetGameText(eGameText.DialogSentence.message_content_resetWBCount), Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.Name, Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount.ToString());
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(GetGameText(eGameText.DialogSentence.message_title_resetWBCount), _message, Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount, () =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(true, false);
                    Singleton<WorldBossModule>.Ins.SyncBuyExtraCountPacket(ExecuteStartClick);
                }, () =>
                {
                    return;
                }, null);
            };
        }
        // Null-checked because the money button's handler is bound in the branch above.
        if (_btn.GetComponent<BtnClickEvent>() != null)
        {
            _btn.GetComponent<BtnClickEvent>().InputID = "26_09";
        }

        GameObject _pageGroup = GetGO(mBaseRootGo.transform, "World_PageGruop");
        _pageGroup.SetActive(true);
        // TeamPage takes the eEditTeam names minus None, so its indices line up with the enum
        // values used just below.
        TeamPage = GetGOs(_pageGroup.transform, EnumToStringArray<eEditTeam>());
        TeamPage[(int)eEditTeam.Btn_Friend].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eEditTeam>(eEditTeam.Btn_Friend, WorldBossTeamPageClick);
        TeamPage[(int)eEditTeam.Btn_My].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eEditTeam>(eEditTeam.Btn_My, WorldBossTeamPageClick);


    }

    /// <summary>
    /// Uses its own Experiment_Btn and text and starts directly.
    /// </summary>
    private void ExperimentType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = GetGO(mBaseRootGo.transform, "Experiment_Btn");
        _btn.SetActive(true);
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Experiment.EXPERIMENT_START);
        _btn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
        _btn.GetComponent<BtnClickEvent>().InputID = "26_07";
    }

    /// <summary>
    /// Shows the energy cost of the stage module's current section on the PVE button and starts
    /// directly.
    /// </summary>
    private void PVEType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = GetGO(mBaseRootGo.transform, "PVE_Btn");
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        _btn.SetActive(true);
        GameObject _energy = GetGO(_btn.transform, "NumText");
        _energy.GetComponent<Text>().text = Singleton<StageModule>.Ins.nowSection.energyCost.ToString();

        BtnClickEvent _eventBtn = _btn.GetorAddComponent<BtnClickEvent>();
        _eventBtn.OnBtnClickCall = ExecuteStartClick;
        _eventBtn.InputID = "26_01";
    }

    /// <summary>
    /// Looks up the special section for the current section id and shows its energy cost. An
    /// energyItemRequir of -1 hides the cost icon root. The one id checked next shows the built-in
    /// Item_003_Ui child. Any other id hides that child and loads the item's UI prefab, falling
    /// back to its icon asset when uiAssetID is "-1".
    /// </summary>
    private void ActivityType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = GetGO(mBaseRootGo.transform, "PVE_Btn");
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        _btn.SetActive(true);
        SpecialSectionData _data = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);
        GameObject _energy = GetGO(_btn.transform, "NumText");
        _energy.GetComponent<Text>().text = _data.energyCost.ToString();

        GameObject _energyRoot = GetGO(_btn.transform, "UiIconRoot");
        GameObject _freeEnergy = GetGO(_energyRoot.transform, "Item_003_Ui");
        if (_energyRoot != null)
        {
            if (_data.energyItemRequir == -1)
            {
                //不需要能量
                _energyRoot.SetActive(false);
            }
            else if (_data.energyItemRequir == 200000002)
            {
                //主線的Icon精靈圖
                _energyRoot.SetActive(true);
                if (_freeEnergy != null)
                {
                    _freeEnergy.SetActive(true);
                }
            }
            else
            {
                _energyRoot.SetActive(true);
                if (_freeEnergy != null)
                {
                    _freeEnergy.SetActive(false);
                }
                Item _item = Singleton<ItemModule>.Ins.GetItem(_data.energyItemRequir);
                string _uiAssetID = _item.ItemDataSetting.uiAssetID;
                if (_uiAssetID == "-1")
                    _uiAssetID = _item.ItemDataSetting.iconAssetID;//如果沒有ui則暫時使用icon
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_uiAssetID, (_obj) =>
                {
                    Utility.AddChild(_obj, _energyRoot,false);
                });
            }
        }
        BtnClickEvent _eventBtn = _btn.GetorAddComponent<BtnClickEvent>();
        // Activity battles refuse a manual start while auto fight is pending and show a hint
        // instead.
        _eventBtn.OnBtnClickCall = () =>
        {
            if (Singleton<StageModule>.Ins.IsNeedAutoFight == true)
            {
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
                return;
            }

            ExecuteStartClick();
        };
    }

    /// <summary>
    /// Shares PVE_Btn. A required energy item's icon is attached with AddChild_OnlyMe instead of
    /// the AddChild used in ActivityType_Handle.
    /// </summary>
    private void DailyType_Handler()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = GetGO(mBaseRootGo.transform, "PVE_Btn");
        _btn.SetActive(true);
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        SpecialSectionData _data = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.sectionID);
        GameObject _energyRoot = GetGO(_btn.transform, "UiIconRoot");
        if (_energyRoot != null)
        {
            if (_data.energyItemRequir == -1)
            {
                _energyRoot.SetActive(false);
            }
            else
            {
                _energyRoot.SetActive(true);
                Item _item = Singleton<ItemModule>.Ins.GetItem(_data.energyItemRequir);
                string _uiAssetID = _item.ItemDataSetting.uiAssetID;
                if (_uiAssetID == "-1")
                    _uiAssetID = _item.ItemDataSetting.iconAssetID;//如果沒有ui則暫時使用icon
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_uiAssetID, (_obj) =>
                {
                    Utility.AddChild_OnlyMe(_obj, _energyRoot);
                });
            }
        }
        // With no sweep item amount (0 or less) the number is energyCost. Otherwise it shows
        // sweepRequireItemAmount only when IsUseEnergyToSweep is true, and the text is left as it
        // was when that is false.
        if (_data.sweepRequireItemAmount <= 0)
        {
            ExtendFunction.SetText(GetGO(_btn.transform, "NumText"), _data.energyCost.ToString());
        }
        else
        {
            if (_data.IsUseEnergyToSweep() == true)
            {
                ExtendFunction.SetText(GetGO(_btn.transform, "NumText"), _data.sweepRequireItemAmount.ToString());
            }
        }
        BtnClickEvent _eventBtn = _btn.GetorAddComponent<BtnClickEvent>();
        _eventBtn.OnBtnClickCall = ExecuteStartClick;

    }

    /// <summary>
    /// Reuses Experiment_Btn with the battle-start text and no InputID.
    /// </summary>
    private void YimoType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = GetGO(mBaseRootGo.transform, "Experiment_Btn");
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        _btn.SetActive(true);
        _btn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
    }

    /// <summary>
    /// No start button in this mode; only the normal tip is shown.
    /// </summary>
    private void RoleType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);
    }

    /// <summary>
    /// IsNeedBuyCountToStartFight decides the button. PVP_Money_Btn shows the buy count it returns,
    /// and PVP_Btn is used otherwise. Both start through ExecuteStartClick.
    /// </summary>
    private void PVPType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = null;
        int _buyCount = -1;
        if (Singleton<PvPNetWorkModule>.Ins.IsNeedBuyCountToStartFight(out _buyCount))
        {
            _btn = GetGO(mBaseRootGo.transform, "PVP_Money_Btn");
            Text _energy = GetGO(_btn.transform, "NumText").GetComponent<Text>();
            _energy.text = _buyCount.ToString();
        }
        else
        {
            _btn = GetGO(mBaseRootGo.transform, "PVP_Btn");
        }
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        _btn.SetActive(true);
        _btn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
        _btn.GetComponent<BtnClickEvent>().InputID = "26_08";
    }

    /// <summary>
    /// Same choice as PVPType_Handle, but driven by the WuDou network module and without setting an
    /// InputID.
    /// </summary>
    private void WuDouPVPType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);

        GameObject _btn = null;
        int _buyCount = -1;
        if (Singleton<WuDouPvPNetWorkModule>.Ins.IsNeedBuyCountToStartFight(out _buyCount))
        {
            _btn = GetGO(mBaseRootGo.transform, "PVP_Money_Btn");
            Text _energy = GetGO(_btn.transform, "NumText").GetComponent<Text>();
            _energy.text = _buyCount.ToString();
        }
        else
        {
            _btn = GetGO(mBaseRootGo.transform, "PVP_Btn");
        }
        ExtendFunction.SetText(GetGO(_btn.transform, "StartText"), eGameText.UIPhrase.Yimo.battle_start);
        _btn.SetActive(true);
        _btn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
    }

    /// <summary>
    /// Defence modes show no start button, only the normal tip.
    /// </summary>
    private void PVP_DEFType_Handle()
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);
    }

    private void WuDouPVP_DEFType_Handle()  
    {
        mWorldBoss_Tip.SetActive(false);
        mNormal_Tip.SetActive(true);
    }
    
    #endregion

    #region UserEvent

    /// <summary>
    /// Switches pages from code through the same path as a tab click, including the loading check
    /// and TeamPageClick. It needs TeamPage, which only WorldBoss mode creates.
    /// </summary>
    public void SetWorldBossTeamPageClick(eEditTeam iType)
    {
        WorldBossTeamPageClick(true, iType);
    }

    private void WorldBossTeamPageClick(bool iState, eEditTeam iType)
    {
        // While loading, the toggles are reverted so the previously recorded page stays checked
        // and nothing is notified.
        if (mIsLoadingUI == true)
        {
            TeamPage[(int)iType].GetComponent<Toggle>().isOn = false;
            TeamPage[(int)mNowPage].GetComponent<Toggle>().isOn = true;
            return;
        }

        TeamPage[(int)iType].GetComponent<Toggle>().isOn = true;
        mNowPage = iType;
        // The friend page shows the world-boss tip and the own page the normal tip. TeamPageClick
        // fires even when the same page is clicked again.
        if (mNowPage == eEditTeam.Btn_Friend)
        {
            //提示
            mWorldBoss_Tip.SetActive(true);
            mNormal_Tip.SetActive(false);
        }
        else
        {
            mWorldBoss_Tip.SetActive(false);
            mNormal_Tip.SetActive(true);
        }

        if (TeamPageClick != null)
            TeamPageClick(mNowPage);


    }

    #endregion

    #region 設定內容

    /// <summary>
    /// Points the loop scroll at the row refresher and the list count, then refills from the first
    /// row. The list is not kept, so iRefreshUI must resolve each index against the caller's own
    /// list.
    /// </summary>
    protected void AddFriendHeroContentForLoop(List<RoleMain> iFriendRoles, Action<Transform, int> iRefreshUI)
    {
        if (mTeamLoopScroll != null)
        {
            mTeamLoopScroll.ItemDisplayAction               = iRefreshUI;
            // Set before RefillCells so the refill uses this list's size. An empty list gives a
            // count of 0.
            mTeamLoopScroll.totalCount                      = iFriendRoles.Count;
            mTeamLoopScroll.RefillCells(0);
        }
    }

    /// <summary>
    /// Same as the friend version but can start at a given item. Only indices above zero are used,
    /// so 0 and the default -1 both start at the top.
    /// </summary>
    protected void AddMyHeroContentForLoop(List<RoleMain> iRoleMains, Action<Transform, int> iRefreshUI, int iStartIndex = -1)
    {
        if (mTeamLoopScroll != null)
        {
            mTeamLoopScroll.ItemDisplayAction               = iRefreshUI;
            mTeamLoopScroll.totalCount                      = iRoleMains.Count;
            //设定当前的item为第几个Item
            if (iStartIndex > 0)
            {
                mTeamLoopScroll.RefillCells(iStartIndex);
            }
            else
            {
                mTeamLoopScroll.RefillCells(0);
            }
        }
    }

    /// <summary>
    /// Fills the row's name, fight-power label and value, recommend badge and attack-type icon, and
    /// hides the sex root. It then attaches an icon asynchronously whose click sends the role's
    /// serialID to iCallBack. It returns at once when the row or its role is null.
    /// </summary>
    protected void SetInfoContent(MyHeroMember iHeroM, Action<bool, int> iCallBack, bool iShowRecommand = false)
    {
        if (iHeroM == null || iHeroM.RoleMain == null)
        {
            return;
        }
        ExtendFunction.SetText(iHeroM.InfoContents[(int)eInfoContent.nameText], iHeroM.RoleMain.Name_byQuality);
        ExtendFunction.SetText(iHeroM.InfoContents[(int)eInfoContent.FigthText], eGameText.UIPhrase.Global.fighting_power);
        ExtendFunction.SetText(iHeroM.InfoContents[(int)eInfoContent.FightNumText], iHeroM.FightPower.ToString());
        if (iHeroM.InfoContents[(int)eInfoContent.Reco] != null)
        {
            iHeroM.InfoContents[(int)eInfoContent.Reco].SetActive(iShowRecommand);
            ExtendFunction.SetText(GetGO(iHeroM.InfoContents[(int)eInfoContent.Reco].transform, "Text"), eGameText.UIPhrase.Team.recommended);
        }
        if (iHeroM.InfoContents[(int)eInfoContent.Sex_Root] != null)
            iHeroM.InfoContents[(int)eInfoContent.Sex_Root].SetActive(false);
        ExtendFunction.GetorAddComponent<SimpleIcon>(GetGO(iHeroM.InfoContents[(int)eInfoContent.attackType_Root].transform, "IconRoot")).SetIcon(iHeroM.RoleMain.InfoSetting.GetAtkIconID());

        if (m_commandRoleMainIcon != null)
        {
            // Cloning the template icon avoids a new load. The clone is activated because the
            // template is kept hidden.
            GameObject _go = GameObject.Instantiate(m_commandRoleMainIcon.gameObject);
            if (_go != null)
            {
                RoleMainIcon _roleMainIcon = _go.GetorAddComponent<RoleMainIcon>();
                _go.SetActive(true);
                _roleMainIcon.InitRoleMainIcon(iHeroM.RoleMain, (iRoleMain, iRoleMainIcon) =>
                {
                    if (iRoleMainIcon == null)
                        return;

                    iRoleMainIcon.SetIconType_Role(false);
                    // Assigning Icon replays any selection, team, dead or bar state set on the row
                    // before the icon arrived.
                    iHeroM.Icon = iRoleMainIcon;
                    iRoleMainIcon.gameObject.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iHeroM.RoleMain.serialID, iCallBack);
                    if (iHeroM.InfoContents[(int)eInfoContent.Icon_Root] != null)
                    {
                        Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iHeroM.InfoContents[(int)eInfoContent.Icon_Root]);
                    }
                    else
                    {
                        // With no Icon_Root to hold it, the icon is destroyed instead of being
                        // left unparented.
                        Destroy(iRoleMainIcon.gameObject);
                    }
                }, false);
            }
        }
        else
        {
            // Fallback used when the template icon has not loaded.
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iHeroM.RoleMain, (iRoleMain, iRoleMainIcon) =>
            {
                if (iRoleMainIcon == null)
                    return;

                iRoleMainIcon.SetIconType_Role(false);
                iHeroM.Icon = iRoleMainIcon;
                iRoleMainIcon.gameObject.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iHeroM.RoleMain.serialID, iCallBack);
                if (iHeroM.InfoContents[(int)eInfoContent.Icon_Root] != null)
                    Utility.AddChild(iRoleMainIcon.gameObject, iHeroM.InfoContents[(int)eInfoContent.Icon_Root],false);
                else
                    Destroy(iRoleMainIcon.gameObject);
                // In this path the row's FatherGo is destroyed after the icon is placed; the
                // template path above leaves FatherGo untouched.
                Destroy(iHeroM.FatherGo);
            }, false, true);
        }
    }


    /// <summary>
    /// Friend counterpart of SetInfoContent. The name comes from the friend's account nickname and
    /// the icon click sends FriendData.playerID. Once the icon is placed, FatherGo moves under
    /// iFatherRoot when one is given. With no iFatherRoot, the GlobalIconModule path destroys
    /// FatherGo and the template path leaves it.
    /// </summary>
    protected void SetFriInfoContent(FriendMember iFriendM, Action<bool, int> iCallBack, GameObject iFatherRoot = null)
    {
        if (iFriendM == null)
        {
            return;
        }
        if (iFriendM.FriendData == null)
        {
            return;
        }
        iFriendM.InfoContents[(int)eInfoContent.nameText].GetComponent<Text>().text = iFriendM.FriendData.detailClass.iconClassData.accNickName;
        iFriendM.InfoContents[(int)eInfoContent.FightNumText].GetComponent<Text>().text = iFriendM.Power.ToString();
        if (iFriendM.InfoContents[(int)eInfoContent.Sex_Root] != null)
            iFriendM.InfoContents[(int)eInfoContent.Sex_Root].SetActive(false);

        ExtendFunction.GetorAddComponent<SimpleIcon>(GetGO(iFriendM.InfoContents[(int)eInfoContent.attackType_Root].transform, "IconRoot")).SetIcon(iFriendM.RoleMain.InfoSetting.GetAtkIconID());


        if (m_commandRoleMainIcon != null)
        {
            GameObject _go = GameObject.Instantiate(m_commandRoleMainIcon.gameObject);
            if (_go != null)
            {
                _go.SetActive(true);
                // GetComponent is enough here, since the template had RoleMainIcon added when it
                // was loaded.
                RoleMainIcon _roleMainIcon = _go.GetComponent<RoleMainIcon>();
                _roleMainIcon.InitRoleMainIcon(iFriendM.RoleMain, (iRoleMain, iRoleMainIcon) =>
                {
                    if (iRoleMainIcon == null)
                        return;

                    iRoleMainIcon.SetIconType_Role(false);
                    iFriendM.Icon = iRoleMainIcon;
                    iRoleMainIcon.gameObject.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iFriendM.FriendData.playerID, iCallBack);
                    if (iFriendM.InfoContents[(int)eInfoContent.Icon_Root] != null)
                    {
                        Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iFriendM.InfoContents[(int)eInfoContent.Icon_Root]);
                    }
                    else
                    {
                        Destroy(iRoleMainIcon.gameObject);
                    }

                    if (iFatherRoot != null)
                    {
                        Utility.AddChild_OnlyMe(iFriendM.FatherGo, iFatherRoot);
                    }
                }, false);
            }
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iFriendM.RoleMain, (iRoleMain, iRoleMainIcon) =>
            {
                if (iRoleMainIcon == null)
                    return;

                iRoleMainIcon.SetIconType_Role(false);
                iFriendM.Icon = iRoleMainIcon;
                iRoleMainIcon.gameObject.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iFriendM.FriendData.playerID, iCallBack);
                if (iFriendM.InfoContents[(int)eInfoContent.Icon_Root] != null)
                    Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iFriendM.InfoContents[(int)eInfoContent.Icon_Root]);
                else
                    Destroy(iRoleMainIcon.gameObject);
                if (iFatherRoot != null)
                {
                    Utility.AddChild_OnlyMe(iFriendM.FatherGo, iFatherRoot);
                }
                else
                {
                    Destroy(iFriendM.FatherGo);
                }
            }, false,true);
        }
    }

    /// <summary>
    /// C# 枚举转数组
    /// 内含判断屏蔽掉名称为“None”与“Max”的枚举值
    /// </summary>
    /// <typeparam name="T">要转换的类型</typeparam>
    /// <returns>返回一个string数组</returns>
    public string[] EnumToStringArray<T>()
    {
        // Returns the enum's names ordered by value, leaving out any named None or Max (ignoring
        // case). For enums whose first kept member is 0, array index therefore equals enum value.
        // Example: e2DHeroGo gives 11 names with IconRoot at 0 and Job_Icon_Root at 10.
        List<string> items = new List<string>();

        foreach (string item in Enum.GetNames(typeof(T)))
        {

            if (item == null)
            {
                continue;
            }
            string itemLower = item.ToString().ToLower();
            if (itemLower != "none" && itemLower != "max")
            {
                items.Add(item);
            }
        }
        return items.ToArray();
    }

    #endregion

    #region 新的2D LoadingBG HUD 初始化

    /// <summary>
    /// 主RT 根物件
    /// </summary>
    private static GameObject mRT_Root = null;
    /// <summary>
    /// Per instance, while the render-texture root is static. It is set in Init_RTCameraAndHUD
    /// before Add_HUD copies it into each HUD's gameCamera.
    /// </summary>
    private Camera mRT_Camera;
    /// <summary>
    /// 大Root 的ID
    /// </summary>
    private readonly string RTCAMERA_ID = "Fight_hero_root";
    /// <summary>
    /// 名稱HUD ID
    /// </summary>
    private readonly string ROLEHUD_ID = "Role2DHUD";

    /// <summary>
    /// RoleHUD 陣列
    /// </summary>
    private BaseHero2DMember[] mHUDs;

    /// <summary>
    /// Names the five hero positions; None and Max are markers outside the 0 to 4 range.
    /// </summary>
    public enum eRT_HeroPos
    {
        None = -1,
        hero_01 = 0,
        hero_02,
        hero_03,
        hero_04,
        hero_05,
        Max,
    }

    /// <summary>
    /// Child names inside each HUD clone, in the order EnumToStringArray returns them, so the
    /// values index Hero2DGO. Star1 to Star6 must stay consecutive for SetStar.
    /// </summary>
    public enum e2DHeroGo
    {
        None = -1,
        IconRoot = 0,
        Lv_Text,
        Name_Text,
        Star1,
        Star2,
        Star3,
        Star4,
        Star5,
        Star6,
        ValueText,
        Job_Icon_Root,
    }
    /// <summary>
    /// One HUD per team slot. HUD follows a scene target, Hero2DMainRoot is the clone's root and
    /// Hero2DGO holds its named children.
    /// </summary>
    public class BaseHero2DMember
    {
        public UIFollowTarget HUD;
        public GameObject Hero2DMainRoot;
        public GameObject[] Hero2DGO;

        /// <summary>
        /// Looks for ActorRoots on the object, then on its direct children only, where the first
        /// match wins. The HUD then targets that ActorRoots' UI_Root, or the object itself when
        /// UI_Root is null. A null object does nothing.
        /// </summary>
        public void SetHUDFollow(GameObject iGo)
        {
            ActorRoots _actorRoot = null;
            if (iGo == null)
                return;
            _actorRoot  = iGo.GetComponent<ActorRoots>();
            if (_actorRoot == null)
            {
                for (int i = 0; i < iGo.transform.childCount; i++)
                {
                    _actorRoot = iGo.transform.GetChild(i).GetComponent<ActorRoots>();
                    if (_actorRoot != null)
                    {
                        break;
                    }
                }
            }
            // When no ActorRoots is found, the HUD targets the object's transform but is not
            // enabled here.
            if (_actorRoot == null)
            {
                Debug.LogError("ActorRoot 為空~!!");
                HUD.target = iGo.transform;
                return;
            }
            if (HUD != null)
            {
                if (_actorRoot.UI_Root != null)
                {
                    HUD.target = _actorRoot.UI_Root.transform;
                }
                else
                {
                    HUD.target = iGo.transform;
                    Debug.LogError("UI Root Is NUll~!! Check Again~!!");
                }
                HUD.enabled = true;
            }
        }

        /// <summary>
        /// Shows one of the player's heroes: level, name, battle value, job badge and stars. The
        /// leader icon root is hidden because that slot is used only for other players.
        /// </summary>
        public void SetUIInfo(RoleMain iRoleMain)
        {
            Hero2DMainRoot.SetActive(true);
            Hero2DGO[(int)e2DHeroGo.Lv_Text].GetComponent<Text>().text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.lv_text), iRoleMain.Level.ToString());
            Hero2DGO[(int)e2DHeroGo.Name_Text].GetComponent<Text>().text = iRoleMain.Name3D_byQuality;
            Hero2DGO[(int)e2DHeroGo.IconRoot].SetActive(false);
            Hero2DGO[(int)e2DHeroGo.ValueText].GetComponent<Text>().text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.battle_value), BattleValueInterFace.GetRolesPower(iRoleMain).ToString());
            string _jobIconId = Utility.GetJobBadgeAssetID(iRoleMain);
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_jobIconId, (iGo) =>
            {
                if (iGo != null)
                {
                    Utility.AddChild_OnlyMe(iGo, Hero2DGO[(int)e2DHeroGo.Job_Icon_Root]);
                }
            });
            SetStar(iRoleMain.StarLv);
        }
        /// <summary>
        /// Shows another player's leader. Level, stars and name come from iIconClass. The battle
        /// value uses iRoleMain when given and otherwise converts the leader role.
        /// </summary>
        public void SetUIInfo(IconClass iIconClass, RoleMain iRoleMain)
        {
            Hero2DMainRoot.SetActive(true);
            Hero2DGO[(int)e2DHeroGo.Lv_Text].GetComponent<Text>().text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.lv_text), iIconClass.leaderRole.roleLV.ToString());
            Hero2DGO[(int)e2DHeroGo.Name_Text].GetComponent<Text>().text = iIconClass.accNickName;

            Hero2DGO[(int)e2DHeroGo.IconRoot].SetActive(true);
            SetStar(iIconClass.leaderRole.roleStar);
            string _power = string.Empty;
            if (iRoleMain != null)
            {
                _power = BattleValueInterFace.GetRolesPower(iRoleMain).ToString();
            }
            else
            {
                _power = BattleValueInterFace.GetRolesPower(RPSUtility.Convert.ToRoleLvCstrct(iIconClass.leaderRole)).ToString();
            }
            Hero2DGO[(int)e2DHeroGo.ValueText].GetComponent<Text>().text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.battle_value), _power.ToString());

            // The job badge always comes from the converted leader role, whether or not iRoleMain
            // was passed.
            RoleMain _roleticg = RPSUtility.Convert.ToRoleLvCstrct(iIconClass.leaderRole);
            string _jobIconId = Utility.GetJobBadgeAssetID(_roleticg);
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_jobIconId, (iGo) =>
            {
                if (iGo != null)
                {
                    Utility.AddChild_OnlyMe(iGo, Hero2DGO[(int)e2DHeroGo.Job_Icon_Root]);
                }
            });

            //建立LeaderIcon
            Singleton<GlobalIconModule>.Ins.GetPlayerIcon(iIconClass, PlayerIcon.ePlayerIconType.SOCIAL_PIC, (iICon, iPlayerIcon) =>
            {
                if (iPlayerIcon == null)
                    return;
                Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, Hero2DGO[(int)e2DHeroGo.IconRoot]);
            });
        }

        /// <summary>
        /// Six star slots starting at Star1, with the first iStar shown. Example: iStar 4 shows
        /// Star1 to Star4 and hides Star5 and Star6. Values above 6 show all six, and 0 or less
        /// shows none.
        /// </summary>
        private void SetStar(int iStar)
        {
            int _MaxStar = 6;
            for (int i = 0; i < _MaxStar; i++)
            {
                if (i < iStar)
                {
                    Hero2DGO[(int)e2DHeroGo.Star1 + i].SetActive(true);
                }
                else
                {
                    Hero2DGO[(int)e2DHeroGo.Star1 + i].SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// mRT_Root is static, so this and OpenRTCamera act on the one render-texture root shared by
    /// all instances. Both do nothing until Init_RTCameraAndHUD has created it.
    /// </summary>
    public static void CloseRTCamera()
    {
        if (mRT_Root != null)
        {
            mRT_Root.SetActive(false);
        }
    }

    public static void OpenRTCamera()
    {
        if (mRT_Root != null)
        {
            mRT_Root.SetActive(true);
        }
    }

    /// <summary>
    /// Creates the shared render-texture camera root only once across instances, closing all other
    /// RT cameras first; later calls reuse it. Either way this instance's camera is looked up and
    /// Check_HUD hands the root and HUDs to iCallBack. If creation returns null, iCallBack never
    /// runs.
    /// </summary>
    protected void Init_RTCameraAndHUD(GameObject iRoleHUD_Root, Action<GameObject, BaseHero2DMember[]> iCallBack)
    {
        if (mRT_Root == null)
        {
            Singleton<UIViewRTCameraModule>.Ins.CloseAllRTCamera();
            Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera(RTCAMERA_ID, (iRT_WorldFight) =>
            {
                if (iRT_WorldFight == null)
                    return;
                iRT_WorldFight.gameObject.SetActive(true);
                // Assigned only after a successful load, so a failed load leaves the root null and
                // the next call tries again.
                mRT_Root = iRT_WorldFight;
                // mRT_Camera is per-instance, so an instance that reuses the root looks it up
                // again in the else branch below.
                mRT_Camera = GetGO(mRT_Root.transform, "main_Camera").GetComponent<Camera>();

                Check_HUD(iRoleHUD_Root, iCallBack);
            });
        }
        else
        {
            mRT_Camera = GetGO(mRT_Root.transform, "main_Camera").GetComponent<Camera>();
            Check_HUD(iRoleHUD_Root, iCallBack);
        }        
    }

    /// <summary>
    /// HUDs are built once per instance and then reused. If Add_HUD fails, the callback receives
    /// null, mHUDs stays null and the next call retries.
    /// </summary>
    private void Check_HUD(GameObject iRoleHUD_Root, Action<GameObject, BaseHero2DMember[]> iCallBack)
    {
        if (mHUDs == null)
        {
            Add_HUD(iRoleHUD_Root, (iHUDs) =>
            {
                mHUDs = iHUDs;
                if (iCallBack != null)
                    iCallBack(mRT_Root, mHUDs);
            });
        }
        else
        {
            if (iCallBack != null)
                iCallBack(mRT_Root, mHUDs);
        }
    }

    /// <summary>
    /// Loads the HUD prefab once and clones it for each PVE team slot under iRoleHUD_Root. Each
    /// clone's follow component uses the RT camera as game camera and the 2D camera as UI camera.
    /// The loaded prefab is only a template: it is hidden on arrival and destroyed after cloning.
    /// </summary>
    private void Add_HUD(GameObject iRoleHUD_Root, Action<BaseHero2DMember[]> iCallBack)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(ROLEHUD_ID, (iRoleTitleGo) =>
        {
            if (iRoleTitleGo)
            {
                iRoleTitleGo.SetActive(false);
            }
            else
            { 
                if(iCallBack != null)
                    iCallBack(null);
                return;
            }
            List<BaseHero2DMember> _baseHLink = new List<BaseHero2DMember>();
            // The loop runs once per PVE team slot, so the result array has that fixed length.
            for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
            {
                BaseHero2DMember _baseH = new BaseHero2DMember();
                GameObject _Hero_HUD = GameObject.Instantiate(iRoleTitleGo);

                if (_Hero_HUD != null)
                {
                    _Hero_HUD.name = "ROLEHUD_" + i.ToString();
                    Utility.AddChild(_Hero_HUD, iRoleHUD_Root, false);
                    UIFollowTarget _UIFollow = _Hero_HUD.GetComponent<UIFollowTarget>();
                    if (_UIFollow == null)
                    {
                        _UIFollow = _Hero_HUD.GetorAddComponent<UIFollowTarget>();
                    }
                    _baseH.HUD = _UIFollow;
                    // Reads mRT_Camera as it is now, so Init_RTCameraAndHUD must set it before
                    // this callback runs.
                    _baseH.HUD.gameCamera = mRT_Camera;
                    _baseH.HUD.uiCamera = Singleton<CameraModule>.Ins.Camera2D;

                    
                    // Names exclude None, so Hero2DGO indices match the e2DHeroGo values used by
                    // SetUIInfo and SetStar.
                    _baseH.Hero2DGO = GetGOs(_Hero_HUD.transform, EnumToStringArray<e2DHeroGo>()); ;
                    _baseH.Hero2DMainRoot = _Hero_HUD;
                    _baseH.Hero2DMainRoot.SetActive(false);
                }
                // A member is added even when cloning failed, keeping one entry per slot, though
                // its fields are then unset.
                _baseHLink.Add(_baseH);
            }
            if (iRoleTitleGo != null)
            {
                Destroy(iRoleTitleGo);
            }

            if (iCallBack != null)
                iCallBack(_baseHLink.ToArray());
        });
    }

    #endregion

    #region 取前五隻上陣的角色
    /// <summary>
    /// 取得前五個上陣的角色
    /// </summary>
    /// <param name="iTargetRole">為什麼要輸入一個角色根目錄~,是因為怕有其他情況會修改到 GoldInfo 資訊</param>
    /// <returns></returns>
    public List<RoleMain> GetTop5RoleMain(List<RoleMain> iTargetRole)
    {
        // Sorts the given roles by qualification-weighted fighting power, highest first, and keeps
        // the first ROLE_COUNT_IN_PVE_TEAM. With fewer roles all of them come back. A null input
        // or a null sort result returns null.
        if (iTargetRole == null)
        {
            return null;
        }

        List<RoleMain> _teamMain = new List<RoleMain>();
        //先排序
        _teamMain = Singleton<RoleMainModule>.Ins.GetRoleMainOrder_QualificationWeighted(iTargetRole, eSequenceCondition.FightingPower, eSequenceOrder.Down);

        List<RoleMain> _top5Team = new List<RoleMain>();
        if (_teamMain == null)
        {
            return null;
        }
        // The loop breaks once the team size is reached, so the remaining sorted roles are never
        // visited.
        for (int i = 0; i < _teamMain.Count; i++)
        {
            if (i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM)
            {
                _top5Team.Add(_teamMain[i]);
            }
            else
            {
                break;
            }
        }
        return _top5Team;
    }
    #endregion
}
