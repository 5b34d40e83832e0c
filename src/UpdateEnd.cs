/*
 * Does no work of its own and passes straight to NextTask, without checking Error.
 */
using UnityEngine;

public class UpdateEnd : TordaRixUpdatesTask
{
    public UpdateEnd(TordaRixUpdatesTask iNextTask) : base(iNextTask) { }

    protected override void Work()
    {
        NextTask();
    }
}
