/*
 * Names five constants, from pvpTrainerID at 0 to trainerTeam at 4.
 */
namespace ExcelEnum
{
     public enum PVPTrainerData{
        pvpTrainerID,
        lowerCPBound,
        trainerLV,
        trainerStar,
        trainerTeam,
    }
}
