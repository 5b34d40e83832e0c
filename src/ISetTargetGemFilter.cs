/// <summary>
/// A gem filter that can be bound to one target gem, returning a filter.
/// </summary>
public interface ISetTargetGemFilter : IGemFilter
{
    IGemFilter TargetGem(Gem iTargetGem);
}
