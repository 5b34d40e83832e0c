/*
 * Names two constants, roleZodiacID as 0 and zodiacName as 1.
 */
namespace ExcelEnum
{
     public enum RoleZodiacData{
        roleZodiacID,
        zodiacName,
    }
}
