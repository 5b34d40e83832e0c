/*
 * Wraps a bag gem built from a server GemClass by copying each property's ID, value and special
 * skill into GemProperties. A shared Empty instance stands for "no gem". Setting loads the
 * GemTypeData row on first use, or a blank row for non-positive IDs, and the name, icon, star rank
 * and unload checks all read from it. Implicit conversions link Gem and GemClass: a gemID above 0
 * becomes a new Gem and anything else becomes Empty, while converting back copies only the serial
 * and type ID.
 */
using com.teldatia.game.protobuf;
using ExcelEnum;
using System.Collections.Generic;
using System;


 
public class Gem : BagGoods
{
    /// <summary>
    /// IsExistGem compares against this instance by reference. Its GemProperties list is never
    /// assigned, so MajorProperty and Name cannot be read from it.
    /// </summary>
    public static Gem Empty = new Gem();
    private GemTypeData m_gemSetting;
    private string m_name;

    public Dictionary<ePropertyTypeData, int> GemValue = new Dictionary<ePropertyTypeData, int>();
    public List<SkillData> GemSkill = new List<SkillData>();
    private Gem()
    {
        TypeID = -1;
    }
    public Gem(GemClass iGem)
    {
        this.TypeID = iGem.gemID;
        this.SerialID = iGem.serialID;
        GemProperties = new List<GemProperty>(5);
        foreach (GemaPropertyClass _property in iGem.property)
        {
            GemProperties.Add(new GemProperty()
            {
                Property = new PropertyType(_property.property_id)
                {
                    Value = _property.value
                },
                SpecialSkill = RPSUtility.Convert.ToGemSkill(_property.skill_id)
            });
        }
    }
    /// <summary>
    /// Chains to the GemClass constructor with serial and gem ID -1, then replaces the property
    /// list with a single None entry so that MajorProperty has a value.
    /// </summary>
    public Gem(int iID):this(new GemClass()
    {
        serialID = -1,
        gemID = -1
    })
    {
        GemProperties = new List<GemProperty>()
        {
            new GemProperty()
            {
                 Property = PropertyType.None
            }
        };
    }

    /// <summary>
    /// Returns without clearing anything when Setting is null. That can happen only for a positive
    /// TypeID whose lookup finds no row.
    /// </summary>
    public void InitNewGemValue()
    {
        if (Setting == null)
        {
            return;
        }

        GemValue = new Dictionary<ePropertyTypeData, int>();
        GemSkill = new List<SkillData>();
    }

    public bool IsExistGem()
    {
        return this != Empty;
    }
    public GemTypeData Setting
    {
        get
        {
            if(m_gemSetting == null)
            {
                m_gemSetting = TypeID > 0 ?
                    Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GemTypeData>(ExcelEnum.GemTypeData.gemTypeID, TypeID) :
                    new GemTypeData();
            }
            return m_gemSetting;
        }
    }

    public int StarRank
    {
        get
        {
            return Setting.starRank;
        }

    }

    public string IconAsset
    {
        get
        {
            return Setting.IconAsset;
        }
    }

    public string Name
    {
        get
        {
            // Cached after the first non-empty result, built from the type's name format and the
            // major property's name.
            if(string.IsNullOrEmpty( m_name))
            {
               m_name = string.Format(Setting.Name_Format, MajorProperty.Name);
            }
            return m_name;
        }
    }
    public int TypeID
    {
        get; private set;
    }
    public int SerialID
    {
        get; private set;
    }

    public List<GemProperty> GemProperties
    {
        get; private set;
    }

    /// <summary>
    /// Always the first entry of GemProperties.
    /// </summary>
    public PropertyType MajorProperty
    {
        get
        {
            return GemProperties[0].Property;
        }
    }

    public bool IsUnloadUseItme()
    {
        return Setting.IsUnloadUseItme();
    }
    public bool IsUnloadUseOneItme(out Item iOut_CostItem)
    {
        return Setting.IsUnloadUseOneItme(out iOut_CostItem);
    }
    public List<PropertyType> ToProperty()
    {
        List<PropertyType> _list = new List<PropertyType>(GemProperties.Count);
        foreach (GemProperty _gemPtyTemp in GemProperties)
        {
            _list.Add(_gemPtyTemp.Property);
        }
        return _list;
    }
    public Item ToItem()
    {
        Item _item = new Item(Setting.itemID.itemID,1);
        _item.SetReplaceName(Name);
        return _item;

    }

    /// <summary>
    /// The converted GemClass carries the serialID the gem was built from.
    /// </summary>
    public static implicit operator GemClass(Gem iGem)
    {
        return new GemClass()
        {
            serialID = iGem.SerialID,
            gemID = iGem.TypeID
        };
    }

    public static implicit operator Gem(GemClass iGemClz)
    {

        return iGemClz.gemID > 0 ? new Gem(iGemClz) : Empty;
    }


    /// <summary>
    /// Both list overloads convert each gem through the implicit operator to GemClass.
    /// </summary>
    public static List<GemClass> GetList_TranslateOf(List<Gem> iListOfGems)
    {
        return GetList_TranslateOf(iListOfGems.ToArray());
    }
    public static List<GemClass> GetList_TranslateOf(Gem[] iListOfGems)
    {
        var _ListTemp = new List<GemClass>();
        foreach (var _gem in iListOfGems)
        {
            _ListTemp.Add(_gem);
        }
        return _ListTemp;
    }
    public static List<Gem> GetList_TranslateOf(List<GemOrderClass> iListOfGems)
    {
        var _ListTemp = new List<Gem>();
        return _ListTemp;
    }

    public string GetStr_NameOfEmbellish()
    {
        return string.Empty;
    }

    public string GetStr_GemstoneLv_withPlus()
    {
        return string.Empty;
    }

    public bool IsSameColor(Gem iGem)
    {
        return Setting.color == iGem.Setting.color;
    }
}
