/*
 * Builds SpecialAreaData records from a delimited text table and reports star totals for an area.
 * InstantiateObjBySwitchCaseEnumAll reads the first line as the header and resolves its names to
 * FieldInfos. It then passes each later line to SetField. SetField fills fields by column position
 * 0 to 31 and runs some string cells through LanguageModule conversion. A second constructor
 * copies layout and progress values from a StageAreaData instead. getAllStarCount and WeekString
 * query StageModule at call time, so the table data alone does not decide their results.
 */
using System.Collections.Generic;
using System.Reflection;
using System;
using UnityEngine;
/// <summary>
/// The fields from areaID through url line up, in declaration order, with the 32 columns SetField
/// handles. Fields declared after url have no column, so the table loader leaves them at their
/// initializers.
/// </summary>
public class SpecialAreaData
{
  public int areaID;
  public int areaType;
  /// <summary>
  /// Column 2. SetField stores null here for every row without reading the cell, so only the
  /// StageAreaData constructor gives it a value.
  /// </summary>
  public StageRegionData regionID;
  /// <summary>
  /// Column 3. Like regionID, it is set to null by the table loader and filled only by the copy
  /// constructor.
  /// </summary>
  public List<SpecialRestrainData> restrainID;
  public int activityScheduleType;
  /// <summary>
  /// Columns 5 to 8 are stored as raw text. They are converted through LanguageModule only when the
  /// FieldInfo at the same header position carries LanguageCheckAttribute.
  /// </summary>
  public string activityScheduleStartHour;
  public string activityScheduleEndHour;
  public string activityScheduleStartDate;
  public string activityScheduleEndDate;
  /// <summary>
  /// Column 9. WeekString casts this value to eWeekType.
  /// </summary>
  public int weekDay;
  public int activityScheduleStartMonth;
  public int activityScheduleEndMonth;
  /// <summary>
  /// Column 12. This field declares LanguageCheckAttribute, which is what lets SetField convert its
  /// text when its FieldInfo sits at position 12.
  /// </summary>
  [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
  public string areaName;
  [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
  public string mapAssetID;
  [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
  public string tagName;
  [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
  public string tagResource;
  /// <summary>
  /// Column 16 is split into ints by the array splitter. This field stays null if any piece fails
  /// to parse.
  /// </summary>
  public int[] rewardObj;
  public int arealimit;
  public int resetPrice;
  /// <summary>
  /// Parsed as sbyte, so cell values outside -128 to 127 fail, get logged and leave 0.
  /// </summary>
  public sbyte wipeoutAble;
  [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
  public string areaDescribe;
  [AssetIDCheckAttribute(AssetIDCheckAttribute.AssetIDType._assetID)]
  public string clubBannerID;
  public string switchBanner;
  /// <summary>
  /// starCount1 to starCount3 (columns 23, 25, 27) parse as sbyte. SetField sets the paired reward
  /// lists (columns 24, 26, 28) to null.
  /// </summary>
  public sbyte starCount1;
  public List<StageRewardData> rewardData1;
  public sbyte starCount2;
  public List<StageRewardData> rewardData2;
  public sbyte starCount3;
  public List<StageRewardData> rewardData3;
  public int energyItemRequire;
  public int priority;
  public string url;
  /// <summary>
  /// isSync, clearCount and allStar have no table column, and only the StageAreaData constructor
  /// fills them. allStar is what getAllStarCount returns when StageModule has no sections for the
  /// area.
  /// </summary>
  public bool isSync;
  public int clearCount;
  public int allStar;
  /// <summary>
  /// Because this field is readonly, only a constructor can set it. The parameterless constructor
  /// used by the table loader leaves it at 0.
  /// </summary>
  public readonly int unlockLV;
  /// <summary>
  /// Stays -1 unless copied from a StageAreaData, because table loading never writes it.
  /// </summary>
  public int areaState = -1;
  /// <summary>
  /// Starts as three entries of -1. The copy constructor replaces the whole list with the source's
  /// list.
  /// </summary>
  public List<int> receiveStarReward = new List<int>() { -1, -1, -1 };

  /// <summary>
  /// Used by the table loader. Every field keeps its default or initializer until SetField writes
  /// it.
  /// </summary>
  public SpecialAreaData()
  {
  }

  /// <summary>
  /// Copies area identity, star tiers, limits and progress state from a StageAreaData, including
  /// the readonly unlockLV. The activity schedule fields, tagName, tagResource, rewardObj,
  /// resetPrice, wipeoutAble, clubBannerID, switchBanner, energyItemRequire, priority and url are
  /// not copied, so they keep their defaults.
  /// </summary>
  public SpecialAreaData(StageAreaData iSpecialAreaData)
  {
    this.areaID = iSpecialAreaData.areaID;
    this.areaType = iSpecialAreaData.areaType;
    this.regionID = iSpecialAreaData.regionID;
    this.restrainID = iSpecialAreaData.restrainID;
    this.weekDay = iSpecialAreaData.weekDay;
    this.areaName = iSpecialAreaData.areaName;
    this.mapAssetID = iSpecialAreaData.mapAssetID;
    this.unlockLV = iSpecialAreaData.unlockLV;
    this.starCount1 = iSpecialAreaData.starCount1;
    this.rewardData1 = iSpecialAreaData.rewardData1;
    this.starCount2 = iSpecialAreaData.starCount2;
    this.rewardData2 = iSpecialAreaData.rewardData2;
    this.starCount3 = iSpecialAreaData.starCount3;
    this.rewardData3 = iSpecialAreaData.rewardData3;
    this.areaDescribe = iSpecialAreaData.areaDescribe;
    this.arealimit = iSpecialAreaData.arealimit;
    this.areaState = iSpecialAreaData.areaState;
    this.isSync = iSpecialAreaData.isSync;
    this.receiveStarReward = iSpecialAreaData.receiveStarReward;
    this.allStar = iSpecialAreaData.allStar;
    this.clearCount = iSpecialAreaData.clearCount;
  }

  /// <summary>
  /// Row 0 is the header, and each later row becomes one object in file order. A table with only a
  /// header gives an empty array. The text must yield at least one line, because lines[0] is read
  /// unconditionally.
  /// </summary>
  public static SpecialAreaData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
  {
    List<SpecialAreaData> outputDatas = new List<SpecialAreaData>();
    string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
    string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
    // Resolves the header names to FieldInfos in header order. SetField indexes this array by
    // column position to find LanguageCheckAttribute, so the header order has to match the case
    // order in SetField for conversion to hit the intended field.
    FieldInfo[] fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(SpecialAreaData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
    // Starts at 1 to skip the header. Each row gets a fresh object, so a cell that fails to parse
    // leaves that field at its default rather than carrying over a value from a previous row.
    for (int i = 1; i < lines.Length; i++)
    {
      SpecialAreaData specialAreaData = new SpecialAreaData();
      SpecialAreaData.SetField(ref specialAreaData, fieldNames, fieldInfos, lines[i]);
      outputDatas.Add(specialAreaData);
    }
    return outputDatas.ToArray();
  }

  /// <summary>
  /// Maps tokens to fields by position only: token i goes to case i whatever the header says. Each
  /// case catches its own exception and logs the field name with the raw cell, so one bad cell does
  /// not stop the rest of the row.
  /// </summary>
  private static void SetField(ref SpecialAreaData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
  {
    // The token count decides how many cases run. For example, a row of 30 tokens fills columns 0
    // to 29 and leaves priority at 0 and url null.
    string[] tokens = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
    for (int i = 0; i < tokens.Length; i++)
    {
      switch (i)
      {
        case 0:
          // int.Parse throws on non-numeric or out-of-range text. The catch logs it and areaID
          // keeps 0, and the loop moves on to column 1.
          try
            {
              ref_obj.areaID = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：areaID , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 1:
          try
            {
              ref_obj.areaType = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：areaType , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 2:
          // The cell is never read here. The token only appears in the log message, which this
          // assignment cannot trigger.
          try
            {
              ref_obj.regionID = null;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：regionID , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 3:
          try
            {
              ref_obj.restrainID = null;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：restrainID , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 4:
          try
            {
              ref_obj.activityScheduleType = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleType , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 5:
          try
            {
              // The raw text is stored before any conversion. If the attribute lookup or
              // conversion throws, the catch logs it and the unconverted string stays in the
              // field.
              ref_obj.activityScheduleStartHour = tokens[i];
              // When the current language is zhtw, this break leaves the switch before the
              // attribute loop, so the cell keeps its original text.
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              // Reads attributes from the FieldInfo at this column's header position, which is
              // activityScheduleStartHour only if the header lists it fifth.
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  // Cells that read NULL or -1 in any letter case are never converted. For other
                  // cells, the first LanguageCheckAttribute found triggers one conversion, and the
                  // inner break stops scanning further attributes.
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.activityScheduleStartHour = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleStartHour , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 6:
          try
            {
              // Same store-then-maybe-convert pattern as column 5, for column 6.
              ref_obj.activityScheduleEndHour = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.activityScheduleEndHour = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleEndHour , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 7:
          try
            {
              // Same pattern for column 7. The date is kept as text, and no date parsing happens
              // here.
              ref_obj.activityScheduleStartDate = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.activityScheduleStartDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleStartDate , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 8:
          try
            {
              ref_obj.activityScheduleEndDate = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.activityScheduleEndDate = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleEndDate , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 9:
          try
            {
              ref_obj.weekDay = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：weekDay , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 10:
          try
            {
              ref_obj.activityScheduleStartMonth = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleStartMonth , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 11:
          try
            {
              ref_obj.activityScheduleEndMonth = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：activityScheduleEndMonth , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 12:
          try
            {
              // When the FieldInfo at position 12 is areaName's own, its LanguageCheckAttribute
              // applies. In that case a cell other than NULL or -1 is converted unless the
              // language is zhtw.
              ref_obj.areaName = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.areaName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：areaName , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 13:
          try
            {
              // mapAssetID declares AssetIDCheckAttribute, not LanguageCheckAttribute. So when
              // FieldInfo 13 is its own, the loop finds nothing to act on and the raw ID stays.
              ref_obj.mapAssetID = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.mapAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：mapAssetID , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 14:
          try
            {
              // Column 14. tagName declares LanguageCheckAttribute, so it follows the same
              // conversion rules as areaName.
              ref_obj.tagName = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.tagName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：tagName , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 15:
          try
            {
              // Column 15. tagResource carries AssetIDCheckAttribute, so like mapAssetID it keeps
              // the raw text when its own FieldInfo is at this position.
              ref_obj.tagResource = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.tagResource = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：tagResource , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 16:
          try
            {
              // For example, three numbers joined by the array splitter give an int[3]. An empty
              // cell splits into one empty piece, which makes int.Parse throw. Any throw skips the
              // assignment, so rewardObj stays null for a new object.
              string[] strArray = tokens[i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
              int[] numArray = new int[strArray.Length];
              for (int index = 0; index < strArray.Length; ++index)
                  numArray[index] = int.Parse(strArray[index]);
              ref_obj.rewardObj = numArray;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：rewardObj , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 17:
          try
            {
              ref_obj.arealimit = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：arealimit , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 18:
          try
            {
              ref_obj.resetPrice = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：resetPrice , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 19:
          try
            {
              // sbyte.Parse rejects values outside -128 to 127 as well as non-numeric text, and
              // wipeoutAble stays 0 in either case.
              ref_obj.wipeoutAble = sbyte.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：wipeoutAble , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 20:
          try
            {
              // Column 20. areaDescribe declares LanguageCheckAttribute, so it follows the same
              // conversion rules as areaName.
              ref_obj.areaDescribe = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.areaDescribe = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：areaDescribe , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 21:
          try
            {
              // Column 21. clubBannerID carries AssetIDCheckAttribute, so with its own FieldInfo
              // here the raw text is kept.
              ref_obj.clubBannerID = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.clubBannerID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：clubBannerID , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 22:
          try
            {
              // Column 22. switchBanner declares no attribute, so with its own FieldInfo here no
              // conversion happens.
              ref_obj.switchBanner = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.switchBanner = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：switchBanner , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 23:
          try
            {
              // The three star tiers each parse as sbyte. A failure leaves that tier at 0 without
              // affecting the other two tiers.
              ref_obj.starCount1 = sbyte.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：starCount1 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 24:
          try
            {
              // rewardData1, rewardData2 and rewardData3 are set to null for every row. The cell
              // is never read.
              ref_obj.rewardData1 = null;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：rewardData1 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 25:
          try
            {
              ref_obj.starCount2 = sbyte.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：starCount2 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 26:
          try
            {
              ref_obj.rewardData2 = null;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：rewardData2 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 27:
          try
            {
              ref_obj.starCount3 = sbyte.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：starCount3 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 28:
          try
            {
              ref_obj.rewardData3 = null;
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：rewardData3 , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 29:
          try
            {
              ref_obj.energyItemRequire = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：energyItemRequire , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 30:
          try
            {
              ref_obj.priority = int.Parse(tokens[i]);
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：priority , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        case 31:
          try
            {
              // Column 31 is the last mapped column. url has no attribute, so with its own
              // FieldInfo here it keeps the raw text.
              ref_obj.url = tokens[i];
              if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw)
                break;
              foreach (System.Attribute customAttribute in System.Attribute.GetCustomAttributes(iFieldInfos[i]))
                {
                  if (!tokens[i].ToUpper().Equals("NULL") && !tokens[i].ToUpper().Equals("-1") && customAttribute.GetType() == typeof (LanguageCheckAttribute))
                    {
                      ref_obj.url = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokens[i]);
                      break;
                    }
                }
            }
          catch (Exception ex)
            {
              Debug.LogErrorFormat("excel：SpecialAreaData , field：url , value = {0} , Error：{1}", tokens[i].ToString(), ex.ToString());
            }
          break;
        // Runs once for each token past index 31. For example, a row of 34 tokens logs this twice,
        // and the extra values are dropped.
        default:
          Debug.LogError("資料數量與欄位數量不符");
          break;
      }
    }
  }

  [LanguageCheckAttribute(LanguageCheckAttribute.LanguageType._language)]
  public string WeekString()
  {
    // weekDay is cast to eWeekType with no range check, and StageModule produces the text.
    return Singleton<StageModule>.Ins.TargetWeekString((eWeekType) this.weekDay);
  }

  /// <summary>
  /// Counts earned stars live from StageModule's sections for this area. Every starCount entry
  /// equal to 1 adds one, and any other value adds nothing. For example, sections holding {1,1,0}
  /// and {1,0,0} give 3. The result is not written back to allStar.
  /// </summary>
  public int getAllStarCount()
  {
    List<SpecialSectionData> specialSectionListByAreaID = Singleton<StageModule>.Ins.GetSpecialSectionListByAreaID(this.areaID);
    // A null or empty section list falls back to the stored allStar, which is 0 unless the copy
    // constructor set it.
    if (specialSectionListByAreaID == null || specialSectionListByAreaID.Count == 0)
      return this.allStar;
    int earnedStars = 0;
    foreach (SpecialSectionData specialSectionData in specialSectionListByAreaID)
    {
      foreach (int star in specialSectionData.starCount)
      {
        if (star == 1)
          ++earnedStars;
      }
    }
    return earnedStars;
  }
}
