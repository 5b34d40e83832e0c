/*
 * Holds one draw reward: its quality, item data, kind flags, ID and amount.
 */
using com.teldatia.game.protobuf;

public class DrawResult
{
    public eQualityTypeData eQualityType;

    public ItemClass ItemClz;
    public bool IsRole;
    public bool IsEquip;

    public int ObjID;
    public int Amount;
}
