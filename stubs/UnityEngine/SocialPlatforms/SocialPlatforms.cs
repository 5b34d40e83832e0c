// Stand-in for the Unity engine: UnityEngine.SocialPlatforms. The game names the namespace in using directives only and
// uses none of its types; the one interface below gives the namespace its existence.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
    }
}
