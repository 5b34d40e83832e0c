/*
 * Holds the bag of ordinary items and routes changes to currencies, energy, skill points and
 * experience into PlayerModule by item ID. ItemModule.AddItem is the one path every change takes:
 * SetItemAmmount, GetItem and the login and battle loaders all go through it, and they share
 * m_ItemList, which should hold at most one entry per item ID. The sort and IsCompose helpers read
 * the same list to rank compose books and weapon pieces and to drive red-dot checks. PropertyType
 * and PropertyCompare turn settings-table rows and values into display strings.
 * MaterialGetInfoModule finds stages and stores that yield a material, fetching store lists over
 * the network when they are not yet cached.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using com.teldatia.game.protobuf;
using ExcelEnum;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Four fragment counts, one for each fragment kind, used as a promotion cost or result.
/// </summary>
public class PromoteFragment
{
    public int PhyFragAmount;           //物理碎片數量
    public int MagFragAmount;           //魔法碎片數量
    public int RareFragAmount;          //罕見碎片數量
    public int UltFragAmount;           //究極碎片數量

    public override string ToString()
    {
        // One "name : value" line per count, with no trailing newline.
        return "PhyFragAmount : " + PhyFragAmount + "\n"
            + "MagFragAmount : " + MagFragAmount + "\n"
            + "RareFragAmount : " + RareFragAmount + "\n"
            + "UltFragAmount : " + UltFragAmount;
    }
}

/// <summary>
/// The requested bag goods and the equipment consumed by one promotion.
/// </summary>
public class PromoteItem
{
    public List<BagGoods> List_Request;
    public List<Equip> List_ConsumeEq;
}
/// <summary>
/// The dust count and the items returned when something is broken down; ToString prints only the
/// dust count.
/// </summary>
public class BreakdownItem
{
    public int ImproveDustAmout;
    public List<Item> List_Return;

    public override string ToString()
    {
        return "ImproveDustAmout : " + ImproveDustAmout;
    }
}

/// <summary>
/// Material star, equipment ID, money cost and leftover items needed for an inherit step.
/// </summary>
public class InheritNeedData
{
    public int Star;                   //強化素材星等
    public int EquipId;                //強化素材裝備ID
    public int CostMoney;              //強化消費金額
    public BreakdownItem Surplus;      //剩餘道具資訊
}

/// <summary>
/// Inherit level, dust and cost, plus the need data that backs the Promote* and List_SurplusItem
/// properties.
/// </summary>
public class InheritItemAmout
{
    public int ImproveLv;              //強化等級
    public int ImproveDustAmout;       //角色強化要求的神石
    public int ImproveCost;            //花費
    InheritNeedData m_inheritNeed;

    InheritNeedData InheritNeed
    {
        get
        {
            return m_inheritNeed;
        }
    }

    /// <summary>
    /// A null argument is ignored, so an earlier value is kept. The properties below read through
    /// m_inheritNeed, so call this before reading them.
    /// </summary>
    public void SetInheritNeedData(InheritNeedData iInheritNeed)
    {
        if (iInheritNeed == null)
        {
            return;
        }
        m_inheritNeed = iInheritNeed; 
    }

    public int PromoteCost
    {
        get { return InheritNeed.CostMoney; }
    }

    public int PromoteEqID
    {
        get { return InheritNeed.EquipId; }
    }

    public int PromoteStar
    {
        get { return InheritNeed.Star; }
    }

    public List<Item> List_SurplusItem
    {
        // Depends on Surplus being set inside the need data as well.
        get { return InheritNeed.Surplus.List_Return; }
    }
}

/// <summary>
/// 角色寶石屬性
/// </summary>
public class GemProperty
{
    public PropertyType Property;            //屬性
    public Skill SpecialSkill;               //角色技能
}

/// <summary>
/// 遊戲屬性格式
/// </summary>
public class PropertyType : IComparable<PropertyType>                                                              //excel[PropertyTypeData]
{
    /// <summary>
    /// Shared placeholder with ID -1 and an empty name. It is compared by reference, so only this
    /// instance counts as None.
    /// </summary>
    public static PropertyType None = new PropertyType();                                           //data
    PropertyTypeData m_propertyTypeData;      //data

    public int Value;

    /// <summary>
    /// Private, so only the None placeholder is built this way, from a hand-made row rather than
    /// from settings.
    /// </summary>
    PropertyType()  //action
        : this(new PropertyTypeData()
        {
            propertyTypeId = -1,
            name = string.Empty,
            valueType = 0,
        })
    {
    }

    public PropertyType(PropertyTypeData iPropertyTypeData)
    {
        m_propertyTypeData = iPropertyTypeData;
    }

    /// <summary>
    /// Looks up the PropertyTypeData row whose primary key is the given ID in SettingsModule.
    /// </summary>
    public PropertyType(int iPropertyTypeId)
        : this(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PropertyTypeData>(ExcelEnum.PropertyTypeData.propertyTypeId, iPropertyTypeId))
    {
    }

    public PropertyType(ePropertyTypeData iePropertyType)
        : this((int)iePropertyType)
    {
    }

    /// <summary>
    /// Orders by Id only and ignores Value. For example, two entries for ID 3 holding 10 and 50
    /// compare as equal.
    /// </summary>
    int IComparable<PropertyType>.CompareTo(PropertyType iOther)
    {
        return Id.CompareTo(iOther.Id);
    }

    public static PropertyType[] ZeroArry()  //action
    {
        return new PropertyType[0];
    }

    public bool IsNonoProperty()  //action
    {
        // Returns true for every instance other than the shared None, because the test is a
        // reference comparison.
        return this != PropertyType.None;
    }

    public int Id  //data
    {
        get { return m_propertyTypeData.propertyTypeId; }
    }

    public string Name  //data
    {
        get { return m_propertyTypeData.name; }
    }

    public bool IsPercentage
    {
        // Only valueType 1 counts as a percentage; every other valueType, including the 0 used by
        // None, is a plain value.
        get { return m_propertyTypeData.valueType == 1; }
    }

    public int ToPercentageValue()
    {
        // Converts the raw Value with RPSUtility's TENMILL-to-percent helper; it is only
        // meaningful when IsPercentage is true.
        return RPSUtility.Convert.TENMILLToPercent(Value);
    }
}

/// <summary>
/// 屬性比較
/// </summary>
public class PropertyCompare
{
    PropertyType m_currentProperty;
    int m_newPropertyValue;
    string m_str_DiffValue;

    bool m_isPassiveSkill;
    string m_str_CurrentSkill;
    string m_str_NewSkill;

    /// <summary>
    /// Keeps a reference to the current property, so its Value is read now for the difference and
    /// read again later by NowValue.
    /// </summary>
    public PropertyCompare(PropertyType iTargetProperty, int iNewPropertyValue)  //action
    {
        m_currentProperty = iTargetProperty;
        m_newPropertyValue = iNewPropertyValue;

        int _DiffValue = m_newPropertyValue - m_currentProperty.Value;
        // A difference of zero shows nothing. Otherwise, for example, a current value of 100 and a
        // new value of 120 give 20, which is formatted with the plus phrase and wrapped in the
        // equip-up color.
        if (_DiffValue == 0)
        {
            m_str_DiffValue = string.Empty;
        }
        else
        {
            m_str_DiffValue = GetStrWithMinusPlus_ToDisplay(_DiffValue);
        }
    }

    /// <summary>
    /// Skill-comparison form: no property is set, so only the skill description members apply to
    /// instances built this way.
    /// </summary>
    public PropertyCompare()
    {
        m_isPassiveSkill = true;
        m_str_CurrentSkill = m_str_NewSkill = string.Empty;
    }

    public void SetCurrentSkillDes(string iSkillDes)
    {
        m_str_CurrentSkill = iSkillDes;
    }

    public void SetNewSkillDes(string iSkillDes)
    {
        m_str_NewSkill = iSkillDes;
    }

    /// <summary>
    /// Chooses the percentage phrase or the plain value phrase from the current property's
    /// IsPercentage flag.
    /// </summary>
    eGameText.UIPhrase.Global GetFormatStr()  //action
    {
        return m_currentProperty.IsPercentage ? eGameText.UIPhrase.Global.Percnetage : eGameText.UIPhrase.Global.Value;
    }

    eGameText.UIPhrase.Global GetFormatStr_WithPlus()  //action
    {
        return m_currentProperty.IsPercentage ? eGameText.UIPhrase.Global.PercnetageWithPlus : eGameText.UIPhrase.Global.ValueWithPlus;
    }

    /// <summary>
    /// Positive values use the "with plus" phrase and the up color. Negative values use the plain
    /// phrase and the down color, so the minus sign comes from the number itself.
    /// </summary>
    string GetStrWithMinusPlus_ToDisplay(int iValue)  //action
    {
        if (iValue > 0)
        {
            return ToEquipUpColor(GetFormatTxt(GetFormatStr_WithPlus(), iValue));
        }

        return ToEquipDownColor(GetFormatTxt(GetFormatStr(), iValue));
    }

    string GetStr_ToDisplay(int iValue)  //action
    {
        return GetFormatTxt(GetFormatStr(), iValue);
    }

    /// <summary>
    /// The color phrase is itself a format string that wraps the already formatted text.
    /// </summary>
    string ToEquipUpColor(string iStr)
    {
        return GetFormatTxt(eGameText.UIPhrase.TextColor.EquipUpColor, iStr);
    }

    string ToEquipDownColor(string iStr)
    {
        return GetFormatTxt(eGameText.UIPhrase.TextColor.EquipDownColor, iStr);
    }

    /// <summary>
    /// The game text fetched for the phrase key is used as a string.Format pattern, with the value
    /// placed in its first slot.
    /// </summary>
    string GetFormatTxt(object ieUIPhrase, int iDiffValue)  //action
    {
        return string.Format(GetGameTxt(ieUIPhrase), iDiffValue);
    }

    string GetFormatTxt(object ieUIPhrase, string iDiffValue)  //action
    {
        return string.Format(GetGameTxt(ieUIPhrase), iDiffValue);
    }

    string GetGameTxt(object ieUIPhrase)  //action
    {
        return Singleton<SettingsModule>.Ins.GetGameText(ieUIPhrase);
    }

    public string Name  //data
    {
        get { return m_currentProperty.Name; }
    }

    public string NowValue  //data
    {
        // Formatted without a sign or color, unlike DiffValue.
        get { return GetStr_ToDisplay(m_currentProperty.Value); }
    }

    public string NewValue  //data
    {
        get { return GetStr_ToDisplay(m_newPropertyValue); }
    }

    /// <summary>
    /// Already formatted and colored in the constructor; it is empty when the values are equal or
    /// when the skill constructor was used.
    /// </summary>
    public string DiffValue  //data
    {
        get { return m_str_DiffValue; }
    }

    public bool IsPassiveSkill()  //action
    {
        return m_isPassiveSkill;
    }

    public string CurrentSkillDes  //data
    {
        get { return m_str_CurrentSkill; }
    }

    public string NewSkillDes  //data
    {
        get { return m_str_NewSkill; }
    }
}

/// <summary>
/// Equipment part plus the set of qualities to keep when filtering.
/// </summary>
public class EquipFilter
{
    public eEquipParts eEquipPart;              //部位
    public HashSet<eQualityTypeData> Hash_PickQuality;   //裝備品質
}
//裝備改良功能
public class ItemModule : DataModuleBase
{
    /// <summary>
    /// Hides the base Ins, so ItemModule.Ins returns the typed singleton.
    /// </summary>
    public static new ItemModule Ins => Singleton<ItemModule>.Ins;
    SettingsModule m_settingsModule;
    /// <summary>
    /// Bag items keyed in practice by item ID; AddItem logs an error and returns null if it finds
    /// more than one entry for an ID.
    /// </summary>
    List<Item> m_ItemList = new List<Item>();

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Turns an absolute amount into a delta. For example, holding 5 and being told 8 gives a
    /// change of 3, which is added through AddItem and passed to RecommendModule. The returned Item
    /// carries the stored amount after the update minus 5.
    /// </summary>
    public Item SetItemAmmount(int iSerialID, int iItemID, int iAmount)
    {
        int originalAmount = GetItem(iItemID).amount;            //原本數量
        int changeAmount = iAmount - originalAmount;           //變動數量
        Item changeItem = AddItem(iSerialID, iItemID, changeAmount);
        Singleton<RecommendModule>.Ins.OnObjectAmountCheck(iItemID, changeAmount);
        return new Item(iItemID, changeItem.amount - originalAmount);
    }

    public Item SetItemAmmount(ItemClass iItemClass)
    {
        return SetItemAmmount(iItemClass.itemSid, iItemClass.itemID, iItemClass.itemAmount);
    }

    /// <summary>
    /// Adds the amount as a delta, not an absolute value, using the serial ID sent at login.
    /// </summary>
    public void AddItemInLogin(ItemClass iItemClass)
    {
            AddItem(iItemClass.itemSid , iItemClass.itemID, iItemClass.itemAmount);
    }

    /// <summary>
    /// Each entry is an absolute amount. The delta is computed before SetItemAmmount runs, because
    /// afterward GetItem would already return the new amount. An empty list only logs a warning and
    /// returns an empty list.
    /// </summary>
    public List<Item> SetItemsForBattle(List<ItemClass> iItemClassList)
    {
        List<Item> iReturn_List_Item = new List<Item>();
        if (iItemClassList.Count == 0)
        {
            Debug.LogWarning("要新增的資料長度為0");
            return iReturn_List_Item;
        }
        foreach (var ItemClass in iItemClassList)                                //戰鬥獲得道具
        {
            int originalAmount = GetItem(ItemClass.itemID).amount;            //原本數量
            int changeAmount = ItemClass.itemAmount - originalAmount;           //變動數量

            SetItemAmmount(ItemClass);

            iReturn_List_Item.Add(new Item(ItemClass.itemID, changeAmount));
        }

        return iReturn_List_Item;
    }

    /// <summary>
    /// Central mutation. Currency, energy, skill point and experience IDs update PlayerModule
    /// objects and return them. All other IDs, including HISTORY_MAXAP after its warning, go to
    /// m_ItemList. A serial ID of 0 or less means the item is not yet backed by the server.
    /// </summary>
    Item AddItem(int iSerialID, int iItemID, int iAmount)  //action
    {
        if (iItemID == (int)eItem.COIN)
        {
            Singleton<PlayerModule>.Ins.coins.AddAmount(iSerialID, iAmount);
            return Singleton<PlayerModule>.Ins.coins;
        }

        if (iItemID == (int)eItem.DIAMOND)
        {
            Singleton<PlayerModule>.Ins.diamond.AddAmount(iSerialID, iAmount);
            return Singleton<PlayerModule>.Ins.diamond;
        }

        if (iItemID == (int)eItem.ENERGY)
        {
            // Both checks run before the amount changes. Energy that is full now but not full
            // after adding iAmount, for example after spending, starts auto-recovery and notifies
            // the global UI.
            if (Singleton<PlayerModule>.Ins.IsFullEnergy() && (! Singleton<PlayerModule>.Ins.IsFullEnergy(iAmount)))
            {
                Singleton<AutoRecoverModule>.Ins.TriggerRecover();
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OnTriggerEnergyRecover);
            }

            Singleton<PlayerModule>.Ins.energy.AddAmount(iSerialID, iAmount);
            // A zero-amount lookup, such as from GetItem, does not reschedule the energy
            // notification.
            if (iAmount != 0)
            {
                Singleton<PlayerModule>.Ins.OnSettingEnergyNotification();
            }
            return Singleton<PlayerModule>.Ins.energy;
        }

        if (iItemID == (int)eItem.SKILL_POINT)
        {
            // Recovery is triggered after the change, based on the new skill point state.
            Singleton<PlayerModule>.Ins.skillPoint.AddAmount(iSerialID, iAmount);

            if (Singleton<PlayerModule>.Ins.IsRecoverSkillPoint())
            {
                Singleton<AutoRecoverModule>.Ins.TriggerSkillRecover();
            }

            return Singleton<PlayerModule>.Ins.skillPoint;
        }

        if (iItemID == (int)eItem.ApEXP)
        {
            // Negative amounts only log an error; they are still applied below.
            if (iAmount < 0)
            {
                Debug.LogError("冒險團經驗值只能增加，不可以被消耗");
            }
            Singleton<PlayerModule>.Ins.exp.AddAmount(iSerialID, iAmount);
            Singleton<StageModule>.Ins.NeedCheckLastSectionAreaStatus();
            Global_Currency_Energy.isNeedUpDate = true;
            return Singleton<PlayerModule>.Ins.exp;
        }

        if (iItemID == (int)eItem.VIPEXP)
        {
            if (iAmount < 0)
            {
                Debug.LogError("VIP 經驗值只能增加，不可以被消耗");
            }
            // The VIP level is read before and after adding experience so the level-up view can
            // compare the two.
            int _originalValue = Singleton<PlayerModule>.Ins.vip;
            Singleton<PlayerModule>.Ins.vipExp.AddAmount(iSerialID, iAmount);
            int _afterValue = Singleton<PlayerModule>.Ins.vip;
            Singleton<VipModule>.Ins.CheckVipLevelUpView(_originalValue, _afterValue);
            return Singleton<PlayerModule>.Ins.vipExp;
        }

        if (iItemID == (int)eItem.HISTORY_MAXAP) // 龍神寶藏(個人探險值)
        {
            if (iAmount < 0)
            {
                Debug.LogError("龍神寶藏(個人探險值)只能增加，不可以被消耗");
            }
        }


        IEnumerable<Item> itemHasSameID =
            m_ItemList.Where(iItems => iItems.ItemDataSetting.itemID == iItemID);
        List<Item> lztsameID = new List<Item>();
        if( itemHasSameID != null )
            lztsameID = itemHasSameID.ToList();

        if (lztsameID.Count == 0)//先前沒有同類物品
        {
            Item item;
            // With no serial ID, a fresh Item is returned without being added to the list. GetItem
            // on an unowned ID therefore returns a zero-amount object and leaves the bag
            // unchanged.
            if (iSerialID <= 0)
            {
                item = new Item(iItemID, iAmount);
            }
            else
            {
                item = new Item(iSerialID, iItemID, iAmount);
                m_ItemList.Add(item);
            }
            return item;
        }
        else if (lztsameID.Count == 1)//找到物品直接增加
        {
            Item item = lztsameID[0];
            // A stored entry with no serial ID is replaced instead of being added to. The new
            // entry takes the given amount, and it is stored only if a serial ID is now known.
            if (lztsameID[0].serialID <= 0)
            {
                m_ItemList.Remove(item);
                if (iSerialID <= 0)
                {
                    item = new Item(iItemID, iAmount);
                }
                else
                {
                    item = new Item(iSerialID, iItemID, iAmount);
                    m_ItemList.Add(item);
                }

            }
            else
            {
                item.AddAmount(iSerialID, iAmount);
            }
            return item;
        }

        Debug.LogError("背包內有兩個以上 相同ID的object , id = " + iItemID);
        return null;
    }

    public Item GetItem(int iItemID)  //action 對於道具不存在於背包會自動建
    {
        // Serial 0 and amount 0 make AddItem a pure lookup. It returns the stored item, the
        // PlayerModule object for special IDs, or an unsaved zero-amount Item.
        return AddItem(0, iItemID, 0);
    }

    public List<Item> GetItems(params eItemUseType[] ieItemUseTypeArray)  //action
    {
        return GetItemsBy(ieItemUseTypeArray);
    }

    /// <summary>
    /// Resolves SettingsModule on first use and caches it in m_settingsModule.
    /// </summary>
    SettingsModule SettingModule  //action
    {
        get
        {
            if (m_settingsModule == null)
            {
                m_settingsModule = Singleton<SettingsModule>.Ins;
            }
            return m_settingsModule;
        }
    }

    public void SortComposebooks(List<Item> iList_Item)
    {
        // Composable books come first, in descending itemID among themselves. Every other pair
        // compares as equal, and List.Sort is not stable, so their relative order is not kept.
        iList_Item.Sort(delegate(Item iItem1, Item iItem2)
        {
            bool isItem1CanCompose = IsCompose_ComposeBook(iItem1);
            bool isItem2CanCompose = IsCompose_ComposeBook(iItem2);
            if (isItem1CanCompose && isItem2CanCompose)//都可合成
            {
                return iItem2.itemID.CompareTo(iItem1.itemID);
            }
            if (isItem1CanCompose)//Item1可合成
            {
                return -1;
            }
            if (isItem2CanCompose)//Item2可合成
            {
                return 1;
            }
            return 0;
        });
    }

    /// <summary>
    /// Pieces come before non-pieces, and composable pieces before non-composable ones. Two
    /// composable pieces sort by the equipment's quality using CompareQuality with the operands
    /// swapped, then by armorPart ascending, then by itemID descending. Anything not settled falls
    /// back to quality descending, then itemID ascending.
    /// </summary>
    public void SortEquipAndRoleShred(List<Item> iList_Item)
    {
        iList_Item.Sort(delegate(Item iItem1, Item iItem2)
        {
            if (iItem1.eUseType == eItemUseType.pieces && iItem2.eUseType == eItemUseType.pieces)
            {
                EquipData EquipA;
                EquipData EquipB;

                bool isItem1CanCompose = IsCompose_WeaponPiece(iItem1, out EquipA);
                bool isItem2CanCompose = IsCompose_WeaponPiece(iItem2, out EquipB);
                if (isItem1CanCompose && isItem2CanCompose)//都可合成
                {
                    if(EquipA.IsSameQuality(EquipB))
                    {
                        if(EquipA.armorPart == EquipB.armorPart)
                        {
                            return iItem2.itemID.CompareTo(iItem1.itemID); 
                        }

                        return EquipA.armorPart.CompareTo(EquipB.armorPart);                
                    }

                    return EquipB.CompareQuality(EquipA);                
                }
                if (isItem1CanCompose)//Item1可合成
                {
                    return -1;
                }
                if (isItem2CanCompose)//Item2可合成
                {
                    return 1;
                }
            }
            else
            {
                if (iItem1.eUseType == eItemUseType.pieces)//Item1為碎片
                {
                    return -1;
                }
                if (iItem2.eUseType == eItemUseType.pieces)//Item2為碎片
                {
                    return 1;
                }
            }

            // Reached when both are non-composable pieces or both are non-pieces.
            int eQulityCompare = iItem2.eQuality.CompareTo(iItem1.eQuality);
            if (eQulityCompare != 0)//Item1與Item2的品質不同
                return eQulityCompare;

            return iItem1.itemID.CompareTo(iItem2.itemID);
        });
    }

    /// <summary>
    /// Used only by IsExistCanComposeItem to push any composable book or piece to the front of a
    /// mixed list. Composable books lead, and the piece rules match SortEquipAndRoleShred but
    /// without the quality fallback.
    /// </summary>
    void SortComposebooksAndPieces(List<Item> iList_Item)
    {
        iList_Item.Sort(delegate(Item iItem1, Item iItem2)
                    {
                        if (iItem1.eUseType == eItemUseType.composebooks && iItem2.eUseType == eItemUseType.composebooks)
                        {
                            bool isItem1CanCompose = IsCompose_ComposeBook(iItem1);
                            bool isItem2CanCompose = IsCompose_ComposeBook(iItem2);
                            if (isItem1CanCompose && isItem2CanCompose)//都可合成
                            {
                                return iItem2.itemID.CompareTo(iItem1.itemID);
                            }
                            if (isItem1CanCompose)//Item1可合成
                            {
                                return -1;
                            }
                            if (isItem2CanCompose)//Item2可合成
                            {
                                return 1;
                            }
                            return 0;
                        }

                        if (iItem1.eUseType == eItemUseType.composebooks)//Item1為合成書
                        {
                            // A book that cannot be composed ranks below a composable piece and
                            // equal to anything else, so it never pushes a composable piece down.
                            return IsCompose_ComposeBook(iItem1) ?  (-1) : (IsCompose_Item(iItem2) ? 1 : 0);
                        }
                        if (iItem2.eUseType == eItemUseType.composebooks)//Item2為合成書
                        {
                            return IsCompose_ComposeBook(iItem2) ? 1 : (IsCompose_Item(iItem1) ? (-1) : 0);
                        }

                        if (iItem1.eUseType == eItemUseType.pieces && iItem2.eUseType == eItemUseType.pieces)
                        {
                            EquipData EquipA;
                            EquipData EquipB;
                            bool isItem1CanCompose = IsCompose_WeaponPiece(iItem1,out EquipA);
                            bool isItem2CanCompose = IsCompose_WeaponPiece(iItem2,out EquipB);
                            if (isItem1CanCompose && isItem2CanCompose)//都可合成
                            {
                                if (EquipA.IsSameQuality(EquipB))
                                {
                                    if (EquipA.armorPart == EquipB.armorPart)
                                    {
                                        return iItem2.itemID.CompareTo(iItem1.itemID);
                                    }

                                    return EquipA.armorPart.CompareTo(EquipB.armorPart);
                                }

                                return EquipB.CompareQuality(EquipA);   
                            }
                            if (isItem1CanCompose)//Item1可合成
                            {
                                return -1;
                            }
                            if (isItem2CanCompose)//Item2可合成
                            {
                                return 1;
                            }
                            return 0;
                        }

                        // Reached only when the other item is neither a book nor a piece; a
                        // non-composable piece then ties with it.
                        if (iItem1.eUseType == eItemUseType.pieces)//Item1為碎片
                        {
                            return IsCompose_WeaponPiece(iItem1) ? (-1) : 0;
                        }
                        if (iItem2.eUseType == eItemUseType.pieces)//Item2為碎片
                        {
                            return IsCompose_WeaponPiece(iItem2) ? 1 : 0;
                        }
                        return 0;
                    });
    }

    /// <summary>
    /// Items of any other use type are never composable.
    /// </summary>
    public bool IsCompose_Item(Item iComposeBook_OrWeaponPiece)
    {
        if (iComposeBook_OrWeaponPiece.eUseType == eItemUseType.composebooks)
        {
            return IsCompose_ComposeBook(iComposeBook_OrWeaponPiece);
        }

        if (iComposeBook_OrWeaponPiece.eUseType == eItemUseType.pieces)
        {
            return IsCompose_WeaponPiece(iComposeBook_OrWeaponPiece);
        }

        return false;
    }

    /// <summary>
    /// Boxes with use type open or SelectedSelf always show a red dot; other items show one only
    /// when they can be composed.
    /// </summary>
    public bool IsRedDotFor(Item iItem)
    {
        if (iItem.eUseType == eItemUseType.open || iItem.eUseType == eItemUseType.SelectedSelf)
        {
            return true;
        }
        return IsCompose_Item(iItem);
    }

    /// <summary>
    /// Returns null for a missing setting, so the caller must have valid material IDs.
    /// </summary>
    private Item GetItemBy(ItemData iItemSetting)
    {
        if (iItemSetting != null)
        {
            return GetItem(iItemSetting.itemID);
        }
        return null;
    }

    /// <summary>
    /// Requires holding at least one book. A two-material recipe needs both material amounts to be
    /// met, for example at least 10 of material 1 and 5 of material 2; otherwise the recipe's
    /// single material and amount are checked.
    /// </summary>
    bool IsCompose_ComposeBook(Item iComposeBook)
    {
        if (iComposeBook.amount > 0)
        {
            var ItemComposeBookData = SettingModule.GetSettingsObj_ByPrimaryKey<ItemComposeBookData>(ExcelEnum.ItemComposeBookData.itemID,
                    iComposeBook.itemID);
            if (ItemComposeBookData.IsCoupleComposeItem())
            {
                Item material01 = GetItemBy(ItemComposeBookData.materialID1);
                Item material02 = GetItemBy(ItemComposeBookData.materialID2);
                return (material01.amount >= ItemComposeBookData.materialAmount1) && (material02.amount >= ItemComposeBookData.materialAmount2);
            }
            else
            {
                Item material01 = GetItemBy(ItemComposeBookData.GetSingleItemSetting());
                return material01.amount >= ItemComposeBookData.GetSingleItemRequireAmount();
            }
        }

        return false;
    }

    /// <summary>
    /// Finds the fragment setting for the piece and outputs the equipment it makes. Missing setting
    /// data logs an error and returns false with a null output.
    /// </summary>
    bool IsCompose_WeaponPiece(Item iWeaponPiece, out EquipData iOut_EqSetting)
    {
        iOut_EqSetting = null;
        EquipFragmentData thePieces = RPSUtility.Logic.GetPiecesOfEquipSetting(iWeaponPiece.itemID);
        if (thePieces != null)
        {
            iOut_EqSetting = thePieces.outputTargetEquip;
            return iWeaponPiece.amount >= thePieces.materialAmount;
        }
        else
        {
            Debug.LogError("擁有武器碎片道具 : " + iWeaponPiece.Name + " (ID: " + iWeaponPiece.itemID + ") "
                + "但EquipFragmentData 的 itemID 找不到 " + iWeaponPiece.itemID
                + " 可供查詢，請確保資料的完整以利作業");
    
        }
        return false;
    }

    /// <summary>
    /// Overload for callers that do not need the output equipment.
    /// </summary>
    bool IsCompose_WeaponPiece(Item iWeaponPiece)
    {
        EquipData outEquipData;
        return IsCompose_WeaponPiece(iWeaponPiece,out outEquipData);
    }

    /// <summary>
    /// 開寶箱為優先
    /// </summary>
    public void SortOpenItem(List<Item> iList_Item)
    {
        // Open boxes come first in descending itemID; every other pair compares as equal.
        iList_Item.Sort(delegate(Item iItem1, Item iItem2)
        {
            if (iItem1.eUseType == eItemUseType.open && iItem2.eUseType == eItemUseType.open)
            {
                return iItem2.itemID.CompareTo(iItem1.itemID);
            }
                
            if (iItem1.eUseType == eItemUseType.open)
                return -1;

            if (iItem2.eUseType == eItemUseType.open)
                return 1;

            return 0;
        });
    }

    /// <summary>
    /// No arguments, or just eItemUseType.Max, returns every owned item with a positive amount.
    /// Otherwise results are grouped in argument order. A repeated type only logs an error and is
    /// still queried again, so its items appear twice.
    /// </summary>
    List<Item> GetItemsBy(eItemUseType[] ieItemUseTypeArray)  //action
    {
        if (ieItemUseTypeArray.Length == 0 || (ieItemUseTypeArray.Length == 1 && ieItemUseTypeArray[0] == eItemUseType.Max))
        {
            return m_ItemList.Where(iItems => iItems.amount > 0).ToList();
        }

        if (ieItemUseTypeArray.Length > 1)
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();

            for (int i = 0; i < ieItemUseTypeArray.Length; i++)
            {
                if (hashtable.ContainsKey(ieItemUseTypeArray[i]))
                {
                    Debug.LogError("查詢的物品UseType列舉重複");
                    continue;
                }

                hashtable.Add(ieItemUseTypeArray[i], 1);
            }
        }

        List<Item> List_UseType = new List<Item>(m_ItemList.Count);

        for (int i = 0; i < ieItemUseTypeArray.Length; ++i)
        {
            List_UseType.AddRange(m_ItemList.Where(iItem => iItem.eUseType == ieItemUseTypeArray[i] && iItem.amount > 0));
        }

        return List_UseType;
    }

    /// <summary>
    /// Lists every configured item of the given use types whether owned or not. Unowned ones come
    /// back as unsaved zero-amount Items from AddItem, and the use type is compared as an sbyte.
    /// </summary>
    public List<Item> GetItemsInSettings(eItemUseType[] ieItemUseTypeArray)
    {
        List<ItemData> List_ItemData = new List<ItemData>();

        List<ItemData> List_AllItemData = SettingModule.GetSettingsData<ItemData>();
        for (int i = 0; i < ieItemUseTypeArray.Length; ++i)
        {
            List<ItemData> List_Temp = List_AllItemData.Where(iItemData => iItemData.useType == (sbyte)ieItemUseTypeArray[i]).ToList();
            List_ItemData.AddRange(List_Temp);
        }

		List<Item> List_Return = new List<Item> ();
        foreach (ItemData item in List_ItemData)
        {
			List_Return.Add(AddItem(0, item.itemID, 0));
        }
		return List_Return;
    }

    /// <summary>
    /// Every item with an ItemEffectValueData row counts as a cure potion; only those with a
    /// positive amount are returned.
    /// </summary>
    public List<Item> GetOwnCurePotion() {
        List<Item> List_Return = new List<Item>();
        List<ItemEffectValueData> List_CurePotionSetting = SettingModule.GetSettingsData<ItemEffectValueData>();
        foreach (ItemEffectValueData iCurePotion in List_CurePotionSetting) {
            Item iCurePotionItem = GetItem(iCurePotion.itemID);
            if (iCurePotionItem.amount > 0) {
                List_Return.Add(iCurePotionItem);
            }
        }
        return List_Return;
    }

    public bool IsCurePotion(Item iItem) {
        List<ItemEffectValueData> List_CurePotionSetting = SettingModule.GetSettingsData<ItemEffectValueData>();
        foreach (ItemEffectValueData iCurePotion in List_CurePotionSetting) {
            if (iCurePotion.itemID == iItem.itemID) {
                return true;
            }
        }
        return false;
    }

    public int ItemBagAmount()
    {
        // Counts distinct owned items across these seven use types, not their total quantities.
        return GetItems(
                eItemUseType.open,
                eItemUseType.use,
                eItemUseType.normal,
                eItemUseType.composebooks,
                eItemUseType.expbooks,
                eItemUseType.pieces,
                eItemUseType.rolePieces).Count;
    }

    public bool isItemBagFull()
    {
        // Capacity is the value of OtherSettingsData row 1, and the bag counts as full once the
        // count reaches it.
        return SettingModule.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(
            ExcelEnum.OtherSettingsData.otherSettingsID, 1).value <= ItemBagAmount();
    }

    public void ShowAllItem_ToLog()
    {
        // Dumps the whole item list as JSON for debugging.
        Debug.Log(JsonConvert.SerializeObject(m_ItemList));
    }

    public bool IsExistCanComposeRoleShred()
    {
        return false;
    }

    public GeneralObjClass GetChangeItem(Item iSelectedSelfItemBox)
    {
        GeneralObjClass _generalObjClass = new GeneralObjClass();
        // Each change row for this box becomes one candidate. Items use maxAmount, equipment
        // always gets count 1, and IDs that match none of the three kinds are skipped.
        List<ItemChangeData> _itemChangeList =
            Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ItemChangeData>>(ExcelEnum.ItemChangeData.fromItemID, iSelectedSelfItemBox.itemID, true);
        for (int i = 0; i < _itemChangeList.Count; i++)
        {
            ItemChangeData _itemChange = _itemChangeList[i];
            if (ExtendFunction.IsItem(_itemChange.chgToObjID))
            {
                _generalObjClass.itemList.Add(new Item(_itemChange.chgToObjID, _itemChange.maxAmount));
            }
            else if (ExtendFunction.IsEquip(_itemChange.chgToObjID))
            {
                _generalObjClass.equipList.Add(new Equip(_itemChange.chgToObjID, 1));
            }
            else if (ExtendFunction.IsRoleMain(_itemChange.chgToObjID))
            {
                _generalObjClass.roleList.Add(new RoleMain(_itemChange.chgToObjID));
            }
        }
        return _generalObjClass;
    }

    public List<Item> GetCanSellItems()
    {
        // Copies into a new list, so sorting it leaves m_ItemList unchanged.
        return new List<Item>(m_ItemList.Where(iItem => iItem.IsCanSell && iItem.amount > 0));
    }

    public bool IsExistCanOpenItem()
    {
        return GetItems(eItemUseType.open,eItemUseType.SelectedSelf).Count > 0;
    }

    public bool IsExistCanComposeBook()
    {
        // After sorting, composable books come first, so if the first one cannot be composed none
        // can.
        List<Item> List_ComposeBook = GetItems(eItemUseType.composebooks);
        if (List_ComposeBook.Count > 0)
        {
            SortComposebooks(List_ComposeBook);
            return IsCompose_Item(List_ComposeBook[0]);
        }
        return false;
    }

    public bool IsExistCanComposeEquipShred()
    {
        // Same first-element check as above, using the piece ordering.
        List<Item> List_WeaponPieces = GetItems(eItemUseType.pieces);
        if (List_WeaponPieces.Count > 0)
        {
            SortEquipAndRoleShred(List_WeaponPieces);
            return IsCompose_Item(List_WeaponPieces[0]);
        }
        return false;
    }

    bool IsExistCanComposeItem()
    {
        // Books and pieces are sorted together so that a single check of the first element answers
        // for both kinds.
        List<Item> List_CanComposeItem = GetItems(eItemUseType.composebooks, eItemUseType.pieces);
        if(List_CanComposeItem.Count > 0)
        {
            SortComposebooksAndPieces(List_CanComposeItem);
            return IsCompose_Item(List_CanComposeItem[0]);
        }
        return false;
	}

    public bool IsRedDot_Homebackpack()
    {
        return IsExistCanOpenItem() || IsExistCanComposeItem();
    }

    public bool IsRedDot_HomeCharacterGrowth()
    {
        return IsExistCanComposeRoleShred();
    }
}

//道具來源
public class MaterialGetInfoModule : DataModuleBase
{
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    public List<StageSectionData> GetUseStageSectionDataList(int iMaterialId)
    {
        // Matches sections whose chgToObjID is the material ID.
        return Singleton<SettingsModule>.Ins.GetSettingsData<StageSectionData>().FindAll(delegate(StageSectionData iData) { return iData.chgToObjID == iMaterialId; });
    }

    /// <summary>
    /// Calls back with iStoreID when the store offers the material, or -1 otherwise. An empty
    /// cached product list triggers a network request and the answer comes later; otherwise the
    /// callback runs before this method returns.
    /// </summary>
    public void GetUseStoreTypeData(int iStoreID, int iMaterialId, Action<int> iCallBack)
    {
        StoreModule _storeModule = Singleton<StoreModule>.Ins;
        int _storeID = -1;
        if (_storeModule.GetStoreTypeProductList(iStoreID).Count <= 0)
        {
            Singleton<StoreNetWorkModule>.Ins.RequestStoreProductList(iStoreID, delegate
            {
                _storeID = _storeModule.GetItemInStoreCount(iStoreID, iMaterialId) > 0 ? iStoreID : -1;
                if (iCallBack != null)
                {
                    iCallBack(_storeID);
                }
            }, null);
        }
        else
        {
            _storeID = _storeModule.GetItemInStoreCount(iStoreID, iMaterialId) > 0 ? iStoreID : -1;
            if (iCallBack != null)
            {
                iCallBack(_storeID);
            }
        }
    }

    /// <summary>
    /// Must be driven as a coroutine. It checks each configured store in turn and hands the list of
    /// matching store IDs to the callback once every answer has arrived.
    /// </summary>
    public IEnumerator GetUseStoreTypeDataList(int iMaterialId, Action<List<int>> iStoreIDListCallBack)
    {
        List<int> _storeIDList = new List<int>();
        int _sended = 0;
        int _received = 0;
        var _settingsList = Singleton<StoreModule>.Ins.GetStoreSettingsDataList();
        while (_sended < _settingsList.Count)
        {
            // Waits until the previous request has answered, so at most one store request is
            // outstanding at a time. Cached stores answer at once, so for them this loop does not
            // wait.
            while(_sended != _received)
            {
                yield return null;
            }
            GetUseStoreTypeData(_settingsList[_sended].storeID, iMaterialId, delegate (int _storeID)
            {
                if (_storeID != -1)
                    _storeIDList.Add(_storeID);
                _received++;
            });
            _sended++;
        }
        // Waits for the last request to answer before reporting the list.
        while (_sended != _received)
        {
            yield return null;
        }
        if (iStoreIDListCallBack != null)
        {
            iStoreIDListCallBack(_storeIDList);
        }
    }
}
