/*
 * Builds and plays the post-battle result screen, including an optional reward-box reveal before
 * the results appear. Awake caches the widgets and hides the result panel, so it must run before
 * OpenGlobalResult fills the panel. OpenGlobalResult fills the scores and hides the main root. It
 * then loads a render camera and looks up a box model for the given box ID, either loading that
 * model or showing the results at once. While a box model is loaded, Update waits for any key,
 * plays "open" and starts WaitBoxAnima, which hides the camera and calls ShowResultUI to build
 * hero icons and rewards. mBoxAnimator and mIsClickBox carry this handoff.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

#region 副本2 结算页面
/// <image url="$(ProjectDir)/Image/Global_BattleResult_UIVIew_CBT2.png" scale="0.5"/>
public class Global_BattleResult_UIVIew_CBT2 : BattleResult_BaseUIView 
{
    private Animator mStarAnima = null;
    private GameObject m_battleResultUI = null;
    private GameObject mDetail_Btn = null;
    private GameObject mNext_Btn = null;
    private Text m_clearTime = null;
    private Text m_MiniTimeText = null;
    private Text m_RankExpText = null;
    private BattleResultModule m_dataModule = null;
    private GameObject mItemDataChild = null;
    private GameObject m_ItemRoot = null;
    private GameObject mHeroDataChild = null;
    private GameObject m_HeroRoot = null;
    private Text mNowScore = null;
    private Text mTotalScore = null;
    private GameObject new_animation = null;
    private Text mRank;

    private GameObject mBattleResult_MainRoot;

    private GameObject m3DRTCamera;
    private GameObject m3DBox_Root;
    private Animator mBoxAnimator;
    /// <summary>
    /// Latched true on the first key press, so the box opens and the results are shown once even if
    /// more keys are pressed.
    /// </summary>
    private bool mIsClickBox;
    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        // The render camera is held only in this field, so it is destroyed here before the view
        // itself.
        if (m3DRTCamera != null)
        {
            Destroy(m3DRTCamera);
        }
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        if (mStarAnima != null)
        {
            // The state name is built from the star count, for example WB_Star 3 cross-fades to
            // "3Star" over 0.2 seconds.
            mStarAnima.CrossFade(m_dataModule.WB_Star + "Star", 0.2f);
        }
    }

    public override void OnEscKeyCalled()
    {

    }

    void Awake()
    {
        this.m_battleResultUI = GetGO("Result");
        this.mBattleResult_MainRoot = GetGO("BattleResult_MainRoot");
        GameObject itemRootObj = this.GetGO("Item");
        if (itemRootObj != null)
        {
            this.mItemDataChild = this.GetGO(itemRootObj.transform, "listConnetCopy");
            if (this.mItemDataChild != null)
            {
                this.mItemDataChild.SetActive(false);
            }
            this.m_ItemRoot = this.GetGO(itemRootObj.transform, "content");
        }

        GameObject heroRootObj = this.GetGO("Hero");
        if (heroRootObj != null)
        {
            this.mHeroDataChild = this.GetGO(heroRootObj.transform, "ResultHeroConnetCopy");
            if (this.mHeroDataChild != null)
            {
                this.mHeroDataChild.SetActive(false);
            }
            this.m_HeroRoot = this.GetGO(heroRootObj.transform, "Connet");
        }

        // These three lookups are not null-checked, so the prefab must contain these objects with
        // Text components.
        this.m_clearTime = this.GetGO("ClearingTime_Text").GetComponent<Text>();

        this.m_MiniTimeText = this.GetGO("MiniTime_Text").GetComponent<Text>();

        this.m_RankExpText = this.GetGO("RankExpText").GetComponent<Text>();

        this.mDetail_Btn = GetGO("detailed_Btn");
        this.mNext_Btn = GetGO("NextLevel_Btn");
        GameObject nowScoreGo = this.GetGO(this.transform, "NowScore");
        if (nowScoreGo != null)
        {
            this.mNowScore = this.GetGO(nowScoreGo.transform, "NumText").GetComponent<Text>();
        }
        GameObject totalScoreGo = this.GetGO(this.transform, "TotalScore");
        if (totalScoreGo != null)
        {
            this.mTotalScore = this.GetGO(totalScoreGo.transform, "NumText").GetComponent<Text>();
        }
        GameObject RankGo = this.GetGO(this.transform, "Rank");
        if (RankGo != null)
        {
            this.mRank = this.GetGO(RankGo.transform, "NumText").GetComponent<Text>();
        }
        this.new_animation = this.GetGO("new_animation");

        // The result panel stays hidden until SetUIContent turns it on.
        this.m_battleResultUI.SetActive(false);

        this.m_dataModule = Singleton<BattleResultModule>.Ins;
    }

    void Start()
    {
        UIInitEnd();
    }

    void Update()
    {
        // Nothing happens until OpenGlobalResult's callback has set mBoxAnimator; if no box model
        // was found, the results were already shown and this stays idle.
        if (!mIsClickBox && mBoxAnimator != null)
        {
            if (Input.anyKeyDown)
            {
                mIsClickBox = true;
                mBoxAnimator.Play("open");
                StartCoroutine("WaitBoxAnima");
            }
        }
    }

    IEnumerator WaitBoxAnima()
    {
        // Waits one frame after Play before reading clip data.
        yield return null;

        if (mBoxAnimator != null)
        {
            AnimationClip[] clips = mBoxAnimator.runtimeAnimatorController.animationClips;
            // The wait length comes from the first clip listed in the controller; a 1.5 s clip
            // delays the results by 1.5 s.
            yield return new WaitForSeconds(clips[0].length);
        }
        yield return null;
        // The camera is hidden, not destroyed; OnDirectlyCloseThisUI destroys it later.
        m3DRTCamera.gameObject.SetActive(false);
        ShowResultUI();
    }
    #region 外部
    public void OpenGlobalResult(int iTopScore, int iNowScore, int iRank, int iTotalScore, int iBoxID)
    {
        // Texts are filled first while the main root is hidden, so the screen is complete when
        // ShowResultUI reactivates it.
        SetUIContent(iTopScore, iNowScore, iRank, iTotalScore);
        mBattleResult_MainRoot.gameObject.SetActive(false);
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("3DGetBoxRenderCamera", iRT_Camera =>
        {
            if (iRT_Camera == null)
                return;
            // Every non-null actor the controller returns for T_Player with Them is reactivated
            // before the render camera is set up.
            Actor[] iActor = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them);
            if (iActor != null)
            {
                for (int i = 0; i < iActor.Length; i++)
                {
                    if (iActor[i] != null)
                    {
                        iActor[i].gameObject.SetActive(true);
                    }
                }
            }
            m3DRTCamera = iRT_Camera;
            // The camera is attached under the battle's resource root.
            m3DRTCamera.AddChild(Singleton<BattleCenter>.Ins.BattleResRoot.gameObject);
            m3DBox_Root = GetGO(m3DRTCamera.transform, "BoxRoot");

            // Linear search for the first reward row whose item ID equals iBoxID; its modelId
            // names the box prefab to load.
            string table = string.Empty;
            List<WorldBossFightRewardData> l_worldbossData = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossFightRewardData>();
            for (int i = 0; i < l_worldbossData.Count; i++)
            {
                if (l_worldbossData[i] != null)
                {
                    if (l_worldbossData[i].itemID.itemID == iBoxID)
                    {
                        table = l_worldbossData[i].modelId;
                        break;
                    }
                }
            }
            // With no matching row the box step is skipped and the results appear immediately.
            if (!string.IsNullOrEmpty(table))
            {
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(table, iGO =>
                {
                    if (iGO == null)
                        return;
                    // Setting the animator here is what lets Update start listening for the key
                    // that opens the box.
                    mBoxAnimator = iGO.GetComponent<Animator>();
                    iGO.AddChild(m3DBox_Root);
                });
            }
            else
            {
                ShowResultUI();
            }
        });
    }
    #endregion
    #region 内部
    private void SetUIContent(int iTopScore, int iNowScore, int iRank, int iTotalScore)
    {
        this.mNowScore.text = iNowScore.ToString();
        this.mTotalScore.text = iTotalScore.ToString();
        // The new-record marker shows only when the current score equals the top score, for
        // example 1200 and 1200.
        this.new_animation.SetActive(iNowScore == iTopScore);
        this.mRank.text = iRank.ToString();

        // The localized format receives the rank experience gained, as held by the result module.
        this.m_RankExpText.text = string.Format(this.GetGameText(eGameText.UIPhrase.Global.plusOne_text), this.m_dataModule.GainRankExp.ToString());
        this.m_battleResultUI.SetActive(true);

        this.m_clearTime.text = this.m_dataModule.Time.ToString();
        var _battleTime = Singleton<BattleCenter>.Ins.GetBattleTime();
        // Keeps only the fractional part scaled to hundredths, so a battle time of 83.47 yields
        // about 47.
        var _main = (_battleTime % 1) * 100.0f;
        this.m_MiniTimeText.text = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.BattleMiniTimeFormat), _main);

        // Each call adds new BtnClickEvent components, so this is meant to run once per view.
        SetBtnClick();
    }
    private void ShowResultUI()
    {
        mBattleResult_MainRoot.gameObject.SetActive(true);
        if (mStarAnima != null)
        {
            mStarAnima.CrossFade(m_dataModule.WB_Star + "Star", 0.2f);
        }

        AddHeroIcon();
        // The item template, its content root, the "Shred_Root" name and the module's four reward
        // lists are handed to ShowItem.
        ShowItem(mItemDataChild, m_ItemRoot, "Shred_Root", m_dataModule.GetItems(), m_dataModule.GetEquips(), m_dataModule.GetRoles(), m_dataModule.GetGemstones());
        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
    }
    private void AddHeroIcon()
    {
        Actor[] iActor = null;
        // The array is indexed without a null check, so the controller must return an array here.
        iActor = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our);
        int iMaxValue = GetMaxValue();
        // One slot is cloned per team position regardless of how many actors exist. With 3 actors
        // and a team size of 5, slots 3 and 4 get empty icons.
        for (int i = 0; i < RPS_Const.ROLE_COUNT_IN_PVE_TEAM; i++)
        {
            GameObject iHero = UnityEngine.Object.Instantiate<GameObject>(mHeroDataChild);
            if (iHero != null)
            {
                iHero.AddChild(m_HeroRoot);
            }
            //角色Icon设置
            if (i < iActor.Length)
            {
                if (iActor[i] != null)
                {
                    int iScore = Singleton<BattleCenter>.Ins.GetSingleActorScore(iActor[i]);
                    SetRoleIconData(iHero, iActor[i].memberData.RoleMain, iScore, iMaxValue);
                }
                else
                {
                    SetRoleIconData(iHero, null);
                }
            }
            else
            {
                SetRoleIconData(iHero, null);
            }
        }
    }
    /// <summary>
    /// The battle's highest single-actor score, used to decide which heroes get the top marker.
    /// </summary>
    private int GetMaxValue()
    {
        return Singleton<BattleCenter>.Ins.GetActorTopScore();
    }
    /// <summary>
    /// 设置按键接口
    /// </summary>
    private void SetBtnClick()
    {
        var _detatilTrackBtn = this.mDetail_Btn.AddComponent<BtnClickEvent>();
        _detatilTrackBtn.OnBtnClickCall = this.ClickDetailBtn;

        var _destroyTrackBtn = this.mNext_Btn.AddComponent<BtnClickEvent>();
        _destroyTrackBtn.OnBtnClickCall = this.ClickNextBtn;
    }
    private void ClickDetailBtn()
    {
        var _sEModule = Singleton<SoundModule>.Ins;
        _sEModule.PlaySE("01_ClickInto");
        var _brDataModule = Singleton<BattleResultModule>.Ins;
        // The detail view is opened through the result module; this view stays open.
        _brDataModule.InitBattleCountView();
    }
    private void ClickNextBtn()
    {
        var _sEModule = Singleton<SoundModule>.Ins;
        _sEModule.PlaySE("01_ClickInto");
        // The view is destroyed and the battle assets are cleared with GoNext only after the
        // dismiss transition finishes.
        this.OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
            Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.GoNext, string.Empty);
        });
    }

    /// <summary>
    /// 设置角色头像数据
    /// </summary>
    private void SetRoleIconData(GameObject iResultHero, RoleMain iRole, int iScore = -1, int iMaxScore = -1)
    {
        iResultHero.SetActive(true);
        GameObject _heroPic = GetGO(iResultHero.transform, "HeroRoot");
        // The icon arrives through a callback and is parented under HeroRoot. For a real role it
        // gets SetIconType_Role(false); a null role keeps the module's default icon.
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole, (_RoleMain, _RoleMainIcon) =>
        {
            if (_RoleMainIcon == null)
                return;
            if (iRole != null)
                _RoleMainIcon.SetIconType_Role(false);
            _RoleMainIcon.gameObject.AddChild(_heroPic.transform.gameObject);
        });
        Image _img = GetGO( iResultHero.transform , "no1" ).GetComponent<Image>();
        if( _img != null )
        {
            if( iRole == null )
            {
                _img.gameObject.SetActive( false );
            }
            else
            {
                // Uses >=, so actors tied with the top score all show the marker.
                _img.gameObject.SetActive( iScore >= iMaxScore );
            }
        }
        GameObject mScore = GetGO(iResultHero.transform, "Score");
        if (mScore != null)
        {
            if (iRole == null)
            {
                mScore.SetActive(false);
            }
            else
            {
                // A slot with a role leaves the Score object in whatever active state the template
                // had and only writes the number.
                Text mScoreNum = GetGO(mScore.transform, "NumText").GetComponent<Text>();
                if (mScoreNum != null)
                {
                    mScoreNum.text = iScore.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Clones the template under iFatherObj, then loads iAssetID into the clone's child named
    /// iChildRootName. If no such child exists, it loads into the clone itself, and iCallBack
    /// receives the created object.
    /// </summary>
    private void AddChildToList(string iAssetID, GameObject iTargetObj, GameObject iFatherObj, string iChildRootName, Action<GameObject> iCallBack)
    {
        //target克隆生成临时父节点
        GameObject iNewObj = null;
        if (iTargetObj != null && iFatherObj != null)
        {
            iNewObj = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);
            if (iNewObj != null)
            {
                iNewObj.AddChild(iFatherObj);
                GameObject iChildRootObj = GetGO(iNewObj.transform, iChildRootName);
                if (iChildRootObj == null)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, iNewObj);
                }
                else
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, iChildRootObj);
                }
            }
        }
    }

    #endregion
}
#endregion
