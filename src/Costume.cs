/*
 * Holds one costume's settings id, serial id and state, and loads its settings row by that id the
 * first time CostumesDataSetting is read, caching it for every later read. GetCostumeProperty,
 * GetSaleCost, GetSaleItem and GetRoleMain all read from that cached row. GetUnlockQuality and
 * GetRoleMain hand the work to other modules. Only GetCostumeProperty checks that the row exists;
 * the other readers need the lookup to have succeeded.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using com.teldatia.game.protobuf;

public class Costume
{
    private CostumesData m_CostumeSettings;
    private int m_numberSerialID;
    private eCostumeState m_costumeState;

    /// <summary>
    /// Settings are not loaded here but on first read of CostumesDataSetting.
    /// </summary>
    public Costume(int icostumeid, int icostumeSid, eCostumeState iState)
    {
        this.costumeID = icostumeid;
        this.costumeSID = icostumeSid;
        this.costumeState = iState;
    }
    /// <summary>
    /// When the lookup fails it logs and returns null, and the next read repeats the lookup.
    /// </summary>
    public CostumesData CostumesDataSetting
    {
        get
        {
            if (m_CostumeSettings==null)
            {
                // The row is cached against costumeID, which is set only in the constructor, so a
                // cached row always matches this costume.
                m_CostumeSettings = SettingsModule.Ins.GetSettingsObj_ByPrimaryKey<CostumesData>
                (ExcelEnum.CostumesData.costumesID,this.costumeID);
                if (m_CostumeSettings == null)
                {
                    Debug.LogError("CostumesData物件的欄位CostumeSetting是null,  CostumeID = " + costumeID);
                }
            }
            return m_CostumeSettings;
        }
    }
    /// <summary>
    /// Adds only the slots whose type is set, in slot order 1 to 4; returns an empty list when
    /// settings are missing.
    /// </summary>
    public List<PropertyType> GetCostumeProperty()
    {
        List<PropertyType> list_Property = new List<PropertyType>();
        // Reading the property here runs the lookup, so once this check passes the code below can
        // read the field directly.
        if (CostumesDataSetting == null)
        {
            return list_Property;
        }
        if (m_CostumeSettings.propertyID.property1Type != null)
        {
            list_Property.Add(new PropertyType(m_CostumeSettings.propertyID.property1Type)
            {
                Value = m_CostumeSettings.propertyID.property1Base
            });
        }
        if (m_CostumeSettings.propertyID.property2Type != null)
        {
            list_Property.Add(new PropertyType(m_CostumeSettings.propertyID.property2Type)
            {
                Value = m_CostumeSettings.propertyID.property2Base
            });
        }
        if (m_CostumeSettings.propertyID.property3Type != null)
        {
            list_Property.Add(new PropertyType(m_CostumeSettings.propertyID.property3Type)
            {
                Value = m_CostumeSettings.propertyID.property3Base
            });
        }
        if (m_CostumeSettings.propertyID.property4Type != null)
        {
            list_Property.Add(new PropertyType(m_CostumeSettings.propertyID.property4Type)
            {
                Value = m_CostumeSettings.propertyID.property4Base
            });
        }
        return list_Property;
    }

    /// <summary>
    /// Sales types 1 and 3 use price and currency slot 1, every other type uses slot 0; GetSaleItem
    /// must keep the same mapping.
    /// </summary>
    public int GetSaleCost()
    {
        switch (CostumesDataSetting.productSalesType)
        {
            // Types 1 and 3 share slot 1. For example, type 2 falls to the default and costs
            // unlockPrice0.
            case 1:
            case 3:
                return CostumesDataSetting.unlockPrice1;
            default:
                return CostumesDataSetting.unlockPrice0;
        }
    }
    public Item GetSaleItem()
    {
        switch (CostumesDataSetting.productSalesType)
        {
            case 1:
            case 3:
                // This returns the currency item, not the amount, so pair it with GetSaleCost to
                // get a full price.
                return ItemModule.Ins.GetItem(CostumesDataSetting.unlockCredit1);
            default:
                return ItemModule.Ins.GetItem(CostumesDataSetting.unlockCredit0);
        }
    }

    public int costumeID { get; private set; }
    /// <summary>
    /// Unlike costumeID, the serial id has a public setter. It can change after construction while
    /// the settings stay tied to costumeID.
    /// </summary>
    public int costumeSID
    {
        get { return this.m_numberSerialID; }
        set { this.m_numberSerialID = value; }
    }

    public eCostumeState costumeState
    {
        get { return this.m_costumeState; }
        set { this.m_costumeState = value; }
    }

    public int GetUnlockQuality()
    {
        return CostumeModule.Ins.GetUnlockCostumeQuality(this);
    }

    public RoleMain GetRoleMain() {
        // The role is found through the row's belongRoleInfo, so the settings lookup must succeed
        // first.
        return RoleMainModule.Ins.GetRoleByInfoID(CostumesDataSetting.belongRoleInfo);
    }
}
