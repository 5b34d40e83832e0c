/*
 * Runs the weekly ranking screen for Yimo, with one tab listing this week's ranks and one showing
 * rank rewards. Awake adds the return and home buttons. Start resolves the named children in
 * eRankGo into RankGos, wires both tab buttons, fills the static labels and opens the rank tab.
 * The rank tab re-requests this week's list on every click before filling the list sub-UI, and the
 * first reply signals UIInitEnd. Update redraws the countdown to the ranking's end date about once
 * a second.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using UnityEngine.UI;

public class Yimo_RankUI : MainUIBase
{
    #region enum
    /// <summary>
    /// Values 0 to 10 are indexes into RankGos. None and Max are skipped when the names are
    /// collected.
    /// </summary>
    public enum eRankGo
    {
        None = -1,
        Btn_Rank,
        Btn_RankReward,
        Go_Rank,
        Go_MainRankReward,
        Text_CountDownTime,
        Mail_Text,
        Text_1,
        Text_2,
        Text_3,
        Text_5,
        Time_Num,
        Max,
    }
    #endregion


    #region 參數設定
    /// <summary>
    /// Filled in Start, with entries in eRankGo order.
    /// </summary>
    public GameObject[] RankGos;
    //---------------------------
    private Toggle mTogRank;
    private Toggle mTogRankReward;
    private YimoRankInfo_SubUI mYimoRank;
    private YimoRankRewardInfo_SubUI mYimoRankReward;
    bool isInitFinished = false;
    /// <summary>
    /// The countdown refresh interval, in seconds. An mNextTime of -1 forces a refresh on the first
    /// Update.
    /// </summary>
    float mGapTime = 1;
    float mNextTime = -1;

    #endregion

    #region FunctionOverride
    public override void OnCreateUISend(params object[] iObject)
    {
        
    }
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }
    public override void OnEscKeyCalled()
    {
       DesrtoyUIView_MySelf();
    }
    public override void OnUIMessage(params object[] iObject)
    {
    }
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
    }
    #endregion



    #region Function

    /// <summary>
    /// Returns the eRankGo names without None and Max, so index i holds the name with value i.
    /// </summary>
    private string[] EnumToStringArray<T>()
    {
        List<string> resultList = new List<string>();
        foreach (string eName in Enum.GetNames(typeof(T)))
        {
            if (eName == null)
                continue;

            string tempWord = eName.ToString().ToLower();

            if (tempWord == "none" || tempWord == "max")
                continue;

            resultList.Add(eName.ToString());
        }
        return resultList.ToArray();
    }

    private void Awake()
    {
        ReturnBtnScript tempComp =  CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        tempComp.AddReturnBtnCloseEvent(OnClick_Back);
        tempComp.SetReturnBtnTitleName(eSystemIDData.YimoBattle);

        CreateHomeButton_AndAutoAddParent();
    }

    private void Start()
    {
        RankGos = GetGOs(transform, EnumToStringArray<eRankGo>());
        mTogRank = RankGos[eRankGo.Btn_Rank.GetHashCode()].GetComponent<Toggle>();
        mTogRankReward = RankGos[eRankGo.Btn_RankReward.GetHashCode()].GetComponent<Toggle>();
        RankGos[eRankGo.Btn_Rank.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Rank;
        RankGos[eRankGo.Btn_RankReward.GetHashCode()].GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_RankReward;
        mYimoRank = RankGos[eRankGo.Go_Rank.GetHashCode()].GetorAddComponent<YimoRankInfo_SubUI>();
        mYimoRankReward = RankGos[eRankGo.Go_MainRankReward.GetHashCode()].GetorAddComponent<YimoRankRewardInfo_SubUI>();
        RankGos[eRankGo.Mail_Text.GetHashCode()].SetText(eGameText.UIPhrase.Yimo.reward_pass_by_mail_every_week);
        RankGos[eRankGo.Text_1.GetHashCode()].SetText(eGameText.UIPhrase.Yimo.rank);
        RankGos[eRankGo.Text_2.GetHashCode()].SetText(eGameText.UIPhrase.Yimo.player_icon);
        RankGos[eRankGo.Text_3.GetHashCode()].SetText(eGameText.UIPhrase.Yimo.player_name);
        RankGos[eRankGo.Text_5.GetHashCode()].SetText(eGameText.UIPhrase.Yimo.power);
        RankGos[eRankGo.Text_CountDownTime.GetHashCode()].SetText(eGameText.UIPhrase.Yimo.end_count_down);
        GetGO(RankGos[eRankGo.Btn_Rank.GetHashCode()].transform, "Cm_Text").SetText(eGameText.UIPhrase.Yimo.yimo_rank);
        GetGO(RankGos[eRankGo.Btn_RankReward.GetHashCode()].transform, "Cm_Text").SetText(eGameText.UIPhrase.Yimo.week_rank_reward);
        // Opening the rank tab here also makes the first rank request, whose reply ends UI
        // initialization.
        OnClick_Rank();

        
    }

    private void OnClick_Rank()
    {
        // The alpha loading view is turned off in the reply callback, so the screen stays blocked
        // until the list arrives.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        mTogRank.isOn = true;
        RankGos[eRankGo.Go_Rank.GetHashCode()].SetActive(true);
        RankGos[eRankGo.Go_MainRankReward.GetHashCode()].SetActive(false);

        // The list is fetched again on every click, so switching back to this tab reloads the
        // ranks.
        Singleton<YimoBattleModule>.Ins.Send_GetYimoRankListPacket(YimoBattleModule.eRankDate.ThisWeek, ()=>
        {
            mYimoRank.InitRankInfo();

            if (!isInitFinished)
            {

                isInitFinished = true;
                UIInitEnd();
            }
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        });
    }


    private void OnClick_RankReward()
    {
        mTogRankReward.isOn = true;
        RankGos[eRankGo.Go_Rank.GetHashCode()].SetActive(false);
        RankGos[eRankGo.Go_MainRankReward.GetHashCode()].SetActive(true);

        // The reward tab makes no request here and shows no loading view.
        mYimoRankReward.InitRewardInfo();
    }

    private void OnClick_Back()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    private void Update()
    {
        // Refreshes when no time is set or the interval has passed. With a 1-second gap, the text
        // changes at most once per second.
        if(mNextTime <= 0 || UnityEngine.Time.time >= mNextTime)
        {
            // If the object is missing, mNextTime is not advanced and the check repeats every
            // frame.
            if(RankGos[eRankGo.Time_Num.GetHashCode()] != null)
            {
                mNextTime = UnityEngine.Time.time + mGapTime;
                var tempServerTime = Utility.ServerLongToDateTime(Singleton<YimoBattleModule>.Ins.RankEndDate);
                // Remaining time is the end date minus the current server time; for example, 1
                // hour 5 minutes left gives a positive span that is passed to the formatter.
                var timeSpan =  tempServerTime - Singleton<TimeModule>.Ins.ServerTime;
                
                // A zero or negative span, once the end has passed, shows "--:--".
                if(timeSpan.Ticks > 0)
                {
                    RankGos[eRankGo.Time_Num.GetHashCode()].SetText(Singleton<YimoBattleModule>.Ins.GetCountDownString_Format2(timeSpan));
                }
                else
                {
                    RankGos[eRankGo.Time_Num.GetHashCode()].SetText("--:--");
                }
            }
        }
    }
    #endregion
}
