/*
 * Loads every settings table named in ExcelList.bytes, parses each table's text into objects of
 * the type with the same name, and stores them as lists in m_AllSettingsHash keyed by that name.
 * It then reads DataRelative.bytes and links rows across tables: target rows are indexed by a
 * field value in m_classFieldReferenceCache, and the matching rows are written into fields of the
 * source rows. It finally fills the three game-text dictionaries from their tables.
 * StartLoadSettings runs these steps in that order as one coroutine and reports progress as
 * codeStepCount / codeStepMax through its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.IO;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

/// <summary>
/// 數值模型
/// </summary>
public abstract class SettingsModuleBase : DataModuleBase
{
    /// <summary>
    /// Cache key for one target table and field. As a struct of two strings, two instances with
    /// equal names compare equal, so the Hashtable treats them as the same key.
    /// </summary>
    public struct KeyCheckClass
    {
        public string RefToTableClassName;
        public string RefToTableClassFieldName;
    }

    /// <summary>
    /// One relation line from DataRelative.bytes. RefKeyValue[k] is the key that source row k looks
    /// up in the target table.
    /// </summary>
    private class FieldRefInfo
    {
        public string[] RefKeyValue;
        public string MyFieldName = string.Empty;
        public string RefToTableClassName = string.Empty;
        public string RefToTableClassFieldName = string.Empty;
    }

    /// <summary>
    /// 存放所有Excell設定儲存進來的遊戲初始設定值
    /// </summary>
    protected Hashtable m_AllSettingsHash = new Hashtable();

    /// <summary>
    /// codeStepMax starts at 6 and StartLoadSettings grows it by 2N + 20 for N tables. On a first
    /// call with no empty tables, the increments also total 2N + 26, so the last report is exactly
    /// 1. For example, N = 3 gives 32/32.
    /// </summary>
    private int m_microStepCount;
    private int codeStepMax = 6;
    private int m_codeStepCount;

    /// <summary>
    /// Only key presence matters here: after parsing one of these tables, the parse loop yields a
    /// frame. The values are never read.
    /// </summary>
    private Hashtable m_bigSettingsData = new Hashtable()
    {
        {"EquipData", 1 },
        {"EnemyLineupData", 1 },
        {"RoleMainData", 1 },
        {"StageRewardData", 1 },
        {"StageSectionData", 1 },
        {"SkillData", 1 },
        {"EnemyGroupData", 1 },
        {"SkillEffectData", 1 },
    };

    /// <summary>
    /// Maps a KeyCheckClass to a Hashtable that goes from a field value's string form to the
    /// List&lt;object&gt; of target rows holding that value.
    /// </summary>
    protected Hashtable m_classFieldReferenceCache = new Hashtable();

    /// <summary>
    /// These three dictionaries are replaced by BuildGameTextData and map each row's enumName to
    /// its text.
    /// </summary>
    protected Dictionary<string, string> m_GameTextDialogSentence_Dic = new Dictionary<string, string>();
    protected Dictionary<string, string> m_GameTextGuideSentence_Dic = new Dictionary<string, string>();
    protected Dictionary<string, string> m_GameTextUIPhrase_Dic = new Dictionary<string, string>();

    /// <summary>
    /// Unity calls Start once. It fires InitComplete_OutCallBack only if something has assigned it.
    /// </summary>
    private void Start()
    {
        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }

    private int microStepCount
    {
        set { m_microStepCount = value; }
        get { return m_microStepCount; }
    }

    private int codeStepCount
    {
        set { m_codeStepCount = value; }
        get { return m_codeStepCount; }
    }

    /// <summary>
    /// Must run as a coroutine. The reference and text steps read m_AllSettingsHash, so every table
    /// has to be parsed before them.
    /// </summary>
    public IEnumerator StartLoadSettings(Action<float> iCompleteAmountCallBack)
    {
        codeStepCount = 0;
        Stopwatch _timeStopwatch = new Stopwatch();
        _timeStopwatch.Start();

        string[] _settingsFileNames = null;

        yield return null;

        // The trimmed list is split on each character of the field splitter. Every entry serves as
        // the file name (plus .bytes), the type name and the hash key.
        _settingsFileNames = Singleton<AssetCreatorModule>.Ins.LoadSettingsTextFile("ExcelList.bytes").Trim().Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        codeStepMax += _settingsFileNames.Length;

        iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);
        yield return null;

        /// 紀錄檔名至list和Asset至list
        List<string> _textFileNameList = new List<string>();
        List<string> _textAssetList = new List<string>();

        // N more steps cover the parse loop, and 20 cover the two += 10 jumps after the reference
        // and text stages.
        codeStepMax += _settingsFileNames.Length;
        codeStepMax += 20;

        for (int i = 0; i < _settingsFileNames.Length; i++)
        {
            _textAssetList.Add(Singleton<AssetCreatorModule>.Ins.LoadSettingsTextFile(_settingsFileNames[i] + ".bytes"));
            _textFileNameList.Add(_settingsFileNames[i]);
            iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);

            // The loop yields after file 0 and then after every 25th file (25, 50, ...), not after
            // every file.
            if (i % 25 == 0)
            {
                yield return null;
            }
        }
        iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);
        yield return null;

        for (int i=0;i< _textAssetList.Count; i++)
        {
            // An empty text is skipped with an error. The table then gets no hash entry and no
            // progress step, so the final ratio stays below 1.
            if (_textAssetList[i] == string.Empty)
            {
                Debug.LogErrorFormat("ExcelList中寫了不存在的bytes檔「{0}」，Pa Excel表之前，請確認SVN上已被刪除的excel，在本地端也刪除了，再pa表", _settingsFileNames[i]);
                continue;
            }

            // Type.GetType with a bare name resolves only types findable without an assembly
            // qualifier. On null, the error is logged and parsing still goes ahead.
            Type _excelClassType = Type.GetType(_textFileNameList[i]);

            if( _excelClassType == null)
            {
                Debug.LogError("有人Pa表沒有傳 .cs檔，類別：" + _textFileNameList[i]);
            }

            object[] _objects = SettingsTextParser.Parse(_excelClassType, _textAssetList[i]);

            IList _genericList = Utility.CreateGenericListWithType(_textFileNameList[i]);

			foreach (var item in _objects)
            {
                _genericList.Add(item);
            }

            // Hashtable.Add throws if ExcelList names the same table twice.
            m_AllSettingsHash.Add(_textFileNameList[i], _genericList);

            iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);

            if (m_bigSettingsData[_textFileNameList[i]] != null)
            {
                yield return null;
            }
        }

        iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);
        yield return null;

        string _dataRelativeTextFile = string.Empty;
        _dataRelativeTextFile = Singleton<AssetCreatorModule>.Ins.LoadSettingsTextFile("DataRelative.bytes");

        iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);
        yield return null;

        // Linking needs both source and target tables already in m_AllSettingsHash, which is why
        // it runs after the parse loop.
        yield return StartCoroutine(BuildReferenceBetweenSettingsData(_dataRelativeTextFile));

        // Stands for ten of the twenty steps reserved earlier, because the linking coroutine
        // reports no steps of its own.
        codeStepCount += 10;
        iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);
        yield return null;

        yield return StartCoroutine(BuildGameTextData(m_AllSettingsHash));
        _timeStopwatch.Stop();
        Debug.Log("Settings Total : " + _timeStopwatch.ElapsedMilliseconds + " ms");

        codeStepCount += 10;
        iCompleteAmountCallBack(++codeStepCount / (float)codeStepMax);
        yield return null;
    }

    /// <summary>
    /// DataRelative lines come in pairs. The first line holds source table, source field, target
    /// table and target field. The second holds one key per source row. Everything runs within one
    /// frame until the final yield.
    /// </summary>
    private IEnumerator BuildReferenceBetweenSettingsData(string iDataRelativeTextFile)
    {
        float progressRate = 0.0f;

        int _HowMuchFrameOneSec = 100;
        if (Application.platform == RuntimePlatform.Android)
        {
            _HowMuchFrameOneSec = 60;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _HowMuchFrameOneSec = 30;
        }
        else
        {
            //100 frame has 1 sec
            _HowMuchFrameOneSec = 100;
        }

        float _HowMuchPercentWillUpdateScreen = 100f / _HowMuchFrameOneSec;

        List<string> _ReadLineStrList = new List<string>();

        StringReader _DataRefStringReader = new StringReader(iDataRelativeTextFile);

        while (_DataRefStringReader.Peek() != -1)
        {
            _ReadLineStrList.Add(_DataRefStringReader.ReadLine());
        }

        _DataRefStringReader.Close();

        float _AddPercent = 4.9f / _ReadLineStrList.Count;
        float _PercentOnScreen = 0f;

        List<string[]> _RefFieldInfo_InText = new List<string[]>();
        List<string[]> _RefKeyValue_InText = new List<string[]>();

        // Steps by two lines at a time. An odd line count makes the i + 1 read throw
        // ArgumentOutOfRangeException.
        for (int i = 0; i < _ReadLineStrList.Count; i = i + 2)
        {
            _RefFieldInfo_InText.Add(_ReadLineStrList[i].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
            _RefKeyValue_InText.Add(_ReadLineStrList[i + 1].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

            progressRate += _AddPercent;
            if (progressRate - _PercentOnScreen >= _HowMuchPercentWillUpdateScreen)
            {
                _PercentOnScreen = progressRate;
            }
        }

        /// 所有表格的資料 , [表格名稱 , 關聯資訊[] ]
        Dictionary<string, List<FieldRefInfo>> _TableClassName_FieldRefInfo = new Dictionary<string, List<FieldRefInfo>>();

        //建立關聯資訊
        for (int j = 0; j < _RefFieldInfo_InText.Count; j++)
        {
            string[] _perStrSplit = _RefFieldInfo_InText[j];

            string _MyTableClassName = _perStrSplit[0];
            string _MyTableClassFieldName = _perStrSplit[1];
            string _RefToTableClassName = _perStrSplit[2];
            string _RefToTableClassFieldName = _perStrSplit[3];

            // Relations are grouped by source table, so each source list is fetched once in the
            // second pass.
            if (!_TableClassName_FieldRefInfo.ContainsKey(_MyTableClassName))
            {
                _TableClassName_FieldRefInfo.Add(_MyTableClassName, new List<FieldRefInfo>());
            }

            FieldRefInfo _fri = new FieldRefInfo
            {
                MyFieldName = _MyTableClassFieldName,
                RefToTableClassName = _RefToTableClassName,
                RefToTableClassFieldName = _RefToTableClassFieldName,
                RefKeyValue = _RefKeyValue_InText[j]

            };

            _TableClassName_FieldRefInfo[_MyTableClassName].Add(_fri);

        }

        /// HashTable存放,KeyCheckClass 是大表名稱,大表欄位 ,Hashtable是大表,如果有此key->value的方式沒存過,就建dictionary
        /// 把要被參考表格的欄位ID對應資料,先把資料做好
        foreach (KeyValuePair<string, List<FieldRefInfo>> _ClassName_FieldRefInfo in _TableClassName_FieldRefInfo)
        {
            // The first pass builds each distinct (target table, field) index only once. The
            // second pass relies on these indexes already being in the cache.
            for (int m = 0; m < _ClassName_FieldRefInfo.Value.Count; m++ )
            {
                KeyCheckClass _keyCheckClass = new KeyCheckClass
                {
                    RefToTableClassName = _ClassName_FieldRefInfo.Value[m].RefToTableClassName,
                    RefToTableClassFieldName = _ClassName_FieldRefInfo.Value[m].RefToTableClassFieldName
                };

                if (m_classFieldReferenceCache[_keyCheckClass] == null)
                {
                    SetHashRef(_keyCheckClass);
                }
            }
        }

        /// 依照關聯表格 , 抓資料去使用  #RPS : 這個非常慢 , 建議 settings 不要這麼多直接關聯 , 會消耗非常多處理時間 
        /// 1 : select 大表名稱 , 大表欄位
        /// 2 : select ref前 , ref後
        /// 3 : 開始linq去找
        /// 4 : 找到大表field.Settype
        foreach (KeyValuePair<string,List<FieldRefInfo>> _ClassName_FieldRefInfo in _TableClassName_FieldRefInfo)
        {
            // The row type comes from row 0, so a source table named in DataRelative must exist
            // and be non-empty.
            IList _ObjDataArray = m_AllSettingsHash[_ClassName_FieldRefInfo.Key] as IList;   //為了要知道原始大表有幾層ID對應資料

            Type _MyClassType = _ObjDataArray[0].GetType();            

            for (int j = 0; j < _ClassName_FieldRefInfo.Value.Count; j++)
            {
                // GetField finds only public instance fields with this exact name.
                FieldInfo _MyClassFieldInfo = _MyClassType.GetField(_ClassName_FieldRefInfo.Value[j].MyFieldName);

                KeyCheckClass _keyCheckClass = new KeyCheckClass()
                {
                    RefToTableClassName = _ClassName_FieldRefInfo.Value[j].RefToTableClassName,
                    RefToTableClassFieldName = _ClassName_FieldRefInfo.Value[j].RefToTableClassFieldName
                };

                // k indexes both the source rows and RefKeyValue. If the table has more rows than
                // there are keys, an error is logged and the rest of the rows for this relation
                // are left as they are.
                for (int k = 0; k < _ObjDataArray.Count; k++)
                {

                    Hashtable _RefHashTable = m_classFieldReferenceCache[_keyCheckClass] as Hashtable;

                    if(k >= _ClassName_FieldRefInfo.Value[j].RefKeyValue.Length)
                    {
                        Debug.LogError(_ClassName_FieldRefInfo.Key + "的 _Table_ObjDataArray : "+_ObjDataArray.Count+" 大於 所能存取的長度 , 所能存取長度為 "+ _ClassName_FieldRefInfo.Value[j].RefKeyValue.Length+"");
                        break;
                    }

                    string _ObjValue = _ClassName_FieldRefInfo.Value[j].RefKeyValue[k].ToString();

                    // A key with no matching target rows leaves that source field unchanged.
                    if (_RefHashTable[_ObjValue] != null) /// 如果這個ID 有那個Class目標下的資料
                    {
                        List<object> _objList = _RefHashTable[_ObjValue] as List<object>;

                        // A non-generic field gets the first matching row. A generic field gets a
                        // new List<T> holding all matches in table order, with T resolved from the
                        // target table name. For example, if target rows 2 and 7 both hold "5",
                        // the list is [row2, row7] and a plain field gets row2.
                        if (!_MyClassFieldInfo.FieldType.IsGenericType)
                        {
                            _MyClassFieldInfo.SetValue(_ObjDataArray[k], _objList[0]); // 如果只有1個
                        }
                        else
                        {
                            Type _genericListType = typeof(List<>);
                            Type _concreteType = _genericListType.MakeGenericType(new[] { System.Type.GetType(_keyCheckClass.RefToTableClassName) });
                            object _list = Activator.CreateInstance(_concreteType);

                            foreach(object _objClass in _objList)
                            {
                                // Add is called through reflection because T is known only at run
                                // time.
                                _list.GetType().GetMethod("Add").Invoke(_list, new object[] { _objClass });

                            }

                            _MyClassFieldInfo.SetValue(_ObjDataArray[k], _list); // 資料
                        }
                    }

                }

                progressRate += _AddPercent;
                if (progressRate - _PercentOnScreen >= _HowMuchPercentWillUpdateScreen)
                {
                    _PercentOnScreen = progressRate;
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// 處理大表名稱所有的ID , 放到cache中
    /// </summary>
    /// <param name="iKeyCheckClass"> 大表名稱 , 大表欄位 </param>
    protected void SetHashRef(KeyCheckClass iKeyCheckClass)
    {
        IList _RefToDataList = m_AllSettingsHash[iKeyCheckClass.RefToTableClassName] as IList;

        //System.Type 是个type.(typeof是获取type的)。但是 GetType() 对应的是 system.Type。

        Type _RefToType = _RefToDataList[0].GetType();
        FieldInfo _RefToClassFieldInfo = _RefToType.GetField(iKeyCheckClass.RefToTableClassFieldName);

        Hashtable _RefToHashTable = new Hashtable();

        for (int j = 0; j < _RefToDataList.Count; j++)      //跑表格中的每一行資料
        {
            string _ID = _RefToClassFieldInfo.GetValue(_RefToDataList[j]).ToString(); //取得欄位值
            if (_RefToHashTable[_ID] == null)      //先找有沒有warriorId這個欄位值，沒有就做一個
            {
                List<object> _hashTableDic = new List<object>();
                _hashTableDic.Add(_RefToDataList[j]);   //把欄位值做成key，再把actionid丟進去，value是list型態
                _RefToHashTable.Add(_ID, _hashTableDic);    //把此行資料存進去
            }
            else
            {
                List<object> _hashTableDic = _RefToHashTable[_ID] as List<object>;  //有WarriorID，就把actionid塞到value裡面
                _hashTableDic.Add(_RefToDataList[j]);
            }
        }

        m_classFieldReferenceCache.Add(iKeyCheckClass, _RefToHashTable);    //一個表格只跑一次
    }

    /// <summary>
    /// 建置遊戲內的所有文字 - 顯示給玩家看的
    /// </summary>
    /// <param name="iAllSettingsHash"></param>
    /// <returns></returns>
    private IEnumerator BuildGameTextData(Hashtable iAllSettingsHash)
    {
        yield return null;

        m_GameTextDialogSentence_Dic = new Dictionary<string, string>();
        m_GameTextGuideSentence_Dic = new Dictionary<string, string>();
        m_GameTextUIPhrase_Dic = new Dictionary<string, string>();

        List<GameTextDialogSentence> _GameTextDialogSentence = (List<GameTextDialogSentence>)iAllSettingsHash[typeof(GameTextDialogSentence).Name];
        List<GameTextGuideSentence> _GameTextGuideSentence = (List<GameTextGuideSentence>)iAllSettingsHash[typeof(GameTextGuideSentence).Name];
        List<GameTextUIPhrase> _GameTextUIPhrase = (List<GameTextUIPhrase>)iAllSettingsHash[typeof(GameTextUIPhrase).Name];

        foreach (GameTextDialogSentence item in _GameTextDialogSentence)
        {
            m_GameTextDialogSentence_Dic.Add(item.enumName, item.text);
        }

        foreach (GameTextGuideSentence item in _GameTextGuideSentence)
        {
            m_GameTextGuideSentence_Dic.Add(item.enumName, item.text);
        }

        foreach (GameTextUIPhrase item in _GameTextUIPhrase)
        {
            m_GameTextUIPhrase_Dic.Add(item.enumName, item.text);
        }
    }
}
