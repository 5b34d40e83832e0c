/*
 * Names four constants, from roleStoryId at 0 to storyUnlockRequire at 3.
 */
namespace ExcelEnum
{
     public enum RoleStoryData{
        roleStoryId,
        storyParagraph,
        roleStoryText,
        storyUnlockRequire,
    }
}
