/*
 * Declares one constant, timeSlotID, with implicit value 0.
 */
namespace ExcelEnum
{
     public enum BBQData{
        timeSlotID,
    }
}
