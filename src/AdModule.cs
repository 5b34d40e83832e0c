/*
 * Plays rewarded video ads through the MobileAds manager and reports the result to the server,
 * keeping per-reward remaining and limit counts. Request_AdsRewardCount rebuilds the count list
 * from the server response, indexing it by eAdReward value; each reward request then shows
 * loading, plays the ad, sends an AdsRewardPacket and stores the new counts from the reply. Ad
 * playback runs as a coroutine that waits for the ad result and hides the loading view after an
 * error or after ten seconds without the video starting. Count lookups and the remaining/limit
 * text read the list by enum index, so they depend on the counts having been fetched first.
 */
using System;
using UnityEngine;

public class AdModule : DataModuleBase
{
  private MobileAds.AdManager m_adManager;
  #region 後台資料
  /// <summary>
  /// Indexed by the integer value of eAdReward; null until Request_AdsRewardCount first runs.
  /// </summary>
  private System.Collections.Generic.List<com.teldatia.game.protobuf.AdRewardCountClass> m_list_AdsRewardCount;
  #endregion

  public override void OnDataModuleMessage(params object[] iObjects)
  { }

  public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
  { }

  /// <summary>
  /// Wraps NetWorkModule.SendPacket and passes the response straight on; iIsUseVirtualPacket is
  /// forwarded unchanged.
  /// </summary>
  private void SendPacket<T>(T iPacket, Action<com.teldatia.game.protobuf.RootPacket> iCallBackResponse, bool iIsUseVirtualPacket = false)
  {

    Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (iResRootPacket) =>
    {
      iCallBackResponse(iResRootPacket);
    }, iIsUseVirtualPacket);
  }

  private void Awake()
  {
  }

  private void Start()
  {
    // The ad manager is created and initialized before InitComplete_OutCallBack is signalled.
    m_adManager = new MobileAds.AdManager();
    m_adManager.Initialize();
    if (InitComplete_OutCallBack != null)
      InitComplete_OutCallBack();
  }

  private void OnLoading()
  {
    // Only starts the loading view when it is not already showing.
    if (!Singleton<LoadingViewModule>.Ins.isLoading)
      Singleton<LoadingViewModule>.Ins.Loading(true, false);
  }

  private void OffLoading()
  {
    Singleton<LoadingViewModule>.Ins.Loading(false, false);
  }

  /// <summary>
  /// 設定剩餘次數
  /// </summary>
  private void Set_AdsRewardCount(eAdReward ieAdReward, com.teldatia.game.protobuf.AdRewardCountClass iAdRewardCountClz)
  {
    // Grows the list so the reward's enum value becomes a valid index. With 1 entry and a reward
    // value of 3, the target length is 4 and the gap is 3: two blank entries are added, then a new
    // entry holding the counts goes at index 3. With no gap the existing slot is updated in place;
    // the counts are copied, not the passed object.
    int _lastIndex = ((int)ieAdReward) + 1;
    int _detalCount = _lastIndex - m_list_AdsRewardCount.Count;
    if (_detalCount > 0)
    {
      if (_detalCount > 1)
      {
        _detalCount -= 1;
        for (int i = 0; i < _detalCount; i++)
        {
          m_list_AdsRewardCount.Add(new com.teldatia.game.protobuf.AdRewardCountClass());
        }
      }
      m_list_AdsRewardCount.Add(new com.teldatia.game.protobuf.AdRewardCountClass
      {
        limitCount = iAdRewardCountClz.limitCount,
        remainCount = iAdRewardCountClz.remainCount
      });
    }
    else
    {
      m_list_AdsRewardCount[(int)ieAdReward].limitCount = iAdRewardCountClz.limitCount;
      m_list_AdsRewardCount[(int)ieAdReward].remainCount = iAdRewardCountClz.remainCount;
    }
  }

  /// <summary>
  /// Throws when the list is shorter than the enum value, so it assumes the slot was filled
  /// earlier.
  /// </summary>
  private com.teldatia.game.protobuf.AdRewardCountClass GetAdRewardCount(eAdReward ieAdReward)
  {
    return m_list_AdsRewardCount[(int)ieAdReward];
  }

  private int GetRemainCount(eAdReward ieAdReward)
  {
    return GetAdRewardCount(ieAdReward).remainCount;
  }

  private int GetLimitCount(eAdReward ieAdReward)
  {
    return GetAdRewardCount(ieAdReward).limitCount;
  }

  /// <summary>
  /// Every result other than leaving the app or user cancel, GetReward included, maps to the
  /// load-failure tip.
  /// </summary>
  private eGameText.UIPhrase.HintTip GetErrGameTxt(MobileAds.RewardedVideoAds.ShowAdResult ieShowAdResult)
  {
    switch (ieShowAdResult)
    {
      case MobileAds.RewardedVideoAds.ShowAdResult.LeftApplication:
        return eGameText.UIPhrase.HintTip.tip_app_quit;
      case MobileAds.RewardedVideoAds.ShowAdResult.UserCancel:
        return eGameText.UIPhrase.HintTip.tip_user_cancel;
      default:
        return eGameText.UIPhrase.HintTip.tip_ad_load_fail;
    }
  }

  private string ToErrStr(MobileAds.RewardedVideoAds.ShowAdResult ieShowAdResult)
  {
    return RPSUtility.Logic.GetGameTxt(GetErrGameTxt(ieShowAdResult));
  }

  private void ShowErrMsg(MobileAds.RewardedVideoAds.ShowAdResult ieShowAdResult)
  {
    Singleton<HintViewModule>.Ins.ShowText(ToErrStr(ieShowAdResult));
  }


  #region ==Public Function============================================
  /// <summary>
  /// 請求後台取得各廣告次數
  /// </summary>
  /// <param name="iAction_CallBack">正確獲取資料後的 回呼Function</param>
  public void Request_AdsRewardCount(Action iAction_CallBack)
  {
    // The list is emptied before the request, so counts are missing until the response arrives and
    // fills the three rewards.
    if (m_list_AdsRewardCount == null)
    {
      m_list_AdsRewardCount = new System.Collections.Generic.List<com.teldatia.game.protobuf.AdRewardCountClass>();
    }
    else
    {
      m_list_AdsRewardCount.Clear();
    }

    SendPacket(new com.teldatia.game.protobuf.AdsRewardCountPacket(), (iRootRes) =>
    {
      var _res = iRootRes.AdsRewardCountRes;
      Set_AdsRewardCount(eAdReward.IapStore, _res.iapStore);
      Set_AdsRewardCount(eAdReward.SkillRecover, _res.skillRecover);
      Set_AdsRewardCount(eAdReward.StageDrpos, _res.stageDrops);
      iAction_CallBack();
    });
  }

  /// <summary>
  /// 技能補充影片
  /// </summary>
  /// <param name="iAction_Success">執行完成後的回呼function</param>
  public void Request_SkillAdReward(Action iAction_Success)
  {
    // The server request and reward frame only follow a GetReward result; the remain field of the
    // reply replaces the stored skill-recover counts.
    OnLoading();
    PlayRewardAds(eAdReward.SkillRecover, () =>
    {
      var _req = new com.teldatia.game.protobuf.AdsRewardPacket();
      _req.type = 1;
      SendPacket(_req, (iRootRes) =>
      {
        Set_AdsRewardCount(eAdReward.SkillRecover, iRootRes.AdsRewardRes.remain);
        OffLoading();
        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(
        RPSUtility.Convert.GetObjClassMany_to_One(iRootRes.AdsRewardRes.addList)
        , true, null, null, GlobalUIModule.eCongratutualType.CongratutualGet);
        iAction_Success();
      });
    });
  }

  /// <summary>
  /// 宗門戰關卡掉落影片
  /// </summary>
  /// <param name="iSectionID">宗門戰關卡ID</param>
  /// <param name="iAction_Success">執行完成後的回呼function</param>
  public void Request_StageSectionAdReward(int iSectionID, Action iAction_Success)
  {
    OnLoading();
    PlayRewardAds(eAdReward.StageDrpos, () =>
    {
      // The current stage difficulty is read when the ad completes, not when the request starts.
      int _diff = (int)Singleton<StageModule>.Ins.stageDifficulty;
      var _req = new com.teldatia.game.protobuf.AdsRewardPacket();
      _req.type = 3;
      _req.sectionID = iSectionID;
      _req.difficultyType = _diff;
      SendPacket(_req, (iRootRes) =>
      {
        // Extra drops for the section are reset before the stored counts are updated and the
        // success callback runs.
        Singleton<StageModule>.Ins.ResetNowSectionExtraDrops(iSectionID);
        Set_AdsRewardCount(eAdReward.StageDrpos, iRootRes.AdsRewardRes.remain);
        OffLoading();
        iAction_Success();
      });
    });
  }

  /// <summary>
  /// 商店顯示道具影片
  /// </summary>
  /// <param name="iAction_Success">執行完成後的回呼function</param>
  public void Request_IapStoreAdReward(Action iAction_Success)
  {
    OnLoading();
    PlayRewardAds(eAdReward.IapStore, () =>
    {
      var _req = new com.teldatia.game.protobuf.AdsRewardPacket();
      _req.type = 2;
      SendPacket(_req, (iRootRes) =>
      {
        Set_AdsRewardCount(eAdReward.IapStore, iRootRes.AdsRewardRes.remain);
        OffLoading();
        Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(
          RPSUtility.Convert.GetObjClassMany_to_One(iRootRes.AdsRewardRes.addList)
          , true, null, null, GlobalUIModule.eCongratutualType.CongratutualGet);
        iAction_Success();
      });
    });
  }

  /// <summary>
  /// Plays the ad and calls iAction_Success on reward with no server request and no count update.
  /// </summary>
  public void Request_StoreAdReward(Action iAction_Success)
  {
    OnLoading();
    PlayRewardAds(eAdReward.Store, () =>
    {
      iAction_Success();
    });
  }

  /// <summary>
  /// 判斷剩餘次數是否為0
  /// </summary>
  public bool IsRemainCount(eAdReward ieAdReward)
  {
    // True when at least one view remains for this reward.
    return GetRemainCount(ieAdReward) > 0;
  }

  /// <summary>
  /// Joins the given text with a remaining/limit fraction built from the stored counts.
  /// </summary>
  public string GetStr_RemainAndLimit(object ieGameTxt, eAdReward ieAdReward)
  {
    return RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.Global.format_append_word
          , ieGameTxt
          , GetCountfraction_RemainAndLimit(ieAdReward));
  }

  private string GetCountfraction_RemainAndLimit(eAdReward ieAdReward)
  {
    return RPSUtility.Logic.GetGameTxt(eGameText.UIPhrase.Global.fraction3, GetRemainCount(ieAdReward).ToString(), GetLimitCount(ieAdReward).ToString());
  }

  /// <summary>
  /// Runs the ad inside a coroutine so the ten-second timeout can run alongside the ad callback.
  /// </summary>
  private void PlayRewardAds(eAdReward ieAdReward, Action iOnAdCompleted)
  {
    StartCoroutine(ErrorProof(ieAdReward, iOnAdCompleted));
  }

  private System.Collections.IEnumerator ErrorProof(eAdReward ieAdReward, Action iOnAdCompleted)
  {
    // Set only when the video reports that it started; the timeout at the end checks it.
    bool _isExecuteCallback = false;
    m_adManager.RequestRewardBanner(ieAdReward, (ieShowAdResult) =>
    {
      if (IsVideoStarted(ieShowAdResult))
      {
        _isExecuteCallback = true;
      }
      else if (ieShowAdResult != MobileAds.RewardedVideoAds.ShowAdResult.GetReward)
      {
        // Any result other than a started video or a reward hides the loading view one second
        // later.
        StartCoroutine(
            ErrDoAction(() =>
            {
              OffLoading();
            }, 1));
      }
      else
      {
        // A reward runs the completion action one second later, whether or not a start was
        // reported.
        if (iOnAdCompleted != null)
          StartCoroutine(
            ErrDoAction(() =>
            {
              iOnAdCompleted();
            }, 1));
      }
    });

    // Gives the ad ten seconds to report that the video started.
    yield return new UnityEngine.WaitForSeconds(10);

    // Without a start report the loading view is hidden, even if a reward result arrives
    // afterwards.
    if (!_isExecuteCallback) StartCoroutine(
            ErrDoAction(() =>
            {
              OffLoading();
            }, 1));
  }

  /// <summary>
  /// Waits the given seconds, then runs the action.
  /// </summary>
  private System.Collections.IEnumerator ErrDoAction(Action action, float delaySeconds)
  {
    yield return new UnityEngine.WaitForSeconds(delaySeconds);
    action();
  }

  private bool IsVideoStarted(MobileAds.RewardedVideoAds.ShowAdResult ieShowAdResult)
  {
    return ieShowAdResult == MobileAds.RewardedVideoAds.ShowAdResult.VideoStarted;
  }
  #endregion
}
