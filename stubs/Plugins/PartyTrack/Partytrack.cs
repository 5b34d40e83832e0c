// Stand-in for the Party Track SDK (PartytrackUnityPlugin): no tracking service here; calls are logged and do nothing else.
namespace PartytrackUnityPlugin
{
    public class Partytrack
    {
        public static void openDebugInfo()
        {
        }

        public static void start(int appId, string appKey)
        {
            UnityEngine.Debug.Log("Partytrack not available: start " + appId);
        }

        public static void sendEvent(int eventId)
        {
            UnityEngine.Debug.Log("Partytrack not available: sendEvent " + eventId);
        }

        public static void sendPayment(string itemName, int itemNum, string currency, double price)
        {
            UnityEngine.Debug.Log("Partytrack not available: sendPayment " + itemName);
        }
    }
}
