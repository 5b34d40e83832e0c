/*
 * Builds the result screen for this battle mode. Awake finds the labels, buttons, item list and
 * five hero slots, and hides the Result root. OpenGlobalResult fills the scores and rank and hides
 * the up and down markers. It fills the hero slots from battle count data, using damage in
 * Global_Attack battles and tank otherwise, with the team's top value as the badge threshold. It
 * then shows the root, the clear time, the fractional battle time and the reward list, and wires
 * the buttons. Next opens the share view on the UI stack behind a loading overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using com.teldatia.game.protobuf;

/// <summary>
/// 巡禮祭
/// </summary>
public class Global_BattleResult_UIVIew : BattleResult_BaseUIView
{
    const string anima_LevelUp = "LevelUp";
    GameObject m_battleResultUI;
    GameObject mDetail_Btn;
    GameObject mNext_Btn;
    Text m_clearTime;
    Text m_MiniTimeText;
    private BattleResultModule m_dataModule;
    /// <summary>
    /// A fixed five slots. OpenGlobalResult uses the actor index directly, so the actor array must
    /// not be longer than five.
    /// </summary>
    GameObject[] m_resultHero = new GameObject[5];
    GameObject ItemDataChild;
    GameObject m_scrollRectObj;
    Text mTotalScore;
	Text mTopScore;
    GameObject new_animation;
	Text mRank;
    GameObject mUp;
    GameObject mDown;

    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
    }
    
    void Awake()
    {
        m_battleResultUI = GetGO("Result");
        GameObject _item = GetGO("Item");
        if (_item != null) {
            ItemDataChild = GetGO(_item.transform, "list");
            m_scrollRectObj = GetGO(_item.transform ,"content");
        }
        
        m_clearTime = GetGO("ClearingTime_Text").GetComponent<Text>();
        m_MiniTimeText = GetGO("MiniTime_Text").GetComponent<Text>();
        mDetail_Btn = GetGO("detailed_Btn");
        mNext_Btn = GetGO("NextLevel_Btn");
        mTotalScore = GetGO("TotalScore").GetComponent<Text>();
        mTopScore = GetGO("TopScore").GetComponent<Text>();
        mRank = GetGO("Rank").GetComponent<Text>();
        mUp = GetGO("up");
        mDown = GetGO("down");
        new_animation = GetGO("new_animation");
        m_resultHero[0] = GetGO("ResultHero_01");
        m_resultHero[1] = GetGO("ResultHero_02");
        m_resultHero[2] = GetGO("ResultHero_03");
        m_resultHero[3] = GetGO("ResultHero_04");
        m_resultHero[4] = GetGO("ResultHero_05");
        // Stays hidden until OpenGlobalResult fills it.
        m_battleResultUI.SetActive(false);
        m_dataModule = Singleton<BattleResultModule>.Ins;
    }

    void Start()
    {
        UIInitEnd();
    }
    /// <summary>
	/// 設置UI內容
	/// </summary>
    public void OpenGlobalResult(int iTopScore ,int iNowScore , int iRank)
    {
        // The TotalScore label receives this run's score, and TopScore receives the best score.
        this.mTotalScore.text = iNowScore.ToString();
		this.mTopScore.text = iTopScore.ToString();
        new_animation.SetActive(iNowScore  == iTopScore);
        this.mRank.text = iRank.ToString();

        if(mUp!= null){
            this.mUp.SetActive(false);
        }
        if(mDown != null){
            this.mDown.SetActive(false);
        }

        //英雄分數統計
        Actor[] _actors = null;
        _actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
        // The dictionary is keyed by RoleMain instances, so GetActorValue matches entries by
        // serialID.
        Dictionary<RoleMain, BattleCountData> _battleCountDatas = Singleton<ActorController>.Ins.GetBattleCountDatas(eBattleTeam.T_Player);
        int _maxValue = GetMaxValue(_battleCountDatas);
        for (int i = 0; i < _actors.Length; i++)
        {
            if (_actors[i] != null)
            {
                int _score = GetActorValue(_battleCountDatas, _actors[i].memberData.RoleMain.serialID);
                SetRoleIconData(m_resultHero[i], _actors[i].memberData.RoleMain , _score , _maxValue);
            }
            else
            {
                SetRoleIconData(m_resultHero[i], null);
            }
        }

        m_battleResultUI.SetActive(true);
        m_clearTime.text = m_dataModule.Time.ToString();

        float _battleTime = Singleton<BattleCenter>.Ins.GetBattleTime();
        // Takes the fractional second times 100: a battle time of 83.47 gives about 47, which is
        // passed to the format text.
        float _miniTime = _battleTime % 1 * 100;
        m_MiniTimeText.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.BattleMiniTimeFormat), _miniTime);
        this.ShowItem(this.ItemDataChild, this.m_scrollRectObj, "Shred_Root", this.m_dataModule.GetItems(), this.m_dataModule.GetEquips(), this.m_dataModule.GetRoles() , this.m_dataModule.GetGemstones());
        
        SetBtnClick();
    }
    /// <summary>
    /// Starts at 0 and keeps the largest value, with null entries skipped. Values 120, 340 and 90
    /// give 340. A null dictionary gives 0.
    /// </summary>
    int GetMaxValue(Dictionary<RoleMain, BattleCountData> iBattleCount)
    {
        int _maxValue = 0;
        if (iBattleCount == null) return _maxValue;
        eBattleType _battleType = Singleton<BattleCenter>.Ins.thisBattleType;
        foreach (var _battle in iBattleCount.Values)
        {
            if (_battle == null) continue;
            int _value = _battleType == eBattleType.Global_Attack ? _battle.TotalDmg : _battle.TotalTank;
            if (_maxValue <= 0) _maxValue = _value;
            else if (_value > _maxValue) _maxValue = _value;
        }
        return _maxValue;
    }
    /// <summary>
    /// Scans the keys for a matching serialID. A missing role or a null entry gives 0.
    /// </summary>
    int GetActorValue(Dictionary<RoleMain, BattleCountData> iBattleCount , int iSid)
    {
        RoleMain _tempRole = null;
        // Read from the current battle so this matches GetMaxValue: damage in attack battles, otherwise tank.
        eBattleType _battleType = Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack ? eBattleType.Global_Attack : eBattleType.PVE;

        foreach(RoleMain _tempkey in iBattleCount.Keys){
            if(_tempkey !=null && _tempkey.serialID == iSid){
                _tempRole = _tempkey;
                break;
            }
        }

        if (_tempRole == null)
        {
            return 0;
        }
        if (iBattleCount[_tempRole] != null)
        {
            switch (_battleType)
            {
                case eBattleType.PVE:
                    return iBattleCount[_tempRole].TotalTank;
                case eBattleType.Global_Attack:
                    return iBattleCount[_tempRole].TotalDmg;
            }
        }
        return 0;
    }

    void SetBtnClick()
    {
        mDetail_Btn.AddComponent<BtnClickEvent>().OnBtnClickCall = ClickDetailBtn;
        mNext_Btn.AddComponent<BtnClickEvent>().OnBtnClickCall = ClickNextBtn;
    }

    void ClickDetailBtn()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<BattleResultModule>.Ins.InitBattleCountView();
    }

    /// <summary>
    /// This view stays open. The share view is pushed on the UI stack, and the overlay is lifted
    /// once it has been created.
    /// </summary>
    void ClickNextBtn()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_BattleResultShare_UIVIew>(
                        "Battle_Global_Result_Share",
                        (BRCI) => {
                            Singleton<LoadingViewModule>.Ins.Loading(false);
                        });
    }

    /// <summary>
    /// iScore is this hero's value and iMaxScore the team top; the badge is only switched on
    /// here, never off.
    /// </summary>
    void SetRoleIconData(GameObject iResultHero, RoleMain iRole, int iScore = -1, int iMaxScore = -1)
    {
        // Unlike the Yimo view, this row is not cleared for an empty slot. A null role still
        // triggers an icon request, but the callback attaches nothing for it.
        iResultHero.SetActive(true);
        GameObject _heroPic = GetGO(iResultHero.transform, "HeroRoot");

        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole, (iRoleMain, iRoleMainIcon) =>
        {
            if (iRoleMainIcon == null) return;
            if (iRole != null)
            {
                iRoleMainIcon.SetIconType_Role(false);
                // Fills the yellow bar as iScore out of iMaxScore. The icon is attached to
                // HeroRoot's parent, not to HeroRoot itself.
                iRoleMainIcon.SetRoleProgressBar_Yellow(iScore, iMaxScore);
                Utility.AddChild(iRoleMainIcon.gameObject, _heroPic.transform.parent.gameObject, false);
            }
        }, false, true);
        // A hero at the team top gets the badge: a value of 340 against a top of 340 turns it on.
        if (iRole != null && iScore >= iMaxScore)
        {
            Image _noMyNormalScoreIcon = GetGO(iResultHero.transform, "no1").GetComponent<Image>();
            if (_noMyNormalScoreIcon != null)
            {
                _noMyNormalScoreIcon.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clones iTargetObj through BattleCenter and attaches the clone under iFatherObj. It then asks
    /// UIPrefabCreatorModule to build asset iAssetID under the named child, or under the clone when
    /// that child is absent. Nothing happens when either object is null.
    /// </summary>
    void AddChildToList(string iAssetID, GameObject iTargetObj, GameObject iFatherObj, string iChildRootName, Action<GameObject> iCallBack)
    {
        GameObject _tempItemGO = null;
        if (iTargetObj != null && iFatherObj != null)
        {
            _tempItemGO = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);
            if (_tempItemGO != null)
            {
                Utility.AddChild(_tempItemGO, iFatherObj, false);
                GameObject _tempChildGO = GetGO(_tempItemGO.transform, iChildRootName);
                if (_tempChildGO == null)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _tempItemGO, false);
                }
                else
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _tempChildGO, false);
                }
            }
        }
    }
}
