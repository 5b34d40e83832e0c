/*
 * Shows splash objects one at a time, each for its time in splashTimeList, skipping entries
 * flagged in splashDisabledList, then loads nextSceneName. The three arrays are read with the same
 * index, so their lengths must match. Any key press ends the sequence at once. Unless a Jp or Asia
 * edition flag is set, the scene load waits for the permission flow.
 */
using UnityEngine;

public class SplashSceneManager : MonoBehaviour
{
    [SerializeField]
    public GameObject[] splashList;
    public float[] splashTimeList;
    public bool[] splashDisabledList;
    [Tooltip("最後一個Splash是否要關閉")]
    public bool isInactiveLastSplash;
    public string nextSceneName;
    [Tooltip("詢問權限視窗")]
    public AskPermissionManager askPermissionManager;


    private string write_permission = "android.permission.WRITE_EXTERNAL_STORAGE";
    /// <summary>
    /// -1 means the sequence is finished; Start calls Next to reach the first enabled entry.
    /// </summary>
    int index = -1;

    void Start()
    {
        Next();
        for (int i = 0; i < splashList.Length; i++)
        {
            splashList[i].SetActive(i == index);
        }
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            Skip();
        }

        if (index < 0)
        {
            // Disabling stops Update, so the scene load or permission request happens only once.
            enabled = false;

            if (RPS_ProjectSettings.isVersion_JpOnlyJ ||
                RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                Application.LoadLevel(nextSceneName);
            }
            else
            {
                AskPermission();
            }
            return;
        }
        else
        {
            // Counts the stored time down in place and clamps it at 0. Example: 2.0 with 0.5 s
            // frames reaches 0 on the fourth frame.
            splashTimeList[index] = Mathf.Max(splashTimeList[index] - Time.deltaTime, 0);
            if (splashTimeList[index] <= 0)
            {
                int old = index;
                Next();
                if (index > -1)
                {
                    splashList[old].SetActive(false);
                    splashList[index].SetActive(true);
                }
                else
                {
                    if (isInactiveLastSplash)
                        splashList[old].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Steps past disabled entries and sets -1 at the end. Example: with three entries and entry 2
    /// disabled, index 1 moves to -1.
    /// </summary>
    void Next()
    {
        while (++index < splashList.Length && splashDisabledList[index]) ;
        if (index >= splashList.Length)
            index = -1;
    }

    void Skip()
    {
        index = -1;
    }

    /// <summary>
    /// 詢問權限
    /// </summary>
    void AskPermission()
    {
        if (askPermissionManager == null)
        {
            Application.LoadLevel(nextSceneName);
        }
        else
        {
            askPermissionManager.AskPermission(() =>
            {
                Application.LoadLevel(nextSceneName);
            });
        }
    }
}
