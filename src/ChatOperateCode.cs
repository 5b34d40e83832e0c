/// <summary>
/// GetRankListPacket.actionType of the alliance ranking, which RankingModule sends as eRankType.
/// </summary>
public enum ChatOperateCode
{
    AllianceRank = eRankType.Alliance,
}
