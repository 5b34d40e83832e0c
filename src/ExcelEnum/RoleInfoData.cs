/*
 * Names fifty-nine int constants numbered 0 to 58 in declaration order; inserting a member
 * renumbers every member below it.
 */
namespace ExcelEnum
{
     public enum RoleInfoData{
        roleID,
        name,
        story,
        jobType,
        starPlusGroup,
        race,
        sex,
        attributeType,
        roleAttributeType,
        qualityState,
        roleTip,
        bodySize,
        roleShred,
        initialStar,
        initialRoleMainID,
        battlePosition,
        atkRange,
        moveSpeed,
        atkSpeed,
        /// <summary>
        /// The fourteen _per members run from 19 here to ccTimeRes_per at 32.
        /// </summary>
        hit_per,
        ddg_per,
        crit_per,
        critDmg_per,
        blk_per,
        blkRdc_per,
        hpRcv_per,
        mpRcv_per,
        healAmp_per,
        manaAmp_per,
        ccRes_per,
        atkHaste_per,
        cdHaste_per,
        ccTimeRes_per,
        skillOpenID,
        skillGroup,
        skillVfxGroup,
        phase2Trigger,
        p2TriggerCount,
        p2skillGroup,
        p2skillVfxGroup,
        roleZodiacID,
        /// <summary>
        /// Each roleDestinyIDN equals N+40, so the six members take the values 41 to 46.
        /// </summary>
        roleDestinyID1,
        roleDestinyID2,
        roleDestinyID3,
        roleDestinyID4,
        roleDestinyID5,
        roleDestinyID6,
        trainingAction,
        roleSort,
        dir,
        /// <summary>
        /// The icon pairs alternate quality then asset: iconN_begineUsedQuality is 2N+48 and
        /// iconN_AssetId is 2N+49, so icon3_AssetId is 55.
        /// </summary>
        icon1_begineUsedQuality,
        icon1_AssetId,
        icon2_begineUsedQuality,
        icon2_AssetId,
        icon3_begineUsedQuality,
        icon3_AssetId,
        cvState,
        cg_assetId,
        cgRoot_AssetId,
    }
}
