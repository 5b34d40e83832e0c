/*
 * Builds the Yimo ranking and ranking-reward lists. YimoRankInfo_SubUI fills a recycling vertical
 * scroll list from a hidden row template and also fills a fixed row for the player's own rank;
 * YimoRankRewardInfo_SubUI does the same for reward tiers. Each scroll list calls back into
 * UpdateScrollGo with a row's transform and index, and that method attaches a content component to
 * the row, initializes it once and fills it from YimoBattleModule.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Row view for one ranking entry; Init must run before SetContentInfo, which UpdateScrollGo
/// ensures.
/// </summary>
public class YimoRankInfoContent_SubUI : SubUIBase {
    public enum eRankInfoGo
    {
        None = -1,
        Root_RankIcon,
        Root_HeroIcon,
        Text_Name,
        Title_Fighting,
        Text_BattlePower,
        Title_Score,
        Text_Score,
        Max
    }

    private bool mIsInit = false;
    public GameObject[] Gos;

    /// <summary>
    /// Caches the row's child objects by enum name and sets the two title labels; later calls
    /// return early.
    /// </summary>
    public void Init() {
        if (mIsInit)
            return;

        Gos = this.GetGOs<eRankInfoGo>();

        ExtendFunction.SetText(Gos[(int)eRankInfoGo.Title_Fighting],eGameText.UIPhrase.Global.fighting_power);
        ExtendFunction.SetText(Gos[(int)eRankInfoGo.Title_Score], eGameText.UIPhrase.Yimo.count_point);
        mIsInit = true;
    }

    /// <summary>
    /// Activates the row, because a recycled row can come from the hidden template, and then writes
    /// the name, score, power, rank icon and portrait.
    /// </summary>
    public void SetContentInfo(YimoRankInfoMember iRankInfo) {
        gameObject.SetActive(true);

        Gos[(int)eRankInfoGo.Text_Name].GetComponent<Text>().text = iRankInfo.Name;
        Gos[(int)eRankInfoGo.Text_Score].GetComponent<Text>().text = iRankInfo.Score.ToString();
        Gos[(int)eRankInfoGo.Text_BattlePower].GetComponent<Text>().text = iRankInfo.BattlePower.ToString();

        SimpleIcon rankIcon = Gos[(int)eRankInfoGo.Root_RankIcon].GetorAddComponent<SimpleIcon>();
        rankIcon.SetRankIcon(iRankInfo.Ranking);

        Gos[(int)eRankInfoGo.Root_HeroIcon].GetorAddComponent<CachePlayerIcon_SubUI>().SetBehalfRole(iRankInfo.Icon);
    }
}


public class YimoRankInfo_SubUI : SubUIBase {
    private GameObject mGo_MyRank = null;
    private GameObject mGo_RankCopy = null;
    private GameObject mRoot_RankContent = null;

    private LoopVerticalScrollRect mLoopScroll = null;

    private bool mIsInit = false;

    #region 輔助

    private string[] EnumToStringArray<T>() //enum split file name
    {
        List<string> folders = new List<string>();
        foreach (string name in Enum.GetNames(typeof(T))) {
            if (name == null)
                continue;

            string sName = name.ToString().ToLower();
            if (sName != "none" && sName != "max")
                folders.Add(name.ToString());
        }
        return folders.ToArray();
    }
    #endregion

    /// <summary>
    /// Sets up the recycling list with the hidden template and this class's fill callback, then
    /// fills the player's own row through the same callback with index -1.
    /// </summary>
    void Init() {
        if (mIsInit)
            return;

        mGo_MyRank = GetGO(transform, "Go_MyRank");
        mGo_RankCopy = GetGO(transform, "Go_RankCopy");
        mGo_RankCopy.SetActive(false);

        mRoot_RankContent = GetGO(transform, "Go_MainRank");

        mLoopScroll = mRoot_RankContent.GetorAddComponent<LoopVerticalScrollRect>();
        mLoopScroll.InitLoopScrollRect(mGo_RankCopy, UpdateScrollGo);
        // The item count is read once at init, so rank entries that arrive later do not change the
        // list length here.
        mLoopScroll.totalCount = Singleton<YimoBattleModule>.Ins.YimoRankDatas.Count;

        UpdateScrollGo(mGo_MyRank.transform, -1);

        mIsInit = true;
    }

    public void InitRankInfo() {

        Init();
    }

    /// <summary>
    /// A negative index selects the player's own rank data; any other index is looked up by
    /// position in the module, and a null result only logs an error and leaves the row's previous
    /// contents.
    /// </summary>
    public void UpdateScrollGo(Transform iTrans, int iNum) {
        YimoRankInfoContent_SubUI iRankConent = iTrans.gameObject.GetorAddComponent<YimoRankInfoContent_SubUI>();
        iRankConent.Init();

        YimoRankInfoMember iRankInfo = null;

        if (iNum < 0) {
            iRankInfo = Singleton<YimoBattleModule>.Ins.MyRankData;
            if (iRankInfo != null) {
                iRankConent.SetContentInfo(iRankInfo);
            } else {
                Debug.LogError("我方資料顯示錯誤請檢察 ~!!");
            }
        } else {
            iRankInfo = Singleton<YimoBattleModule>.Ins.GetRankInfoByNum(iNum);
            if (iRankInfo != null) {
                iRankConent.SetContentInfo(iRankInfo);
            } else {
                Debug.LogError("刷新資料顯示錯誤請檢察 : " + iNum);
            }
        }
    }
}




public class YimoRankRewardInfo_SubUI : SubUIBase {
    private GameObject mGo_RewardCopy = null;
    private GameObject mRoot_RewardContent = null;

    private LoopVerticalScrollRect mLoopScroll = null;

    private bool mIsInit = false;

    /// <summary>
    /// Uses this object itself as the scroll root; the template is hidden after the scroll list has
    /// been given it.
    /// </summary>
    void Init() {
        if (mIsInit)
            return;

        mGo_RewardCopy = GetGO(transform, "Go_RewardCopy");

        mRoot_RewardContent = gameObject;

        mLoopScroll = mRoot_RewardContent.GetorAddComponent<LoopVerticalScrollRect>();
        mLoopScroll.InitLoopScrollRect(mGo_RewardCopy, UpdateScrollGo);
        mGo_RewardCopy.SetActive(false);

        mLoopScroll.totalCount = Singleton<YimoBattleModule>.Ins.YimoRankRewardDatas.Count;

        mIsInit = true;
    }

    public void InitRewardInfo() {
        Init();
    }

    public void UpdateScrollGo(Transform iTrans, int iNum) {
        YimoRankRewardInfoContent_SubUI iRankConent = iTrans.gameObject.GetorAddComponent<YimoRankRewardInfoContent_SubUI>();
        iRankConent.Init();


        // An index past the end of the reward list, or a missing list, leaves the row unfilled.
        if (Singleton<YimoBattleModule>.Ins.YimoRankRewardDatas == null || Singleton<YimoBattleModule>.Ins.YimoRankRewardDatas.Count <= iNum)
            return;

        YimoRankRewardData iRankInfo = Singleton<YimoBattleModule>.Ins.YimoRankRewardDatas[iNum];
            iRankConent.SetContentInfo(iRankInfo);
    }
}
