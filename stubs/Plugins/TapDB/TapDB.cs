// Stand-in for the TapDB analytics SDK: no analytics service here, so every call is logged and does nothing else.
public class TapDB
{
    public static void onStart(string appId, string channel, string version, bool isDebug)
    {
        UnityEngine.Debug.Log("TapDB not available: onStart " + appId);
    }

    public static void onChargeRequest(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment)
    {
        UnityEngine.Debug.Log("TapDB not available: onChargeRequest " + orderId);
    }

    public static void onChargeSuccess(string orderId)
    {
        UnityEngine.Debug.Log("TapDB not available: onChargeSuccess " + orderId);
    }

    public static void onChargeFail(string orderId, string reason)
    {
        UnityEngine.Debug.Log("TapDB not available: onChargeFail " + orderId);
    }
}
