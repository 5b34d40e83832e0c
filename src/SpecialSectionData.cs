/*
 * Holds one special section's table data together with its runtime progress, and builds these
 * objects in two ways. The constructor that takes a StageSectionData copies that section's values,
 * wraps its area in a new SpecialAreaData and converts its next section one level deep.
 * InstantiateObjBySwitchCaseEnumAll reads a delimited text table instead: the first line holds the
 * column names, and each later line goes to SetField. SetField fills fields by column position and
 * converts localized strings when the current language is not zhtw. The query members at the end
 * read the progress state, the player's level and the sweep item.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class SpecialSectionData
{
    public int sectionID; // Key， 與表格 id 欄位進行綁定

	[LanguageCheckAttribute (LanguageCheckAttribute.LanguageType._language)]
    public string sectionName;
    
    public SpecialAreaData areaID;

    /// <summary>
    /// Filled only by the StageSectionData constructor, and then only one level deep: the section
    /// stored here is built with iNeedNext false, so its own next stays null. The text parser
    /// always sets it to null.
    /// </summary>
    public SpecialSectionData next;
    public SpecialSectionData unlockSectionID;

    public int LVRequire;
    
    /// <summary>
    /// Shared with the source StageSectionData by reference when copied, so changes to the list
    /// show up in both objects. Its emptiness drives mapBonusState below.
    /// </summary>
    public List<StageRewardData> mapBonus;

    public sbyte sectionBubbleTip;
    public sbyte sectionIcon;

    public string mapAssetID;

	public string beforeMovieID;

	public string beforeMovieEasterEggID;

    public string beforeMovieEasterEgg2ID;

    public string afterMovieID;

    public string afterMovieEasterEggID;

    public string afterMovieEasterEgg2ID;

    public sbyte useMapPath;

    public EnemyGroupData enemyGroup1;
    public EnemyGroupData enemyGroup2;
    public EnemyGroupData enemyGroup3;

    public int energyItemRequir;
    public int energyCost;

    public List<StageRewardData> rewardID;

    public int chgToObjID;

    public int limitItemMax;
    public ItemData sweepRequireItem;
    public int sweepRequireItemAmount;

    public int sweepRewardID;

    public int bonusGroupExp;
    public int bonusExp;

    public StageStarConditionData starCondition1;
    public StageStarConditionData starCondition2;
    public StageStarConditionData starCondition3;

    public string camera;

	[AssetIDCheckAttribute (AssetIDCheckAttribute.AssetIDType._assetID)]
    public string bgm;

	[LanguageCheckAttribute (LanguageCheckAttribute.LanguageType._language)]
    public string sectionPassTip;

    public RoleElementData beneficial; 
    public RoleElementData adverse;

    /// <summary>
    /// Built by SetField from one cell split on the array splitter. The constructor copies the
    /// source's array reference, so that array is shared rather than duplicated.
    /// </summary>
    public int[] sectionPassRoleRCMD;

    public int bossDefHp;

    public int partNum;

    public bool isSync;

    public int limitItemCount;

    public int extraRefreshCount;
    public Item extraRefreshItem;
    public int extraRefreshCoin;

    /// <summary>
    /// Being readonly, it can only be assigned in a constructor. The StageSectionData constructor
    /// copies it. The parameterless constructor and the text parser leave it at 0.
    /// </summary>
    public readonly int suggestCP;

    /// <summary>
    /// Starts at -1 until a value is copied in. IsOpen and IsNewProgress test it, and a value of 0
    /// is treated as new progress.
    /// </summary>
    public int sectionState = -1;

    /// <summary>
    /// Starts with three zero slots, the same count as starCondition1 to starCondition3. The
    /// StageSectionData constructor replaces it with the source's own list reference, so the two
    /// objects then share one list.
    /// </summary>
    public List<int> starCount = new List<int>() { 0, 0, 0 };

    /// <summary>
    /// Backing value for mapBonusState. It starts at -1 and is overwritten with -2 by the getter
    /// whenever mapBonus is null or empty.
    /// </summary>
    int m_mapBonusState = -1;
    /// <summary>
    /// The getter returns -2 for a missing or empty mapBonus, no matter what was last set. For
    /// example, with mapBonus null any read gives -2, and the -2 is also written into the backing
    /// field. With one bonus entry and no set, a read gives -1. Once -2 has been stored, adding
    /// bonuses later still reads -2 until the setter is called again.
    /// </summary>
    public int mapBonusState
    {
        get
        {
            if (mapBonus is null || mapBonus.Count <= 0)
            {
                m_mapBonusState = -2;
            }
            return m_mapBonusState;
        }
        set { m_mapBonusState = value; }
    }

    /// <summary>
    /// Starts at -2 unless the StageSectionData constructor copies a value in. The text parser
    /// never writes it.
    /// </summary>
    public int colorEgg = -2;

    /// <summary>
    /// Used by the text parser, which then overwrites fields column by column. Any field that a row
    /// does not reach keeps the defaults declared above.
    /// </summary>
    public SpecialSectionData()
    {
    }

    /// <summary>
    /// Copies values field by field from an existing StageSectionData. List and array fields are
    /// copied as references, so they are shared with the source. Fields the body never assigns keep
    /// their defaults, such as unlockSectionID, sectionBubbleTip, energyItemRequir, bossDefHp,
    /// partNum and extraRefreshItem.
    /// </summary>
    public SpecialSectionData(StageSectionData iStageSectionData, bool iNeedNext = true)
    {
        this.sectionID = iStageSectionData.sectionID;
        this.sectionName = iStageSectionData.sectionName;

        // The area is wrapped in a new SpecialAreaData instead of storing the source object
        // directly. A missing area stays null.
        if (iStageSectionData.areaID != null)
        {
            this.areaID = new SpecialAreaData(iStageSectionData.areaID);
        }
        else
        {
            this.areaID = null;
        }
        

        // Passing false to the recursive call stops the chain after one step. Without that,
        // converting a section whose next links back to it would recurse without end.
        if (iNeedNext && iStageSectionData.next != null)
        {
            this.next = new SpecialSectionData(iStageSectionData.next, false);
        }
        else
        {
            this.next = null;
        }

        // This must run before mapBonusState is assigned further down. The property's getter reads
        // mapBonus to decide whether to report -2.
        this.mapBonus = iStageSectionData.mapBonus;

        this.sectionIcon = iStageSectionData.sectionIcon;

        this.mapAssetID = iStageSectionData.mapAssetID;

        this.beforeMovieID = iStageSectionData.beforeMovieID;
        this.beforeMovieEasterEggID = iStageSectionData.beforeMovieEasterEggID;
        this.beforeMovieEasterEgg2ID = iStageSectionData.beforeMovieEasterEgg2ID;
        this.afterMovieID = iStageSectionData.afterMovieID;
        this.afterMovieEasterEggID = iStageSectionData.afterMovieEasterEggID;
        this.afterMovieEasterEgg2ID = iStageSectionData.afterMovieEasterEgg2ID;

        this.useMapPath = iStageSectionData.useMapPath;

        this.enemyGroup1 = iStageSectionData.enemyGroup1;
        this.enemyGroup2 = iStageSectionData.enemyGroup2;
        this.enemyGroup3 = iStageSectionData.enemyGroup3;

        this.suggestCP = iStageSectionData.suggestCP;

        this.energyCost = iStageSectionData.energyCost;

        this.rewardID = iStageSectionData.rewardID;

        this.chgToObjID = iStageSectionData.chgToObjID;

        this.limitItemMax = iStageSectionData.limitItemMax;
        this.sweepRequireItemAmount = iStageSectionData.sweepRequireItemAmount;
        this.sweepRequireItem = iStageSectionData.sweepRequireItem;

        this.sweepRewardID = iStageSectionData.sweepRewardID;

        this.bonusGroupExp = iStageSectionData.bonusGroupExp;
        this.bonusExp = iStageSectionData.bonusExp;

        this.starCondition1 = iStageSectionData.starCondition1;
        this.starCondition2 = iStageSectionData.starCondition2;
        this.starCondition3 = iStageSectionData.starCondition3;

        this.camera = iStageSectionData.camera;

        this.isSync = iStageSectionData.isSync;

        this.sectionState = iStageSectionData.sectionState;
        // Assigns the source's List reference. A star count changed through either object is
        // visible through the other.
        this.starCount = iStageSectionData.starCount;
        this.limitItemCount = iStageSectionData.limitItemCount;
        // Goes through the property setter, so the raw value is stored. Later reads still return
        // -2 if the mapBonus copied above is null or empty.
        this.mapBonusState = iStageSectionData.mapBonusState;
        this.colorEgg = iStageSectionData.colorEgg;
        this.extraRefreshCount = iStageSectionData.extraRefreshCount;
        this.extraRefreshCoin = iStageSectionData.extraRefreshCoin;
        this.LVRequire = iStageSectionData.LVRequire;

        this.bgm = iStageSectionData.bgm;

        this.sectionPassTip = iStageSectionData.sectionPassTip;
        this.sectionPassRoleRCMD = iStageSectionData.sectionPassRoleRCMD;

        this.beneficial = iStageSectionData.beneficial;
        this.adverse = iStageSectionData.adverse;
    }

	/// <summary>
	/// Expects the text to contain at least a header line, because lines[0] is read with no check.
	/// An input with only the header returns an empty array. Each data line produces exactly one
	/// object, even if some of its cells fail to parse.
	/// </summary>
	public static SpecialSectionData[] InstantiateObjBySwitchCaseEnumAll (string iAllDataText)
	{
		List <SpecialSectionData> l_outputDatas = new List <SpecialSectionData>();

		// SettingsTextParser decides how the raw text is broken into lines. Whatever it returns
		// first is treated as the header row.
		string [] lines = SettingsTextParser.ParseToLines (iAllDataText).ToArray();

		// The header is split on the same field splitter that SetField later uses for data rows.
		// Header cells and data cells therefore line up by index.
		string [] l_fieldNames = lines[0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ());

		// The field infos come back from a Utility call that also checks the header names against
		// this class. SetField indexes them by column position when it looks for
		// LanguageCheckAttribute.
		FieldInfo [] l_fieldInfosWithAttribute = Utility.GetFieldInfos_AndCheckFieldNames_Settings (typeof (SpecialSectionData), (lines[0].Split (RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray ())));

		// Starts at 1 to skip the header row. Each data line gets a fresh object, so one row's
		// values never carry into the next.
		for (int i=1; i<lines.Length; i++) {
			
			SpecialSectionData l_newData = new SpecialSectionData();

			// Passed by ref, but SetField only assigns members of the object and never replaces
			// the reference itself.
			SetField (ref l_newData, l_fieldNames, l_fieldInfosWithAttribute, lines[i]);

			l_outputDatas.Add (l_newData);
		}

		return l_outputDatas.ToArray();
	}

	
	/// <summary>
	/// The column index alone picks the target field: column 0 is sectionID, 1 is sectionName, and
	/// so on through column 40, partNum. Each case catches its own exceptions and logs the column
	/// name with the raw value. A bad cell therefore leaves that field at its default and parsing
	/// moves on to the next column.
	/// </summary>
	static void SetField (ref SpecialSectionData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine )
	{
		// Split keeps empty entries, so a blank cell still takes up its position. That keeps every
		// later column aligned with its case.
		string[] values = iTokenStrOneLine.Split( RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray() );
		for(int i = 0; i < values.Length; i++)
		{
			// Columns holding other table objects, such as areaID, next, unlockSectionID,
			// mapBonus, enemyGroup1 to 3, rewardID, sweepRequireItem, starCondition1 to 3,
			// beneficial and adverse, are set to null whatever the cell contains. They can only be
			// filled by the StageSectionData constructor.
			switch(i)
			{
			    // Int, Key , eParseType.NotNull
			    case 0:
				    try
				    {
				    	ref_obj.sectionID = int.Parse(values [i]);
				    }
				    catch(Exception e)
				    {
				    	Debug.LogErrorFormat("excel：SpecialSectionData , field：sectionID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
				    }
				break;
				// String , No Key , eParseType.NotNull
				case 1:
					try
					{
						ref_obj.sectionName = values [i];
						
						// In zhtw the cell text is kept exactly as read. Every other language goes
						// on to check the field's attributes for translation. The same pattern
						// repeats in each string case below.
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							// Looks up attributes on the field info at the same position as the
							// column. In this class only sectionName and sectionPassTip declare
							// LanguageCheckAttribute. bgm carries AssetIDCheckAttribute, which
							// this loop ignores.
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								// Compares after ToUpper, so "null", "Null" and "NULL" all match,
								// as does "-1". Such cells skip translation and keep their raw
								// text.
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								// Only an exact LanguageCheckAttribute type match triggers
								// ConvertToTargetLanguage. The converted text replaces the raw
								// value assigned just above.
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.sectionName = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sectionName , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// SpecialAreaData , No Key , eParseType.NotNull
				case 2:
					try
					{
						// The cell is not read, so the try block cannot fail. The same holds for
						// the other null-assigning cases.
						ref_obj.areaID = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：areaID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// abstract , No Key , eParseType.Nullable
				case 3:
					try
					{
						ref_obj.next = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：next , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// abstract , No Key , eParseType.Nullable
				case 4:
					try
					{
						ref_obj.unlockSectionID = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：unlockSectionID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 5:
					try
					{
						ref_obj.LVRequire = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：LVRequire , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// StageRewardData[] , No Key , eParseType.NotNull
				case 6:
					try
					{
						ref_obj.mapBonus = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：mapBonus , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// SByte , No Key , eParseType.NotNull
				case 7:
					try
					{
						// sbyte.Parse accepts only -128 to 127. A cell such as 200 throws
						// OverflowException, which is caught and logged, and sectionBubbleTip
						// stays 0.
						ref_obj.sectionBubbleTip = sbyte.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sectionBubbleTip , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// SByte , No Key , eParseType.NotNull
				case 8:
					try
					{
						ref_obj.sectionIcon = sbyte.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sectionIcon , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.NotNull
				case 9:
					try
					{
						ref_obj.mapAssetID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.mapAssetID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：mapAssetID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.NotNull
				case 10:
					try
					{
						ref_obj.beforeMovieID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.beforeMovieID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：beforeMovieID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.Nullable
				case 11:
					try
					{
						ref_obj.beforeMovieEasterEggID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.beforeMovieEasterEggID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：beforeMovieEasterEggID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.Nullable
				case 12:
					try
					{
						ref_obj.beforeMovieEasterEgg2ID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.beforeMovieEasterEgg2ID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：beforeMovieEasterEgg2ID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.NotNull
				case 13:
					try
					{
						ref_obj.afterMovieID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.afterMovieID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：afterMovieID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.Nullable
				case 14:
					try
					{
						ref_obj.afterMovieEasterEggID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.afterMovieEasterEggID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：afterMovieEasterEggID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.Nullable
				case 15:
					try
					{
						ref_obj.afterMovieEasterEgg2ID = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.afterMovieEasterEgg2ID = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：afterMovieEasterEgg2ID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// SByte , No Key , eParseType.NotNull
				case 16:
					try
					{
						ref_obj.useMapPath = sbyte.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：useMapPath , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// EnemyGroupData , No Key , eParseType.Nullable
				case 17:
					try
					{
						ref_obj.enemyGroup1 = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：enemyGroup1 , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// EnemyGroupData , No Key , eParseType.Nullable
				case 18:
					try
					{
						ref_obj.enemyGroup2 = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：enemyGroup2 , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// EnemyGroupData , No Key , eParseType.Nullable
				case 19:
					try
					{
						ref_obj.enemyGroup3 = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：enemyGroup3 , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 20:
					try
					{
						ref_obj.energyItemRequir = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：energyItemRequir , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 21:
					try
					{
						ref_obj.energyCost = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：energyCost , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// StageRewardData[] , No Key , eParseType.NotNull
				case 22:
					try
					{
						ref_obj.rewardID = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：rewardID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 23:
					try
					{
						ref_obj.chgToObjID = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：chgToObjID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 24:
					try
					{
						ref_obj.limitItemMax = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：limitItemMax , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// ItemData , No Key , eParseType.NotNull
				case 25:
					try
					{
						ref_obj.sweepRequireItem = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sweepRequireItem , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 26:
					try
					{
						ref_obj.sweepRequireItemAmount = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sweepRequireItemAmount , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 27:
					try
					{
						ref_obj.sweepRewardID = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sweepRewardID , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 28:
					try
					{
						ref_obj.bonusGroupExp = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：bonusGroupExp , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 29:
					try
					{
						ref_obj.bonusExp = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：bonusExp , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// StageStarConditionData , No Key , eParseType.NotNull
				case 30:
					try
					{
						ref_obj.starCondition1 = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：starCondition1 , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// StageStarConditionData , No Key , eParseType.NotNull
				case 31:
					try
					{
						ref_obj.starCondition2 = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：starCondition2 , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// StageStarConditionData , No Key , eParseType.NotNull
				case 32:
					try
					{
						ref_obj.starCondition3 = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：starCondition3 , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.NotNull
				case 33:
					try
					{
						ref_obj.camera = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.camera = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：camera , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.NotNull
				case 34:
					try
					{
						ref_obj.bgm = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.bgm = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：bgm , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// String , No Key , eParseType.NotNull
				case 35:
					try
					{
						ref_obj.sectionPassTip = values [i];
						
						if (LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							//不做任何事
							
						}
						else {
							
							foreach (var attr in Attribute.GetCustomAttributes (iFieldInfos [i])) {
								
								if(values [i].ToUpper().Equals("NULL") || values [i].ToUpper().Equals("-1")) {
									continue;
								}
								
								if (attr.GetType () == typeof(LanguageCheckAttribute)) {
									ref_obj.sectionPassTip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage (values [i]);
								}
							}
						}
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sectionPassTip , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// RoleElementData , No Key , eParseType.NotNull
				case 36:
					try
					{
						ref_obj.beneficial = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：beneficial , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// RoleElementData , No Key , eParseType.NotNull
				case 37:
					try
					{
						ref_obj.adverse = null;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：adverse , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int32[] , No Key , eParseType.NotNull
				case 38:
					try
					{
						// Splits on the array splitter, not the field splitter. The elements
						// therefore live inside one column. For example, two elements 3 and 5
						// become the array {3, 5}.
						string[] numbers = values [i].Split(RPS_ProjectSettings.settingsSplitterOfArraySymbol.ToCharArray());
						int[] new_ints = new int[numbers.Length];
						for(int j=0; j<numbers.Length; j++){
							// A single bad element throws before the array is assigned, so
							// sectionPassRoleRCMD keeps its previous value. An empty cell splits
							// into one empty string, which int.Parse rejects, so that case fails
							// the same way.
							new_ints[j] = int.Parse(numbers[j]);
						}
						ref_obj.sectionPassRoleRCMD = new_ints;
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：sectionPassRoleRCMD , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 39:
					try
					{
						ref_obj.bossDefHp = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：bossDefHp , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// Int , No Key , eParseType.NotNull
				case 40:
					try
					{
						ref_obj.partNum = int.Parse(values [i]);
					}
					catch(Exception e)
					{
						Debug.LogErrorFormat("excel：SpecialSectionData , field：partNum , value = {0} , Error：{1}", values [i].ToString(), e.ToString());
					}
				break;
				// 沒有成功讀到 欄位 (請檢查 ： 1.Excel 欄位名稱有沒有打錯 2.工具選的 class 是否正確 3.有沒有需要在工具的 Settings 裡設定命名規則)
				default:
				// Reached for each value past column 40. A row with two extra cells logs this
				// error twice. A row with fewer cells never gets here, and its missing fields stay
				// at their defaults.
				Debug.LogError("資料數量與欄位數量不符");
				break;
			}
		}
	}

    /// <summary>
    /// All three checks must hold. The state must not equal the numeric value GetHashCode gives for
    /// Lock or CanNotPlay, and the player's current level must be at least LVRequire. For example,
    /// with LVRequire 10, a player at level 9 sees the section closed whatever its state.
    /// </summary>
    public bool IsOpen
    {
        get
        {
            return (sectionState != StageModule.eSectionStateType.Lock.GetHashCode()
                  && sectionState != StageModule.eSectionStateType.CanNotPlay.GetHashCode()
                  && Singleton<PlayerModule>.Ins.lv >= LVRequire);
        }
    }

    /// <summary>
    /// True only when sectionState is 0. The default of -1 and any other state give false.
    /// </summary>
    public bool IsNewProgress()
    {
        return (sectionState == 0);
    }

    /// <summary>
    /// Compares only the sectionID key. The other fields are not compared.
    /// </summary>
    public bool IsSameBy(int iSectionID)
    {
        return (sectionID.Equals(iSectionID));
    }

    /// <summary>
    /// sweepRequireItem must be non-null here, since IsEnergy is called on it directly. The
    /// StageSectionData constructor copies it from the source, while the text parser leaves it
    /// null.
    /// </summary>
    public bool IsUseEnergyToSweep()
    {
        return sweepRequireItem.IsEnergy();
    }
}
