/*
 * Turns delimited settings text into ComposeData recipe rows, and on demand turns a row into
 * ComposeProgram objects that describe its inputs and its output.
 * InstantiateObjBySwitchCaseEnumAll splits the text into lines and treats the first line as a
 * header. It passes each later line to SetField, which assigns fields by column position and logs
 * a bad value instead of throwing. GetList_ResourceObj and ResultSetting read the parsed fields
 * only on their first call. They pick a program type for each slot and keep the result in the two
 * private cache fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;

/// <summary>
/// A crafting recipe: up to three inputs, each an item or a piece of equipment with an amount, and
/// one output.
/// </summary>
public class ComposeData
{
    /// <summary>
    /// Identifier read from column 0.
    /// </summary>
    public int composeID;
    /// <summary>
    /// Column 1. Only the value 1 is tested, by IsRoleTransferType.
    /// </summary>
    public int type;
    /// <summary>
    /// Input slots are triples of item, equipment and amount. The amount applies to whichever of
    /// the two references GetList_ResourceObj picks.
    /// </summary>
    public ItemData materialID1;
    public EquipData equipID1;
    public int materialAmount1;
    public ItemData materialID2;
    public EquipData equipID2;
    public int materialAmount2;
    public ItemData materialID3;
    public EquipData equipID3;
    public int materialAmount3;
    /// <summary>
    /// The output is built the same way, with an item or equipment reference and an amount.
    /// ResultSetting resolves it.
    /// </summary>
    public ItemData outputTargetItem;
    public EquipData outputTargetEquip;
    public int outputTargetAmount;

    /// <summary>
    /// 「需求來源」的物件集合
    /// </summary>
    private List<ComposeProgram> m_list_ResourceObj;
    /// <summary>
    /// Cache for ResultSetting. Null means it has not been built yet.
    /// </summary>
    private ComposeProgram m_result;

	public ComposeData()
	{
    }
    //////////////////////////////////////////////////////////////////////
    //
    //  解析 settings 或 switchCaseEnum 的資料
    //
    //////////////////////////////////////////////////////////////////////
    public static ComposeData[] InstantiateObjBySwitchCaseEnumAll(string iAllDataText)
    {
        List<ComposeData> tmpComposeDatas = new List<ComposeData>();

        string[] lines = SettingsTextParser.ParseToLines(iAllDataText).ToArray();
        // Split(char[]) treats every character of the splitter string as a separate delimiter, not
        // the whole string as one token.
        string[] fieldNames = lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());
        var FieldInfos = Utility.GetFieldInfos_AndCheckFieldNames_Settings(typeof(ComposeData), lines[0].Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray()));

        // Starting at 1 skips the header. Each data line produces one ComposeData, in the same
        // order as the text.
        for (int i = 1; i < lines.Length; i++)
        {
            ComposeData tmpComposeData = new ComposeData();
            // The row object is created before SetField runs. Any column the line does not supply
            // keeps its default of 0 or null.
            SetField(ref tmpComposeData, fieldNames, FieldInfos, lines[i]);
            tmpComposeDatas.Add(tmpComposeData);
        }
        return tmpComposeDatas.ToArray();
    }
    /// <summary>
    /// Assigns fields by column index 0 to 13. The table's column order must match these cases
    /// exactly.
    /// </summary>
    private static void SetField(ref ComposeData ref_obj, string[] iFieldNames, FieldInfo[] iFieldInfos, string iTokenStrOneLine)
    {
        // Data lines use the same delimiter characters as the header. The token's position, not
        // the header name, decides which field it fills.
        string[] tmpArr = iTokenStrOneLine.Split(RPS_ProjectSettings.settingsSplitterOfFieldSymbol.ToCharArray());

        // The loop count comes from this line's token count, not from the header's. A short line
        // fills only its leading fields.
        for (int i = 0; i < tmpArr.Length; i++)
        {
            switch (i)
            {
                case 0:
                    // int.Parse throws FormatException for text such as "abc" or an empty token,
                    // and OverflowException for a value beyond int range. Either one is caught
                    // here and logged. The field stays 0, and parsing continues with the next
                    // column.
                    try
                    {
                        ref_obj.composeID = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：composeID , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 1:
                    try
                    {
                        ref_obj.type = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：type , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 2:
                    try
                    {
                        ref_obj.materialID1 = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：materialID1 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 3:
                    try
                    {
                        ref_obj.equipID1 = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：equipID1 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 4:
                    try
                    {
                        // A failed amount parse leaves 0, so that input slot requests a count of
                        // 0.
                        ref_obj.materialAmount1 = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：materialAmount1 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 5:
                    try
                    {
                        ref_obj.materialID2 = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：materialID2 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 6:
                    try
                    {
                        ref_obj.equipID2 = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：equipID2 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 7:
                    try
                    {
                        ref_obj.materialAmount2 = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：materialAmount2 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 8:
                    try
                    {
                        ref_obj.materialID3 = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：materialID3 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 9:
                    try
                    {
                        ref_obj.equipID3 = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：equipID3 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 10:
                    try
                    {
                        ref_obj.materialAmount3 = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：materialAmount3 , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 11:
                    try
                    {
                        ref_obj.outputTargetItem = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：outputTargetItem , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 12:
                    try
                    {
                        ref_obj.outputTargetEquip = null;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：outputTargetEquip , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;
                case 13:
                    try
                    {
                        ref_obj.outputTargetAmount = int.Parse(tmpArr[i]);
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogErrorFormat("excel：ComposeData , field：outputTargetAmount , value = {0} , Error：{1}", tmpArr[i].ToString(), e.ToString());
                    }
                    break;

                default:
                    // Runs once for each token past index 13. A line with 16 tokens logs this
                    // message twice but still keeps its first 14 values.
                    UnityEngine.Debug.LogError("資料數量與欄位數量不符");
                    break;
            }
        }
    }

    /// <summary>
    /// Builds the input list once and caches it. Later changes to the material fields are not
    /// reflected after the first call.
    /// </summary>
    public List<ComposeProgram> GetList_ResourceObj()
    {
        // An empty list is not null, so a recipe with no inputs is still built only once.
        if (m_list_ResourceObj == null)
        {
            // The capacity of 6 is only a starting size. A gem slot with a large amount can grow
            // the list past it.
            m_list_ResourceObj = new List<ComposeProgram>(6);
            // In each slot the item takes precedence over the equipment. The equipment is used
            // only when the item is null.
            if (IsExistTargetRef(materialID1))
            {
                // Of the three input slots, only slot 1 is checked for the gem type.
                if (materialID1.IsGemType())
                {
                    // List.Find returns null when no GemTypeData matches, and that null is what
                    // gets passed to Program_Gem.
                    GemTypeData tSetting = FindGemSetting(this.materialID1);


                    // A gem input expands into one entry per unit. For example, materialAmount1 =
                    // 3 gives three Program_Gem entries, none with Count set. Slots 2 and 3 always
                    // produce a single entry carrying Count.
                    for (int i = 0; i < materialAmount1; ++i)
                    {
                        // A materialAmount1 of 0 or less adds no entry for this slot.
                        m_list_ResourceObj.Add(new Program_Gem(tSetting));
                    }
                }
                else
                {
                    m_list_ResourceObj.Add(Create(this.materialID1, materialAmount1));
                }
            }
            else if (IsExistTargetRef(equipID1))
            {
                // The equipment entry for slot 1 carries the full materialAmount1 as its Count.
                m_list_ResourceObj.Add(Create(this.equipID1, materialAmount1));
            }
           
            // Each slot is checked on its own, and an empty slot adds nothing. List positions
            // therefore do not match slot numbers. For example, slot 1 as a gem with amount 3 plus
            // slot 2 as an item gives indices 0 to 2 for gems and index 3 for the item.
            if (IsExistTargetRef(materialID2))
            {
                m_list_ResourceObj.Add(Create(materialID2, materialAmount2));
            }
            else if (IsExistTargetRef(equipID2))
            {
                m_list_ResourceObj.Add(Create(equipID2, materialAmount2));
            }
            
            if (IsExistTargetRef(materialID3))
            {
                m_list_ResourceObj.Add(Create(materialID3, materialAmount3));
            }
            else if (IsExistTargetRef(equipID3))
            {
                m_list_ResourceObj.Add(Create(equipID3, materialAmount3));
            }
        }
        // Every call returns the same List instance, so a caller that changes it changes the
        // cached inputs.
        return m_list_ResourceObj;
    }

    /// <summary>
    /// Null means the column gave no reference for that slot.
    /// </summary>
    private bool IsExistTargetRef(System.Object iSetting)
    {
        // Works for both ItemData and EquipData, so one check serves every slot and the output.
        return iSetting != null;
    }

    private ComposeProgram Create(EquipData iSetting, int iRequestCount)
    {
        // The object initializer sets Count after the Program_Eq constructor has run.
        return new Program_Eq(iSetting)
        {
            Count = iRequestCount
        };
    }
    /// <summary>
    /// The Item counterpart to the overload above, chosen by the static type of the argument.
    /// </summary>
    private ComposeProgram Create(ItemData iSetting, int iRequestCount)
    {
        return new Program_Item(iSetting)
        {
            Count = iRequestCount
        };
    }
    /// <summary>
    /// Matches a gem setting by item ID. The first match wins, and the result is null if there is
    /// none.
    /// </summary>
    private GemTypeData FindGemSetting(ItemData iSetting)
    {
        // The settings collection is searched again on every call. Nothing here caches the lookup.
        return Singleton<SettingsModule>.Ins.GetSettingsData<GemTypeData>().Find((iiSetting) =>
        {
            // The comparison is made by IsSameItemID on each GemTypeData entry, with the recipe's
            // ItemData as the argument.
            return iiSetting.IsSameItemID(iSetting);
        });
    }
    /// <summary>
    /// Only ResultSetting uses this. It yields one Program_Gem with Count set, unlike the per-unit
    /// expansion for input slot 1.
    /// </summary>
    private ComposeProgram CreateGem(ItemData iSetting, int iRequestCount)
    {
        return new Program_Gem(FindGemSetting(iSetting))
        {
            Count = iRequestCount
        };
    }

    /// <summary>
    /// True whenever an output equipment reference is present, whether or not outputTargetItem is
    /// also set.
    /// </summary>
    public bool IsComposeEquip()
    {
        return IsExistTargetRef(this.outputTargetEquip);
    }
    /// <summary>
    /// Type 1 marks a role-transfer recipe.
    /// </summary>
    public bool IsRoleTransferType()
    {
        // Any other value, including the 0 left by a failed parse, counts as not a role transfer.
        return this.type == 1;
    }

    /// <summary>
    /// Lazily built and cached. Equipment output takes precedence, and gem items get a gem program
    /// with Count set to outputTargetAmount.
    /// </summary>
    public ComposeProgram ResultSetting
    {
        get
        {
            // The branch is chosen once. Later changes to the output fields do not change the
            // cached program.
            if (m_result == null)
            {
                if (IsComposeEquip())
                {
                    // With both output references set, this branch wins and outputTargetItem is
                    // not read.
                    m_result = Create(this.outputTargetEquip, outputTargetAmount);
                }
                else if (this.outputTargetItem.IsGemType())
                {
                    // Here outputTargetAmount goes into a single program's Count rather than
                    // creating one entry per unit.
                    m_result = CreateGem(this.outputTargetItem, outputTargetAmount);
                }
                else
                {
                    // A non-gem item output becomes a Program_Item carrying outputTargetAmount.
                    m_result = Create(this.outputTargetItem, outputTargetAmount);
                }
            }
            // Returns the same instance on every access after the first.
            return m_result;
        }
    }
}
