/*
 * Holds a property type with base and enhancement values; IsSameProperty matches propertyTypeId
 * against an ePropertyTypeData's integer value.
 */
using System;


public class EquipPropertyBuff
{
    public PropertyTypeData PropertyData;
    public int BaseValue;//素質
    public int StrenValue;//強化值
    public EquipPropertyBuff() { }

    public bool IsSameProperty(ePropertyTypeData iePropertyTypeData)
    {
        return PropertyData.propertyTypeId.Equals((int)iePropertyTypeData);
    }
}
