/*
 * Starts the PartyTrack SDK from a settings asset and forwards purchase and custom events to it
 * through static helpers. Awake may replace the settings with hard-coded values, Start records the
 * instance and runs InitSettings, and SetSettings can rerun that check later. The static SendEvnet
 * and SendPurchaseEvent do nothing until an instance exists with isEnable still true. They also
 * write the shared debug_message, which OnGUI shows when IsGUITest is on.
 */
using UnityEngine;
using PartytrackUnityPlugin;

public class TeldatiaPartyTrackController : MonoBehaviour
{
    [Tooltip("是否使用客制化程式設定參數")]
    public bool IsUseCustomization;

    [Tooltip("設定參數檔案")]
    public TeldatiaPartyTrackFormatBase settings;

    [Tooltip("是否可以使用")]
    public bool isEnable = false;

    [Tooltip("測試選項開啟")]
    public bool IsGUITest = false;

    private static TeldatiaPartyTrackController inst = null;
    string debug_event = string.Empty;
    static string debug_message = string.Empty;

    void Awake()
    {
        if (IsUseCustomization)
        {
            settings = new TeldatiaPartyTrackFormatBase();
            settings.App_Id_Android = 8537;
            settings.Key_Android = "YOUR_PARTYTRACK_ANDROID_KEY";
            settings.App_Id_iOS = 8536;
            settings.Key_iOS = "YOUR_PARTYTRACK_IOS_KEY";
        }
    }

    void Start()
    {
        inst = this;

        InitSettings();
    }

    public void SetSettings(TeldatiaPartyTrackFormatBase settingsParam)
    {
        settings = settingsParam;
        InitSettings();
    }

    void InitSettings()
    {
        // isEnable acts as an opt-in: if it starts false, the SDK is never started. If it is true
        // but settings is null, the Android id is 0 or the Android key is empty, it is switched
        // off and an error is logged.
        if (isEnable)
        {
            if (settings != null &&
                settings.App_Id_Android != 0 &&
                settings.Key_Android != string.Empty)
                isEnable = true;
            else
            {
                Debug.LogError("PartyTrack 設定有誤");
                isEnable = false;
                return;
            }
        }

        if (isEnable == false)
            return;

        if (IsGUITest)
            Partytrack.openDebugInfo();

        // Only the Android id and key are passed to Partytrack.start.
        Partytrack.start(settings.App_Id_Android, settings.Key_Android);
    }

    void OnGUI()
    {
        if (IsGUITest == false) return;

        GUILayout.BeginVertical();

        GUILayout.Label(debug_message);
        GUILayout.Space(30);
        if (GUILayout.Button("付費測試", GUILayout.Width(100), GUILayout.Height(100)))
            SendPurchaseEvent("teldatia.gp.t12k_00045", "TWD", 30);

        // The text field accepts at most 5 characters. The event button parses it as an int and
        // shows a prompt instead when parsing fails.
        debug_event = GUILayout.TextField(debug_event, 5, GUILayout.Width(200), GUILayout.Height(100));
        if (GUILayout.Button("一般事件測試", GUILayout.Width(100), GUILayout.Height(100)))
        {
            int eventId;
            if (int.TryParse(debug_event, out eventId))
                SendEvnet(eventId);
            else
                debug_message = "請輸入事件ID";
        }
        GUILayout.EndVertical();
    }

    void SendEvent(int eventId)
    {
        Partytrack.sendEvent(eventId);
    }

    public static void SendEvnet(int eventId)
    {
        if (inst == null ||
            inst.isEnable == false) return;

        debug_message = "PC Test PartyTrack Event: " + eventId;

        inst.SendEvent(eventId);
    }

    void SendPurchaseEvent(string productName, int count, string currency, double price)
    {
        Partytrack.sendPayment(productName, count, currency, price);
    }

    public static void SendPurchaseEvent(string productName, string currency, double price)
    {
        if (inst == null ||
            inst.isEnable == false) return;

        debug_message = "PC Test PartyTrack Purchase: " + productName + ", " + currency + ", " + price;

        // Purchases sent through this path always carry a count of 1.
        inst.SendPurchaseEvent(productName, 1, currency, price);
    }
}
