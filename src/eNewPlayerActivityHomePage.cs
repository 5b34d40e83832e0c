/// <summary>
/// IDs in the login reply's noob_CloseId list (home page buttons of the new player activities that
/// are closed). Home_UIView checks the deposit button with 41, the new IAP system ID.
/// </summary>
public enum eNewPlayerActivityHomePage
{
    Deposit = eSystemIDData.NewIAP,
}
