/*
 * Manages training rooms received from the server. Add_StakeDataFromServer turns packet entries
 * into TrainingPuppet records and then builds the red-dot state from them. Rooms that are idle, or
 * whose next time has already passed, raise a count that drives the home page red dot. The other
 * rooms become countdown entries, kept sorted earliest first, and Update moves the earliest entry
 * into that count once server time reaches it. The module also derives the free rooms and the
 * untrained roles from the puppet list, so Start and Add_StakeDataFromServer must run before those
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class TrainingModule : DataModuleBase
{
    private SettingsModule m_settingsModule;
    private RoleMainModule m_roleMainModule;
    private TimeModule m_timeModule;

    // 目前未動訓練室編號
    private Queue<TrainingSetData> m_queue_SealTrainingRoom;
    // 未訓練的村員
    private List<RoleMain> m_list_noneTrainingRole;
    private RoleMain m_trainingOverRole;
    // 訓練室內的娃娃
    private List<TrainingPuppet> m_list_TrainingPuppets;

    // for 紅點訊號
    private int m_count_TrainingRedDot;
    /// <summary>
    /// Countdowns for rooms still in training, sorted earliest end time first. The list is null
    /// until Add_StakeDataFromServer runs.
    /// </summary>
    private List<Training_CountdownRedDot> m_sortList_RedDotTime;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    void Start()
    {
        // Caches module references for the other methods, which read these fields and so need
        // Start to have run first.
        m_settingsModule = Singleton<SettingsModule>.Ins;
        m_roleMainModule = Singleton<RoleMainModule>.Ins;
        m_timeModule = Singleton<TimeModule>.Ins;
    }

    /// <summary>
    /// 是否建築物有VIP加速特質
    /// </summary>
    /// <returns></returns>
    public bool IsExistVipTrainingAccelerate()
    {
        // True when the VIP module reports a training limit value above zero.
        return Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.Training) > 0;
    }

    /// <summary>
    /// 指定娃娃等級是否還能升級
    /// </summary>
    /// <param name="iPuppetLv"></param>
    /// <returns></returns>
    public bool CanLevelUpBy(int iPuppetLv)
    {
        // Levels run up to one below the number of TrainingBaseData rows: with 5 rows, level 4 can
        // still level up and level 5 cannot.
        return iPuppetLv < m_settingsModule.GetSettingsData<TrainingBaseData>().Count;
    }

    /// <summary>
    /// 取得初級培訓營的TrainingData
    /// </summary>
    /// <returns></returns>
    public TrainingData GetTraining_Elementary()
    {
        return GetTrainingSetting(110000001);
    }

    /// <summary>
    /// 取得中級培訓營的TrainingData
    /// </summary>
    /// <returns></returns>
    public TrainingData GetTraining_Junior()
    {
        return GetTrainingSetting(110000002);
    }

    /// <summary>
    /// 取得高級培訓營的TrainingData
    /// </summary>
    /// <returns></returns>
    public TrainingData GetTraining_Senior()
    {
        return GetTrainingSetting(110000003);
    }

    /// <summary>
    /// 取得此培訓營的Setting
    /// </summary>
    /// <param name="iTrainingTypeID"></param>
    /// <returns></returns>
    public TrainingData GetTrainingSetting(int iTrainingTypeID)
    {
        // An ID of zero or below gives an empty TrainingData instead of a settings lookup, so a
        // packet with training type 0 still produces a puppet.
        return iTrainingTypeID > 0 ? m_settingsModule.GetSettingsObj_ByPrimaryKey<TrainingData>(ExcelEnum.TrainingData.trainingID, iTrainingTypeID) : new TrainingData();
    }

    /// <summary>
    /// 取得訓練所的資訊
    /// </summary>
    /// <param name="iTrainingSetID"></param>
    public TrainingSetData GetTrainingSetData(int iTrainingSetID)
    {
        return m_settingsModule.GetSettingsObj_ByPrimaryKey<TrainingSetData>(ExcelEnum.TrainingSetData.trainingID, iTrainingSetID);
    }

    /// <summary>
    /// 取得培訓營等級
    /// </summary>
    /// <param name="iPuppetLv"></param>
    /// <returns></returns>
    public TrainingBaseData GetTrainingBaseSetting(int iPuppetLv)
    {
        return m_settingsModule.GetSettingsObj_ByPrimaryKey<TrainingBaseData>(ExcelEnum.TrainingBaseData.trainingLV, iPuppetLv);
    }

    /// <summary>
    /// 取得培訓時間幾小時
    /// </summary>
    public int GetTraingHourBy(TrainingData iTrainingData)
    {
        // Only the Hours component of the span is returned: a coolDown of 90 minutes gives 1.
        return GetTimeSpan_TrainingTime(iTrainingData).Hours;
    }

    /// <summary>
    /// 取得培訓前往兌換訊息
    /// </summary>
    /// <param name="iTrainingData"></param>
    /// <returns></returns>
    public string GetTraingTypeContent(TrainingData iTrainingData)
    {
        // Fills the form_training_type game text with the training name as argument 0 and the
        // whole hours as argument 1.
        return string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.TrainingUI.form_training_type)
            , iTrainingData.trainingName
            , GetTraingHourBy(iTrainingData));
    }

    /// <summary>
    /// 取得TimeSpan格式的TrainingTime
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetTimeSpan_TrainingTime(TrainingData iTrainingData)
    {
        // coolDown is read as minutes, so 90 becomes 1 hour 30 minutes.
        return new TimeSpan(0, iTrainingData.coolDown, 0);
    }

    /// <summary>
    /// 取得訓練室的數量
    /// </summary>
    /// <returns></returns>
    public int GetAmount_TrainingRoom()
    {
        return m_settingsModule.GetSettingsData<TrainingSetData>().Count();
    }

    /// <summary>
    /// 設定未動訓練室的Queue
    /// </summary>
    public void SetQueue_SealTrainingRoom()
    {
        // Looks up the room setting of each existing puppet. Every TrainingSetData row not found
        // among them by List.Contains is then queued, in settings order, as a free room.
        List<TrainingSetData> usedSetDatas = m_list_TrainingPuppets.Select(
            iPuppet => GetTrainingSetData(iPuppet.RoomID))
            .ToList();

        m_queue_SealTrainingRoom = new Queue<TrainingSetData>();

        foreach (TrainingSetData allSetData in m_settingsModule.GetSettingsData<TrainingSetData>())
        {
            if (!usedSetDatas.Contains(allSetData))
            {
                m_queue_SealTrainingRoom.Enqueue(allSetData);
            }
        }
    }

    /// <summary>
    /// 取得未動訓練室編號
    /// </summary>
    /// <returns></returns>
    public TrainingSetData GetQueue_SealTrainingRoom()
    {
        // Dequeue throws InvalidOperationException when no free room is left. The queue is null
        // until SetQueue_SealTrainingRoom has run.
        return m_queue_SealTrainingRoom.Dequeue();
    }

    /// <summary>
    /// Orders by level from high to low, then by RoleInfoID from low to high. Levels 5 and 3 put
    /// the level 5 role first, and two level 4 roles with IDs 2 and 7 put ID 2 first.
    /// </summary>
    private int SortNoneTrainingRole(RoleMain iRole1, RoleMain iRole2)
    {
        // 等級大－＞小
        int sort = iRole2.Level.CompareTo(iRole1.Level);

        if (sort == 0)
        {
            // ID 小－＞大
            sort = iRole1.RoleInfoID.CompareTo(iRole2.RoleInfoID);
        }

        return sort;
    }

    /// <summary>
    /// 設定未動的村員
    /// </summary>
    public void SetNoneTrainingRole()
    {
        // Takes the roles the role module returns when given the roles registered in puppets,
        // drops those whose exp is full, and sorts the rest.
        m_list_noneTrainingRole = m_roleMainModule.GetRoleUnInclude(
            m_list_TrainingPuppets.Select(
            iTrainingPuppet => iTrainingPuppet.RegisterRole))
            .Where(iRole => !iRole.IsExpFull())
            .ToList();

        m_list_noneTrainingRole.Sort(SortNoneTrainingRole);
    }

    /// <summary>
    /// 取得訓練室未註冊的村員
    /// </summary>
    /// <returns></returns>
    public List<RoleMain> GetNoneTrainingRole()
    {
        return m_list_noneTrainingRole;
    }

    /// <summary>
    /// 取得結束訓練的村員
    /// </summary>
    public RoleMain TrainingOverRole
    {
        get
        {
            return m_trainingOverRole;
        }
    }

    /// <summary>
    /// 註冊訓練結束的村員
    /// </summary>
    /// <param name="iTargetRole"></param>
    public void RegisterTrainingOverRole(RoleMain iTargetRole)
    {
        // Records the role as TrainingOverRole. Unless its exp is full, the role goes back into
        // the untrained list, and the list is re-sorted to keep the order from
        // SortNoneTrainingRole.
        m_trainingOverRole = iTargetRole;

        m_trainingOverRole.CheckRolePower(false);

        if (!iTargetRole.IsExpFull())
        {
            m_list_noneTrainingRole.Add(iTargetRole);
            m_list_noneTrainingRole.Sort(SortNoneTrainingRole);
        }
    }

    /// <summary>
    /// 移除未受訓的村員
    /// </summary>
    /// <param name="iTargetRole"></param>
    public bool RemoveRole_FormNoneTraingList(RoleMain iTargetRole)
    {
        // Returns false when the role was not in the list.
        return m_list_noneTrainingRole.Remove(iTargetRole);
    }

    public TrainingPuppet FindTargetTrainingPuppet(int iTrainingRoomID)
    {
        // Returns null when no puppet has this room ID.
        return m_list_TrainingPuppets.Find(iTrainingPuppet => iTrainingPuppet.RoomID == iTrainingRoomID);
    }

    /// <summary>
    /// 取得培訓中心娃娃
    /// </summary>
    /// <returns></returns>
    public TrainingPuppet[] ListToAry_TrainingPuppet()
    {
        // Returns a new array, so changing the array does not change the module's puppet list.
        return m_list_TrainingPuppets.ToArray();
    }

    /// <summary>
    /// With no pending countdowns the result is a default DateTime with zero ticks.
    /// </summary>
    public DateTime GetNotificationTime()
    {
        // 紅點的lzt_RedDotTime已經排序好，只要get他的最後一個time就可以得知紅點通知時間
        return m_sortList_RedDotTime != null && m_sortList_RedDotTime.Count > 0
                ? m_sortList_RedDotTime[m_sortList_RedDotTime.Count - 1].OverTime
                : new DateTime();
    }

    /// <summary>
    /// 開始練習紅點數量－1
    /// </summary>
    public void ReduceRedDotCount_OnStartTraining()
    {
        // When the count drops to zero, the home page red dot is removed.
        Reduce_RedDotCount();
    }

    /// <summary>
    /// 加速房間後，將紅點時間－補成現在時間
    /// </summary>
    public void OnAccelerateRoom(int iTrainingRoomID)
    {
        // The room's countdown is reset to the current server time and the list is re-sorted, so
        // Update will treat the countdown as ended and move it into the red-dot count.
        Training_CountdownRedDot target_RedDot = m_sortList_RedDotTime.Find(iData => iData.RoomID == iTrainingRoomID);

        target_RedDot.OnResetOverTime();

        // 排序 並 local notification
        SortList_CountdownRedDot_AndLocalNotification();
    }

    /// <summary>
    /// 加入訓練室新的紅點時間
    /// </summary>
    /// <param name="iPuppet"></param>
    public void AddRedDotTime(TrainingPuppet iPuppet)
    {
        // The new countdown takes the puppet's NextTime and RoomID, and re-sorting keeps index 0
        // as the earliest end time.
        m_sortList_RedDotTime.Add(new Training_CountdownRedDot(iPuppet));

        // 排序 並 local notification
        SortList_CountdownRedDot_AndLocalNotification();
    }

    /// <summary>
    /// 初始化訓練所的資料
    /// </summary>
    /// <param name="iList_Stake"></param>
    public void Add_StakeDataFromServer(List<com.teldatia.game.protobuf.StakeClass> iList_Stake)
    {
        // 解析封包
        m_list_TrainingPuppets = TranslatePacket(iList_Stake);

        // for 紅點
        OnRetDotSetting();
    }

    /// <summary>
    /// 解析封包
    /// </summary>
    /// <param name="iList_Stake"></param>
    /// <returns></returns>
    private List<TrainingPuppet> TranslatePacket(List<com.teldatia.game.protobuf.StakeClass> iList_Stake)
    {
        // Builds one TrainingPuppet per packet entry, in packet order. A roleSID of zero or below
        // means no registered role, and nextTrainingTime is converted from the server's long
        // format.
        int iSize = iList_Stake.Count;

        List<TrainingPuppet> tmp_list_TrainingPuppets = new List<TrainingPuppet>(iSize);

        for (byte i = 0; i < iSize; i++)
        {
            com.teldatia.game.protobuf.StakeClass tmp_Stake = iList_Stake[i];

            RoleMain registerRole = tmp_Stake.roleSID > 0 ? m_roleMainModule.GetRoleBySerialID(tmp_Stake.roleSID) : null;

            tmp_list_TrainingPuppets.Add(new TrainingPuppet()
            {
                PuppetLv = tmp_Stake.stakeLV,
                RegisterRole = registerRole,
                NextTime = Utility.ServerLongToDateTime(tmp_Stake.nextTrainingTime),
                TrainingType = GetTrainingSetting(tmp_Stake.trainingType),
                RoomID = tmp_Stake.trainingSetDataID,
            });
        }

        return tmp_list_TrainingPuppets;
    }

    /// <summary>
    /// 增加紅點圖示顯示數量
    /// </summary>
    private void Add_RedDotCount()
    {
        m_count_TrainingRedDot++;
    }

    /// <summary>
    /// 減少紅點圖示顯示數量
    /// </summary>
    private void Reduce_RedDotCount()
    {
        // Pre-decrements the count; the home page red dot is removed only when the count reaches
        // exactly zero.
        if ((--m_count_TrainingRedDot) == 0)
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Traning);
        }
    }

    /// <summary>
    /// 初始化紅點相關設定
    /// </summary>
    private void OnRetDotSetting()
    {
        // 紅點數量初始化
        m_count_TrainingRedDot = 0;

        // 通知時間初始化
        m_sortList_RedDotTime = new List<Training_CountdownRedDot>();

        // Each puppet falls into one of three cases. A room with no registered role counts as a
        // red dot at once. A registered role whose NextTime is before server time also counts. Any
        // other room becomes a countdown entry, and a NextTime equal to server time lands there
        // too, where Update expires it because its check uses <= 0.
        foreach (TrainingPuppet iPuppet in m_list_TrainingPuppets)
        {
            // 開啟了培訓室
            if (iPuppet.RegisterRole != null)
            {
                // 已經到達倒數時間
                if (iPuppet.NextTime.CompareTo(m_timeModule.ServerTime) < 0)
                {
                    Add_RedDotCount();
                }
                else
                {
                    m_sortList_RedDotTime.Add(new Training_CountdownRedDot(iPuppet));
                }
            }
            // 關閉 紅點數量＋１
            else
            {
                Add_RedDotCount();
            }
        }

        // 來排序 ＋local notification需要
        SortList_CountdownRedDot_AndLocalNotification();

        // 紅點圖示顯示
        ShowRetDotOnActivityTrainingUI();
    }

    /// <summary>
    /// 排序 並 local notification
    /// </summary>
    private void SortList_CountdownRedDot_AndLocalNotification()
    {
        //正確時間順序由前到後排序
        m_sortList_RedDotTime.Sort();
    }

    /// <summary>
    /// 如果需要，將村長大廳訓練所圖示顯示紅點
    /// </summary>
    private void ShowRetDotOnActivityTrainingUI()
    {
        // The home page red dot is only added here; removal happens only in Reduce_RedDotCount.
        if (m_count_TrainingRedDot > 0)
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Traning);
        }
    }

    /// <summary>
    /// Moves at most one expired countdown into the red-dot count per call, so several expired
    /// entries are drained one per call.
    /// </summary>
    void Update()
    {
        // 將目標終點的紅點狀態移除
        if (IsExistCountdownTime())
        {
            // 紅點數量＋１
            RemoveTime_CountdownRedDot();

            // 紅點圖示顯示
            ShowRetDotOnActivityTrainingUI();
        }
    }

    /// <summary>
    /// 是否有些訓練週期到期
    /// </summary>
    /// <returns></returns>
    private bool IsExistCountdownTime()
    {
        // Only index 0 is checked, because the list is kept sorted earliest first. An entry whose
        // end time has zero ticks is never treated as expired.
        return m_sortList_RedDotTime != null && m_sortList_RedDotTime.Count > 0
            && m_sortList_RedDotTime[0].IsExistTime() && m_sortList_RedDotTime[0].IsTimeLessThanServerTime();
    }

    /// <summary>
    /// 移除紅點時間
    /// </summary>
    private void RemoveTime_CountdownRedDot()
    {
        //最早結束的時間
        m_sortList_RedDotTime.RemoveAt(0);
        //增加紅點數量
        Add_RedDotCount();
    }

    /// <summary>
    /// Countdown for one room that compares by end time, so List.Sort with the default comparer
    /// puts the earliest entry first. It keeps the room ID so OnAccelerateRoom can find the entry.
    /// </summary>
    private class Training_CountdownRedDot : CountdownRedDot, IComparable<Training_CountdownRedDot>
    {
        int m_roomID;

        public Training_CountdownRedDot(TrainingPuppet iTrainingPuppet)
            : base(iTrainingPuppet.NextTime)
        {
            m_roomID = iTrainingPuppet.RoomID;
        }

        int IComparable<Training_CountdownRedDot>.CompareTo(Training_CountdownRedDot other)
        {
            return m_overTime.CompareTo(other.m_overTime);
        }

        public int RoomID
        {
            get
            {
                return m_roomID;
            }
        }
    }

    /// <summary>
    /// Record for one training room, built from a server packet entry.
    /// </summary>
    public class TrainingPuppet
    {
        public int PuppetLv;
        public DateTime NextTime;
        public RoleMain RegisterRole;
        public TrainingData TrainingType;
        public int RoomID;

        /// <summary>
        /// Shared sentinel with a zero-tick NextTime. IsUnsealRoom compares against this exact
        /// instance by reference, so another puppet with the same field values still counts as
        /// unsealed.
        /// </summary>
        public static readonly TrainingPuppet None = new TrainingPuppet()
        {
            NextTime = new DateTime(0),
        };

        /// <summary>
        /// 這個房間是否已經加速解封
        /// </summary>
        /// <returns></returns>
        public bool IsUnsealRoom()
        {
            //這是一個未解封的房間(為NULL)
            return !(this == None);
        }
    }
}
