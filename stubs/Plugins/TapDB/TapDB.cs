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

    // The user type and sex enums (TGTUserType, TGTUserSex) are the game's own, so they come in as System.Enum.
    public static void setUser(string userId, System.Enum userType, System.Enum userSex, int age, string userName)
    {
        UnityEngine.Debug.Log("TapDB not available: setUser " + userId + " " + userType + " " + userSex + " " + age + " " + userName);
    }

    public static void setServer(string server)
    {
        UnityEngine.Debug.Log("TapDB not available: setServer " + server);
    }

    public static void setLevel(int level)
    {
        UnityEngine.Debug.Log("TapDB not available: setLevel " + level);
    }
}
