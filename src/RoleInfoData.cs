/*
 * Holds one row of the role table and builds every row from a delimited text table.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines, treats the first line as the
 * header, and passes each later line to SetField. SetField splits that line with the same field
 * splitter and assigns each token by its column position, not by header name. Text columns are
 * passed through LanguageModule unless the current language is zhtw, and every column whose field
 * is a data-class reference is set to null during parsing. Ary_RoleDestiny and GetAry_FateEquip
 * build their arrays on first use and reuse them; the remaining members map stored values to icon
 * IDs and names.
 */
using UnityEngine;
/// <summary>
/// The field order here matches the case numbers in SetField, from column 0 (roleID) to column 58
/// (cgRoot_AssetId). Adding, removing or moving a field means renumbering every later case so that
/// each token still lands in the right field.
/// </summary>
public class RoleInfoData {
	public int roleID;
	/// <summary>
	/// Fields that carry LanguageCheck are name, story, race, qualityState, roleTip and cvState.
	/// Each gets the raw token first, and SetField then replaces it with the LanguageModule
	/// conversion unless the language is zhtw or the token is NULL or -1.
	/// </summary>
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]public string name;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]public string story;
	/// <summary>
	/// SetField assigns null here whatever the column holds. The same happens for every field in
	/// this class whose type is a data class rather than int or string.
	/// </summary>
	public JobData jobType;
	public RoleStarPlusData starPlusGroup;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]public string race;
	/// <summary>
	/// GetSexIconID reads this value: 1 and 2 select specific icons, and any other number selects
	/// the neutral one.
	/// </summary>
	public int sex;
	public int attributeType;
	/// <summary>
	/// IsPhysicalType, Name_Attribute and the other accessors dereference this reference directly,
	/// so they throw while it is still null.
	/// </summary>
	public RoleAttributeTypeData roleAttributeType;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]public string qualityState;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]public string roleTip;
	public int bodySize;
	public int roleShred;
	public int initialStar;
	public int initialRoleMainID;
	public int battlePosition;
	public int atkRange;
	public int moveSpeed;
	public int atkSpeed;
	public int hit_per;
	public int ddg_per;
	public int crit_per;
	public int critDmg_per;
	public int blk_per;
	public int blkRdc_per;
	public int hpRcv_per;
	public int mpRcv_per;
	public int healAmp_per;
	public int manaAmp_per;
	public int ccRes_per;
	public int atkHaste_per;
	public int cdHaste_per;
	public int ccTimeRes_per;
	public SkillOpenStateData skillOpenID;
	public SkillGroupData skillGroup;
	public SkillVfxGroupData skillVfxGroup;
	public int phase2Trigger;
	public int p2TriggerCount;
	public SkillGroupData p2skillGroup;
	public SkillVfxGroupData p2skillVfxGroup;
	public RoleZodiacData roleZodiacID;
	/// <summary>
	/// The six destiny slots feed Ary_RoleDestiny, which keeps them in slot order and skips the
	/// null ones.
	/// </summary>
	public RoleDestinyData roleDestinyID1;
	public RoleDestinyData roleDestinyID2;
	public RoleDestinyData roleDestinyID3;
	public RoleDestinyData roleDestinyID4;
	public RoleDestinyData roleDestinyID5;
	public RoleDestinyData roleDestinyID6;
	/// <summary>
	/// This field has no LanguageCheck attribute, so the conversion loop in its case finds nothing
	/// to act on and the raw token stays.
	/// </summary>
	public string trainingAction;
	public int roleSort;
	public int dir;
	public int icon1_begineUsedQuality;
	/// <summary>
	/// Asset ID fields carry AssetIDCheck instead of LanguageCheck. Because the conversion loop
	/// only acts on LanguageCheckAttribute, the raw token stays, provided iFieldInfos lines up with
	/// these columns.
	/// </summary>
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]public string icon1_AssetId;
	public int icon2_begineUsedQuality;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]public string icon2_AssetId;
	public int icon3_begineUsedQuality;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]public string icon3_AssetId;
	[LanguageCheck(LanguageCheckAttribute.LanguageType._language)]public string cvState;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]public string cg_assetId;
	[AssetIDCheck(AssetIDCheckAttribute.AssetIDType._assetID)]public string cgRoot_AssetId;
	
	/// <summary>
	/// Builds one RoleInfoData per data line, in file order. The first line is only the header, so
	/// a table holding just a header returns an empty array. If the text yields no lines at all,
	/// reading lines_orgdata[0] throws IndexOutOfRangeException, so the input must contain at least
	/// the header line.
	/// </summary>
	public static RoleInfoData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText) {
		var list_return = new System.Collections.Generic.List<RoleInfoData>();
		// The whole list of lines is materialised up front so that the header can be indexed and
		// the data lines can be walked by position.
		var lines_orgdata = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
		var fieldNames = lines_orgdata[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		// The header is split again and checked against RoleInfoData's fields. SetField later
		// indexes the resulting array by column number to read each column's attributes, so a row
		// with more tokens than this array has entries would throw inside a text case, and that
		// case's catch would log it.
		var fieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(RoleInfoData), lines_orgdata[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));
		// The loop starts at 1 to skip the header; each data line becomes a separate object even
		// if some of its tokens fail to parse.
		for(int i = 1; i < lines_orgdata.Length; i++) {
			RoleInfoData obj = new RoleInfoData();
			// Parse failures inside SetField are logged per field and do not stop the row, so the
			// object is still added with default values in the failed fields.
			SetField(ref obj, fieldNames, fieldInfos, lines_orgdata[i]);
			list_return.Add(obj);
		}
		return list_return.ToArray();
	}
	/// <summary>
	/// Assigns one line's tokens to ref_obj purely by position. Every case has its own try/catch,
	/// so one bad token is logged and the next column still gets parsed. If a line has fewer tokens
	/// than columns, the missing fields keep their defaults (0 or null) and nothing is logged.
	/// </summary>
	private static void SetField(ref RoleInfoData ref_obj, string[] iFieldNames, System.Reflection.FieldInfo[] iFieldInfos, string iTokenStrOneLine) {
		// string.Split with a char array keeps empty entries. For example, "5||7" gives three
		// tokens, and the empty middle one makes int.Parse throw a FormatException that the
		// matching case logs.
		var tokenArray = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
		for(int i = 0; i < tokenArray.Length; ++i) {
			// The case number is the column index, so the mapping to fields is fixed by this
			// switch and not by the header names.
			switch(i) {
				case 0:
					try {
						// If parsing fails, the field stays at its default of 0, and the error log
						// shows the bad token and the exception.
						ref_obj.roleID = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleID , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 1:
					try {
						// The raw token is stored before any language handling, so the field still
						// holds it if the zhtw branch exits early or if the conversion throws and
						// is caught below.
						ref_obj.name = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							// This break leaves the switch case, not a loop, so it skips straight
							// to the next token.
							break;
						}
						// Attributes are read from the field info at the same column index.
						// Conversion therefore depends on iFieldInfos being ordered like the
						// columns of this line.
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							// The check ignores case because the token is upper-cased first. For
							// example, "null", "Null" and "-1" are all left unconverted and stored
							// as the raw text.
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								// The converted text replaces the raw token only when the field
								// info carries LanguageCheckAttribute. Any other attribute leaves
								// the value unchanged.
								ref_obj.name = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						// This catch also covers a missing or short iFieldInfos array and a
						// failing conversion. In both cases name keeps the raw token assigned
						// above.
						Debug.LogErrorFormat("excel：RoleInfoData , field：name , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 2:
					try {
						ref_obj.story = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.story = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：story , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 3:
					try {
						// The token in this column is never read; the reference stays null
						// whatever the table holds.
						ref_obj.jobType = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：jobType , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 4:
					try {
						ref_obj.starPlusGroup = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：starPlusGroup , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 5:
					try {
						// Same flow as name: the raw token first, then conversion only for
						// languages other than zhtw and tokens other than NULL or -1.
						ref_obj.race = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.race = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：race , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 6:
					try {
						// This value feeds GetSexIconID; any unparseable token leaves it at 0,
						// which maps to the neutral icon.
						ref_obj.sex = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：sex , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 7:
					try {
						ref_obj.attributeType = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：attributeType , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 8:
					try {
						// Left null here even though IsPhysicalType and Name_Attribute read
						// through this reference.
						ref_obj.roleAttributeType = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleAttributeType , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 9:
					try {
						ref_obj.qualityState = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.qualityState = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：qualityState , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 10:
					try {
						ref_obj.roleTip = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.roleTip = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleTip , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 11:
					try {
						ref_obj.bodySize = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：bodySize , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 12:
					try {
						ref_obj.roleShred = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleShred , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 13:
					try {
						ref_obj.initialStar = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：initialStar , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 14:
					try {
						ref_obj.initialRoleMainID = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：initialRoleMainID , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 15:
					try {
						ref_obj.battlePosition = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：battlePosition , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 16:
					try {
						ref_obj.atkRange = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：atkRange , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 17:
					try {
						ref_obj.moveSpeed = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：moveSpeed , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 18:
					try {
						ref_obj.atkSpeed = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：atkSpeed , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 19:
					try {
						ref_obj.hit_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：hit_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 20:
					try {
						ref_obj.ddg_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：ddg_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 21:
					try {
						ref_obj.crit_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：crit_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 22:
					try {
						ref_obj.critDmg_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：critDmg_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 23:
					try {
						ref_obj.blk_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：blk_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 24:
					try {
						ref_obj.blkRdc_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：blkRdc_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 25:
					try {
						ref_obj.hpRcv_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：hpRcv_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 26:
					try {
						ref_obj.mpRcv_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：mpRcv_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 27:
					try {
						ref_obj.healAmp_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：healAmp_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 28:
					try {
						ref_obj.manaAmp_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：manaAmp_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 29:
					try {
						ref_obj.ccRes_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：ccRes_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 30:
					try {
						ref_obj.atkHaste_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：atkHaste_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 31:
					try {
						ref_obj.cdHaste_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：cdHaste_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 32:
					try {
						ref_obj.ccTimeRes_per = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：ccTimeRes_per , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 33:
					try {
						ref_obj.skillOpenID = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：skillOpenID , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 34:
					try {
						ref_obj.skillGroup = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：skillGroup , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 35:
					try {
						ref_obj.skillVfxGroup = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：skillVfxGroup , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 36:
					try {
						// phase2Trigger and p2TriggerCount are plain integers; a parse failure in
						// either one leaves it at 0.
						ref_obj.phase2Trigger = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：phase2Trigger , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 37:
					try {
						ref_obj.p2TriggerCount = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：p2TriggerCount , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 38:
					try {
						ref_obj.p2skillGroup = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：p2skillGroup , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 39:
					try {
						ref_obj.p2skillVfxGroup = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：p2skillVfxGroup , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 40:
					try {
						ref_obj.roleZodiacID = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleZodiacID , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 41:
					try {
						// All six destiny slots are set to null during parsing. Ary_RoleDestiny
						// skips null slots, so right after parsing it would be empty if read at
						// that point, and that empty array would stay cached.
						ref_obj.roleDestinyID1 = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleDestinyID1 , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 42:
					try {
						ref_obj.roleDestinyID2 = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleDestinyID2 , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 43:
					try {
						ref_obj.roleDestinyID3 = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleDestinyID3 , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 44:
					try {
						ref_obj.roleDestinyID4 = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleDestinyID4 , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 45:
					try {
						ref_obj.roleDestinyID5 = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleDestinyID5 , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 46:
					try {
						ref_obj.roleDestinyID6 = null;
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleDestinyID6 , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 47:
					try {
						// trainingAction goes through the same conversion flow. Because its field
						// has no LanguageCheck attribute, the loop does not replace the raw token.
						ref_obj.trainingAction = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.trainingAction = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：trainingAction , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 48:
					try {
						ref_obj.roleSort = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：roleSort , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 49:
					try {
						ref_obj.dir = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：dir , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 50:
					try {
						ref_obj.icon1_begineUsedQuality = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：icon1_begineUsedQuality , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 51:
					try {
						// The language branch runs for this asset column as well. With
						// AssetIDCheck as its only attribute, the token stays unconverted in every
						// language.
						ref_obj.icon1_AssetId = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.icon1_AssetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：icon1_AssetId , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 52:
					try {
						ref_obj.icon2_begineUsedQuality = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：icon2_begineUsedQuality , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 53:
					try {
						ref_obj.icon2_AssetId = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.icon2_AssetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：icon2_AssetId , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 54:
					try {
						ref_obj.icon3_begineUsedQuality = int.Parse(tokenArray[i]);
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：icon3_begineUsedQuality , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 55:
					try {
						ref_obj.icon3_AssetId = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.icon3_AssetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：icon3_AssetId , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 56:
					try {
						ref_obj.cvState = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.cvState = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：cvState , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 57:
					try {
						ref_obj.cg_assetId = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.cg_assetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：cg_assetId , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				case 58:
					try {
						ref_obj.cgRoot_AssetId = tokenArray[i];
						// 無論目前語言是什麼 台灣中文一定是空值 不需要轉換
						if(LanguageModule.CurrentLanguageCodeEnum == eLanguageCode.zhtw) {
							break;
						}
						foreach(var attr in System.Attribute.GetCustomAttributes(iFieldInfos[i])) {
							if(tokenArray[i].ToUpper().Equals("NULL") || tokenArray[i].ToUpper().Equals("-1"))
								continue;
							
							if(attr.GetType() == typeof(LanguageCheckAttribute)) {
								ref_obj.cgRoot_AssetId = Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(tokenArray[i]);
							}
						}
					}catch(System.Exception ex) {
						Debug.LogErrorFormat("excel：RoleInfoData , field：cgRoot_AssetId , value = {0} , Error：{1}", tokenArray[i], ex);
					}
					break;
				default:
					// This case runs once for each token past column 58. For example, a line with
					// 61 tokens logs this message twice, while its first 59 tokens are still
					// assigned normally.
					Debug.LogError("資料數量與欄位數量不符");
					break;
			}
		}
	}

	//==============================
	// Field
	//==============================
	private RoleDestinyData[] m_ary_Cache_RoleDestiny = null;
	/// <summary>
	/// Built on first access and cached. Later changes to roleDestinyID1–6 are not reflected
	/// because m_ary_Cache_RoleDestiny is no longer null.
	/// </summary>
	public RoleDestinyData[] Ary_RoleDestiny {
		get {
			if(m_ary_Cache_RoleDestiny == null){
				// The capacity of 6 matches the number of destiny slots.
				var list = new System.Collections.Generic.List<RoleDestinyData>(6);
				if(roleDestinyID1 != null){ list.Add( roleDestinyID1 ); }
				if(roleDestinyID2 != null){ list.Add( roleDestinyID2 ); }
				if(roleDestinyID3 != null){ list.Add( roleDestinyID3 ); }
				if(roleDestinyID4 != null){ list.Add( roleDestinyID4 ); }
				if(roleDestinyID5 != null){ list.Add( roleDestinyID5 ); }
				if(roleDestinyID6 != null){ list.Add( roleDestinyID6 ); }
				// Null slots are dropped and slot order is kept. For example, if only slots 2 and
				// 5 are set, the result is a two-element array holding slot 2 and then slot 5.
				m_ary_Cache_RoleDestiny = list.ToArray();
			}
			return m_ary_Cache_RoleDestiny;
		}
	}

	private RoleDestinyData[] m_ary_Cache_FateEquip = null;
	/// <summary>
	/// Filters the cached destiny array down to entries whose IsFateType_Equip returns true, and
	/// caches the result on first call. Because it reads Ary_RoleDestiny, it also freezes whatever
	/// destiny slots existed when that property was first read.
	/// </summary>
	public RoleDestinyData[] GetAry_FateEquip() {
		if(m_ary_Cache_FateEquip == null){
			var list = new System.Collections.Generic.List<RoleDestinyData>(6);
			// Ary_RoleDestiny contains no null entries, so ary[i] can be dereferenced without a
			// check.
			var ary = Ary_RoleDestiny;
			for(int i=0; i<ary.Length; ++i){
				if(ary[i].IsFateType_Equip()){
					list.Add( ary[i] );
				}
			}
			// An empty result is cached as a zero-length array, not null, so later calls do not
			// rebuild it.
			m_ary_Cache_FateEquip = list.ToArray();
		}
		return m_ary_Cache_FateEquip;
	}

	//==============================
	// Method
	//==============================
	public string GetSexIconID() {
		// Maps sex to an icon ID: 2 gives the female icon and 1 gives the male icon. Any other
		// value, including the 0 left by a parse failure, gives the neutral icon.
		string iconid = string.Empty;
		if(sex == 2) {
			iconid = "Sex_female";
		}
		else if(sex == 1) {
			iconid = "Sex_male";
		}
		else{
			iconid = "Sex_none";
		}
		return iconid;
	}
	public string GetAtkIconID() {
		string iconid = string.Empty;
		// Only two outcomes exist: physical, or magic for everything else.
		if(IsPhysicalType()) {
			iconid = "Attributes_pAtk";
		}
		else{
			iconid = "Attributes_mAtk";
		}
		return iconid;
	}
	public bool IsPhysicalType() {
		// Returns true only when the linked attribute type's ID equals 141000001. It throws a
		// NullReferenceException if roleAttributeType has not been assigned.
		return this.roleAttributeType.roleAttributeTypeID == 141000001;
	}
	public string Name_Attribute() {
		// Reads the name from the linked attribute type record, not from the attributeType integer
		// column.
		return this.roleAttributeType.roleAttributeTypeName;
	}
	public string Name_Job() {
		// Like JobID, this dereferences jobType without a null check.
		return this.jobType.jobName;
	}
	/// <summary>
	/// The ID comes from the linked JobData, not from a column stored directly on this row.
	/// </summary>
	public int JobID { get { return this.jobType.jobID;} }

	public bool IsExistCG() {
		// Requires both CG asset IDs to be present: it returns false if
		// RPSUtility.Logic.IsFieldNull reports either cgRoot_AssetId or cg_assetId as null.
		return RPSUtility.Logic.IsFieldNull(cgRoot_AssetId) == false && RPSUtility.Logic.IsFieldNull(cg_assetId) == false;
	}

	/// <summary>
	/// Reads the star group through starPlusGroup, which has to be assigned before this property is
	/// used.
	/// </summary>
	public int StarGroup { get{ return starPlusGroup.roleStarGroup; } }

	public bool IsLive2D {
		get { return (string.IsNullOrEmpty(this.Live2D) == false); }
	}
	public string Live2D {
		get{ return string.Empty; }
	}
}
