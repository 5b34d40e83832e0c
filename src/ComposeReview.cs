/// <summary>
/// One entry of the compose screen's icon list: a recipe (ComposeResult) or an owned object that
/// can stand in for a recipe's material. The list shows ToReview() and its red dot; in replace
/// mode the selection is kept on ToBagObj().
/// </summary>
public abstract class ComposeReview
{
    public abstract PreviewModule.PreviewBase ToReview();

    public abstract bool IsRedDot();

    public BagGoods ToBagObj()
    {
        return ToReview().ToGameSupply<BagGoods>();
    }
}
