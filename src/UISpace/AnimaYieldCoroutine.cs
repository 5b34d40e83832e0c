/*
 * Stores the AnimationState passed to its constructor and exposes a Current property returning
 * null.
 */
namespace UISpace
{
    internal class AnimaYieldCoroutine
    {
        public AnimaYieldCoroutine(UnityEngine.AnimationState iState)
        {
            State = iState;
        }
        private UnityEngine.AnimationState State { get; set; }

        public object Current
        {
            get { return null; }
        }
    }


}
