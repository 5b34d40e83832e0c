/*
 * Holds one player's row in a ranking list, with score and battle power.
 */
using com.teldatia.game.protobuf;

public class YimoRankInfoMember
{
    public int PlayerID;
    public string Name = string.Empty;
    public int Ranking;
    public IconClass Icon;
    public int BattlePower;
    public int Score;
}
