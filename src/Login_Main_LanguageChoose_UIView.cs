using System;
using UnityEngine;

public class Login_Main_LanguageChoose_UIView : MainUIBase
{
    private eLanguageCode mCurrentUI_PlayerSelectLastLanguageCodeEnum = RPS_ProjectSettings.defaultLanguageCode;
    private Action m_SelectedEndUI_CallBack;

    public override void OnCreateUISend(params object[] iObjects)
    {
        m_SelectedEndUI_CallBack = (Action)iObjects[0];
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {

    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// 系統用刪除Object用(ex: Object.Destroy(...))
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    private void Awake()
    {
        Transform _contentGroup = GetGO("Group").transform;
        foreach (Transform _buttonTrans in _contentGroup)
        {
            _buttonTrans.gameObject.SetActive(false);
        }

        if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            GetGO("Btn_English").SetActive(true);
            GetGO("Btn_Traditional").SetActive(true);
        }
        else
        {
            if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            {
                GetGO("Btn_Japanese").SetActive(true);
            }
            else
            {
                if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
                {
                    GetGO("Btn_English").SetActive(true);
                    GetGO("Btn_inid").SetActive(true);
                    GetGO("Btn_thth").SetActive(true);
                    GetGO("Btn_Simplified").SetActive(true);
                }
            }
        }




        bool _isAlreadySetLanguage = LanguageModule.isAlreadySetLanguage();
        if (_isAlreadySetLanguage == false)
        {
            GetGO("Language").SetActive(true);
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_English")).SetBtnClick_CallWithCustomObj<eLanguageCode>(eLanguageCode.enus, OnClick_OneKindOfLanguage, "-1");
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Traditional")).SetBtnClick_CallWithCustomObj<eLanguageCode>(eLanguageCode.zhtw, OnClick_OneKindOfLanguage, "-1");
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Simplified")).SetBtnClick_CallWithCustomObj<eLanguageCode>(eLanguageCode.zhcn, OnClick_OneKindOfLanguage, "-1");
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_Japanese")).SetBtnClick_CallWithCustomObj<eLanguageCode>(eLanguageCode.jajp, OnClick_OneKindOfLanguage, "-1");
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_inid")).SetBtnClick_CallWithCustomObj<eLanguageCode>(eLanguageCode.inid, OnClick_OneKindOfLanguage, "-1");
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_thth")).SetBtnClick_CallWithCustomObj<eLanguageCode>(eLanguageCode.thth, OnClick_OneKindOfLanguage, "-1");
            ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_yes")).OnBtnClickCall = OnYesClick;
            eLanguageCode _languageCode = RPS_ProjectSettings.defaultLanguageCode;
            if (_isAlreadySetLanguage == false)
            {
                _languageCode = RPS_ProjectSettings.defaultLanguageCode;
            }
            else
            {
                _languageCode = LanguageModule.CurrentLanguageCodeEnum;
            }
            SetUI_SelectedLanguage(_languageCode);
        }
        else
        {
            GetGO("Language").SetActive(false);
            Invoke("CloseUI", 0.3f);
        }
    }

    private void OnYesClick()
    {
        LanguageModule.CurrentLanguageCodeEnum = mCurrentUI_PlayerSelectLastLanguageCodeEnum;
        Singleton<LanguageModule>.Ins.LoadNativeLanguage();
        CloseUI();
    }

    private void CloseUI()
    {
        DesrtoyUIView_MySelf();
        if (m_SelectedEndUI_CallBack != null)
        {
            m_SelectedEndUI_CallBack();
        }
    }

    private void Start()
    {
        UIInitEnd();
    }

    private void OnClick_OneKindOfLanguage(bool iIsClick, eLanguageCode ieLanguageCode)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        mCurrentUI_PlayerSelectLastLanguageCodeEnum = ieLanguageCode;
        SetUI_SelectedLanguage(mCurrentUI_PlayerSelectLastLanguageCodeEnum);
    }

    private void SetUI_SelectedLanguage(eLanguageCode ieLanguageCode)
    {
        CloseAllCheckMark();

#if UNITY_EDITOR
        PlayerPrefs.SetString(ProjectSettings.PlayerPrefs_Key.LastConfirmLanguagePrefs, ieLanguageCode.ToString());
#endif
        switch (ieLanguageCode)
        {
            case eLanguageCode.enus:
                GetGO("CheckmarkEnglish").SetActive(true);
                break;
            case eLanguageCode.zhtw:
                GetGO("CheckmarkTraditional").SetActive(true);
                break;
            case eLanguageCode.zhcn:
                GetGO("CheckmarkSimplified").SetActive(true);
                break;

            case eLanguageCode.jajp:
                GetGO("CheckmarkJapanese").SetActive(true);
                break;

            case eLanguageCode.thth:
                GetGO("CheckmarkThth").SetActive(true);
                break;

            case eLanguageCode.inid:
                GetGO("CheckmarkInid").SetActive(true);
                break;

            default:
                Debug.LogError("尚未設定語系enum");
                break;
        }
    }

    /// <summary>
    /// 關閉所有勾勾
    /// </summary>
    private void CloseAllCheckMark()
    {
        GetGO("CheckmarkEnglish").SetActive(false);
        GetGO("CheckmarkTraditional").SetActive(false);
        GetGO("CheckmarkSimplified").SetActive(false);
        GetGO("CheckmarkJapanese").SetActive(false);
        GetGO("CheckmarkInid").SetActive(false);
        GetGO("CheckmarkThth").SetActive(false);
    }
}
