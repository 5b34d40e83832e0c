/*
 * Caches the dragon battle activity's data on the client: whole-server contribution reward
 * entries, two exchange item lists, the contribution ranking and a display subset of exchange
 * icons. It also holds the server's total contribution points, a refresh time and an
 * extended-state flag. Each list's Set method appends and its Rest method clears, so a caller
 * refilling a list clears it first. Whole-server reward status is promoted locally by comparing
 * m_wholeServerTotalCP with each entry's target. Activity times come from ActivityModule, with the
 * end time moved earlier by an hour count from settings.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DragonModule : DataModuleBase
{
    //=====================================//

    private List<WholeServerCPExchangeClass> m_wholeServerCPExchangeList = new List<WholeServerCPExchangeClass>();//CP可兌換不分類贈品
    private List<ExchangeItemClass> m_normalExchangeItemMainList = new List<ExchangeItemClass>();//不分類贈品
    private List<ExchangeItemClass> m_contributionExchangeItemMainList = new List<ExchangeItemClass>();//兌換物總表
    private List<CPRankClass> m_cpRankClassList = new List<CPRankClass>();//貢獻榜清單
    private List<ExchangeItemClass> m_contributionShowIconList = new List<ExchangeItemClass>();//顯示兌換物icon 以及顯示幾個貢獻兌換物
    public bool iconIsLoading = false;

    //=====================================//

    public DragonModule() : base()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new NotImplementedException();
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// 設定CP可兌換不分類資料
    /// </summary>
    public void SetWholeServerCPExchange(List<WholeServerCPExchangeClass> iWholeServerCPExchangeList)
    {
        // Appends rather than replaces, so RestWholeServerCPExchangeList must run first when the
        // data is refreshed, or entries are duplicated.
        m_wholeServerCPExchangeList.AddRange(iWholeServerCPExchangeList);
    }

    /// <summary>
    /// 取得CP可兌換不分類資料
    /// </summary>
    public List<WholeServerCPExchangeClass> GetWholeServerCPExchangeList()
    {
        return m_wholeServerCPExchangeList;
    }

    /// <summary>
    /// 設定CP可兌換不分類資料狀態
    /// </summary>
    public void SetWholeServerCPExchangeStatus(int iExchangeID, eDragonExchangeStatus eStatus)
    {
        // Updates only the first entry with the ID, and First throws InvalidOperationException
        // when no entry matches. SetNormalExchangeStatus and SetContributionExchangeCount follow
        // the same rule, keyed by sID.
        m_wholeServerCPExchangeList.Where(_iItem => _iItem.exchangeID == iExchangeID).First().isExchanged = (int)eStatus;
    }

    /// <summary>
    /// 設定全部可兌換贈品的狀態
    /// </summary>
    public void SetAllReceiveExchangeStatus()
    {
        // Promotes only entries still in CouldNotReceive whose target the current total meets, so
        // SetWholeServerTotalCP should run first. Example: a total of 1200 with targets 1000 and
        // 1500 promotes only the first. Entries in any other status are skipped.
        for (int i = 0; i < m_wholeServerCPExchangeList.Count; i++)
        {
            WholeServerCPExchangeClass t_wholeServer = m_wholeServerCPExchangeList[i];
            if (t_wholeServer.isExchanged != (int)eDragonExchangeStatus.CouldNotReceive)
            {
                continue;
            }
            if (m_wholeServerTotalCP >= t_wholeServer.targetContributePoint)
            {
                t_wholeServer.isExchanged = (int)eDragonExchangeStatus.CouldReceive;
            }
        }
    }

    /// <summary>
    /// 取得是不是能領取贈品
    /// </summary>
    public bool GetAllReceiveStatus()
    {
        // Applies the same test without changing anything, so it reports whether
        // SetAllReceiveExchangeStatus would promote at least one entry. Once promoted, those
        // entries no longer count.
        int t_count = m_wholeServerCPExchangeList.FindAll(_iItem => _iItem.isExchanged == (int)eDragonExchangeStatus.CouldNotReceive && m_wholeServerTotalCP >= _iItem.targetContributePoint).Count();

        return t_count > 0 ? true : false;
    }

    /// <summary>
    /// 把不分類兌換物資料還原
    /// </summary>
    public void RestWholeServerCPExchangeList()
    {
        m_wholeServerCPExchangeList.Clear();
    }

    /// <summary>
    /// 設定不分類兌換物資料
    /// </summary>
    public void SetNormalExchangeItemList(List<ExchangeItemClass> iExchangeItemList)
    {
        m_normalExchangeItemMainList.AddRange(iExchangeItemList);
    }
    /// <summary>
    ///  取得不分類兌換物資料
    /// </summary>
    public List<ExchangeItemClass> GetNormalExchangeItemList()
    {
        return m_normalExchangeItemMainList;
    }
    /// <summary>
    /// 設定不分類每項兌換物狀態
    /// </summary>
    public void SetNormalExchangeStatus(int iExchangeID, eDragonExchangeStatus eStatus)
    {
        m_normalExchangeItemMainList.Where(_iItem => _iItem.sID == iExchangeID).First().isExchanged = (int)eStatus;
    }
    /// <summary>
    /// 把不分類兌換物資料還原
    /// </summary>
    public void RestNormalExchangeItemList()
    {
        m_normalExchangeItemMainList.Clear();
    }

    /// <summary>
    /// 設定聖火兌換物資料
    /// </summary>
    public void SetContributionExchangeItemList(List<ExchangeItemClass> iExchangeItemList)
    {
        m_contributionExchangeItemMainList.AddRange(iExchangeItemList);
    }
    /// <summary>
    /// 取得聖火兌換物資料
    /// </summary>
    public List<ExchangeItemClass> GetContributionExchangeItemList()
    {
        return m_contributionExchangeItemMainList;
    }
    /// <summary>
    /// 設定貢獻每項兌換物兌換次數
    /// </summary>
    public void SetContributionExchangeCount(int iExchangeID, int iExchangeCount)
    {
        m_contributionExchangeItemMainList.Where(_iItem => _iItem.sID == iExchangeID).First().exchangeCount = iExchangeCount;
    }
    /// <summary>
    /// 把貢獻兌換物資料還原
    /// </summary>
    public void RestContributionExchangeItemList()
    {
        m_contributionExchangeItemMainList.Clear();
    }

    /// <summary>
    /// 設定貢獻榜清單
    /// </summary>
    public void SetCPRankClass(List<CPRankClass> iCPRankClassList)
    {
        m_cpRankClassList.AddRange(iCPRankClassList);
    }
    /// <summary>
    /// 取得貢獻榜清單(包含自己)
    /// </summary>
    public List<CPRankClass> GetCPRankClassList()
    {
        return m_cpRankClassList;
    }
    /// <summary>
    /// 取得貢獻榜清單(不包含自己)
    /// </summary>
    public List<CPRankClass> GetNotMeCPRankClassList()
    {
        // Drops the entry at index 0, which the summary describes as the player's own. The result
        // is a new list, and an empty ranking gives an empty list.
        return m_cpRankClassList.Skip(1).ToList();
    }
    /// <summary>
    /// 把貢獻榜清單資料還原
    /// </summary>
    public void RestCPRankClassList()
    {
        m_cpRankClassList.Clear();
    }

    /// <summary>
    /// 設定顯示兌換物icon以及數量資料
    /// </summary>
    public void SetContributionShowIconList(List<ExchangeItemClass> iExchangeItemList)
    {
        // Entries with isShow -1 are hidden, and the rest are shown in ascending isShow order.
        // Example: isShow values 2, -1 and 0 keep two entries, ordered 0 then 2. List.Sort is not
        // stable, so entries sharing an isShow value may come out in any order.
        List<ExchangeItemClass> t_ExchangeItemList = iExchangeItemList.FindAll(_iItem => _iItem.isShow != -1);

        t_ExchangeItemList.Sort((x, y) => x.isShow.CompareTo(y.isShow));

        m_contributionShowIconList.AddRange(t_ExchangeItemList);
    }
    /// <summary>
    /// 取得顯示兌換物icon以及數量資料
    /// </summary>
    public List<ExchangeItemClass> GetContributionShowIconList()
    {
        return m_contributionShowIconList;
    }
    /// <summary>
    /// 把顯示兌換物icon以及數量資料還原
    /// </summary>
    public void RestContributionShowIconList()
    {
        m_contributionShowIconList.Clear();
    }

    //=====================================//

    public long GetDragonActivityStartTime()
    {
        return Singleton<ActivityModule>.Ins.getSystemActivitiesTypeData((int)eActivityType.DragonBattle).startDateTime;
    }

    public long GetDragonActivityEndTime()
    {
        // Moves the end time earlier by the value of OtherSettingsData row 20, read as hours.
        // Example: an end of 24:00 with a value of 2 yields 22:00. TicksPerHour is a long, so the
        // multiplication is done in 64 bits.
        DateTime t_UtcEndDate = Utility.ServerLongToDateTime(Singleton<ActivityModule>.Ins.getSystemActivitiesTypeData((int)eActivityType.DragonBattle).endDateTime);
        int t_Hours = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 20).value;
        long t_Day = Utility.DateTimeToServerLong(t_UtcEndDate - new System.TimeSpan(t_Hours * TimeSpan.TicksPerHour));

        return t_Day;
    }

    public int GetDragonActivityNumber()
    {
        return Singleton<ActivityModule>.Ins.getSystemActivitiesTypeData((int)eActivityType.DragonBattle).number;
    }

    public bool isExtendedState { get; private set; }

    public void SetExtendedState(bool iState)
    {
        isExtendedState = iState;
    }

    public bool checkExtendedState()
    {
        bool t_State = false;
        // Reports whether server time is past that earlier end, so it turns true once the
        // shortened window closes. It does not update isExtendedState, which is set only through
        // SetExtendedState.
        DateTime t_DragonActivityEndTime = Utility.ServerLongToDateTime(GetDragonActivityEndTime());

        if (t_DragonActivityEndTime < Singleton<TimeModule>.Ins.ServerTime)
        {
            t_State = true;
        }

        return t_State;
    }

    public DateTime m_refreshTime { get; private set; }

    public void SetRefreshTime(DateTime iRefreshTime)
    {
        m_refreshTime = iRefreshTime;
    }

    public int m_wholeServerTotalCP { get; private set; }

    public void SetWholeServerTotalCP(int iWholeServerTotalCP)
    {
        m_wholeServerTotalCP = iWholeServerTotalCP;
    }

    //取得背包資料中,有沒有需求的數量
    public int GetBackPackItemAmount(int iItemID)
    {
        // The ID is classified in a fixed order, and the first matching kind supplies the amount.
        // Gem and role IDs only log a warning and leave 0, as do IDs of no known kind.
        int t_Amount = 0;

        if (ExtendFunction.IsItem(iItemID))
        {
            t_Amount = Singleton<ItemModule>.Ins.GetItem(iItemID).amount;
        }
        else if(ExtendFunction.IsEquip(iItemID))
        {
            t_Amount = Singleton<EquipModule>.Ins.GetPlayerEquipAmount(iItemID);
        }
        else if(ExtendFunction.IsGem(iItemID))
        {
            UnityEngine.Debug.LogWarning("目前無寶珠資料");
        }
        else if(ExtendFunction.IsRoleMain(iItemID))
        {
            UnityEngine.Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
        }
        else if(ExtendFunction.IsCostumes(iItemID))
        {
            t_Amount = Singleton<CostumeModule>.Ins.GetPlayerCostumeAmount(iItemID);
        }

        return t_Amount;
    }
    public void CheckDragonOpenOrClose(Action iOpenCallBack)
    {
        if (Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)eActivityType.DragonBattle))
        {
            iOpenCallBack();
        }
        else
        {
            // With the activity closed, the loading overlay is hidden and the player is told in
            // one of two ways. If an active dragon view is in the scene, its own time-up dialog is
            // used, and only this branch also turns off the alpha loading. Otherwise a global
            // dialog is shown, and its OK refreshes the home view's right-side buttons.
            DragonMain_UIView t_View = UnityEngine.Object.FindObjectOfType<DragonMain_UIView>();
            if (t_View != null)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                t_View.TimeUpDialog();
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_title_dragon), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_content_dragon_not_activity), () =>
                {
                    //回主畫面
                    Singleton<Home_UIView>.Ins.OnUIMessage(Home_UIView.eHomeUIMessage.OnRefreshRightBtn);
                });
            }
        }
    }
}
