/*
 * Shared base for UI view components. It signals that initialization is complete once, through an
 * outward callback. It finds child objects by name or path through a per-view cache handed to a
 * utility lookup. It wraps settings-table text, hint, sound and image-fill helpers from singleton
 * modules. It builds return and home buttons by cloning templates from a global UI view and
 * parenting them under an existing or newly created root, and it wires click handlers through
 * BtnClickEvent components that carry an input id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class UIViewBase : MonoBehaviour
{
    /// <summary>
    /// Assigned by the owner; UIInitEnd calls it once and then clears it.
    /// </summary>
    public Action InitComplete_OutCallBack;

    /// <summary>
    /// Passed to Utility.GetGOs on every lookup and kept across calls until ClearGetGOFindedCache
    /// replaces it.
    /// </summary>
    Hashtable mFindedCache = new Hashtable();

    /// <summary>
    /// The callback is cleared after it fires, so a second call, or a call made before the owner
    /// assigned the callback, goes to the error branch; the SubUIBase check only logs and does not
    /// stop the call.
    /// </summary>
    protected void UIInitEnd()
    {
        if (this is SubUIBase)
        {
            Debug.LogError("腳本：" + this.GetType().ToString() + ".cs，SubUIBase 呼叫UIInitEnd() 是無效的");
        }

        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
            InitComplete_OutCallBack = null;
        }
        else
        {
            Debug.LogError(gameObject.name + "  ,UI的UIInitEnd()不可以在Awake的<時間點>呼叫，或UIInitEnd()多次呼叫");
        }
    }

    /// <summary>
    /// Looks up a single name through the array version and returns the first match, or null when
    /// the lookup gives null or an empty array.
    /// </summary>
    protected GameObject GetGO(string iGameObjectName)
    {
        GameObject[] rTempGo = GetGOs(new string[] { iGameObjectName });
        if (rTempGo == null || rTempGo.Length <= 0)
        {
            return null;
        }
        return rTempGo[0];
    }

    protected GameObject[] GetGOs(params string[] iGameObjectNameOrPathArray)
    {
        return GetGOs(transform, iGameObjectNameOrPathArray);
    }

    /// <summary>
    /// Uses the member names of enum T, from Utility.EnumToStrArray, as the names to look up.
    /// </summary>
    protected GameObject[] GetGOs<T>(Transform iRootTransform)
    {
        return GetGOs(iRootTransform, Utility.EnumToStrArray<T>());
    }

    protected GameObject[] GetGOs<T>()
    {
        return GetGOs(transform, Utility.EnumToStrArray<T>());
    }

    public GameObject GetGO(Transform iRootTransform, string iGameObjectName)
    {
        GameObject[] rTempGo = GetGOs(iRootTransform, new string[] { iGameObjectName });
        if (rTempGo == null || rTempGo.Length <= 0)
        {
            return null;
        }
        return rTempGo[0];
    }

    /// <summary>
    /// Later lookups receive a new empty table instead of the one used so far.
    /// </summary>
    public void ClearGetGOFindedCache()
    {
        mFindedCache = new Hashtable();
    }

    public GameObject[] GetGOs(Transform iRootTransform, params string[] iGameObjectNameOrPathArray)
    {
        return Utility.GetGOs(mFindedCache, iRootTransform, iGameObjectNameOrPathArray);
    }

    //for  Setting file default to text
    public string GetGameText(object ieGameEnum)
    {
		return Singleton<SettingsModule>.Ins.GetGameText(ieGameEnum);
    }

    //for  Setting file default to text
    public string GetGameText(object ieGameEnum, params object[] iParameterObj)
    {
        // Treats the looked-up text as a composite format string, e.g. text 'Gold {0}' with 50
        // gives 'Gold 50'; a placeholder index beyond the given arguments throws FormatException.
        return string.Format(GetGameText(ieGameEnum), iParameterObj);
    }

    //for  Setting file default to text
    public string GetGameText(eGameText.GuideSentence ieGuieSentence)
    {
		return Singleton<SettingsModule>.Ins.GetGameText(ieGuieSentence);
    }

    public string GetGameText(eGameText.DialogSentence ieDialogSentence)
    {
            return Singleton<SettingsModule>.Ins.GetGameText(ieDialogSentence);
    }

    /// <summary>
    /// 抓取OtherSetting 資料表
    /// </summary>
    /// <param name="iOtherSetting"></param>
    /// <returns></returns>
    public int GetOtherSettingValue(eOtherSettings iOtherSetting)
    {
		OtherSettingsData rOtherSettingData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting);
        return rOtherSettingData.value;
    }

    /// <summary>
    /// 抓取OtherSetting 資料表
    /// </summary>
    /// <param name="iOtherSetting"></param>
    /// <returns></returns>
    public string GetOtherSettingStr(eOtherSettings iOtherSetting)
    {
		OtherSettingsData rOtherSettingData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting);
        return rOtherSettingData.str;
    }

    /// <summary>
    /// 抓取OtherSetting 資料表
    /// </summary>
    /// <param name="iOtherSetting"></param>
    /// <returns></returns>
    public string GetOtherSettingJpStr(eOtherSettings iOtherSetting)
    {
		OtherSettingsData rOtherSettingData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting);
        return rOtherSettingData.str_jp;
    }

    /// <summary>
    /// 抓取OtherSetting 資料表
    /// </summary>
    /// <param name="iOtherSetting"></param>
    /// <returns></returns>
    public string GetOtherSettingAsiaStr(eOtherSettings iOtherSetting)
    {
		OtherSettingsData rOtherSettingData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)iOtherSetting);
        return rOtherSettingData.str_asia;
    }

    public void HintViewMessge(string iTipTxt)
    {
        Singleton<HintViewModule>.Ins.ShowText(iTipTxt);
    }

    public void HintViewMessge(object ieGameEnum)
    {
        Singleton<HintViewModule>.Ins.ShowText(GetGameText(ieGameEnum));
    }

    public void PlaySE(String iResourceName_SE)
    {
        Singleton<SoundModule>.Ins.PlaySE(iResourceName_SE, string.Empty);
    }

    /// <summary>
    /// With iUseFillAmount set, the rate goes straight to fillAmount; otherwise the RPSUtility.UI
    /// helper applies it.
    /// </summary>
    public void SetImageFillment(Image iImage, float iRate, bool iUseFillAmount = false)
    {
        if (iUseFillAmount)
        {
            iImage.fillAmount = iRate;
        }else
        {
            RPSUtility.UI.SetImageFillment(iImage, iRate);
        }
    }

    //回首頁
    private GameObject m_CloneNewReturnBtn;
    /// <summary>
    /// The cloned button is created once per view and reused, and each call parents it again.
    /// </summary>
    public GameObject CreateReturnButton_AndAutoAddParent()
    {
        if(m_CloneNewReturnBtn == null)
        {
            m_CloneNewReturnBtn = Singleton<Global_NoneStackUI_All_UIView>.Ins.CloneNewReturnBtn();
        }

        bool rIs_Return_Root_Existed = false;
        string rReturnRootName = "ReturnBtn_Root";
        
        //檢查 是否存在 在UI中
        for (int i_child = 0; i_child < transform.childCount; i_child++)
        {
            GameObject i_theFdNode = transform.GetChild(i_child).gameObject;
            for (int j_theChild = 0; j_theChild < i_theFdNode.transform.childCount; j_theChild++)
            {
                GameObject j_theGrantNode = i_theFdNode.transform.GetChild(j_theChild).gameObject;
                if (j_theGrantNode.name == rReturnRootName)
                {
                    rIs_Return_Root_Existed = true;
                    break;
                }
            }
            if (rIs_Return_Root_Existed) { break; }
        }

        GameObject rTargetAddParent = null;
        if (rIs_Return_Root_Existed)
        {
            // The root found by the scan is fetched again by name through the cached lookup.
            rTargetAddParent = GetGO(rReturnRootName);
        }
        else
        {
            rTargetAddParent = new GameObject(rReturnRootName + "(RD create)");
            // A new root gets a RectTransform so that it can be anchored inside the UI.
            RectTransform rRectTransform = rTargetAddParent.AddComponent<RectTransform>();
            GameObject rFdScreen = null;
            // The screen-mode flags choose the parent: the child named BackGround_FullScreen in
            // the first mode, the first child with any other name in the second, and otherwise the
            // first child.
            if (TeldatiaDefineStatic.IsiPadMode)
            {
                foreach (Transform aTransform in transform)
                {
                    if (aTransform.name == "BackGround_FullScreen")
                    {
                        rFdScreen = aTransform.gameObject;
                        break;
                    }
                }
            }
            else if (TeldatiaDefineStatic.IsiPhoneXMode)
            {
                foreach (Transform aTransform in transform)
                {
                    if (aTransform.name != "BackGround_FullScreen")
                    {
                        rFdScreen = aTransform.gameObject;
                        break;
                    }
                }
            }
            else
            {
                rFdScreen = transform.GetChild(0).gameObject;
            }
            Utility.AddChild(rTargetAddParent, rFdScreen, false);

            // Anchoring to the parent's top-left corner with offset (32, -28) puts the root 32
            // units right of that corner and 28 units below it.
            rRectTransform.anchorMin = new Vector2(0, 1);
            rRectTransform.anchorMax = new Vector2(0, 1);
            rRectTransform.pivot = new Vector2(0.5f, 0.5f);
            rRectTransform.anchoredPosition = new Vector3(32, -28, 0);
        }


        Utility.AddChild(m_CloneNewReturnBtn, rTargetAddParent, false);
        return m_CloneNewReturnBtn;
    }

    //回HomePage
    private GameObject m_CloneNew_HomeBtn;
    /// <summary>
    /// Uses the same root lookup and creation as the return button but anchors top-right at (-24,
    /// -28); it returns the Home_Btn child rather than the clone, and each call reassigns that
    /// child's click handler.
    /// </summary>
    public GameObject CreateHomeButton_AndAutoAddParent()
    {
        if (m_CloneNew_HomeBtn == null)
        {
            m_CloneNew_HomeBtn = Singleton<Global_NoneStackUI_All_UIView>.Ins.CloneNewHomeBtn();
        }

        bool rIs_Home_Root_Existed = false;
        string rHomeRootName = "HomeBtn_Root";

        //檢查 是否存在 在UI中
        for (int i_child = 0; i_child < transform.childCount; i_child++)
        {
            GameObject i_theFdNode = transform.GetChild(i_child).gameObject;
            for (int j_theChild = 0; j_theChild < i_theFdNode.transform.childCount; j_theChild++)
            {
                GameObject j_theGrantNode = i_theFdNode.transform.GetChild(j_theChild).gameObject;
                if (j_theGrantNode.name == rHomeRootName)
                {
                    rIs_Home_Root_Existed = true;
                    break;
                }
            }
            if (rIs_Home_Root_Existed) { break; }
        }

        GameObject rTargetAddParent = null;
        if (rIs_Home_Root_Existed)
        {
            rTargetAddParent = GetGO(rHomeRootName);
        }
        else
        {
            rTargetAddParent = new GameObject(rHomeRootName + "(RD create)");
            RectTransform rRectTransform = rTargetAddParent.AddComponent<RectTransform>();
            GameObject rFdScreen = null;
            if (TeldatiaDefineStatic.IsiPadMode)
            {
                foreach (Transform aTransform in transform)
                {
                    if (aTransform.name == "BackGround_FullScreen")
                    {
                        rFdScreen = aTransform.gameObject;
                        break;
                    }
                }
            }
            else if (TeldatiaDefineStatic.IsiPhoneXMode)
            {
                foreach (Transform aTransform in transform)
                {
                    if (aTransform.name != "BackGround_FullScreen")
                    {
                        rFdScreen = aTransform.gameObject;
                        break;
                    }
                }
            }
            else
            {
                rFdScreen = transform.GetChild(0).gameObject;
            }
            Utility.AddChild(rTargetAddParent, rFdScreen, false);

            rRectTransform.anchorMin = new Vector2(1, 1);
            rRectTransform.anchorMax = new Vector2(1, 1);
            rRectTransform.pivot = new Vector2(0.5f, 0.5f);
            rRectTransform.anchoredPosition = new Vector3(-24, -28);
        }

        Utility.AddChild(m_CloneNew_HomeBtn, rTargetAddParent, false);

        var rReturnHomeBtn = m_CloneNew_HomeBtn.transform.Find("Home_Btn").gameObject;
        // A click plays the click sound and then goes straight to the home view.
        ExtendFunction.GetorAddComponent<BtnClickEvent>(rReturnHomeBtn).OnBtnClickCall = delegate ()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            OnDirectlyGoHome();
            return;
        };

        return rReturnHomeBtn;
    }

    /// <summary>
    /// Reads the return-home info from the stack before the stack is trimmed, then keeps only the
    /// Home view and destroys the others directly, and finally switches to the home music.
    /// </summary>
    protected void OnDirectlyGoHome()
    {
        Singleton<RecommendModule>.Ins.SetReturnHomeInfo(
            Singleton<UIViewStackModule>.Ins.GetNextMainUIFromHomeOnStack_And_ToppestMainUI());
        Singleton<UIViewStackModule>.Ins.Call_RetainedUI_OthersDirectlyDestroy(new List<Type>() { typeof(Home_UIView) });
		Singleton<SoundModule>.Ins.PlayBGM("HomeBGM");
    }

    /// <summary>
    /// Gets or adds the click component and writes InputID only when it differs; '-1' is the id
    /// used when none is given.
    /// </summary>
    BtnClickEvent GetClickBtn_AndSetInputId(GameObject iClickGo, string iInputId = "-1")
    {
        BtnClickEvent rButtonEvent = ExtendFunction.GetorAddComponent<BtnClickEvent>(iClickGo);
        if (!rButtonEvent.InputID.Equals(iInputId))
        {
            rButtonEvent.InputID = iInputId;
        }
        return rButtonEvent;
    }

    protected void SetClickComponent(GameObject iClickGo, Action iClickAction, string iInputId = "-1")
    {
        BtnClickEvent rButtonEvent = GetClickBtn_AndSetInputId(iClickGo, iInputId);
        rButtonEvent.OnBtnClickCall = iClickAction;
    }

    /// <summary>
    /// The component's InputID is set to the default here, while iInputId goes to
    /// SetBtnClick_CallWithCustomObj; the wrapper ignores the bool and passes only the stored data
    /// to iClickAction.
    /// </summary>
    protected void SetClickComponent<T>(GameObject iClickGo, Action<T> iClickAction, T iSwitchData, string iInputId = "-1")
    {
        //API呼叫，第3項請帶入-1
        BtnClickEvent rButtonEvent = GetClickBtn_AndSetInputId(iClickGo);
        rButtonEvent.SetBtnClick_CallWithCustomObj(
            iSwitchData, delegate (bool iBool, T iData)
            {
                iClickAction(iData);
            }, iInputId);
    }
}
