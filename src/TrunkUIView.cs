/*
 * Abstract main UI whose subclasses must handle the default return-path event.
 */
using UnityEngine;

public abstract class TrunkUIView : MainUIBase
{
    public abstract void OnEvent_TrunkUIDefaultReturnPath();
}
