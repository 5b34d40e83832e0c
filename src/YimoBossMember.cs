/*
 * Groups a boss's data with its part entries, and each part exposes its HP rate as a fraction of
 * 10000.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;

public class YimoBossMember
{
    public YimoBossData BossData;
    public List<YimoBossPartMember> BossPartData = new List<YimoBossPartMember>();
}

public class YimoBossPartMember
{
    public YimoPartData PartData;
    public YimoBossPartDataClass PartClass;
    private float mYimoHpRate = -1f;
    public int DefYimoHpRate = 10000;
    public float YimoHpRate
    {
        get
        {
            if (mYimoHpRate < 0)
            {
                // Computed once and cached, so 7500 gives 0.75 and later changes to DefYimoHpRate
                // are not seen.
                mYimoHpRate = DefYimoHpRate / 10000f;
            }
            return mYimoHpRate;
        }
    }
}
