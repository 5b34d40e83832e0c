/*
 * Names fourteen int constants in declaration order: unlockToLV2 through unlockToLV5 are 5 to 8,
 * and astrPropertyIDLV1 through astrPropertyIDLV5 are 9 to 13.
 */
namespace ExcelEnum
{
     public enum AstrolabeData{
        astrolabeID,
        name,
        layout,
        colorSetOfAstrolabe,
        description,
        unlockToLV2,
        unlockToLV3,
        unlockToLV4,
        unlockToLV5,
        astrPropertyIDLV1,
        astrPropertyIDLV2,
        astrPropertyIDLV3,
        astrPropertyIDLV4,
        astrPropertyIDLV5,
    }
}
