/*
 * Copies the login response into the client's singleton modules and resets per-day local flags.
 * InitPlayerProperty reads RootPacket.LoginRes in one pass. It fills the player basics in
 * PlayerModule first, then the bag, roles, teams, equipment, activities and other feature data in
 * their own modules, and last the derived state such as notifications and the recommendation
 * timers. Some steps rely on earlier ones: the world boss team reads the iconClass set at the top,
 * and the recommendation timers are set after RecommendModule.Initial has run.
 */
using System;
using com.teldatia.game.protobuf;
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class LoginModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Takes the server's suggested entry exactly as sent; no selection or fallback is done here.
    /// </summary>
    private ServerListClass GetDefaultServiceData(AccountClientInfoLoginRes iAccountClientInfoLoginRes)
    {
        return iAccountClientInfoLoginRes.suggestedServer;
    }

    /// <summary>
    /// Every section below reads LoginRes and its lists directly, so the packet must carry a filled
    /// login response.
    /// </summary>
    public void InitPlayerProperty(RootPacket iRootPacket)
    {
        Singleton<PlayerModule>.Ins.playerID = iRootPacket.LoginRes.playerInitClass.playerID;
        Singleton<PlayerModule>.Ins.RankExp = iRootPacket.LoginRes.playerInitClass.rankExp;
        Singleton<PlayerModule>.Ins.lastLoginTime = Utility.ServerLongToDateTime(iRootPacket.LoginRes.playerInitClass.lastLoginTime);
        Singleton<PlayerModule>.Ins.iconClass = iRootPacket.LoginRes.myIconInfo;
        Singleton<PlayerModule>.Ins.loginDays = iRootPacket.LoginRes.playerInitClass.loginDays;
        Singleton<PlayerModule>.Ins.isNamed = iRootPacket.LoginRes.playerInitClass.named;
        // This value controls the reset block below: 0 clears the daily banner and gift flags, and
        // any other value leaves the stored flags untouched.
        Singleton<PlayerModule>.Ins.isServerTodayFristLogin = iRootPacket.LoginRes.playerInitClass.isTodayFristLogin;

        //如果今天是第一次登入
        if (Singleton<PlayerModule>.Ins.isServerTodayFristLogin == 0)
        {
            //重置每日首次開啟登入回獲活動開關
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardNewPlayerFristOpen", 0);
            // Each flag goes back to 0 so the matching first-open popup counts as not yet shown
            // for the new day.
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardLoopFristOpen", 0);

            //首次登入開啟登入回獲 Banner 連接IAP
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginIapBannerFristOpen", 0);

            //增加登入回獲 Banner 開關(群組升級) 
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginGroupUpBannerFristOpen", 0);

            //增加登入回獲 Banner 開關(訂閱) 
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginSubscriptionBannerFristOpen", 0);

            //舊的不顯示則全部重置是為了可以再顯示
            Singleton<LoginReWardModule>.Ins.m_noShowInGameBannerIDList.Clear();
            // The list is cleared in memory and its now-empty array is written back, so the
            // hidden-banner IDs are dropped in both places together.
            Singleton<PlayerPrefsModule>.Ins.SetIntArray("isNoShowInGameBannerID", Singleton<LoginReWardModule>.Ins.m_noShowInGameBannerIDList.ToArray());

            // 刪除ModeSelectPage-Slot-開啟禮包名單(如果過了一天以後，本來不開啟的禮包資訊，會重置過來，再顯示)
            Singleton<LoginReWardModule>.Ins.m_noShowHomeGiftPackageSidList.Clear();
            // Same pattern for gift packages: the in-memory list is emptied and an empty array is
            // stored under isHomeGiftPackageOpenList.
            Singleton<PlayerPrefsModule>.Ins.SetIntArray("isHomeGiftPackageOpenList", Singleton<LoginReWardModule>.Ins.m_noShowHomeGiftPackageSidList.ToArray());

        }

        //登入天數超過新手登入回獲的天數時，視為新手登入回獲已開啟過
        if (Singleton<PlayerModule>.Ins.loginDays > Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardNewPlayerData>().Count)
        {
            // With 8 login days and 7 new-player reward entries the flag is forced to 1. This runs
            // after the daily reset, so it overrides the 0 written there on the same login.
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardNewPlayerFristOpen", 1);
        }



        //包包紀錄
        for (int i = 0; i < iRootPacket.LoginRes.itemInitClass.Count; i++)
        {
            // Items are added one at a time in the order the server sent them.
            Singleton<ItemModule>.Ins.AddItemInLogin(iRootPacket.LoginRes.itemInitClass[i]);
        }
        //英雄紀錄
        Singleton<RoleMainModule>.Ins.InitialAllRole(iRootPacket.LoginRes.roleInitClass);

        //隊伍紀錄
        for (int i = 0; i < iRootPacket.LoginRes.teamInitClass.Count; i++)
        {
            var team = iRootPacket.LoginRes.teamInitClass[i];
            // rolesSid is copied into an array because AddPVETeam takes an array; teamID and
            // teamUse pass through unchanged.
            Singleton<TeamModule>.Ins.AddPVETeam(team.teamID, team.rolesSid.ToArray(), team.teamUse);
        }
        // Needs iconClass, which is set above from myIconInfo.
        Singleton<WorldBossModule>.Ins.AddMyTeam(Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleSid);

        //裝備紀錄
        Singleton<EquipModule>.Ins.InitialAllEquip(iRootPacket.LoginRes.equipInitClass);

        //天賦技能檢查
        Singleton<RoleMainModule>.Ins.CheckAllRoleDesSkill();

        //活動結束日期
        Singleton<ActivityModule>.Ins.IsSetBBQStatic = iRootPacket.LoginRes.eventDeadlineID;
        //設置紅點
        Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.Eat,
            (Singleton<ActivityModule>.Ins.GetEatBBQStatic() == true) ? eRedDotState.New : eRedDotState.Disappear);
        Singleton<ActivityModule>.Ins.setSystemActivitiesList(iRootPacket.LoginRes.sysActClass);
        
        //女神紀錄
        Singleton<GoddessModule>.Ins.SetGoddessFromServer(iRootPacket.LoginRes.goddessInitClass);

        //星座紀錄
        Singleton<AstrolabeModule>.Ins.SetLoginUseAstrolabe(iRootPacket.LoginRes);

        //公會狀態紀錄
        Singleton<AllianceModule>.Ins.SetAllianceState(iRootPacket.LoginRes.isJoined);

        //玩家時裝狀態紀錄
        Singleton<CostumeModule>.Ins.SetCostumesState(iRootPacket.LoginRes.costumeClass);

        Singleton<PlayerModule>.Ins.MedalID = iRootPacket.LoginRes.usingMedal;

        //鍛練的 Stake data
        Singleton<TrainingModule>.Ins.Add_StakeDataFromServer(iRootPacket.LoginRes.stakeData);

        //體力回復時間
        Singleton<TimeModule>.Ins.LastEnergyRecoverTime = iRootPacket.LoginRes.energyRecoverTime;

        //最後一次體力回復時間，Server給的時間
        Singleton<AutoRecoverModule>.Ins.SetLastServerEnergyRecoverTime();

        // The JP build appends "&" and passes the URL through Get_RuleUrl; other builds use the
        // URL as a format string whose {0} takes the language code.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            // For example, a URL ending in "?id=1" becomes "?id=1&" before Get_RuleUrl receives
            // it.
            string _homeActivityWebViewURL = iRootPacket.LoginRes.homePageActivityWebURL + "&";
            RPS_ProjectSettings.HomeActivityWebViewURL = Singleton<PlayerModule>.Ins.Get_RuleUrl(_homeActivityWebViewURL);
        }
        else
        {
            // A URL without {0} is used unchanged. A URL with any other unescaped brace makes
            // string.Format throw a FormatException.
            RPS_ProjectSettings.HomeActivityWebViewURL = string.Format(iRootPacket.LoginRes.homePageActivityWebURL, LanguageModule.CurrentLanguageCodeString);
        }

        //儲存登入時已訂閱狀態的訂閱列表
        Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.AddRange(iRootPacket.LoginRes.subscribeID);

        //新手活動是否關閉  
        Singleton<PlayerModule>.Ins.SetNewPlayerActivityHomePageBtnCloseIdList(iRootPacket.LoginRes.noob_CloseId);

        // 星座指引功能起始設置
        Singleton<AstrolabeModule>.Ins.OnInitialSetting();

        //初始化小紅點
        Singleton<PlayerModule>.Ins.InitialNotification();

        Singleton<Role_NewDestinyModule>.Ins.InitAllDestiny_Status();

        Singleton<RecommendModule>.Ins.Initial();
        // OnLastLoginCheck runs right after Initial, and the countdown fields below are written
        // only after both calls.
        Singleton<RecommendModule>.Ins.OnLastLoginCheck();

        Singleton<RoleLibraryNetWorkModule>.Ins.SetLoginInitial(iRootPacket.LoginRes.roleLibReceiveID);

        // 鑽石推薦倒數計時
        Singleton<RecommendModule>.Ins.IsCountDownEndTime = -1;
        // GetString is called with null as the default, so a missing key may return null, which
        // differs from string.Empty and then reaches Convert.ToInt64; ToInt64(null) gives 0.
        if (Singleton<PlayerPrefsModule>.Ins.GetString("isCountDownEndTime", null) != string.Empty)
        {
            // The stored text must be a whole number: "12345" becomes 12345, and non-numeric text
            // makes Convert.ToInt64 throw.
            Singleton<RecommendModule>.Ins.IsCountDownEndTime =
                Convert.ToInt64(Singleton<PlayerPrefsModule>.Ins.GetString("isCountDownEndTime", null));
        }

        // 鑽石推薦二次促銷倒數計時
        Singleton<RecommendModule>.Ins.IsSecondPromoteEndTime = -1;
        // Only the first giftBuyEndTime entry is used, and only outside the normal countdown
        // state; otherwise the value stays -1.
        if (!Singleton<RecommendModule>.Ins.IsNormalCountDownState() && iRootPacket.LoginRes.giftBuyEndTime != null && iRootPacket.LoginRes.giftBuyEndTime.Count > 0)
        {
            // With giftBuyEndTime [500, 600] the value becomes 500. The condition is checked after
            // IsCountDownEndTime was set above, so IsNormalCountDownState sees the value loaded on
            // this login.
            Singleton<RecommendModule>.Ins.IsSecondPromoteEndTime = iRootPacket.LoginRes.giftBuyEndTime[0];
        }
    }
}
