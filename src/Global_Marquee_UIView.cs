/*
 * Shows a one-line scrolling marquee and a separate world-boss notice box, both driven through
 * OnUIMessage. Start caches the child objects by name into arrays indexed by the private enums,
 * reads the scroll speed from settings, records where the text starts, and hides everything.
 * ShowMsg either scrolls a message once through ShowNormalMarqueeMsg, or, with a count above 1,
 * hands it to ShowRepeatMarquee, which restarts that scroll every 10 seconds. The scroll coroutine
 * slides the text left each frame until its right edge passes the mask's left edge, then resets
 * it. The world-boss box only has its text set, and is shown or hidden by message or by its
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.EventSystems;
using ExcelEnum;

public class Global_Marquee_UIView : MainUIBase
{
    /// <summary>
    /// Values from 0 up index MarqueeGO, so their order must match the names in MarqueeText.
    /// </summary>
    private enum eMarqueeGOType
    {
        None = -1,
        Global_MarqueeBOX,
        Image,
        ImageMask,
        Text,
        MAX
    }
    private enum eMarqueeWBType
    {
        None = -1,
        WB_MarqueeBOX,
        WB_Text,
        Btn,
        MAX
    }
    public enum eMarqueeType
    {
        None = -1,
        Open,
        Close,
        ShowMsg,
        OpenWorldBoss,
        CloseWorldBoss,
        ShowMsgWorldBoss,
        MAX
    }
    private string[] MarqueeText = new string[] {
        "Global_MarqueeBOX",
        "Image",
        "ImageMask",
        "Text"
    };
    /// <summary>
    /// Position i must match eMarqueeWBType value i, because GetGOs fills MarqueeWBGO in this
    /// order.
    /// </summary>
    private string[] MarqueeWBText = new string[]{
        "WB_MarqueeBOX",
        "WB_Text",
        "Btn"
    };
    /// <summary>
    /// Keeping the running scroll lets a new message stop it, so two loops never move the same
    /// text.
    /// </summary>
    private Coroutine marqueeCoroutine;
    private Coroutine repeatCoroutine;

    private GameObject[] MarqueeGO;

    private GameObject[] MarqueeWBGO;
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {

    }

    public override void OnCreateUISend(params object[] iObject)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {

    }

    public override void OnEscKeyCalled()
    {

    }

    public override void OnUIMessage(params object[] iObject)
    {
        // iObject[0] selects the action; ShowMsg and ShowMsgWorldBoss also read the message string
        // from iObject[1].
        switch ((eMarqueeType)iObject[0])
        {
            case eMarqueeType.Open:
                Debug.Log("eMarqueeType.Open");
                MarqueeGO[(int)eMarqueeGOType.Global_MarqueeBOX].SetActive(true);
                break;
            case eMarqueeType.Close:
                Debug.Log("eMarqueeType.Close");
                MarqueeGO[(int)eMarqueeGOType.Global_MarqueeBOX].SetActive(false);
                break;
            case eMarqueeType.ShowMsg:
                string _msg = (string)iObject[1];
                if (string.IsNullOrEmpty(_msg)) return;

                // The optional third argument is the repeat count. For example, a count of 3 shows
                // the message at 0, 10 and 20 seconds.
                int _count = iObject.Length >= 3 ? (int)iObject[2] : 1;

                if (_count > 1)
                {
                    // A new repeated message replaces the running repeat loop, because repeatCount
                    // and repeatMsg are shared fields.
                    if (repeatCoroutine != null)
                    {
                        StopCoroutine(repeatCoroutine);
                    }

                    repeatCount = _count;
                    repeatMsg = _msg;
                    repeatCoroutine = StartCoroutine(ShowRepeatMarquee());
                }
                else
                {
                    // Counts of 1, 0 or below all show the message once.
                    ShowNormalMarqueeMsg(_msg);
                }
                break;
            case eMarqueeType.OpenWorldBoss:
                Debug.Log("eMarqueeType.OpenWorldBoss");
                // This only clears the world-boss text. It does not make the box visible.
                InitWB_Marquee();
                break;
            case eMarqueeType.CloseWorldBoss:
                MarqueeWBGO[(int)eMarqueeWBType.WB_MarqueeBOX].SetActive(false);
                break;
            case eMarqueeType.ShowMsgWorldBoss:
                string _WB_Msg = (string)iObject[1];
                if (string.IsNullOrEmpty(_WB_Msg)) return;
                Debug.Log("eMarqueeType.ShowMsgWorldBoss");
                InitWB_Marquee();
                SetWB_MarqueeText(_WB_Msg);

                MarqueeWBGO[(int)eMarqueeWBType.WB_MarqueeBOX].SetActive(true);
                break;
            default:
                break;
        }
    }

    private void ShowNormalMarqueeMsg(string _msg)
    {
        Debug.Log("eMarqueeType.ShowMsg");
        // InitMarqueeLocation clears the text, so SetMarquee must come after it.
        if (marqueeCoroutine != null) StopCoroutine(marqueeCoroutine);

        InitMarqueeLocation();

        SetMarquee(_msg);

        marqueeCoroutine = StartCoroutine(StartShowMarqueeMsg());
    }

    private IEnumerator StartShowMarqueeMsg()
    {
        MarqueeGO[(int)eMarqueeGOType.Text].SetActive(true);
        MarqueeGO[(int)eMarqueeGOType.Image].SetActive(true);
        MarqueeGO[(int)eMarqueeGOType.ImageMask].SetActive(true);

        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right. The loop therefore
        // compares the text's right edge (_rect[2]) with the mask's left edge (_showRect[1]).
        Vector3[] _showRect = new Vector3[4];
        MarqueeGO[(int)eMarqueeGOType.ImageMask].GetComponent<RectTransform>().GetWorldCorners(_showRect);

        RectTransform textObj = MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>();
        Vector3[] _rect = new Vector3[4];
        textObj.GetWorldCorners(_rect);

        // Unscaled time keeps the text moving while Time.timeScale is 0. For example, with
        // m_MoveDistance 100 and a 0.02 s frame, the text moves 2 units left.
        float _lastMoveTime = Time.unscaledTime;
        float _deltaTime = 0.0f;
        while (_rect[2].x > _showRect[1].x)
        {
            _deltaTime = Time.unscaledTime - _lastMoveTime;
            MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>().localPosition = new Vector3(MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>().localPosition.x - m_MoveDistance * _deltaTime, MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>().localPosition.y);

            _lastMoveTime = Time.unscaledTime;

            yield return null;
            // Corners are read again after the yield so the test sees this frame's position.
            textObj.GetWorldCorners(_rect);
        }
        InitMarqueeLocation();
    }

    /// <summary>
    /// Puts the text back at m_StartLine with no text, and hides the text, image and mask until the
    /// next scroll turns them on.
    /// </summary>
    private void InitMarqueeLocation()
    {
        SetMarquee(string.Empty);
        MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>().localPosition = new Vector3(m_StartLine, MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>().localPosition.y);

        MarqueeGO[(int)eMarqueeGOType.Text].SetActive(false);
        MarqueeGO[(int)eMarqueeGOType.Image].SetActive(false);
        MarqueeGO[(int)eMarqueeGOType.ImageMask].SetActive(false);
    }

    private void SetMarquee(string iMsg)
    {
        MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<Text>().text = iMsg;
    }

    private void InitWB_Marquee()
    {
        SetWB_MarqueeText(string.Empty);
    }

    private void SetWB_MarqueeText(string iInfoText)
    {
        MarqueeWBGO[(int)eMarqueeWBType.WB_Text].GetComponent<Text>().text = iInfoText;
    }

    private string repeatMsg;
    private int repeatCount;
    private const float repeatSecond = 10;
    /// <summary>
    /// Being a do-while, it shows the message at least once. With repeatCount 2 it shows, waits 10
    /// s, shows again, then waits 10 s more before ending.
    /// </summary>
    private IEnumerator ShowRepeatMarquee()
    {
        do
        {
            ShowNormalMarqueeMsg(repeatMsg);

            repeatCount--;
            yield return new WaitForSeconds(repeatSecond);

        } while (repeatCount > 0);
    }

    private float m_MoveSpeed;
    /// <summary>
    /// Used as units per second, because it is multiplied by elapsed seconds in
    /// StartShowMarqueeMsg.
    /// </summary>
    public float m_MoveDistance;
    private float m_StartLine;
    // Use this for initialization
    void Start()
    {
        MarqueeGO = GetGOs(MarqueeText);

        // The speed comes from the OtherSettingsData row whose key is 93.
        m_MoveDistance = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 93).value;

        UIInitEnd();

        Vector3[] _rect = new Vector3[4];
        MarqueeGO[(int)eMarqueeGOType.ImageMask].GetComponent<RectTransform>().GetWorldCorners(_rect);
        // The text's position in the prefab becomes the reset point that InitMarqueeLocation
        // returns to.
        m_StartLine = MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<RectTransform>().localPosition.x;

        MarqueeWBGO = GetGOs(MarqueeWBText);

        InitWB_Marquee();

        // The custom value 0 is unused. A click plays the sound and hides only the world-boss box.
        MarqueeWBGO[(int)eMarqueeWBType.Btn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(0, (ibool, iID) =>
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            MarqueeWBGO[(int)eMarqueeWBType.WB_MarqueeBOX].SetActive(false);
        });

        // Preferred-size fitting makes the text's width follow the message length, so the scroll
        // ends when the whole message has passed.
        ContentSizeFitter _csf = MarqueeGO[(int)eMarqueeGOType.Text].GetComponent<ContentSizeFitter>();
        if (_csf == null)
        {
            _csf = MarqueeGO[(int)eMarqueeGOType.Text].AddComponent<ContentSizeFitter>();
            _csf.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        }

        InitMarqueeLocation();
    }

    void OnDestroy()
    {
        // Stops the scroll and the repeat loop, so neither touches objects after destruction.
        StopAllCoroutines();
    }
}
