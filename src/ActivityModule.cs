/*
 * Keeps the client's copy of server activity records and answers questions about them: whether an
 * activity is open, which record matches a type and number, and its end time moved earlier by some
 * hours. Records are keyed by activityID plus event_deadline_id; a whole list can replace them, a
 * broadcast can replace one, and removal works by type or by both keys. CheckPacketOpenOrClose
 * uses the open check to gate a request and shows a dialog when the activity is closed. A table of
 * red-dot states per activity type drives home-page red dots through RedDotModule and refreshes
 * the activity view when it is present. The BBQ region holds interval data fetched from the server
 * and maps it to banner and loading-tip settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivityModule : DataModuleBase
{
  /// <summary>
  /// Activity records, one per activityID and event_deadline_id pair; the list instance is kept for
  /// the module's life and only its contents change.
  /// </summary>
  private List<com.teldatia.game.protobuf.SystemActivitiesClass> _systemActivitiesList = new List<com.teldatia.game.protobuf.SystemActivitiesClass>();

  /// <summary>
  /// Each row holds an activity type value in column 0 and its red-dot state as an eRedDotState int
  /// in column 1; SetActivityRedDot matches rows by the column 0 value and never touches row 0.
  /// </summary>
  private int[,] ActivityRedDotList = new int[,] {
		// 1：活動項目 ，2：紅點開關(true啟動，false關閉) 
		{0, 	0},
		{1, 	0},
		{2, 	0},
		{3, 	0},
		{4, 	0},
		{5, 	0},
		{6, 	0},
		{7, 	0},
		{8, 	0},
		{9, 	0},
		{10, 	0},
		{11, 	0},
		{12, 	0}
	};

  /// <summary>
  /// Returned by GetInGameBannerList itself, so each call clears and refills the same list that
  /// earlier callers received.
  /// </summary>
  private List<InGameBannerData> m_inGameBannerDataList = new List<InGameBannerData>();

  /// <summary>
  /// Only appended to by SetTipLoadingPictureDataList, so entries from several calls add up.
  /// </summary>
  public List<TipLoadingPictureData> m_TipLoadingPictureDataList = new List<TipLoadingPictureData>();

  /// <summary>
  /// GetBBQTimeData reads index 0 or index 1 of this list, depending on IsSetBBQStatic.
  /// </summary>
  public List<com.teldatia.game.protobuf.ActivityIntervalDataClass> m_BBQ_ActivityDataList = new List<com.teldatia.game.protobuf.ActivityIntervalDataClass>(); //BBQ活動資料


  public override void OnDataModuleMessage(params object[] iObjects) { }
  public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) { }
  //==========================================================================================================
  public List<com.teldatia.game.protobuf.SystemActivitiesClass> m_systemActivitiesList
  {
      get { return _systemActivitiesList; }
  }

  public void setSystemActivitiesList(List<com.teldatia.game.protobuf.SystemActivitiesClass> _iList)
  {
      // Clears and refills the existing list rather than replacing it, so references handed out
      // through m_systemActivitiesList stay valid.
      m_systemActivitiesList.Clear();
      foreach (com.teldatia.game.protobuf.SystemActivitiesClass sysActClass in _iList)
      {
          m_systemActivitiesList.Add(sysActClass);
      }
  }

  /// <summary>
  /// 設定單一筆廣播系統活動.
  /// </summary>
  public void setBCSystemActivitiesList(com.teldatia.game.protobuf.SystemActivitiesClass _sysActClass)
  {
      // A null broadcast is ignored and the list is left unchanged.
      if (_sysActClass != null)
      {
          // Drops entries that share both keys with the incoming record, so the appended record
          // stands for that pair at the end of the list.
          for (int i = 0; i < m_systemActivitiesList.Count; ++i)
          {
              if (m_systemActivitiesList[i].activityID == _sysActClass.activityID
                  && m_systemActivitiesList[i].event_deadline_id == _sysActClass.event_deadline_id)
              {
                  m_systemActivitiesList.RemoveAt(i);
              }
          }

          m_systemActivitiesList.Add(_sysActClass);

          //更新現在活動狀況.
          com.teldatia.game.protobuf.SystemActivitiesClass sysActClass = m_systemActivitiesList.FirstOrDefault(_iAct => _iAct.activityID == _sysActClass.activityID && _iAct.event_deadline_id == _sysActClass.event_deadline_id);
          if (sysActClass != null)
          {
              sysActClass.startDateTime = _sysActClass.startDateTime;
              sysActClass.endDateTime = _sysActClass.endDateTime;
              sysActClass.number = _sysActClass.number;
              sysActClass.event_deadline_id = _sysActClass.event_deadline_id;
          }
      }
  }


  public void RemoveTargetActivity(eActivityType iActivityType)
  {
      // -1 is the marker that tells the two-argument overload to drop every record of this type.
      RemoveTargetActivity(iActivityType, -1);
  }
  /// <summary>
  /// 刪除指定的活動.
  /// </summary>
  public void RemoveTargetActivity(eActivityType iActivityType, int iSecondKey_eventDeadlineID)
  {
      // With -1 every record of the type is removed; otherwise only the first record matching both
      // the type and the deadline id goes, and a miss is logged as an error.
      if (iSecondKey_eventDeadlineID == -1)
      {
          Debug.LogWarning("將移除系統 : " + iActivityType + " 所有的活動紀錄");
          m_systemActivitiesList.RemoveAll(iActivity => iActivity.activityID == (int)iActivityType);
      }
      else
      { 
          int _index = m_systemActivitiesList.FindIndex(iActivity => 
              iActivity.activityID == (int)iActivityType && iActivity.event_deadline_id == iSecondKey_eventDeadlineID);
          if (_index > -1)
          {
              m_systemActivitiesList.RemoveAt(_index);
          }
          else
          {
              Debug.LogError("找不到系統 : " + iActivityType + " 所指定的子活動ID : " + iSecondKey_eventDeadlineID);
          }
      }
  }



  private bool HasActivityDuration(com.teldatia.game.protobuf.SystemActivitiesClass iActivityClz)
  {
    // Returns true when the activity exists and has any nonzero start or end time. A missing
    // record, or one with both times at zero, counts as closed.
    if (iActivityClz == null || iActivityClz.startDateTime == 0 && iActivityClz.endDateTime == 0) return false;
    return true;
  }

	/// <summary>
	/// 取得活動是否開啟.
	/// </summary>
	/// <param name="iActivityID"></param>
	/// <returns>true:開啟, false:關閉.</returns>
	public bool getActivityOpenOrClose(int iActivityID)
	{
    // Only the first record with this ID is checked, so other records sharing the ID under a
    // different event_deadline_id do not affect the answer.
    return HasActivityDuration(getSystemActivitiesTypeData(iActivityID));
	}

  public com.teldatia.game.protobuf.SystemActivitiesClass getSystemActivitiesTypeData(int iActivityID)
  {
    // Linear scan returning the first record whose activityID matches, or null when none does.
    com.teldatia.game.protobuf.SystemActivitiesClass _activity = null;
    for (int i = 0; i < m_systemActivitiesList.Count; i++)
    {
      com.teldatia.game.protobuf.SystemActivitiesClass _iAct = m_systemActivitiesList[i];
      if (_iAct.activityID == iActivityID)
      {
        _activity = _iAct;
        break;
      }
    }
    return _activity;
  }
  /// <summary>
  /// 此函式是設計來搜尋活動主次資料用的
  /// </summary>
  public com.teldatia.game.protobuf.SystemActivitiesClass getSystemActivitiesTypeData(eActivityType ieActivityType, int iNumberData)
  {
    // Matches on both the type and the number field and returns null when no record has both.
    int _id = (int)ieActivityType;
    com.teldatia.game.protobuf.SystemActivitiesClass _activity = m_systemActivitiesList.FirstOrDefault(_iAct => _iAct.activityID == _id && _iAct.number == iNumberData);

    return _activity;
  }

  /// <summary>
  /// 檢查包裹是否已經在服務器關閉活動，若關閉將顯示對話框跳回主頁(該動作為強制，不可關閉)
  /// </summary>
  /// <param name="iOpenCallBack">送出封包請求的動作內容物</param>
  /// <param name="iCloseCallBack">測試用CallBack</param>
  public void CheckPacketOpenOrClose(eActivityType iActivityType, Action iOpenCallBack, Action iCloseCallBack = null)
  {
    // When the activity is open the request action runs at once; when it is closed both loading
    // overlays are hidden first so the dialog or the close callback is not covered.
    if (Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)iActivityType))
    {
      iOpenCallBack.Invoke();
    }
    else
    {
      Singleton<LoadingViewModule>.Ins.Loading(false, false);
      Singleton<LoadingViewModule>.Ins.AlphaLoading(false);

      if(iCloseCallBack == null)
      {
        // With no close callback, the OK button of the system dialog calls the activity view's
        // OnEscKeyCalled when that view exists, otherwise the dialog just closes.
        ActivityMain_UIView _actMainUI = UnityEngine.Object.FindObjectOfType<ActivityMain_UIView>();
        if(_actMainUI != null)
        {
          Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_activity_close_backhome), _actMainUI.OnEscKeyCalled);
        }else{
          Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_activity_close_backhome), null);
        }
      }
      else
      {
        iCloseCallBack.Invoke();        
      }
    }

  }
	  
  /// <summary>
  /// 取得紅點目前狀態
  /// </summary>
  /// <param name="type">活動項目攀枝</param>
  /// <param name="state">狀態攀枝</param>
  public int GetActivityRedDotValue(int type , int state)
  {
    // type selects the row and state the column (0 for the type value, 1 for the red-dot state);
    // an index outside the 13 by 2 table throws IndexOutOfRangeException.
    return ActivityRedDotList[type , state];
  }

  public int GetActivityRedDotListCount()
  {
    return ActivityRedDotList.GetLength(0);
  }

  /// <summary>
  /// 設定紅點
  /// </summary>
  /// <param name="iActivityType">活動系統項目</param>
  /// <param name="iState">紅點狀態</param>
  public void SetActivityRedDot( eActivityType iActivityType , eRedDotState iState)
  {
		// None, Training and DragonTreasure never change any red dot. For other types the loop
		// writes the new state first and then counts On rows, so the count already includes the
		// change: with rows for types 3 and 5 On, turning 5 Off leaves a count of 1 and the
		// Activity dot stays.
		if(iActivityType == eActivityType.None 
      || iActivityType == eActivityType.Training 
      || iActivityType == eActivityType.DragonTreasure)
		{
			return;
		}
		
    // 設定MainHUD工具列RedDot
    int _activeCount = 0;
    
		for (int i = 1; i < GetActivityRedDotListCount(); i++)
		{
			if(ActivityRedDotList[i , 0] == (int)iActivityType)
			{
        ActivityRedDotList[i , 1] = (int)iState;
			}
			
      if (ActivityRedDotList[i, 1] == (int)eRedDotState.On)
      {
          _activeCount++;
      }
		}

    // 設定活動項目工具列RedDot
    if (iState == eRedDotState.On)
    {
        // The per-system home-page dot is set even when the type has no row in the table.
        Singleton<RedDotModule>.Ins.AddHomePageRedDot(GetSystemID(iActivityType));
    }
    else
    {
        Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(GetSystemID(iActivityType));
    }

    // The Activity dot on the home page stays on while at least one row in the table is On.
    if (_activeCount > 0)
    {
        Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Activity);
    }
    else
    {
        Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Activity);
    }

    // 更新列表中的紅點顯示
    ActivityMain_UIView _activityMainView = UnityEngine.Object.FindObjectOfType<ActivityMain_UIView>();
    if (_activityMainView != null)
    {
        _activityMainView.SetBtnTabRedDot();
    }
  }

  /// <summary>
  /// 活動系統ID轉換為系統活動ID
  /// </summary>
  eSystemIDData GetSystemID(eActivityType iActivityType)
  {
    // Types not listed fall back to the general Activity system ID; all four deposit and consume
    // types share Deposit.
    eSystemIDData _systemID = eSystemIDData.Activity;

    switch (iActivityType)
    {
      case eActivityType.Training:
        _systemID = eSystemIDData.Traning;
        break;
      case eActivityType.Eat:
        _systemID = eSystemIDData.ExtraEnergy;
        break;
      case eActivityType.EveryDayDeposit:
      case eActivityType.EveryDayConsume:
      case eActivityType.AccumulateDeposit:
      case eActivityType.AccumulateConsume:
        _systemID = eSystemIDData.Deposit;
        break;
      case eActivityType.DragonTreasure:
        _systemID = eSystemIDData.Treasure;
        break;
      case eActivityType.MonthCard:
        _systemID = eSystemIDData.MonthCard;
        break;
      case eActivityType.GiftPackage:
        _systemID = eSystemIDData.GiftPackage;
        break;
	  case eActivityType.NewIAP:
        _systemID = eSystemIDData.NewIAP;
		break;
    }

    return _systemID;
  }

  /// <summary>
  /// 將系統活動ID轉換為活動系統ID
  /// </summary>
  public eActivityType GetActivityType(eSystemIDData iSystemIDData)
  {
    // Deposit maps back only to EveryDayDeposit, so going through GetSystemID and back does not
    // return the other three deposit types; unlisted IDs give None.
    eActivityType _eActivityType = eActivityType.None;

    switch (iSystemIDData)
    {
      case eSystemIDData.Traning:
        _eActivityType = eActivityType.Training;
        break;
      case eSystemIDData.ExtraEnergy:
        _eActivityType = eActivityType.Eat;
        break;
      case eSystemIDData.Deposit:
        _eActivityType = eActivityType.EveryDayDeposit;
        break;
      case eSystemIDData.Treasure:
        _eActivityType = eActivityType.DragonTreasure;
        break;
      case eSystemIDData.MonthCard:
        _eActivityType = eActivityType.MonthCard;
        break;
      case eSystemIDData.GiftPackage:
        _eActivityType = eActivityType.GiftPackage;
        break;
		case eSystemIDData.NewIAP:
		_eActivityType = eActivityType.NewIAP;
		break;
    }

    return _eActivityType;
  }

  /// <summary>
  /// 回傳時間伺服器需要開啟活動的時間
  /// </summary>
  /// <param name="iType">活動類型</param>
  /// <param name="iHours">　需要提早的小時數</param>
  public long GetActivityEndTime(eActivityType iType, int iHours)
  {
    // Needs a record for the type, since endDateTime is read without a null check. 10000000 ticks
    // make one second, so the TimeSpan covers iHours hours: an end of 20:00 with iHours 2 gives
    // 18:00 in server-long form.
    DateTime _closeTime = Utility.ServerLongToDateTime(Singleton<ActivityModule>.Ins.getSystemActivitiesTypeData((int)iType).endDateTime);
    long _beforeTime = Utility.DateTimeToServerLong(_closeTime - new TimeSpan(10000000L * 60 * 60 * iHours));
    return _beforeTime;
  }

  /// <summary>
  /// Returns true only once the given end time is strictly earlier than the server time; an equal
  /// time still gives false.
  /// </summary>
  public bool GetCeremonyExtendedState(long iActivityEndTime)
  {
    bool openState = false;
    DateTime _closeTimeLocal = Utility.ServerLongToDateTime(iActivityEndTime);
    // 若關閉時間小於伺服器時間
    if (_closeTimeLocal < Singleton<TimeModule>.Ins.ServerTime)
    {
      openState = true;  // 開啟活動
    }
    else
    {
      openState = false; // 關閉活動
    }

    return openState;
  }


  #region BBQ 相關
  /// <summary>
  /// BBQ - 取得活動的設定
  /// </summary>
  public void RequestGetActivityIntervalDataPacket(int iSettingsTypeID, Action<com.teldatia.game.protobuf.RootPacket> iCallBack)
  {
    // The loading count goes up before sending and down only after iCallBack has run inside the
    // response.
    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();

    com.teldatia.game.protobuf.GetActivityIntervalDataPacket _getActivityIntervalDataPacket = new com.teldatia.game.protobuf.GetActivityIntervalDataPacket();
    _getActivityIntervalDataPacket.settingsTypeID = iSettingsTypeID;

    Singleton<NetWorkModule>.Ins.SendPacket(_getActivityIntervalDataPacket, (iResPackt) =>
    {
      iCallBack(iResPackt);
      Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    });
  }

  public int GetSettingTypeID(string iSettingNameStr)
  {
    // Looks up the ActivityIntervalRelationData row whose primary key is the given name and
    // returns its dataNummber.
    return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ActivityIntervalRelationData>(ExcelEnum.ActivityIntervalRelationData.excelFile, iSettingNameStr).dataNummber;
  }

  /// <summary>
  /// Keeps the order of iActivityList; each activity adds the first banner whose activityIntervalID
  /// equals its groupID, and activities with no banner add nothing.
  /// </summary>
  public List<InGameBannerData> GetInGameBannerList(List<com.teldatia.game.protobuf.ActivityIntervalDataClass> iActivityList)
  {
    m_inGameBannerDataList.Clear();

    List<InGameBannerData> _dataList = Singleton<SettingsModule>.Ins.GetSettingsData<InGameBannerData>();
    for (int i = 0; i < iActivityList.Count; i++)
    {
      InGameBannerData _data = _dataList.Find(_iData => _iData.activityIntervalID == iActivityList[i].groupID);
      if (_data != null)
      {
        m_inGameBannerDataList.Add(_data);
      }
    }
    return m_inGameBannerDataList;
  }

  /// <summary>
  /// 設置主程式黑屏載入時的文字
  /// </summary>
  public void SetTipLoadingPictureDataList(List<com.teldatia.game.protobuf.ActivityIntervalDataClass> iActivityList)
  {
    // Matches loadingPictureID against each activity's groupID and appends the first match,
    // skipping activities without one.
    List<TipLoadingPictureData> _dataList = Singleton<SettingsModule>.Ins.GetSettingsData<TipLoadingPictureData>();
    for (int i = 0; i < iActivityList.Count; i++)
    {
      TipLoadingPictureData _data = _dataList.Find(_iData => _iData.loadingPictureID == iActivityList[i].groupID);
      if (_data != null)
      {
        m_TipLoadingPictureDataList.Add(_data);
      }
    }
  }
  /// <summary>
  /// 將BBQ資料放入
  /// </summary>
  public void SetBBQActivityDataList(List<com.teldatia.game.protobuf.ActivityIntervalDataClass> iList)
  {
    // Replaces the stored BBQ records with the given ones in their given order.
    m_BBQ_ActivityDataList.Clear();
    m_BBQ_ActivityDataList.AddRange(iList);
  }

  /// <summary>
  /// 1 selects the second BBQ record in GetBBQTimeData; GetEatBBQStatic treats 0 as the time mode
  /// and any other value as the AP mode.
  /// </summary>
  public int IsSetBBQStatic { get; set; } //設定本次BBQ進行的方式
  public bool GetEatBBQStatic() { if (IsSetBBQStatic != 0) return false; else return true; } // false:AP ; true:Time
  /// <summary>
  /// Returns null when the list is empty. With mode 1 it needs at least two records and returns
  /// index 1, so a single record gives null; any other mode returns index 0.
  /// </summary>
  public com.teldatia.game.protobuf.ActivityIntervalDataClass GetBBQTimeData() 
  {
    if (m_BBQ_ActivityDataList.Count <= 0) return null;
    if (IsSetBBQStatic == 1)
    {
        if (m_BBQ_ActivityDataList.Count < 2) return null;
        return m_BBQ_ActivityDataList[1];
    }
    else
    {
        return m_BBQ_ActivityDataList[0];
    }
  
  }



  #endregion







}
