/// <summary>
/// Stand-in for the wrapper of the Adjust attribution SDK (JP and Asia editions). The SDK is not in
/// this build, so IsAdjustExist is false and the tracking calls do nothing.
/// </summary>
public static class AdjustManager
{
    public static bool IsAdjustExist
    {
        get { return false; }
    }

    public static void StartAdjust()
    {
    }

    public static void TrackPurchase(string iProductName, double iPrice, string iCurrency)
    {
    }

    public static void TrackEvent(string iEventName)
    {
    }
}
