/*
 * Names two constants: allowSymbolID is 0 and allowSymbols is 1.
 */
namespace ExcelEnum
{
     public enum ChatAllowMarkData{
        allowSymbolID,
        allowSymbols,
    }
}
