/*
 * Names two constants, roleLibraryID as 0 and roleID as 1.
 */
namespace ExcelEnum
{
     public enum RoleLibraryData{
        roleLibraryID,
        roleID,
    }
}
