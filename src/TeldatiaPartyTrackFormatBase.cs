/*
 * ScriptableObject asset holding PartyTrack app ids and keys for each platform; the controller
 * checks and uses the Android pair.
 */
using UnityEngine;

public class TeldatiaPartyTrackFormatBase : ScriptableObject
{
    [Tooltip("專案在PartyTrack建立給Android的ID")]
    public int App_Id_Android;

    [Tooltip("專案在PartyTrack建立給Android的Key")]
    public string Key_Android;

    [Tooltip("專案在PartyTrack建立給iOS的ID")]
    public int App_Id_iOS;

    [Tooltip("專案在PartyTrack建立給iOS的Key")]
    public string Key_iOS;
}
