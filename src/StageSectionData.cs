/*
 * Holds one stage section's settings and saved progress, built either row by row from delimited
 * settings text or by copying a SpecialSectionData. InstantiateObjBySwitchCaseEnumAll splits the
 * text into lines and treats the first line as the header. It hands each later line to SetField,
 * which picks the target field purely by column position and logs bad values instead of throwing.
 * SetField reads columns that hold object references (enemy groups, rewards, star conditions,
 * area, element data) but sets those fields to null, so only the copy constructor fills them here.
 * The members at the end derive runtime answers from the stored fields: drops left, the enemy
 * leader, whether the section is open at the player's level, and the area's region settings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using UnityEngine;

/// <summary>
/// A plain data holder with public fields. The parameterless constructor leaves every field at its
/// declared default, and SetField then overwrites fields column by column.
/// </summary>
public class StageSectionData {
    /// <summary>
    /// Parsed from column 0. GetLeaderRoleMain also uses it in its error log to tell which section
    /// has no enemy group.
    /// </summary>
    public int sectionID;
	/// <summary>
	/// 關卡名稱字串檢查
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
	public string sectionName;  //名稱
	/// <summary>
	/// The copy constructor wraps the source's area in a new StageAreaData, and GetAreaSetting
	/// reads its regionID. SetField always leaves it null.
	/// </summary>
	public StageAreaData areaID;  //阿當區域
    /// <summary>
    /// When copied with iNeedNext true, this is itself a copy whose own next is null, so the chain
    /// is only one link deep.
    /// </summary>
    public StageSectionData next;  //下一個怪物關卡
    /// <summary>
    /// Neither SetField nor the copy constructor assigns a value here, so it stays null unless
    /// something else sets it.
    /// </summary>
    public StageSectionData unlockSectionID; //破這關解鎖
    /// <summary>
    /// SetField sets this to null. The copy constructor assigns the source's list, so both objects
    /// then share the same list.
    /// </summary>
    public List<StageRewardData> mapBonus;  //地圖轉蛋標記
	public sbyte sectionBubbleTip;  //突顯類型
	public sbyte sectionIcon;  //圖示1:N 2:B 3:E
	public string mapAssetID;  //地圖資源載入
	/// <summary>
	/// 關前動畫
	/// </summary>
	public string beforeMovieID;
	/// <summary>
	/// 關前電影二
	/// </summary>
	public string beforeMovieEasterEggID;
	/// <summary>
	/// 關前電影三
	/// </summary>
	public string beforeMovieEasterEgg2ID;
	/// <summary>
	/// 關後電影 一
	/// </summary>
	public string afterMovieID;
	/// <summary>
	/// 關後電影 彩蛋一
	/// </summary>
	public string afterMovieEasterEggID;
	/// <summary>
	/// 關後電影 彩蛋二
	/// </summary>
	public string afterMovieEasterEgg2ID;
	/// <summary>
	/// Parsed as an sbyte from column 15. The copy constructor copies it unchanged.
	/// </summary>
	public sbyte useMapPath;  //地圖路線
	public EnemyGroupData enemyGroup1; //敵人陣型群資料1
	public EnemyGroupData enemyGroup2; //敵人陣型群資料2
	public EnemyGroupData enemyGroup3; //敵人陣型群資料3
	public int suggestCP;//建議戰鬥力
	public int energyCost;//體力值消耗
	/// <summary>
	/// SetField sets this to null. The copy constructor shares the source's list instead of copying
	/// its entries.
	/// </summary>
	public List<StageRewardData> rewardID;//隨機關卡獎勵
	/// <summary>
	/// Starts at -1 until a copy or other code sets it. IsOpen compares it against the Lock and
	/// CanNotPlay values of StageModule.eSectionStateType.
	/// </summary>
	public int sectionState = -1; //關卡狀態
	/// <summary>
	/// Starts as three zeros, one per star. The copy constructor replaces this with the source's
	/// list object, so changes made through either object show in both.
	/// </summary>
	public List<int> starCount = new List<int> { 0, 0, 0 }; //星星計數 用在過中關的計數

	/// <summary>
	/// Parsed as an int from column 22 and copied as is by the copy constructor.
	/// </summary>
	public int chgToObjID; //由這個關卡轉換成地圖物件的ID
	/// <summary>
	/// The drop count so far. lastLimitItemCount subtracts it from limitItemMax. SetField never
	/// sets it; only the copy constructor does.
	/// </summary>
	public int limitItemCount; //掉落道具個數
	/// <summary>
	/// The upper bound for lastLimitItemCount. Read from column 23.
	/// </summary>
	public int limitItemMax; //掉落道具個數上限
	/// <summary>
	/// 刷新紀錄 這次遊戲是否刷新過道具;
	/// </summary>
	public int limitRefresh; //是否為可刷新道具關
	/// <summary>
	/// 該關卡掃蕩需求玩家持有ItemID數量-無法完全掃蕩該關
	/// </summary>
	public int sweepRequireItemAmount;
	/// <summary>
	/// 該關卡關卡掃蕩需求道具組 數量使用該類別裡的Amount
	/// </summary>
	public ItemData sweepRequireItem;
	/// <summary>
	/// 掃蕩的獎勵ID
	/// </summary>
	public int sweepRewardID;
	/// <summary>
	/// 獎勵 partyexp
	/// </summary>
	public int bonusGroupExp; //Bonus_GroupEXP
	/// <summary>
	/// 獎勵EXP
	/// </summary>
	public int bonusExp;  //Bonus_EXP
	/// <summary>
	/// The backing value for mapBonusState, -1 by default. The getter may overwrite it with -2.
	/// </summary>
	private int m_mapBonusState = -1;  //mapBonus 地圖寶箱獎勵狀態
	/// <summary>
	/// Exposes the stored state, with one forced value: -2 whenever mapBonus is null or has no
	/// entries.
	/// </summary>
	public int mapBonusState {
		get {
			// The getter writes -2 into the backing field, so a value set earlier is lost.
			// Example: set 1, then read with an empty mapBonus, and the result is -2. It stays -2
			// even after entries are added, until the setter runs again.
			if (mapBonus == null || mapBonus.Count <= 0){
				m_mapBonusState = -2;
			}
			return m_mapBonusState;
		}
		
		// Stores the value as given, with no range check. The next read can still replace it with
		// -2.
		set {
			m_mapBonusState = value;
		}
	}

	/// <summary>
	/// SetField sets the three star conditions to null. Only the copy constructor gives them
	/// values, taken from the source.
	/// </summary>
	public StageStarConditionData starCondition1;  //星星條件1
	public StageStarConditionData starCondition2;  //星星條件2
	public StageStarConditionData starCondition3;  //星星條件3
	public string camera; //關卡整體畫面

	/// <summary>
	/// Defaults to -2. Only the copy constructor changes it; SetField never touches it.
	/// </summary>
	public int colorEgg = -2;  
	/// <summary>
	/// Marks bgm with AssetIDCheckAttribute rather than LanguageCheckAttribute. So when SetField
	/// finds this field at the bgm column, its translation step leaves the text as read.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]
	public string bgm;  //數值：Asset的ID

	/// <summary>
	/// This LanguageCheckAttribute lets SetField pass this column through ConvertToTargetLanguage
	/// when the current language is not zhtw.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]
    public string sectionPassTip;  //過關說明

    /// <summary>
    /// Filled by SetField from column 36, one int per part split by the array separator. It stays
    /// null if any part fails to parse.
    /// </summary>
    public int[] sectionPassRoleRCMD; //過關推薦角色

	/// <summary>
	/// SetField sets both element fields to null. The copy constructor assigns the source's values.
	/// </summary>
	public RoleElementData beneficial;  //有利屬性
	public RoleElementData adverse;  //不利屬性
	/// <summary>
	/// Copied from the source by the copy constructor. SetField has no column for it.
	/// </summary>
	public bool isSync;

	/// <summary>
	/// The copy constructor copies this count and extraRefreshCoin. SetField sets neither.
	/// </summary>
	public int extraRefreshCount; //額外可刷新次數
	/// <summary>
	/// Neither SetField nor the copy constructor assigns this, so it stays null unless set
	/// elsewhere.
	/// </summary>
	public Item extraRefreshItem; //額外可刷新道具
	public int extraRefreshCoin; //額外可刷新寶石
	/// <summary>
	/// The minimum player level. IsOpen requires Singleton&lt;PlayerModule&gt;.Ins.lv to be at
	/// least this value, and the default 0 lets every level of 0 or more pass.
	/// </summary>
	public int LVRequire; //開啟需求等級

	/// <summary>
	/// Used by the table loader, which fills the new object afterwards through SetField.
	/// </summary>
	public StageSectionData() {}

    /// <summary>
    /// Copies a SpecialSectionData field by field. iNeedNext decides whether the following section
    /// is copied too.
    /// </summary>
    public StageSectionData(SpecialSectionData iSpecialSectionData, bool iNeedNext=true)
    {
        // A null source only logs a warning and returns early. The object is still usable, with
        // its declared defaults: sectionState -1, three zero star counts, colorEgg -2 and map
        // bonus state -1.
        if(iSpecialSectionData == null)
        {
            Debug.LogWarning("傳入內容為空請檢察~!!");
            return;
        }
        sectionID = iSpecialSectionData.sectionID;
        sectionName = iSpecialSectionData.sectionName;
        // areaID and next are the only values rebuilt as new objects. Lists such as mapBonus,
        // rewardID and starCount are assigned directly, so the copy shares those lists with the
        // source.
        if (iSpecialSectionData.areaID != null)
        {
            areaID = new StageAreaData(iSpecialSectionData.areaID);
        }
        else {
            areaID = null;
        }
        // The nested copy is built with false, which stops the recursion. A copied next never has
        // its own next, so a long chain in the source costs one extra copy, not the whole chain.
        if (iNeedNext)
        {
            // When the source has no next stage, next stays null.
            next = iSpecialSectionData.next != null ? new StageSectionData(iSpecialSectionData.next, false) : null;
        }
        else {
            next = null;
        }
        // unlockSectionID, sectionBubbleTip, limitRefresh and extraRefreshItem are not among the
        // fields assigned here, so they keep their declared defaults.
        mapBonus = iSpecialSectionData.mapBonus;
        sectionIcon = iSpecialSectionData.sectionIcon;
        mapAssetID = iSpecialSectionData.mapAssetID;
        beforeMovieID = iSpecialSectionData.beforeMovieID;
        beforeMovieEasterEggID = iSpecialSectionData.beforeMovieEasterEggID;
        beforeMovieEasterEgg2ID = iSpecialSectionData.beforeMovieEasterEgg2ID;
        afterMovieID = iSpecialSectionData.afterMovieID;
        afterMovieEasterEggID = iSpecialSectionData.afterMovieEasterEggID;
        afterMovieEasterEgg2ID = iSpecialSectionData.afterMovieEasterEgg2ID;
        useMapPath = iSpecialSectionData.useMapPath;
        enemyGroup1 = iSpecialSectionData.enemyGroup1;
        enemyGroup2 = iSpecialSectionData.enemyGroup2;
        enemyGroup3 = iSpecialSectionData.enemyGroup3;
        suggestCP = iSpecialSectionData.suggestCP;
        energyCost = iSpecialSectionData.energyCost;
        rewardID = iSpecialSectionData.rewardID;
        chgToObjID = iSpecialSectionData.chgToObjID;
        limitItemMax = iSpecialSectionData.limitItemMax;
        sweepRequireItemAmount = iSpecialSectionData.sweepRequireItemAmount;
        sweepRequireItem = iSpecialSectionData.sweepRequireItem;
        sweepRewardID = iSpecialSectionData.sweepRewardID;
        bonusGroupExp = iSpecialSectionData.bonusGroupExp;
        bonusExp = iSpecialSectionData.bonusExp;
        starCondition1 = iSpecialSectionData.starCondition1;
        starCondition2 = iSpecialSectionData.starCondition2;
        starCondition3 = iSpecialSectionData.starCondition3;
        camera = iSpecialSectionData.camera;
        isSync = iSpecialSectionData.isSync;
        //已存檔的狀態

        sectionState = iSpecialSectionData.sectionState;
        // This assigns the source's list object itself, so star counts updated through the source
        // also appear here.
        starCount = iSpecialSectionData.starCount;
        limitItemCount = iSpecialSectionData.limitItemCount;
        // This goes through the setter. The source's getter already returns -2 when the source has
        // no map bonus entries, and this object's getter applies the same rule to the shared
        // mapBonus.
        mapBonusState = iSpecialSectionData.mapBonusState;
        colorEgg = iSpecialSectionData.colorEgg;
        extraRefreshCount = iSpecialSectionData.extraRefreshCount;
        extraRefreshCoin = iSpecialSectionData.extraRefreshCoin;
        LVRequire = iSpecialSectionData.LVRequire;
        bgm = iSpecialSectionData.bgm;
        sectionPassTip = iSpecialSectionData.sectionPassTip;
        sectionPassRoleRCMD = iSpecialSectionData.sectionPassRoleRCMD;
        beneficial = iSpecialSectionData.beneficial;
        adverse = iSpecialSectionData.adverse;
    }

    /// <summary>
    /// Builds one object per data line of the table text. The first line must be the header, so
    /// text that yields no lines fails when index 0 is read.
    /// </summary>
    public static StageSectionData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<StageSectionData> wTotalList = new List<StageSectionData>();
        List<string> wTotalLines = SettingsTextParser.ParseToLines(iAllDataText);
        // Splits the header with the same field separator that data rows use, so header positions
        // line up with the case numbers in SetField.
        string[] wFieldName_Array = wTotalLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        // Resolves FieldInfo objects from the header names. SetField reads this array by column
        // index to look up attributes, so its order must follow the header's.
        var testFields = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(StageSectionData), wTotalLines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starts at 1 to skip the header. A table with only a header returns an empty array.
        for (int i = 1; i < wTotalLines.Count; i++)
        {
            StageSectionData wObj = new StageSectionData();
            // The ref parameter lets SetField assign into this variable, but in practice it only
            // writes fields of the object already created.
            SetField(ref wObj, wFieldName_Array, testFields, wTotalLines[i]);
            wTotalList.Add(wObj);
        }
        return wTotalList.ToArray();
    }

    /// <summary>
    /// Parses one data row into ref_obj. The column index alone picks the target field, so the
    /// row's order must match these case numbers exactly. Each case catches and logs its own
    /// exception, so one bad token leaves only that field at its previous value and the rest of the
    /// row still loads.
    /// </summary>
    private static void SetField(ref StageSectionData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Tokens past index 38 hit the default case, which logs a count mismatch once per extra
        // token. A short row simply leaves the later fields at their defaults.
        string[] wTokenStrs = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        for (int i = 0; i < wTokenStrs.Length; i++)
        {
            switch (i)
            {
                case 0:
                    try
                    {
                        // Example: the token 12 sets sectionID to 12. An empty or non-numeric
                        // token makes int.Parse throw; the error is logged and sectionID stays 0.
                        ref_obj.sectionID = int.Parse(wTokenStrs[i]);
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat("excel：StageSectionData , field：sectionID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
                    }

                    break;
				case 1:
					try
					{
						ref_obj.sectionName = wTokenStrs[i];
                        // In zhtw the raw text is kept. This continue leaves the switch and moves
                        // the loop on to the next token, skipping the attribute lookup.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        // Gets the attributes of the field found at this column position.
                        // Conversion below happens only when that field carries
                        // LanguageCheckAttribute; in the declarations above, those fields are
                        // sectionName and sectionPassTip.
                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            // The text NULL in any letter case, or -1, is kept as written instead
                            // of being converted. This continue only moves on to the next
                            // attribute.
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                // Replaces the raw text with the converted text. If the conversion
                                // throws, the catch below logs it and the raw value assigned
                                // before it remains.
                                ref_obj.sectionName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sectionName , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 2:
					try
					{
						// This column is read but not parsed; the field is set to null whatever
						// the token holds. The same happens for the other object-typed columns
						// below.
						ref_obj.areaID = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：areaID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 3:
					try
					{
						ref_obj.next = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：next , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 4:
					try
					{
						ref_obj.unlockSectionID = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：unlockSectionID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 5:
					try
					{
						ref_obj.mapBonus = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：mapBonus , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 6:
					try
					{
						// sbyte.Parse accepts only -128 to 127. A token such as 200 throws
						// OverflowException, which is logged, and the field stays 0.
						ref_obj.sectionBubbleTip = sbyte.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sectionBubbleTip , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 7:
					try
					{
						ref_obj.sectionIcon = sbyte.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sectionIcon , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 8:
					try
					{
						ref_obj.mapAssetID = wTokenStrs[i];
                        // This uses the same language step as sectionName. When the field at this
                        // position has no LanguageCheckAttribute, the loop changes nothing and the
                        // raw text stays.
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.mapAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：mapAssetID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 9:
					try
					{
						ref_obj.beforeMovieID = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.beforeMovieID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：beforeMovieID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 10:
					try
					{
						ref_obj.beforeMovieEasterEggID = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.beforeMovieEasterEggID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：beforeMovieEasterEggID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 11:
					try
					{
						ref_obj.beforeMovieEasterEgg2ID = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.beforeMovieEasterEgg2ID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：beforeMovieEasterEgg2ID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 12:
					try
					{
						ref_obj.afterMovieID = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.afterMovieID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：afterMovieID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 13:
					try
					{
						ref_obj.afterMovieEasterEggID = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.afterMovieEasterEggID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：afterMovieEasterEggID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 14:
					try
					{
						ref_obj.afterMovieEasterEgg2ID = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.afterMovieEasterEgg2ID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：afterMovieEasterEgg2ID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 15:
					try
					{
						ref_obj.useMapPath = sbyte.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：useMapPath , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 16:
					try
					{
						// The enemy group token is ignored here. An object loaded this way has all
						// three groups null, which makes GetLeaderRoleMain log an error and return
						// null.
						ref_obj.enemyGroup1 = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：enemyGroup1 , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 17:
					try
					{
						ref_obj.enemyGroup2 = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：enemyGroup2 , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 18:
					try
					{
						ref_obj.enemyGroup3 = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：enemyGroup3 , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 19:
					try
					{
						// An empty cell throws inside int.Parse and is logged, leaving suggestCP
						// at 0. The same holds for every int column.
						ref_obj.suggestCP = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：suggestCP , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 20:
					try
					{
						ref_obj.energyCost = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：energyCost , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 21:
					try
					{
						ref_obj.rewardID = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：rewardID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 22:
					try
					{
						ref_obj.chgToObjID = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：chgToObjID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 23:
					try
					{
						ref_obj.limitItemMax = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：limitItemMax , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 24:
					try
					{
						// limitRefresh is parsed as an int, so only numeric text loads. Any other
						// token is logged and the field stays 0.
						ref_obj.limitRefresh = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：limitRefresh , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 25:
					try
					{
						ref_obj.sweepRequireItemAmount = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sweepRequireItemAmount , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 26:
					try
					{
						ref_obj.sweepRequireItem = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sweepRequireItem , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 27:
					try
					{
						ref_obj.sweepRewardID = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sweepRewardID , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 28:
					try
					{
						ref_obj.bonusGroupExp = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：bonusGroupExp , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 29:
					try
					{
						ref_obj.bonusExp = int.Parse(wTokenStrs[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：bonusExp , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 30:
					try
					{
						ref_obj.starCondition1 = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：starCondition1 , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 31:
					try
					{
						ref_obj.starCondition2 = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：starCondition2 , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 32:
					try
					{
						ref_obj.starCondition3 = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：starCondition3 , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 33:
					try
					{
						ref_obj.camera = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.camera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：camera , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 34:
					try
					{
						// bgm carries AssetIDCheckAttribute only. So if the field info at this
						// position is bgm, the loop finds no LanguageCheckAttribute and the text
						// stays as read.
						ref_obj.bgm = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.bgm = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：bgm , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 35:
					try
					{
						// sectionPassTip carries LanguageCheckAttribute, so outside zhtw, a token
						// other than NULL or -1 is replaced by its converted text.
						ref_obj.sectionPassTip = wTokenStrs[i];
                        if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                        {
                            continue;
                        }

                        object[] wAttributes_obj = iFieldInfos[i].GetCustomAttributes(false);

                        foreach (Attribute attribute in wAttributes_obj)
                        {
                            if (wTokenStrs[i].ToUpper().Equals("NULL") || wTokenStrs[i].ToUpper().Equals("-1"))
                            {
                                continue;
                            }

                            if (attribute.GetType() == typeof(LanguageCheckAttribute))
                            {
                                ref_obj.sectionPassTip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(wTokenStrs[i]);
                            }
                        }

                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sectionPassTip , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 36:

					try
					{
                        // Splits the cell again, this time with the array separator. An empty cell
                        // still gives one empty part, which int.Parse rejects, so the field stays
                        // null.
                        var intCount_strs = wTokenStrs[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
                        int[] value = new int[intCount_strs.Length];
                        for (int iCount = 0; iCount < intCount_strs.Length; iCount++)
                        {
                            value[iCount]= int.Parse(intCount_strs[iCount]);
                        }
                        // Assigned only after every part has parsed, so one bad part such as a
                        // letter leaves the whole field unchanged. Two good parts, 3 and 5, give
                        // {3, 5}.
                        ref_obj.sectionPassRoleRCMD = value;
                    }
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：sectionPassRoleRCMD , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 37:
					try
					{
						ref_obj.beneficial = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：beneficial , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
				case 38:
					try
					{
						ref_obj.adverse = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：StageSectionData , field：adverse , value = {0} , Error：{1}", wTokenStrs[i].ToString(), e.ToString());
					}

					break;
                default:
                    // Reached once for each token past the last known column.
                    Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }
    //////////////////////////////
    //應用端
    //////////////////////////////
    private RoleMain mLeaderRoleMian;

	/// <summary>
	/// 剩餘掉落道具
	/// </summary>
	/// <value>剩餘掉落道具.</value>
	public int lastLimitItemCount {
		get {
			// Example: limitItemMax 5 and limitItemCount 2 give 3. A count of 7 gives -2, which
			// Mathf.Max clamps to 0, so the result is never negative.
			int wLastCount = limitItemMax - limitItemCount;
			wLastCount = Mathf.Max (0, wLastCount);
			return wLastCount;
		}
	}

	/// <summary>
	/// 取得敵方代表角色
	/// </summary>
	public RoleMain GetLeaderRoleMain(out int iLv, out int iStar)
    {
        // These are the values left in the out parameters when no enemy group exists and the
        // method returns null.
        iLv = 1;
        iStar = 1;
        //檢查資料是否正確~!!
        EnemyGroupData iTempEnemyGroup = null;	
        #region 設定敵方資料  encounter contrast

        //找出有敵人至少一號
        if (enemyGroup1 != null)
        {
            // Later checks overwrite earlier ones, so the last non-null group wins. With groups 1
            // and 3 set, group 3 is used and group 1 is ignored.
            iTempEnemyGroup = enemyGroup1;
        }
        if (enemyGroup2 != null)
        {
            iTempEnemyGroup = enemyGroup2;
        }
        if (enemyGroup3 != null)
        {
            iTempEnemyGroup = enemyGroup3;
        }

        int wRealMainID = -1;

        // If all three groups are null, the method logs the section ID and returns null, leaving
        // iLv and iStar at 1.
        if (iTempEnemyGroup == null)
        {
            Debug.LogError("前端沒有這個StageSection ID：" + sectionID + ",欄位名稱：sectionID");
            return null;
        }

        // mainEnemy is zero-based: 0 picks slot 1 and 4 picks slot 5, and any other value falls
        // back to slot 1. Each slot's enemy ID and quality go to GetRealMainID along with the
        // group's own enemyQuality; for example, mainEnemy 2 uses enemyID_3 and enemyQuality_3.
        switch (iTempEnemyGroup.lineupID.mainEnemy)
        {
            case 0:
                wRealMainID = BattleValueFormula.Ins.GetRealMainID(iTempEnemyGroup.lineupID.enemyID_1, iTempEnemyGroup.lineupID.enemyQuality_1, iTempEnemyGroup.enemyQuality);
                break;
            case 1:
                wRealMainID = BattleValueFormula.Ins.GetRealMainID(iTempEnemyGroup.lineupID.enemyID_2, iTempEnemyGroup.lineupID.enemyQuality_2, iTempEnemyGroup.enemyQuality);
                break;
            case 2:
                wRealMainID = BattleValueFormula.Ins.GetRealMainID(iTempEnemyGroup.lineupID.enemyID_3, iTempEnemyGroup.lineupID.enemyQuality_3, iTempEnemyGroup.enemyQuality);
                break;
            case 3:
                wRealMainID = BattleValueFormula.Ins.GetRealMainID(iTempEnemyGroup.lineupID.enemyID_4, iTempEnemyGroup.lineupID.enemyQuality_4, iTempEnemyGroup.enemyQuality);
                break;
            case 4:
                wRealMainID = BattleValueFormula.Ins.GetRealMainID(iTempEnemyGroup.lineupID.enemyID_5, iTempEnemyGroup.lineupID.enemyQuality_5, iTempEnemyGroup.enemyQuality);
                break;
            default:
                wRealMainID = BattleValueFormula.Ins.GetRealMainID(iTempEnemyGroup.lineupID.enemyID_1, iTempEnemyGroup.lineupID.enemyQuality_1, iTempEnemyGroup.enemyQuality);
                break;
        }

		// Builds a new RoleMain on every call and stores it in mLeaderRoleMian, replacing the
		// previous one.
		mLeaderRoleMian = new RoleMain(wRealMainID);
		// Level and star come from the chosen group as a whole, not from the selected slot.
		iLv = iTempEnemyGroup.enemyLV;
		iStar = iTempEnemyGroup.enemyStar;
        if (mLeaderRoleMian == null)
        {
            Debug.LogError("代表人物的ID為空請檢察~!! : ID 為 " + wRealMainID);
        }

        #endregion

        return mLeaderRoleMian;
    }

    /// <summary>
    /// True only if the saved state is neither Lock nor CanNotPlay and the player's level reaches
    /// LVRequire. Example: with LVRequire 10, player level 9 gives false whatever the state, and
    /// level 10 gives true once the state is open.
    /// </summary>
    public bool IsOpen
    {
        get
        {
			return (sectionState != (int)StageModule.eSectionStateType.Lock &&
					sectionState != (int)StageModule.eSectionStateType.CanNotPlay) &&
                    Singleton<PlayerModule>.Ins.lv >= LVRequire;
        }
    }

	/// <summary>
	/// 取得區域設定
	/// </summary>
	/// <returns>區域所屬的設定.</returns>
	public StageRegionData GetAreaSetting()
	{
		// With an area, this returns its regionID as stored. Without one, it returns a new default
		// StageRegionData, so each such call gives a separate object and changes to it are not
		// kept.
		if (areaID != null)
		{
			return areaID.regionID;
		}

		return new StageRegionData();
    }

   

}
