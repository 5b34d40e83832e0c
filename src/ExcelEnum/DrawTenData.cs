/*
 * Names four constants: sortID is 0, objectPersent 1, objectID 2 and amount 3.
 */
namespace ExcelEnum
{
     public enum DrawTenData{
        sortID,
        objectPersent,
        objectID,
        amount,
    }
}
