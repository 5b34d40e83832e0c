/*
 * Names five constants, from libraryID at 0 to libraryreward at 4.
 */
namespace ExcelEnum
{
     public enum RoleLibraryRewardData{
        libraryID,
        libraryType,
        count,
        libraryText,
        libraryreward,
    }
}
