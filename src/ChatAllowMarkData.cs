/*
 * Turns delimited settings text into arrays of three row types: allowed chat symbols, co-battle
 * events and co-battle bosses. Each type's InstantiateObjBySwitchCaseEnumAll splits the text into
 * lines and reads the first line as the column header. It gets a FieldInfo array for those header
 * names from Utility, then passes each later line to that type's SetField. SetField splits a line
 * on the project field splitter and fills fields by column position through a switch, so the
 * column order in the data must match the case numbers. A cell that fails to parse is logged with
 * the type name, field name and raw value, its field keeps its current value, and loading goes on
 * with the next cell.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using System.Linq;

/// <summary>
/// AllowSymbols設定檔
/// </summary>
public class ChatAllowMarkData
{
    /// <summary>
    /// 編號
    /// </summary>
    public int allowSymbolID;
    /// <summary>
    /// 允許使用的特殊符號
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string allowSymbols;

    /// <summary>
    /// Builds one ChatAllowMarkData per data line, in line order. StrAry[0] must exist, so text
    /// that yields no lines throws IndexOutOfRangeException here. Text with only a header line
    /// returns an empty array.
    /// </summary>
    public static ChatAllowMarkData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {        
        List<ChatAllowMarkData> List = new List<ChatAllowMarkData>();
        string[] StrAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // The header is split with the same splitter as the data lines, so header name k lines up
        // with cell k of every row.
        string[] FiledName_Ary = StrAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// SetField reads this array at the same index as the cell it is handling, so the array is
		// used as if it follows header column order.
		FieldInfo[] _FieldInfo_Ary = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ChatAllowMarkData), StrAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        // Starts at 1 to skip the header. Each remaining line yields exactly one object, even when
        // every cell in it fails to parse.
        for (int i = 1; i < StrAry.Length; i++)
        {
			// A fresh object per line, so a field whose cell fails or is missing keeps its default
			// (0 for int, null for string) and never inherits the previous row's value.
			ChatAllowMarkData ref_obj = new ChatAllowMarkData();
			SetField(ref ref_obj, FiledName_Ary, _FieldInfo_Ary, StrAry[i]);
            List.Add(ref_obj);
        }
        return List.ToArray();
    }

    
	/// <summary>
	/// Fills ref_obj from one data line. Column 0 is allowSymbolID and column 1 is allowSymbols. A
	/// line with fewer cells leaves the rest at their defaults and logs nothing. Each cell past
	/// column 1 hits the default case and logs one error, so a three-cell line sets both fields and
	/// logs once.
	/// </summary>
	private static void SetField(ref ChatAllowMarkData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// String.Split keeps empty entries, so two adjacent splitters give an empty cell and the
		// later columns do not shift left.
		string[] TokenStrEachField_Ary = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < TokenStrEachField_Ary.Length; i++)
		{
			switch (i)
			{
				case 0:  // allowSymbolID
					try
					{
						// int.Parse throws FormatException on text such as "NULL" or an empty
						// cell, and OverflowException past Int32 range, e.g. 2147483648. Both are
						// caught below, and allowSymbolID stays 0.
						ref_obj.allowSymbolID = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						// The type and field appear as literal strings, so renaming a field also
						// means editing this message by hand.
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"ChatAllowMarkData",
							"allowSymbolID",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 1:  // allowSymbols
					try
					{
						// The raw cell is stored before any conversion, so if the conversion below
						// throws, the catch logs and the field still holds the untranslated text.
						ref_obj.allowSymbols = TokenStrEachField_Ary[i];
						// When the current language is zhtw the raw cell text is kept. Every other
						// language goes through the attribute loop below.
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							// The attributes are read from the FieldInfo at the cell's column
							// index in iFieldInfos, not looked up from the field named in this
							// case.
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								// ToUpper makes the check case-insensitive, so "null", "Null" and
								// "NULL" all match, as does "-1". Such a cell skips conversion for
								// every attribute and keeps its raw text.
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									// Replaces the raw cell with the text the LanguageModule
									// singleton returns for it. Attributes of any other type leave
									// the raw text in place.
									ref_obj.allowSymbols = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"ChatAllowMarkData",
							"allowSymbols",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				default:
					// Reached once for each cell past the last mapped column. The loop carries on,
					// so a line with two extra cells logs twice and still keeps its mapped values.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
/// <summary>
/// //聯合出擊活動設定檔
/// </summary>
public class CoBattleActiveData
{
    /// <summary>
    /// 流水號
    /// </summary>
    public int activeID;
    /// <summary>
    /// 活動分組
    /// </summary>
    public int groupID;
    /// <summary>
    /// 介面活動名稱
    /// </summary>
    public string bannerName;
    /// <summary>
    /// 說明
    /// </summary>
    public string restrainDesc;
    /// <summary>
    /// 首領RoleInfo_ID
    /// </summary>
    public int[] roleInfoIDs;
    /// <summary>
    /// 首領性別
    /// </summary>
    public int sex;
    /// <summary>
    /// 屬性類型——對應枚舉Status
    /// </summary>
    public int attributeType;
    /// <summary>
    /// 屬性——對應elementalType.txt枚舉值
    /// </summary>
    public int[] element;
    /// <summary>
    /// 特殊加成——0:無特殊敵人加成(NULL)
    /// </summary>
    public EnemyTypeData special_EnemyType;

    /// <summary>
    /// Same loading flow as the chat table: the header is at index 0, and each later line becomes
    /// one CoBattleActiveData in line order. The header line must exist, while the returned array
    /// may be empty.
    /// </summary>
    public static CoBattleActiveData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {        
        List<CoBattleActiveData> List = new List<CoBattleActiveData>();
        string[] StrAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] FiledName_Ary = StrAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The header is split a second time here for the lookup. The names match FiledName_Ary
		// because both come from the same line and splitter.
		FieldInfo[] _FieldInfo_Ary = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CoBattleActiveData), StrAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        // Index 0 is the header, so rows start at 1.
        for (int i = 1; i < StrAry.Length; i++)
        {
			CoBattleActiveData ref_obj = new CoBattleActiveData();
			SetField(ref ref_obj, FiledName_Ary, _FieldInfo_Ary, StrAry[i]);
            List.Add(ref_obj);
        }
        return List.ToArray();
    }

    
	/// <summary>
	/// Maps nine columns, 0 to 8, by position. Columns 0, 1, 5 and 6 are ints, 2 and 3 are text
	/// with language handling, and 4 and 7 are int arrays. Columns past 8 go to the default case.
	/// </summary>
	private static void SetField(ref CoBattleActiveData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// Empty cells survive the split, so a blank column still takes its index and the case
		// numbers stay aligned.
		string[] TokenStrEachField_Ary = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < TokenStrEachField_Ary.Length; i++)
		{
			switch (i)
			{
				case 0:  // activeID
					try
					{
						// A cell that is not an Int32 (e.g. "abc", "", or a value over 2147483647)
						// is logged below, and activeID stays 0.
						ref_obj.activeID = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"activeID",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 1:  // groupID
					try
					{
						// groupID follows the same int rule: it stays 0 on a parse failure.
						ref_obj.groupID = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"groupID",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 2:  // bannerName
					try
					{
						// Stored raw first, so a failed conversion still leaves the sheet text in
						// bannerName.
						ref_obj.bannerName = TokenStrEachField_Ary[i];
						// zhtw keeps the sheet text unchanged. Other languages check the column's
						// attributes.
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							// bannerName has no LanguageCheckAttribute in its own declaration.
							// Conversion here follows only what iFieldInfos[2] carries.
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								// A case-insensitive "NULL" or a "-1" skips conversion, so the
								// sentinel text itself stays in the field.
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									// The converted text replaces the raw cell only when the
									// attribute is a LanguageCheckAttribute.
									ref_obj.bannerName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"bannerName",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 3:  // restrainDesc
					try
					{
						// restrainDesc goes through the same raw-then-convert steps as bannerName,
						// keyed on column 3's FieldInfo.
						ref_obj.restrainDesc = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								// Sentinel cells are left untranslated for every attribute in the
								// loop.
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.restrainDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"restrainDesc",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 4:  // roleInfoIDs
					try
					{
						// Splits the cell again with the array splitter. For a cell of 101, the
						// splitter and 102 this gives {101, 102}, and a lone 7 gives {7}. An empty
						// cell splits into one empty string, which int.Parse rejects.
						string[] stringArray = TokenStrEachField_Ary[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] intArray = new int[stringArray.Length];
						// A bad element throws out of the loop before the assignment below, so
						// roleInfoIDs stays null rather than holding a partly filled array.
						for (int j = 0; j < stringArray.Length; j++)
						{
							intArray[j] = int.Parse(stringArray[j]);
						}
						ref_obj.roleInfoIDs = intArray;
					}
					catch (Exception err)
					{
						// The logged value is the whole cell, not the failing element, so it can
						// show several entries joined by the splitter.
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"roleInfoIDs",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 5:  // sex
					try
					{
						// sex is parsed as a plain int with no range check, so any Int32 value is
						// accepted.
						ref_obj.sex = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"sex",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 6:  // attributeType
					try
					{
						// attributeType is stored as a raw int with no range check.
						ref_obj.attributeType = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"attributeType",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 7:  // element
					try
					{
						// Same array rule as roleInfoIDs. For a cell of 1, the splitter and 3 the
						// result is {1, 3}, while a trailing splitter leaves an empty last element
						// and fails the whole cell.
						string[] stringArray = TokenStrEachField_Ary[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] intArray = new int[stringArray.Length];
						for (int j = 0; j < stringArray.Length; j++)
						{
							intArray[j] = int.Parse(stringArray[j]);
						}
						// Assigned only after every element parses, so element is either complete
						// or stays null.
						ref_obj.element = intArray;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"element",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 8:  // special_EnemyType
					try
					{
						ref_obj.special_EnemyType = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleActiveData",
							"special_EnemyType",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				default:
					// Any cell at index 9 or beyond lands here and is logged, and the row keeps
					// what columns 0 to 8 set.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
/// <summary>
/// 聯合出擊——首領設定檔
/// </summary>
public class CoBattleBossData
{
    /// <summary>
    /// 編號
    /// </summary>
    public int bossID;
    /// <summary>
    /// 首領分組
    /// </summary>
    public int coBattleBossGroupID;
    /// <summary>
    /// 聯盟等級限制
    /// </summary>
    public int allianceLvLimit;
    /// <summary>
    /// 費用物品
    /// </summary>
    public ItemData coinType;
    /// <summary>
    /// 費用數量
    /// </summary>
    public int amount;
    /// <summary>
    /// 攻略時間限制
    /// </summary>
    public int timeLimit;
    /// <summary>
    /// 延長時間限制
    /// </summary>
    public int bonusTimeLimit;
    /// <summary>
    /// 法陣加成條件——對應jointAttack設定檔的分組
    /// </summary>
    public CoBattleJointAttackData jointAttackGroupID;
    /// <summary>
    /// 法陣加成條件——0:無
    /// </summary>
    public int[] jointAttackCondition;
    /// <summary>
    /// 弱點技
    /// </summary>
    public SkillData weaknessStatus;
    /// <summary>
    /// 攻略完成描述
    /// </summary>
    public string finishDesc;
    /// <summary>
    /// 首領LV描述
    /// </summary>
    public string Lvdescription;
    /// <summary>
    /// 首領描述
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string bossdescription;
    /// <summary>
    /// 介面首領名稱
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string coBattleBanner;
    /// <summary>
    /// 介面首領描述1
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string bossbaDesc1;
    /// <summary>
    /// 介面首領描述2
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string bossbaDesc2;
    /// <summary>
    /// 對應AssetID.CSV欄位PropertyName，呼叫的主角場景名稱。
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string battleRoomInCamera;
    /// <summary>
    ///  對應AssetID.CSV欄位PropertyName，呼叫的戰鬥場景名稱。
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string battleStage;
    /// <summary>
    /// 對應audio.csv欄位soundPath，戰鬥頁的音效
    /// </summary>
    [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
    public string bgm;
    /// <summary>
    /// 構圖文字描述
    /// </summary>
    [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
    public string bossDesc1;
    /// <summary>
    /// 首領形象
    /// </summary>
    public RoleMainData boss1_Info;
    /// <summary>
    /// 首領稀有度
    /// </summary>
    public int boss1_StarRank;
    /// <summary>
    /// 首領等級
    /// </summary>
    public int boss1_Lv;
    /// <summary>
    /// 戰鬥場景敵人編號
    /// </summary>
    public EnemyTypeData boss1_EnemyType;
    /// <summary>
    /// 獎勵次數門檻——給予時間獎勵
    /// </summary>
    public int[] rewardtime;
    /// <summary>
    /// 對應ReWardType列舉值。
    /// </summary>
    public int[] randomRewardView;
    /// <summary>
    /// 隨機通關獎勵——給予時間獎勵
    /// </summary>
    public OtherRewardData randomReward;
    /// <summary>
    /// 對應ReWardType列舉值。
    /// </summary>
    public int[] bonusTimeRewardView;
    /// <summary>
    /// 延長時間獎勵
    /// </summary>
    public OtherRewardData bonusTimeReward;
    /// <summary>
    /// 破關團體獎勵
    /// </summary>
    public OtherRewardData finishTeamReward;
    /// <summary>
    /// 個人傷害排行獎勵
    /// </summary>
    public CoBattleRankRewardData rankReward;

    /// <summary>
    /// Loads the boss table the same way as the other two types. The header line is required, and
    /// each data line gives one CoBattleBossData in line order.
    /// </summary>
    public static CoBattleBossData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {        
        List<CoBattleBossData> List = new List<CoBattleBossData>();
        string[] StrAry = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        string[] FiledName_Ary = StrAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		FieldInfo[] _FieldInfo_Ary = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(CoBattleBossData), StrAry[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
        // Skips the header line at index 0.
        for (int i = 1; i < StrAry.Length; i++)
        {
			CoBattleBossData ref_obj = new CoBattleBossData();
			SetField(ref ref_obj, FiledName_Ary, _FieldInfo_Ary, StrAry[i]);
            List.Add(ref_obj);
        }
        return List.ToArray();
    }

    
	/// <summary>
	/// Maps 31 columns, 0 to 30, by position. Columns 8, 24, 25 and 27 are int arrays, and columns
	/// 10 to 19 are text with language handling. Columns 0, 1, 2, 4, 5, 6, 21 and 22 are plain
	/// ints. Inserting a column in the sheet shifts every later case, so the cases must be
	/// renumbered to match.
	/// </summary>
	private static void SetField(ref CoBattleBossData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		// Empty cells stay in place after the split, so a blank cell keeps the later column
		// indexes stable.
		string[] TokenStrEachField_Ary = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for (int i = 0; i < TokenStrEachField_Ary.Length; i++)
		{
			switch (i)
			{
				case 0:  // bossID
					try
					{
						// bossID stays 0 when its cell is not a valid Int32, and the error is
						// logged below.
						ref_obj.bossID = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bossID",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 1:  // coBattleBossGroupID
					try
					{
						ref_obj.coBattleBossGroupID = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"coBattleBossGroupID",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 2:  // allianceLvLimit
					try
					{
						// allianceLvLimit uses the same int rule: "NULL" or an empty cell logs and
						// leaves 0.
						ref_obj.allianceLvLimit = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"allianceLvLimit",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 3:  // coinType
					try
					{
						ref_obj.coinType = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"coinType",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 4:  // amount
					try
					{
						// amount is parsed without a sign or range check, so "-5" is stored as -5.
						ref_obj.amount = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"amount",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 5:  // timeLimit
					try
					{
						// timeLimit and bonusTimeLimit below are raw ints from the sheet with no
						// unit conversion here.
						ref_obj.timeLimit = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"timeLimit",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 6:  // bonusTimeLimit
					try
					{
						ref_obj.bonusTimeLimit = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bonusTimeLimit",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 7:  // jointAttackGroupID
					try
					{
						ref_obj.jointAttackGroupID = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"jointAttackGroupID",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 8:  // jointAttackCondition
					try
					{
						// Splits on the array splitter. A cell of 0 gives {0}, and a cell of 2,
						// the splitter and 4 gives {2, 4}. Any element that fails leaves
						// jointAttackCondition null.
						string[] stringArray = TokenStrEachField_Ary[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] intArray = new int[stringArray.Length];
						for (int j = 0; j < stringArray.Length; j++)
						{
							intArray[j] = int.Parse(stringArray[j]);
						}
						ref_obj.jointAttackCondition = intArray;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"jointAttackCondition",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 9:  // weaknessStatus
					try
					{
						ref_obj.weaknessStatus = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"weaknessStatus",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 10:  // finishDesc
					try
					{
						// Stored raw first. The conversion below depends on iFieldInfos[10], since
						// finishDesc itself is declared without LanguageCheckAttribute.
						ref_obj.finishDesc = TokenStrEachField_Ary[i];
						// zhtw keeps the sheet text. Other languages may convert it.
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								// A case-insensitive "NULL" or a "-1" is kept verbatim and never
								// sent for conversion.
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.finishDesc = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"finishDesc",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 11:  // Lvdescription
					try
					{
						ref_obj.Lvdescription = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.Lvdescription = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"Lvdescription",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 12:  // bossdescription
					try
					{
						// bossdescription is declared with LanguageCheckAttribute, so in a
						// non-zhtw language a field whose FieldInfo matches gets the converted
						// text.
						ref_obj.bossdescription = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.bossdescription = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bossdescription",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 13:  // coBattleBanner
					try
					{
						// coBattleBanner is declared with AssetIDCheckAttribute, which the loop
						// ignores. Only a LanguageCheckAttribute on the column's FieldInfo
						// triggers conversion.
						ref_obj.coBattleBanner = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.coBattleBanner = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"coBattleBanner",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 14:  // bossbaDesc1
					try
					{
						// bossbaDesc1 and bossbaDesc2 both carry LanguageCheckAttribute, so each
						// is converted when the current language is not zhtw and the cell is not a
						// sentinel.
						ref_obj.bossbaDesc1 = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.bossbaDesc1 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bossbaDesc1",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 15:  // bossbaDesc2
					try
					{
						ref_obj.bossbaDesc2 = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.bossbaDesc2 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bossbaDesc2",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 16:  // battleRoomInCamera
					try
					{
						// battleRoomInCamera carries AssetIDCheckAttribute, not
						// LanguageCheckAttribute, so its text changes only if column 16's
						// FieldInfo has a LanguageCheckAttribute.
						ref_obj.battleRoomInCamera = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.battleRoomInCamera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"battleRoomInCamera",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 17:  // battleStage
					try
					{
						// battleStage follows the same rule as battleRoomInCamera:
						// AssetIDCheckAttribute alone does not change the stored text.
						ref_obj.battleStage = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.battleStage = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"battleStage",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 18:  // bgm
					try
					{
						// bgm is declared with AssetIDCheckAttribute, so the attribute loop leaves
						// its text unchanged unless column 18's FieldInfo also carries
						// LanguageCheckAttribute.
						ref_obj.bgm = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.bgm = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bgm",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 19:  // bossDesc1
					try
					{
						// bossDesc1 carries LanguageCheckAttribute and is the last text column,
						// 19, to go through language handling.
						ref_obj.bossDesc1 = TokenStrEachField_Ary[i];
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
						{ }
						else
						{
							foreach (Attribute attr in Attribute.GetCustomAttributes(iFieldInfos[i]))
							{
								if (TokenStrEachField_Ary[i].ToUpper().Equals("NULL") || TokenStrEachField_Ary[i].ToUpper().Equals("-1"))
								{
									continue;
								}
								else if (attr.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.bossDesc1 = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(TokenStrEachField_Ary[i]);

								}
							}						
						}						
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bossDesc1",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 20:  // boss1_Info
					try
					{
						ref_obj.boss1_Info = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"boss1_Info",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 21:  // boss1_StarRank
					try
					{
						// boss1_StarRank is a raw int with no range check, and it stays 0 when the
						// cell fails to parse.
						ref_obj.boss1_StarRank = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"boss1_StarRank",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 22:  // boss1_Lv
					try
					{
						// boss1_Lv follows the same int rule as boss1_StarRank.
						ref_obj.boss1_Lv = int.Parse(TokenStrEachField_Ary[i]);
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"boss1_Lv",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 23:  // boss1_EnemyType
					try
					{
						ref_obj.boss1_EnemyType = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"boss1_EnemyType",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 24:  // rewardtime
					try
					{
						// rewardtime is split and parsed element by element. A cell of 3, the
						// splitter and 6 gives {3, 6}, and a bad element leaves the field null.
						string[] stringArray = TokenStrEachField_Ary[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] intArray = new int[stringArray.Length];
						for (int j = 0; j < stringArray.Length; j++)
						{
							intArray[j] = int.Parse(stringArray[j]);
						}
						ref_obj.rewardtime = intArray;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"rewardtime",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 25:  // randomRewardView
					try
					{
						// randomRewardView uses the same array rule, and each element is stored as
						// a plain int.
						string[] stringArray = TokenStrEachField_Ary[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] intArray = new int[stringArray.Length];
						for (int j = 0; j < stringArray.Length; j++)
						{
							intArray[j] = int.Parse(stringArray[j]);
						}
						ref_obj.randomRewardView = intArray;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"randomRewardView",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 26:  // randomReward
					try
					{
						ref_obj.randomReward = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"randomReward",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 27:  // bonusTimeRewardView
					try
					{
						// bonusTimeRewardView uses the same array parse. An empty cell fails on
						// its single empty element and leaves the field null.
						string[] stringArray = TokenStrEachField_Ary[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] intArray = new int[stringArray.Length];
						for (int j = 0; j < stringArray.Length; j++)
						{
							intArray[j] = int.Parse(stringArray[j]);
						}
						ref_obj.bonusTimeRewardView = intArray;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bonusTimeRewardView",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 28:  // bonusTimeReward
					try
					{
						ref_obj.bonusTimeReward = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"bonusTimeReward",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 29:  // finishTeamReward
					try
					{
						ref_obj.finishTeamReward = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"finishTeamReward",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				case 30:  // rankReward
					try
					{
						ref_obj.rankReward = null;
					}
					catch (Exception err)
					{
						Debug.LogErrorFormat("excel：{0} , field：{1} , value = {2} , Error：{3}",
							"CoBattleBossData",
							"rankReward",
							TokenStrEachField_Ary[i].ToString(),
							err.ToString());
					}
					break;
				default:
					// With 31 mapped columns, each cell at index 31 or beyond logs once here.
					// Earlier columns keep the values already set.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
