using UnityEngine;

public class SetLogoManager : MonoBehaviour
{
    [Tooltip("TeldatiaLogo")]
    public GameObject TeldatiaLogo;
    [Tooltip("AsiaLogo")]
    public GameObject AsiaLogo;
    [Tooltip("Vector")]
    public GameObject VectorLogo;

    /// <summary>
    /// At most one edition logo is shown, and the Jp check wins if both flags are set. With neither
    /// flag set, TeldatiaLogo moves up 10 units.
    /// </summary>
    void Awake()
    {
        AsiaLogo.SetActive(false);
        VectorLogo.SetActive(false);

        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            VectorLogo.SetActive(true);
        }
        else if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            AsiaLogo.SetActive(true);
        }
        else
        {
            TeldatiaLogo.transform.localPosition = new Vector3(0, 10, 0);
        }
    }
}
