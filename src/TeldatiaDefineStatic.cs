/*
 * Exposes global switches and simulated delay times through static properties, while the Awake of
 * this MonoBehaviour sets their backing fields. The fields are static, so every Awake on any
 * instance rewrites them and the last one to run wins. When their random flag is set, the two
 * delay getters draw a new value on each read and store it back. A later read with the flag off
 * returns that stored number.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeldatiaDefineStatic : MonoBehaviour
{//計畫取代 DefineStatic 的所有功能
    
    private static bool m_isiPhoneXMode;
    /// <summary>
    /// Calls ScreenPushInsideDetect on every read; the m_isiPhoneXMode value stored in Awake is not
    /// what this property returns.
    /// </summary>
    public static bool IsiPhoneXMode { get { return (ScreenPushInsideDetect.Is_iPhoneX_ModeDetect());; } }

    private static bool m_isiPadMode;
    public static bool IsiPadMode { get { return (ScreenPushInsideDetect.Is_iPad_ModeDetect()); } }

    private static bool m_TeachingEditMode;
    public static bool TeachingEditMode { get { return (m_TeachingEditMode); } }

    private static bool m_IconID_DebugMode;
    public static bool IconID_DebugMode { get { return (m_IconID_DebugMode); } }

    private static bool m_UI_TextCheckMode;
    public static bool UI_TextCheckMode { get { return (m_UI_TextCheckMode); } }

    /// <summary>
    /// Public and initialised to true, so it reads true before any Awake runs; Awake sets it to
    /// true again.
    /// </summary>
    public static bool m_RunInTeachingMode = true;
    public static bool RunInTeachingMode { get { return (m_RunInTeachingMode); } }

    private static bool m_StageArtTool;
    public static bool StageArtTool { get { return (m_StageArtTool); } set { m_StageArtTool = value; } }
    
    private static bool m_global_PopFrame_Demo;
    public static bool global_PopFrame_Demo { get { return (m_global_PopFrame_Demo); } }

    private static bool m_global_Icon_Demo;
    public static bool global_Icon_Demo { get { return (m_global_Icon_Demo); } }
    
    private void Awake()
    {
        bool _isRD = false;
        // m_RDName is an instance field set by its initialiser before Awake runs, so Contains can
        // be called here. It compares the whole current user name against each listed entry.
        if (m_RDName.Contains(System.Environment.UserName))
        {
            _isRD = true;
        }
        else
        {
            _isRD = false;
        }        

        // Overrides the result of the user-name check, so the branch below takes its else side:
        // both random flags end false and both delays end at zero.
        _isRD = false;
        m_TeachingEditMode = false;
        m_RunInTeachingMode = true;
        m_IconID_DebugMode = false;
        m_UI_TextCheckMode = false;        

        m_isiPhoneXMode = ScreenPushInsideDetect.Is_iPhoneX_ModeDetect();
        m_isiPadMode = ScreenPushInsideDetect.Is_iPad_ModeDetect();

        // m_MaxDelay starts at 0.5f but is set to 0 here. From then on, both Random.Range(0f,
        // m_MaxDelay) and the maximum branch can only give 0.
        m_MaxDelay = 0f;
        if (_isRD)
        {
            m_isRandomNet = true;
            m_isRandomAsset = true;
            m_delaySecNetWork = UnityEngine.Random.Range(0f, m_MaxDelay);
            m_delaySecLoadAsset = UnityEngine.Random.Range(0f, m_MaxDelay);
        }
        else
        {
            m_isRandomNet = false;
            m_isRandomAsset = false;
            m_delaySecNetWork = 0f;
            m_delaySecLoadAsset = 0f;
        }
    }
    
    private List<string> m_RDName = new List<string>(){"dev01", "dev02", "dev03", "dev04", "dev05"};

    private static float m_MaxDelay = 0.5f;
    private static bool m_isRandomNet;
    private static bool m_isRandomAsset;

    private static float m_delaySecNetWork;
    private static float m_delaySecLoadAsset;

    public static float delaySecNetWork
    {
        get
        {
            if (m_isRandomNet)
            {
                // Integer Random.Range excludes its upper bound, so this test is true one time in
                // three, and the inner test splits that case in half. With m_MaxDelay at 0.5, a
                // read gives 0 with chance 1/6, 0.5 with chance 1/6, and a uniform value in
                // between otherwise.
                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        m_delaySecNetWork = 0f;
                    }
                    else
                    {
                        m_delaySecNetWork = m_MaxDelay;
                    }
                }
                else
                {
                    m_delaySecNetWork = UnityEngine.Random.Range(0f, m_MaxDelay);
                }
            }

            return (m_delaySecNetWork);
        }
    }

    public static float delaySecLoadAsset
    {
        get
        {
            // Uses the same draw as delaySecNetWork but keeps it in its own field, so the two
            // delays vary independently.
            if (m_isRandomAsset)
            {
                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        m_delaySecLoadAsset = 0f;
                    }
                    else
                    {
                        m_delaySecLoadAsset = m_MaxDelay;
                    }
                }
                else
                {
                    m_delaySecLoadAsset = UnityEngine.Random.Range(0f, m_MaxDelay);
                }
            }

            return (m_delaySecLoadAsset);
        }
    }
}
