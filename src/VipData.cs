// WARNING: This is an auto-generated code. Do NOT modify!
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;



/// <summary>
/// Converts delimited settings text into VIP tier records: a level, name, description, prices,
/// experience and a set of per-tier limit counters. InstantiateObjBySwitchCaseEnumAll splits the
/// header, gets FieldInfos from Utility, and then creates one object per data line. SetField walks
/// the tokens of that line and fills the fields one per column in declaration order, from vipLV at
/// 0 to wuDouBuyTimes at 16. The two text columns may be replaced by converted text outside zhtw.
/// vipGiftReward is never read from the text.
/// </summary>
public class VipData
{


	public System.Int32 vipLV;
	/// <summary>
	/// vipName is declared without LanguageCheckAttribute, unlike depiction.
	/// </summary>
	public System.String vipName;
	[LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
	public System.String depiction;
	/// <summary>
	/// Always null after loading, because SetField does not read column 3.
	/// </summary>
	public OtherRewardData vipGiftReward;
	public System.Int32 price;
	public System.Int32 sellPrice;
	public System.Int32 vipExp;
	public System.Int32 pvpChallengeTimes;
	public System.Int32 storeRefreshLimit;
	public System.Int32 trainingSpeedUpTimes;
	public System.Int32 limitsItemResetTimes;
	public System.Int32 speicialStageExtraTimes;
	public System.Int32 speicialStageExtraDrops;
	public System.Int32 staminaBuyTimes;
	public System.Int32 coinBuyTimes;
	public System.Int32 skillPointBuyTimes;
	public System.Int32 wuDouBuyTimes;


	/// <summary>
	/// 透過 SwitchCase/Enum 將接收到的字串陣列實體化為物件陣列
	/// </summary>
	public static VipData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
	{
		List<VipData> objs = new List<VipData>();

		// data text line by line
		var lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNamesFirstLine = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// read constructor parameter type, get the same number FieldInfo，and validate settings field name
		FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(VipData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		for (int i = 1; i < lines.Length; i++) // skip first lineField 須跳過
		{
			VipData obj = new VipData();
			// The object is filled in place; a row with fewer than 17 cells leaves the remaining
			// counters at 0 without logging.
			SetField(ref obj, fieldNamesFirstLine, fieldInfos, lines[i]);
			objs.Add(obj);
		}

		return objs.ToArray();
	}

	private static void SetField(ref VipData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
	{
		var tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

		// Each cell is handled independently inside its own try, so a failed parse in one column
		// does not affect the others on the same line.
		for (int i = 0; i < tokens.Length; i++)
		{
			switch (i)
			{

				case 0:
					try
					{
						ref_obj.vipLV = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：vipLV , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 1:
					try
					{
						ref_obj.vipName = tokens[i];
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) 				{

						} else              				{
							// If iFieldInfos[1] is vipName's FieldInfo, no LanguageCheckAttribute
							// is found and the raw token is kept even outside zhtw.
							Attribute[] attributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
							foreach (var _item in attributes)
							{
								if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
									continue;

								if (_item.GetType() == typeof(LanguageCheckAttribute))
								{
									// The conversion result replaces the raw token assigned above.
									// If the call throws, the raw token is what remains in
									// vipName.
									ref_obj.vipName = LanguageModule.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：vipName , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 2:
					try
					{
						ref_obj.depiction = tokens[i];
						// depiction is kept untranslated for zhtw. For other languages, the text
						// is converted unless the cell is NULL or -1.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) 				{

						} else              				{
							Attribute[] attributes = Attribute.GetCustomAttributes(iFieldInfos[i]);
							foreach (var _item in attributes)
							{
								if (tokens[i].ToUpper().Equals("NULL") || tokens[i].ToUpper().Equals("-1"))
									continue;

								if (_item.GetType() == typeof(LanguageCheckAttribute))
								{
									ref_obj.depiction = LanguageModule.Ins.ConvertToTargetLanguage(tokens[i]);
								}
							}
						}
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：depiction , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 3:
					try
					{
						ref_obj.vipGiftReward = null;
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：vipGiftReward , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 4:
					try
					{
						// A value beyond Int32 range, such as 3000000000, throws OverflowException
						// here, which is logged, and price stays 0.
						ref_obj.price = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：price , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 5:
					try
					{
						ref_obj.sellPrice = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：sellPrice , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 6:
					try
					{
						ref_obj.vipExp = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：vipExp , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 7:
					try
					{
						ref_obj.pvpChallengeTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：pvpChallengeTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 8:
					try
					{
						ref_obj.storeRefreshLimit = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：storeRefreshLimit , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 9:
					try
					{
						ref_obj.trainingSpeedUpTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：trainingSpeedUpTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 10:
					try
					{
						ref_obj.limitsItemResetTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：limitsItemResetTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 11:
					try
					{
						ref_obj.speicialStageExtraTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：speicialStageExtraTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 12:
					try
					{
						ref_obj.speicialStageExtraDrops = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：speicialStageExtraDrops , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 13:
					try
					{
						ref_obj.staminaBuyTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：staminaBuyTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 14:
					try
					{
						ref_obj.coinBuyTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：coinBuyTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 15:
					try
					{
						ref_obj.skillPointBuyTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：skillPointBuyTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				case 16:
					try
					{
						ref_obj.wuDouBuyTimes = Int32.Parse(tokens[i]);
					}
					catch (Exception e)
					{
						Debug.LogErrorFormat("excel：VipData , field：wuDouBuyTimes , value = {0} , Error：{1}", tokens[i].ToString(), e.ToString());
					}
					break;
				default:
					// Seventeen columns are defined, so an eighteenth cell on a line logs this
					// message once.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}
}
