// Stands in for the SWP time-scale plugin's namespace, which ActorController.cs imports (`using SWP;`); the
// project's copies of the plugin's classes are in the global namespace, where all their callers find them.
namespace SWP
{
}
