/*
 * Shows the PVP result screen. Awake finds its nodes by name, fills the button and fail labels
 * from game text and binds the two click handlers once. A caller then picks one entry point:
 * OpenPVPResult for a score change, or one of the two OpenWuDouPvPResult overloads for a rank
 * change or a reward preview. Each entry point reads the win flag from BattleCenter and uses it to
 * switch the fail tip, background and win animation. The detail button passes control to
 * BattleResultModule. The next button dismisses the view and asks BattleCenter to clear assets
 * with GoNext.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
#region PVP结算页面
/// <image url="$(ProjectDir)/Image/PVP_BattleResult_UIView.png" scale="0.5"/>
public class PVP_BattleResult_UIView : MainUIBase
{
    private GameObject mFailTip_GO = null;
    private GameObject mDetail_Btn = null;
    private GameObject mNext_Btn = null;
    //显示pvp分数
    private Text mScoreInfo_Text = null;
    private Text mScoreInfo_title_Text = null;
    private GameObject mBackGround = null;
    /// <summary>
    /// Each entry point sets this and the background to the win flag, and sets the fail tip to its
    /// opposite.
    /// </summary>
    private GameObject mWinAnimation = null;
    /// <summary>
    /// Slot order is fixed: 0 summon, 1 hero, 2 goddess. Slot 2 is always hidden in Awake.
    /// </summary>
    private GameObject[] m_jumpBtn = new GameObject[3];

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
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

    /// <summary>
    /// The buttons, fail tip and jump buttons are used without null checks, so those nodes must
    /// exist. Click handlers are bound once here, unlike the raid view, which binds them when data
    /// is set.
    /// </summary>
    void Awake()
    {
        mFailTip_GO = GetGO("FailTip_Root");
        mDetail_Btn = GetGO("detailed_Btn");
        mNext_Btn = GetGO("NextLevel_Btn");
        mBackGround = GetGO("Result_Background");
        m_jumpBtn[0] = GetGO("Btn_Call");
        m_jumpBtn[1] = GetGO("Btn_Hero");
        m_jumpBtn[2] = GetGO("Btn_Goddess");
        m_jumpBtn[2].SetActive(false);

        // Both score texts start empty, so nothing shows until OpenPVPResult fills them. The WuDou
        // entry points hide these nodes instead.
        GameObject mScore = GetGO("ScoreInfo");
        if (mScore != null)
        {
            this.mScoreInfo_Text = mScore.GetComponent<Text>();
            this.mScoreInfo_Text.text = string.Empty;
        }


        mScore = GetGO("ScoreInfo_title");
        if (mScore != null)
        {
            this.mScoreInfo_title_Text = mScore.GetComponent<Text>();
            this.mScoreInfo_title_Text.text = string.Empty;
        }
        this.mWinAnimation = GetGO("Ani_Win");
        // All label texts come from game text lookups rather than from the prefab.
        ExtendFunction.SetText(this.GetGO(this.mDetail_Btn.transform, "detailed_Text"), this.GetGameText(eGameText.UIPhrase.PVE_Result.info));
        ExtendFunction.SetText(this.GetGO(this.mNext_Btn.transform, "Text"), this.GetGameText(eGameText.UIPhrase.Global.exit));

        ExtendFunction.SetText(this.GetGO(this.m_jumpBtn[0].transform, "Text"), this.GetGameText(eGameText.UIPhrase.SpecialWord.summon));
        ExtendFunction.SetText(this.GetGO(this.m_jumpBtn[1].transform, "Text"), this.GetGameText(eGameText.UIPhrase.SpecialWord.hero));
        ExtendFunction.SetText(this.GetGO(this.m_jumpBtn[2].transform, "Text"), this.GetGameText(eGameText.UIPhrase.SpecialWord.goddess));




        ExtendFunction.SetText(this.GetGO(this.mFailTip_GO.transform, "Title_Text"), this.GetGameText(eGameText.UIPhrase.PvPUI.fail_message));
        // This must run after the lookups above, because it adds components to mDetail_Btn and
        // mNext_Btn.
        SetBtnClick();
    }

    void Start()
    {
        UIInitEnd();
    }

    #region 内部

    /// <summary>
    /// 设置按键接口
    /// </summary>
    private void SetBtnClick()
    {
        // AddComponent adds a new BtnClickEvent on each call. Since Awake calls this once per
        // instance, each button gets one handler from this view.
        var _detatilTrackBtn = this.mDetail_Btn.AddComponent<BtnClickEvent>();
        _detatilTrackBtn.OnBtnClickCall = this.ClickDetailBtn;

        var _destroyTrackBtn = this.mNext_Btn.AddComponent<BtnClickEvent>();
        _destroyTrackBtn.OnBtnClickCall = this.ClickNextBtn;
    }

    /// <summary>
    /// 详细信息
    /// </summary>
    private void ClickDetailBtn()
    {
        var _sEModule = Singleton<SoundModule>.Ins;
        _sEModule.PlaySE("01_ClickInto");
        var _brModule = Singleton<BattleResultModule>.Ins;
        // Unlike the next button, this leaves the view in place.
        _brModule.InitBattleCountView();
    }

    /// <summary>
    /// 销毁UI
    /// </summary>
    private void ClickNextBtn()
    {
        var _sEModule = Singleton<SoundModule>.Ins;
        _sEModule.PlaySE("01_ClickInto");
        // The destroy and the asset clear run only when OnUIDismiss invokes this callback. The
        // view is destroyed before ClearAsset is called.
        this.OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
            Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.GoNext, string.Empty);
        });
    }
    /// <summary>
    /// pvp
    /// </summary>
    public void OpenPVPResult(int iScore)
    {
        // The outcome is read from BattleCenter rather than passed in, so the battle result must
        // already be set there.
        bool result = Singleton<BattleCenter>.Ins.WinTheBattle;
        if (mFailTip_GO != null)
        {
            mFailTip_GO.SetActive(!result);

        }
        if (mWinAnimation != null)
        {
            mWinAnimation.SetActive(result);
        }
        if (mBackGround != null)
        {
            mBackGround.SetActive(result);
        }

        // Both texts must have been found in Awake, or neither text is changed.
        if (mScoreInfo_Text != null && mScoreInfo_title_Text != null)
        {
            string _getScoreRTmp = this.GetGameText(eGameText.UIPhrase.PVE_Result.get_score);
            string _scoreRTmp = string.Empty;
            string _addScore = string.Empty;
            // A zero score counts as a loss and is shown red with the minus format. Only a
            // positive score gets the plus format in white.
            if (iScore <= 0)
            {
                _scoreRTmp = this.GetGameText(eGameText.UIPhrase.TextColor.Red);
                // For example, iScore -15 gives the minus format with "15", and iScore 0 gives it
                // with "0". iScore 20 takes the else branch and gives the plus format with "20".
                _addScore = string.Format(this.GetGameText(eGameText.UIPhrase.Global.minus), Mathf.Abs(iScore).ToString());
            }
            else
            {
                _scoreRTmp = this.GetGameText(eGameText.UIPhrase.TextColor.White);
                _addScore = string.Format(this.GetGameText(eGameText.UIPhrase.Global.plusOne_text), iScore.ToString());
            }
            // The title format gets an empty argument, so any placeholder in it comes out blank.
            mScoreInfo_title_Text.text = string.Format(_getScoreRTmp, string.Empty);
            // The color text is used as a format string that wraps the signed amount built above.
            mScoreInfo_Text.text = string.Format(_scoreRTmp, _addScore);
        }

    }

    /// <summary>
    /// 武斗大会结算界面
    /// </summary>
    public void OpenWuDouPvPResult(int iRank, int iRank_Diff)
    {
        // This hides the PVP score nodes because this overload shows a rank instead.
        GetGO("ScoreInfo").SetActive(false);
        GetGO("ScoreInfo_title").SetActive(false);
        GetGO("Image").SetActive(false);
        // This SetText overload takes a game text key directly rather than a resolved string.
        ExtendFunction.SetText(GetGO("Rank_Text"), eGameText.UIPhrase.WuDouPvPUI.rank);
        bool result = Singleton<BattleCenter>.Ins.WinTheBattle;
        if (mFailTip_GO != null)
        {
            mFailTip_GO.SetActive(!result);
        }
        if (mBackGround != null)
        {
            mBackGround.SetActive(result);
        }
        if (mWinAnimation != null)
        {
            mWinAnimation.SetActive(result);
        }
        GameObject Rank_Root = GetGO("Rank_up");
        // The rank block appears only on a win, so the rank number and arrow are set only then.
        Rank_Root.SetActive(result);
        if (result)
        {
            ExtendFunction.SetText(GetGO("RankNumber_Text"), iRank.ToString());
            // The arrow shows only for a negative difference: iRank_Diff -3 shows it, while 0 or 2
            // hides it.
            GetGO("ArrowAnima").SetActive(iRank_Diff < 0);
        }
        else
        {
            // On a loss the result particles are turned off.
            GetGO("FinalResult__Particle_all").SetActive(false);
        }
    }

    /// <summary>
    /// 武斗大会结算界面
    /// </summary>
    public void OpenWuDouPvPResult(List<PreviewModule.PreviewBase> iList_PreviewBase)
    {
        GetGO("ScoreInfo").SetActive(false);
        GetGO("ScoreInfo_title").SetActive(false);
        GetGO("Image").SetActive(false);
        // This overload hides the rank block entirely and uses Top_Bonus to show the rewards
        // instead.
        GetGO("Rank_up").SetActive(false);
        bool result = Singleton<BattleCenter>.Ins.WinTheBattle;
        if (mFailTip_GO != null)
        {
            mFailTip_GO.SetActive(!result);
        }
        if (mBackGround != null)
        {
            mBackGround.SetActive(result);
        }
        if (mWinAnimation != null)
        {
            mWinAnimation.SetActive(result);
        }
        GetGO("Top_Bonus").SetActive(result);
        if (result)
        {
            ExtendFunction.SetText(GetGO("Text_Title_Top"), eGameText.UIPhrase.WuDouPvPUI.challenge_top);
            GameObject itemRoot = GetGO("Item");
            // Each child of Item is paired with the list entry at its sibling index, so child 0
            // gets entry 0. Children past the list's count are left unchanged, and entries past
            // the child count are not shown.
            foreach (Transform item in itemRoot.transform)
            {
                int itemIndex = item.GetSiblingIndex();
                if (itemIndex < iList_PreviewBase.Count)
                {
                    PreviewModule.PreviewBase _previewBase = iList_PreviewBase[itemIndex];
                    // A fresh CacheIcon_SubUI is added to the slot on each call. The callback runs
                    // once the icon is ready.
                    item.gameObject.AddComponent<CacheIcon_SubUI>().SetIcon(_previewBase, iIcon =>
                    {
                        // Only item previews get a count; the cast assumes their icon is an
                        // ItemIcon.
                        if (_previewBase is PreviewModule.PreviewItem)
                        {
                            (iIcon as ItemIcon).SetNum((_previewBase as PreviewModule.PreviewItem).ToReward().amount);
                        }
                    });
                }
            }
        }
        else
        {
            GetGO("FinalResult__Particle_all").SetActive(false);
        }

    }
    #endregion
}
#endregion
