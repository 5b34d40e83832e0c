/*
 * Names five constants; the three string members str, str_jp and str_asia take the values 2 to 4.
 */
namespace ExcelEnum
{
     public enum OtherSettingsData{
        otherSettingsID,
        value,
        str,
        str_jp,
        str_asia,
    }
}
