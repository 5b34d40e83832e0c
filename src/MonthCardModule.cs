/*
 * Keeps the player's month-card states received from the server, ordered by the month-card
 * settings table, and answers status queries on them. SetMonthInfo fills the list, SetIsReceive
 * and SetIsActivity flag entries in it, and IsCanReceiveStauts and GetCanReceiveMaxDay read it.
 * RestMonthInfoClassList empties it between loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.teldatia.game.protobuf;
/// <summary>
/// 功          能：月卡模組
/// 更 改   日期：2016/1/26
/// 說          明：月卡
/// 架構          ：1. Override DataModuleBase 之類別 (3/3)
/// </summary>
public class MonthCardModule : DataModuleBase
{
    /// <summary>
    /// Holds only server entries that also have a settings row, in settings listOrder; every query
    /// below reads this list.
    /// </summary>
    private List<MonthInfoClass> m_monthInfoClassList = new List<MonthInfoClass>();

    public MonthCardModule()
    {

    }

    // |====================1. Override DataModuleBase 之類別 (3/3) =====================|

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    // ※ Structure. Level - 0003
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    public void SetMonthInfo(List<MonthInfoClass> iMonthInfoList)
    {
        // Walks the settings rows in listOrder so the stored list follows that order. A server
        // entry whose monthInfoID matches no monthCardID is dropped, and matches are appended
        // without clearing what is already stored.
        var ary_MonthCard = Singleton<SettingsModule>.Ins.GetSettingsData<MonthCardData>().OrderBy(x => x.listOrder).ToList();
        foreach(var _data in ary_MonthCard)
        {
            MonthInfoClass _item = iMonthInfoList.FirstOrDefault(_iData => _iData.monthInfoID == _data.monthCardID);
            if (_item != null)
            {
                m_monthInfoClassList.Add(_item);
            }
        }
    }
    public List<MonthInfoClass> GetMonthInfoClassList()
    {
        return m_monthInfoClassList;
    }
    public void RestMonthInfoClassList()
    {
        m_monthInfoClassList.Clear();
    }

    public MonthCardData GetMonthCardData(int iMonthCardID)
    {
        List<MonthCardData> monthCard = Singleton<SettingsModule>.Ins.GetSettingsData<MonthCardData>().ToList();
        return monthCard.FirstOrDefault(_iData => _iData.monthCardID == iMonthCardID);
    }
    public void SetIsReceive(int iMonthCardID)
    {
        // The ID must be one SetMonthInfo stored: otherwise FirstOrDefault returns null and the
        // assignment throws. SetIsActivity below has the same precondition.
        m_monthInfoClassList.FirstOrDefault(_iData => _iData.monthInfoID == iMonthCardID).isReceive = 1;
    }
    public void SetIsActivity(int iMonthCardID)
    {
        m_monthInfoClassList.FirstOrDefault(_iData => _iData.monthInfoID == iMonthCardID).isActivity = 1;
    }

    /// <summary>
    /// 檢查是否有可領取的月卡
    /// </summary>
    /// <returns></returns>
    public eRedDotState IsCanReceiveStauts()
    {
        // A card counts as claimable only when it is active (isActivity 1) and not yet received
        // (isReceive 0); one such card is enough for HaveNewFunc.
        int iCount = m_monthInfoClassList.FindAll(_iData => _iData.isActivity == 1 && _iData.isReceive == 0).Count;
        eRedDotState _eStaut = iCount > 0 ? eRedDotState.HaveNewFunc : eRedDotState.NoMessageReceive;
        return _eStaut;
    }
    /// <summary>
    /// 取得月卡的最大可領取天數
    /// </summary>
    /// <returns></returns>
    public int GetCanReceiveMaxDay()
    {
        int iMaxCanReceiveDays = 0;
        List<MonthInfoClass> MonthCardlist = m_monthInfoClassList.FindAll(_iData=> _iData.isActivity==1);

        if (MonthCardlist != null && MonthCardlist.Count > 0)
        {
            // Takes the largest days among active cards. For example, active cards with days 10
            // and 25 give 25, and with no active card the result stays 0.
            iMaxCanReceiveDays = MonthCardlist.OrderByDescending(x => x.days).ToList()[0].days;
        }
        return iMaxCanReceiveDays;
    }


}
