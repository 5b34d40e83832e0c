/*
 * Tracks the player's goddess progress. Level and per-level experience are derived from a single
 * experience total through the GoddessExpData table. Mood is chosen as a base index plus a buff
 * offset into the GoddessMoodData list. The use state of each goddess listed in the GoddessData
 * settings is also kept. SetGoddessFromServer loads all of this from a server GoddessClass, and
 * GoddessBuffValue turns the in-use goddess's buff rows into property values scaled by level.
 */
using System.Collections.Generic;
using System.Linq;
using ExcelEnum;
using com.teldatia.game.protobuf;
using System;

public class GoddessModule : DataModuleBase
{

        /// <summary>設定檔中的女神表</summary>
        private List<GoddessData> m_ResGoddessList = Singleton<SettingsModule>.Ins.GetSettingsData<GoddessData>().ToList();
        /// <summary>全部的女神表</summary>
        private List<Goddess> m_allGoddessList = new List<Goddess>();

        /// <summary>初始女神親密度</summary>
        private int BeginGoddessMoodCount;
        /// <summary>
        /// Mood rows in settings order; mood positions are indices into this list, so its order
        /// decides which mood an offset reaches.
        /// </summary>
        private List<GoddessMoodData> GoddessMoodList = Singleton<SettingsModule>.Ins.GetSettingsData<GoddessMoodData>().ToList();



        public override void OnDataModuleMessage(params object[] iObjects)
        {
        }
        public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
        {
        }

        /// <summary>
        /// Builds one Goddess per GoddessData row; SetGoddessState, GetGoddess and GetGoddessInUse
        /// search this list, so they find nothing before it runs.
        /// </summary>
        void Awake()
        {
                Goddess _tempGoddess = null;
                for (int i = 0; i < m_ResGoddessList.Count; i++)
                {
                        _tempGoddess = new Goddess(m_ResGoddessList[i].goddessID);
                        m_allGoddessList.Add(_tempGoddess);
                }


        }
        public int GoddessLV
        {
                get
                {
                        // Keeps, in table order, the rows whose expSum the total has reached,
                        // skipping rows marked -1.
                        var _list = Singleton<SettingsModule>.Ins.GetSettingsData<GoddessExpData>().Where(iData =>
                        {
                                if (iData.expSum == -1)
                                {
                                        return false;
                                }
                                else
                                {
                                        return iData.expSum <= GoddessExpSum;
                                }
                        }).ToList();
                        int _lastIndex = _list.Count - 1;
                        if (_lastIndex >= 0)
                        {
                                // The level is one past the last reached row. With rows LV 1 at
                                // 100 and LV 2 at 250, a total of 120 keeps only LV 1 and gives
                                // level 2, and a total under 100 keeps none and gives level 1.
                                // This assumes expSum rises with LV in table order.
                                return _list[_lastIndex].LV + 1;
                        }
                        else
                        {
                                return 1;
                        }
                }
        }
        public int GoddessExpSum { get; set; }
        /// <summary>
        /// Experience needed to pass the current level: at level 1 it is the LV 1 row's expSum, and
        /// otherwise it is the gap between the LV and LV-1 rows, for example 250 - 100 = 150 at
        /// level 2.
        /// </summary>
        public int expRequire
        {
                get
                {
                        if (GoddessLV == 1)
                        {
                                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessExpData>(ExcelEnum.GoddessExpData.LV, GoddessLV).expSum;
                        }
                        else
                        {
                                // Returns -1 once the level is no longer below the table's row
                                // count, and then no threshold is read.
                                if (Singleton<SettingsModule>.Ins.GetSettingsData<GoddessExpData>().Count > GoddessLV)
                                {
                                        var _var = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessExpData>(ExcelEnum.GoddessExpData.LV, GoddessLV).expSum -
                                          Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessExpData>(ExcelEnum.GoddessExpData.LV, GoddessLV - 1).expSum;
                                        return _var;
                                }
                                else
                                {
                                        return -1;
                                }
                        }
                }
        }


        /// <summary>已獲得經驗在目前等級中</summary>
        public int expCurrent
        {
                get
                {
                        int _var;
                        if (GoddessLV == 1)
                        {
                                _var = GoddessExpSum;
                        }
                        else
                        {
                                // Experience gained inside the current level: at level 2, with a
                                // total of 120 and LV 1 at 100, this is 20.
                                _var = GoddessExpSum - Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessExpData>(ExcelEnum.GoddessExpData.LV, GoddessLV - 1).expSum;
                        }
                        return _var;
                }
        }

        public GoddessMoodData GoddessMood { get; set; }

        public int GoddessMoodBufCount
        { get; private set; }
        /// <summary>從伺服器來來的女神經驗</summary>
        public void SetGoddessFromServer(GoddessClass iGoddessClass)
        {
                GoddessExpSum = iGoddessClass.goddessExp;
                // GoddessMood is set straight from the server's moodID, without the buff offset
                // that GetGoddessMood applies.
                GoddessMood = (Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessMoodData>(ExcelEnum.GoddessMoodData.moodID, iGoddessClass.goddessMoodID));
                // Records the list position of the server mood as the base index; with duplicate
                // moodIDs the last match wins, and with no match the previous base stays.
                for (int i = 0; i < GoddessMoodList.Count; i++)
                {
                        if (GoddessMoodList[i].moodID == iGoddessClass.goddessMoodID)
                        {
                                BeginGoddessMoodCount = i;
                        }
                }
                GoddessMoodBufCount = iGoddessClass.moodBuffCount;
                SetGoddessState(iGoddessClass.goddessStateClass);
        }

        public void ReSetGoddess(int iLv, int iExp, int iMoodCount)
        {
                // No level is stored; GoddessLV derives it from the experience total.
                GoddessExpSum = iExp;
                GoddessMoodBufCount = iMoodCount;
        }



        /// <summary>設定女神狀態</summary>
        private void SetGoddessState(List<GoddessStateClass> iStateClassList)
        {

                // For each server state, every goddess with the same goddessID takes its serial ID
                // and its useState cast to eGoddessState; states with no matching goddess are
                // ignored.
                for (int i = 0; i < iStateClassList.Count; i++)
                {
                        for (int j = 0; j < m_allGoddessList.Count; j++)
                        {
                                if (m_allGoddessList[j].goddessID == iStateClassList[i].goddessID)
                                {
                                        m_allGoddessList[j].goddessSerialID = iStateClassList[i].goddessSid;
                                        m_allGoddessList[j].goddessState = (eGoddessState)iStateClassList[i].useState;

                                }
                        }
                }
        }

        /// <summary>依照女神ID回覆女神DATA</summary>
        public Goddess GetGoddess(int iID)
        {
                var _data = m_allGoddessList.Where(iGoddess => iID == iGoddess.goddessID).ToList();
                // An ID with no matching goddess leaves the list empty, and the indexer throws
                // ArgumentOutOfRangeException.
                return _data[0];
        }
        /// <summary>回覆目前女神</summary>
        public Goddess GetGoddessInUse()
        {
                // Returns the first goddess in use in list order; when none is marked, it logs a
                // warning and returns null.
                var _data = m_allGoddessList.Where(iGoddess => iGoddess.goddessState == eGoddessState.useing).ToList();
                if (_data.Count > 0)
                {
                        return _data[0];
                }
                else
                {
                        UnityEngine.Debug.LogWarning("未設定預設使用中的女神");
                        return null;
                }
        }
        public List<Goddess> GetAllGoddess()
        {
                // Returns the module's own list, so callers that change it change the module's
                // state.
                return m_allGoddessList;

        }

        public void SetGoddessMood(int iMoodBufCount)
        {
                // Rejects offsets that would run past the mood list. With 5 moods and base 2, an
                // offset of 3 gives index 5 and only logs an error, leaving the mood and count
                // unchanged, while an offset of 2 selects index 4.
                if (BeginGoddessMoodCount + iMoodBufCount >= GoddessMoodList.Count)
                {
                        UnityEngine.Debug.LogError(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_goddess_mood_max));//"已經沒有更高等級了，無法設定"
                }
                else
                {
                        GoddessMoodBufCount = iMoodBufCount;
                        GoddessMood = GoddessMoodList[BeginGoddessMoodCount + iMoodBufCount];
                }

        }
        public GoddessMoodData GetGoddessMood()
        {
                // Base index from the server plus the current buff offset.
                return GoddessMoodList[BeginGoddessMoodCount + GoddessMoodBufCount];
        }

        public bool isGetGoddessMoodMaximun()
        {
                // True when the current mood is the last entry of the mood list.
                return GetGoddessMood() == (GoddessMoodList[GoddessMoodList.Count - 1]);
        }

        /// <summary>等級是否達到上限</summary>
        public bool isGoddessLvMax
        {
                get
                {
                        // The maximum level is the value of the OtherSettingsData row with key 96.
                        return Singleton<GoddessModule>.Ins.GoddessLV >= Singleton<SettingsModule>.Ins.
                  GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 96).value;
                }
        }

        /// <summary>
        /// 女神值
        /// </summary>
        public List<PropertyType> GoddessBuffValue()
        {
                List<PropertyType> _list = new List<PropertyType>();
                // With no goddess in use the result is an empty list rather than null.
                if (Singleton<GoddessModule>.Ins.GetGoddessInUse() == null)
                {
                        return _list;
                }
                var _data = Singleton<GoddessModule>.Ins.GetGoddessInUse().GoddessDataSetting.GetGoddessBuff();
                foreach (var _goddessBufferData in _data)
                {
                        // Each buff grows linearly with level: a base of 10 and a growth of 2 at
                        // level 3 gives 16.
                        int _value = _goddessBufferData.baseValue + (_goddessBufferData.growthValue * Singleton<GoddessModule>.Ins.GoddessLV);
                        _list.Add(new PropertyType(_goddessBufferData.properityID) { Value = _value });
                }
                return _list;
        }
}
