/*
 * Builds the result screen for this battle mode. Awake finds child objects by name, hides the item
 * and hero template rows, sets the localized labels and caches the BattleResultModule singleton.
 * OpenResultUI is the entry point and needs Awake to have run first, since it reads the fields
 * Awake fills. It writes the current score, total score and rank, wires both buttons, hides the
 * player's on-field actors, then builds one hero row per team slot and the reward list. Next
 * dismisses the view and has BattleCenter clear its assets with the GoNext back type; Detail opens
 * the battle count view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using com.teldatia.game.protobuf;

public class BattleResult_Yimo : BattleResult_BaseUIView 
{
    GameObject Btn_Detail;
    GameObject Btn_Next;
    /// <summary>
    /// Cached in Awake; ShowResultUI reads the item, equip, role and gemstone rewards from it.
    /// </summary>
    private BattleResultModule m_dataModule;
    /// <summary>
    /// Hidden template for reward rows; ShowItem receives it together with Root_ItemContent.
    /// </summary>
    GameObject Go_ItemCopy;
    GameObject Root_ItemContent;
    /// <summary>
    /// Hidden template that AddHeroIcon clones once per team slot; the clones go under
    /// Root_HeroContent.
    /// </summary>
    GameObject Go_HeroCopy;
    GameObject Root_HeroContent;
    Text Text_NowScore;
    Text Text_TotalScore;
    GameObject Go_NewRecord;
    Text Text_Rank;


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

    public override void OnEscKeyCalled() {

    }

    void Awake() {
        GameObject _tempItem = GetGO("Item");
        if (_tempItem != null) {
            this.Go_ItemCopy = GetGO(_tempItem.transform, "listConnetCopy");
            if (Go_ItemCopy != null) {
                // Hidden so only clones are visible; SetRoleIconData reactivates each clone.
                Go_ItemCopy.SetActive(false);
            }
            this.Root_ItemContent = GetGO(_tempItem.transform ,"content");
        }
        ExtendFunction.SetText(GetGO(_tempItem.transform, "RewardItem_Text"), eGameText.UIPhrase.Stage.get_item);


         GameObject _tempHero = GetGO("Hero");
        if (_tempItem != null) {
            this.Go_HeroCopy = GetGO(_tempHero.transform,"ResultHeroConnetCopy");
            if (Go_HeroCopy != null) {
                Go_HeroCopy.SetActive(false);
            }
            this.Root_HeroContent = GetGO(_tempHero.transform, "Connet");
        }
        ExtendFunction.SetText(GetGO(_tempHero.transform , "GetExp_Text"), eGameText.UIPhrase.Yimo.hero_contribution);

      


        Btn_Detail = GetGO("Btn_Detail");
        Btn_Next = GetGO("Btn_Next");
        ExtendFunction.SetText(GetGO(Btn_Next.transform, "detailed_Text"), eGameText.UIPhrase.Yimo.back_to_fight);


        GameObject _tempNowScore = GetGO(this.transform, "NowScore");
        if (_tempNowScore != null) {
            this.Text_NowScore = GetGO(_tempNowScore.transform ,"NumText").GetComponent<Text>();
        }
          ExtendFunction.SetText(GetGO(_tempNowScore.transform, "NowScoreText"), eGameText.UIPhrase.Yimo.this_time_point);


        GameObject _tempTotalScore = GetGO(this.transform, "TotalScore");
        if (_tempTotalScore != null) {
            this.Text_TotalScore = GetGO(_tempTotalScore.transform, "NumText").GetComponent<Text>();
        }
        ExtendFunction.SetText(GetGO(_tempTotalScore.transform, "TotalScoreText"), eGameText.UIPhrase.Yimo.total_point);

           

        GameObject _tempRank = GetGO(this.transform, "Rank");
        if (_tempRank != null) {
            this.Text_Rank = GetGO(_tempRank.transform, "NumText").GetComponent<Text>();
        }
        ExtendFunction.SetText(GetGO(_tempRank.transform, "RankText"), eGameText.UIPhrase.Yimo.all_server_rank);

        // Toggled by SetUIContent to mark a new best score.
        Go_NewRecord = GetGO("new_animation");
    
        this.m_dataModule = Singleton<BattleResultModule>.Ins;

    }
    void Start()
    {
        UIInitEnd();
    }

    /// <summary>
    /// Content and button wiring come first, then the player's actors are hidden, then the hero
    /// rows and rewards are built.
    /// </summary>
    public void OpenResultUI(int iTopScore ,int iNowScore , int iRank , int iTotalScore){
        SetUIContent(iTopScore ,iNowScore , iRank ,iTotalScore);

       // Deactivates every non-null actor of the player's own team. A null array or null entries
       // are skipped.
       Actor[] _actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);

        if (_actors != null) {
            for (int i = 0; i < _actors.Length; i++) {
                if (_actors[i] != null) {
                    _actors[i].gameObject.SetActive(false);
                }
            }
        }
        ShowResultUI();

    }

    /// <summary>
	/// 設置UI內容
	/// </summary>
    void SetUIContent(int iTopScore ,int iNowScore , int iRank , int iTotalScore)
    {

        this.Text_NowScore.text = iNowScore.ToString();
        this.Text_TotalScore.text = iTotalScore.ToString();
        // The marker shows only on an exact match: now 850 with top 850 shows it, now 700 with top
        // 850 hides it.
        Go_NewRecord.SetActive(iNowScore  == iTopScore);
        this.Text_Rank.text = iRank.ToString();

        // Each call adds another BtnClickEvent to both buttons, so keep OpenResultUI to one call
        // per view.
        SetBtnClick();
    


    }

    void ShowResultUI() {

        AddHeroIcon();
        // Rewards come from the result module; "Shred_Root" is passed to the base ShowItem as the
        // child root name.
        ShowItem(Go_ItemCopy, Root_ItemContent, "Shred_Root", m_dataModule.GetItems(), m_dataModule.GetEquips(), m_dataModule.GetRoles(), m_dataModule.GetGemstones());

        //巡禮大會廣播
		Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
    }


    /// <summary>
    /// Always creates ROLE_COUNT_IN_PVE_TEAM rows. Slot i shows actor i. A slot past the end of the
    /// actor array, or one holding a null actor, gets an empty row with its score and badge hidden.
    /// </summary>
    void AddHeroIcon() {
        Actor[] _actors = null;
        _actors = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);

        
        // The badge threshold is BattleCenter's top single-actor score. With scores 300, 500 and
        // 500 and a top of 500, both 500 rows get the badge.
        int _maxValue = GetMaxValue();
        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
        {

            // Each clone is attached under Root_HeroContent before it is filled.
            GameObject _tempResultHero = Instantiate(Go_HeroCopy);
            if (_tempResultHero != null)
              Utility.AddChild(_tempResultHero, Root_HeroContent, false);

        
            if (i < _actors.Length)
            {
                if (_actors[i] != null)
                {
                    int _score = Singleton<BattleCenter>.Ins.GetSingleActorScore(_actors[i]);
                    SetRoleIconData(_tempResultHero, _actors[i].memberData.RoleMain , _score , _maxValue);
                }
                else
                {
                    SetRoleIconData(_tempResultHero, null);
                }
            }
            else
            {
                SetRoleIconData(_tempResultHero, null);
            }
        }
    }

    int GetMaxValue(){
        return Singleton<BattleCenter>.Ins.GetActorTopScore();
    }
    void SetBtnClick()
    {
        Btn_Detail.AddComponent<BtnClickEvent>().OnBtnClickCall = ClickDetailBtn;
        Btn_Next.AddComponent<BtnClickEvent>().OnBtnClickCall = ClickNextBtn;
    }

    void ClickDetailBtn()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Singleton<BattleResultModule>.Ins.InitBattleCountView();
    }

    /// <summary>
    /// The view is destroyed inside the dismiss callback, and only after that is BattleCenter asked
    /// to clear assets with the GoNext back type.
    /// </summary>
    void ClickNextBtn()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
    
        OnUIDismiss(() => {
              DesrtoyUIView_MySelf();
            Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.GoNext);
        });
    }

    /// <summary>
    /// iScore is this hero's score; the "no1" badge shows when it reaches
    /// iMaxScore, so ties all get the badge.
    /// </summary>
    void SetRoleIconData(GameObject iResultHero, RoleMain iRole, int iScore = -1, int iMaxScore = -1)
    {
        // The row is a clone of a hidden template, so it must be reactivated here.
        iResultHero.SetActive(true);
        GameObject _heroPic = GetGO(iResultHero.transform, "HeroRoot");
        // The icon is requested even for an empty slot. Whatever icon comes back is attached under
        // HeroRoot, and only a real role's icon gets SetIconType_Role(false). The callback may run
        // later, so it uses the captured _heroPic.
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole, (iRoleMain, iRoleMainIcon) => {
            if (iRoleMainIcon == null) return;
            if (iRole != null)
            {
                iRoleMainIcon.SetIconType_Role(false);
            }
            Utility.AddChild(iRoleMainIcon.gameObject, _heroPic.transform.gameObject, false);
        }, false, true);

        Image _noMyNormalScoreIcon = GetGO(iResultHero.transform, "no1").GetComponent<Image>();
        if (_noMyNormalScoreIcon != null)
        {
            // An empty slot never shows the badge.
            if (iRole == null)
            {
                _noMyNormalScoreIcon.gameObject.SetActive(false);
            }
            else
            {
                _noMyNormalScoreIcon.gameObject.SetActive(iScore >= iMaxScore);
            }
        }
        GameObject _scoreRoot = GetGO(iResultHero.transform, "Score");
        if (_scoreRoot != null)
        {
            if (iRole == null)
            {
                _scoreRoot.SetActive(false);
            }
            else
            {
                // Only a real role's row shows the score; an empty slot hides the whole Score
                // root.
                Text _progressText = GetGO(_scoreRoot.transform, "NumText").GetComponent<Text>();
                if (_progressText != null)
                {
                    _progressText.text = iScore.ToString();
                }
            }
        }
    }
    /// <summary>
    /// Clones iTargetObj through BattleCenter and attaches the clone under iFatherObj. It then asks
    /// UIPrefabCreatorModule to build asset iAssetID under the clone's child named iChildRootName,
    /// or under the clone itself when that child is absent. Nothing happens when either object is
    /// null.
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
