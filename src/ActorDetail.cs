/// <summary>
/// How one actor shows on a story line: who (RoleInfoData id), on which side, its dynamic
/// (StoryEnum.eDynamic value) and its brightness.
/// </summary>
public class ActorDetail
{
    public int RoleID;
    public StoryEnum.eDirect Direct;
    public int Dynamic;
    public StoryEnum.eBrightness eBrightness;
}
