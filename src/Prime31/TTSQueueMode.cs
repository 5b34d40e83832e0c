/*
 * Two queue modes set by declaration order: Flush is 0 and Add is 1.
 */
namespace Prime31
{
 	public enum TTSQueueMode
	{
		Flush,
		Add
	}
}
