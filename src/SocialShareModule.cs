/*
 * Loads social quest definitions from settings, shares a randomly picked post to Facebook, and
 * tracks each quest's reward state as reported by the server. GetSocialQuests caches one
 * platform's definitions, and SetSocialQuest uses that cache to turn server quest IDs into
 * SocialQuestClass entries. Initialisation, share recording and reward claims each pass through
 * ActivityModule's FbShare check before sending a packet. The cache must be filled before
 * InitSocialQuest runs or a share is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

public class SocialShareModule : DataModuleBase {
  /// <summary>
  /// Definitions for the platform last passed to GetSocialQuests, replaced on each call.
  /// </summary>
  List<SocialQuestData> m_SocialQuestList = new List<SocialQuestData>();
  /// <summary>
  /// Server-reported quests with their reward states, rebuilt by SetSocialQuest.
  /// </summary>
  List<SocialQuestClass> m_SociallQuestClass = new List<SocialQuestClass>();

  public override void OnDataModuleMessage(params object[] iObjects) {
  }

  public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) {
  }

  public List<SocialQuestData> GetSocialQuests(eSocialPlatform iPlatform) {
    m_SocialQuestList = Singleton<SettingsModule>.Ins.GetSettingsData<SocialQuestData>().Where(iData => iData.socialPlatform == (sbyte)iPlatform).ToList();
    return m_SocialQuestList;
  }
  public SocialQuestData GetSocialQuest(int iId) {
    // Searches only the cached list, so it returns null until GetSocialQuests has loaded the
    // matching platform.
    SocialQuestData tSocialQuestData = m_SocialQuestList.Where(iData => iData.socialQuestID == iId).FirstOrDefault();
    return tSocialQuestData;
  }

  public void ShareToFacebook(eSocialPlatform iPlatform, Action iAfterShareToFB) {
    List<SocialShareData> SocialShareList = Singleton<SettingsModule>.Ins.GetSettingsData<SocialShareData>()
      .Where(iData => iData.socialPlatform == (sbyte)iPlatform).ToList();

    // The upper bound is exclusive for integers, so with three share entries the index is 0, 1 or
    // 2.
    int tPickShare = UnityEngine.Random.Range(0, SocialShareList.Count);
    SocialShareData _share = SocialShareList[tPickShare];


    TeldatiaFacebook_PORPG.instance.Feed(_share.link, _share.name, _share.description, _share.picture, iErrorCode => {

      // A true result sends the share record to the server, which then calls
      // iAfterShareToFB; otherwise the callback runs at once.
      if (iErrorCode) {
        SocialShareRequest(_share.socialID, iAfterShareToFB);
      } else {
        iAfterShareToFB();
      }

    });
  }

  #region 互分享模塊
  void initSocial_quest(Action _afterInit, Action iCloseLoadingCallBack) {
    Singleton<ActivityModule>.Ins.CheckPacketOpenOrClose(eActivityType.FbShare, () => {
      Singleton<NetWorkModule>.Ins.SendPacket(new SocialQuestStatePacket() { socialPlatform = (sbyte)eSocialPlatform.Facebook }, Res => {
        //撈出後，註冊進SocialQuestClass的數據
        if (Res.SocialQuestStateRes.socialQuestList.Count > 0) {
          SetSocialQuest(Res.SocialQuestStateRes.socialQuestList, _afterInit);
        }
        iCloseLoadingCallBack();
      });
    });
  }
  void SetSocialQuest(List<SocialShareClass> iSocialQuests, Action _afterSet) {
    // Clearing first means quests missing from the response, or unknown to the cache, drop out of
    // the stored list.
    m_SociallQuestClass.Clear();
    foreach (var iQuest in iSocialQuests) {
      SocialQuestData tSocialQuest = GetSocialQuest(iQuest.shareQuestID);
      if (tSocialQuest != null)
        m_SociallQuestClass.Add(new SocialQuestClass() { SocialQuest = tSocialQuest, State = (eRewardState)iQuest.questState });
    }
    _afterSet();
  }
  public void InitSocialQuest(Action _afterInit, Action iCloseLoadingCallBack) {
    initSocial_quest(_afterInit, iCloseLoadingCallBack);
  }
  /// <summary>
  /// Returns the stored list itself, so callers see it change when SetSocialQuest refills it.
  /// </summary>
  public List<SocialQuestClass> GetAllSocialQuest {
    get { return m_SociallQuestClass; }
  }
  public void SocialShareRequest(int SocialShareQuestID, Action _afterShare) {
    // Shown before the activity check and hidden only once the server answers.
    Singleton<LoadingViewModule>.Ins.AlphaLoading();

    Singleton<ActivityModule>.Ins.CheckPacketOpenOrClose(eActivityType.FbShare, () => {
      SocialSharePacket packet = new SocialSharePacket();
      packet.socialPlatform = (sbyte)eSocialPlatform.Facebook;
      packet.socialQuestID = SocialShareQuestID;
      Singleton<NetWorkModule>.Ins.SendPacket(packet, Res => {
        //撈出後，再次對SocialQuestClass註冊
        SetSocialQuest(Res.SocialShareRes.socialQuestList, () => {
          _afterShare();
        });
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
      });
    });
  }
  public void GetReward(int SocialRewardQuestID, Action _afterGetReward, Action iCloseLoadingCallBack) {

    Singleton<ActivityModule>.Ins.CheckPacketOpenOrClose(eActivityType.FbShare, () => {
      SocialRewardPacket packet = new SocialRewardPacket();
      packet.socialQuestID = SocialRewardQuestID;

      Singleton<NetWorkModule>.Ins.SendPacket(packet, Res => {

        switch ((eErrorCodeType)Res.SocialRewardRes.errorCode) {
          case eErrorCodeType.eErrorCodeSocialNoShareRecord: Debug.LogWarning("任務未完成"); break;
          case eErrorCodeType.eErrorCodeSocialQuestNoExist: Debug.LogWarning("無社群任務的settings指定的任務ID"); break;
          case eErrorCodeType.eErrorCodeSocialAlreadyReceived: Debug.LogWarning("已領取"); break;
          case eErrorCodeType.eErrorCodeSocialNoOpen: Debug.LogWarning("無分享記錄"); break;
          case eErrorCodeType.eErrorCodeSuccess:
            // Only the first reward is shown, even if several are returned.
            if (Res.SocialRewardRes.rewardList.Count > 0)
              Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(Res.SocialRewardRes.rewardList[0]);

            // Updates the local state to match the claim without fetching the full list again.
            m_SociallQuestClass.Find(iData => iData.SocialQuest.socialQuestID == SocialRewardQuestID).State = eRewardState.HaveReceived;

            _afterGetReward();
            break;
          default:
            RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)Res.SocialRewardRes.errorCode);
            break;
        }
          
        // Runs after every error code, including success and the logged warnings.
        iCloseLoadingCallBack();

      });
    });
  }


  #endregion
}
