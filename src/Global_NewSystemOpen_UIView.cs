/*
 * Lists the systems that just opened. SetOpenSys hides every child under Content, then for each
 * given id shows the matching icon object and writes the system's name into its Text child. The
 * info button and Esc share one close path: it runs the caller's optional close callback,
 * dismisses the view and asks SystemOpenModule to go on with its open-system sequence.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public sealed class Global_NewSystemOpen_UIView : MainUIBase
{
    void Start()
    {
        GetGO("TitleText").SetText(eGameText.UIPhrase.SpecialWord.newSystemOpen);

        // The info button calls the same handler as Esc, so confirming and escaping close the view
        // the same way.
        GetGO("Btn_info").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;

        GetGO("Btn_info").GetComponent<BtnClickEvent>().
            InputID = "1";

        GetGO(GetGO("Btn_info").transform, "Text").SetText(
eGameText.UIPhrase.Global.Confirm_text);

        UIInitEnd();
    }
    System.Action m_CloseCallBack;

    #region UIDependence
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);

        // The callback stored by SetOpenSys runs before dismissal starts; it stays null when
        // SetOpenSys was not called or was given none.
        if (m_CloseCallBack != null)
            m_CloseCallBack();
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });

        Singleton<SystemOpenModule>.Ins.ShowOpenSystemAction();
    }

    public override void OnUIMessage(params object[] iObject)
    {
        eDialogUIMessage selectType = (eDialogUIMessage)iObject[0];
        switch (selectType)
        {
            case eDialogUIMessage.Reward_OK:
                DesrtoyUIView_MySelf();
                break;
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    public void SetOpenSys(List<int> OpenSysIDs,System.Action iCloseCallBack = null)
    {
        m_CloseCallBack = iCloseCallBack;
        CloseAllIcon();

        // Any exception, such as one from the null returned for an unmapped id, ends the loop at
        // that id, so later ids stay hidden, and the catch then calls
        // SystemGlobalDialogAlphaLoading(false).
        try
        {
            for (int i = 0; i < OpenSysIDs.Count; i++)
            {
                Id_To_GameObject(OpenSysIDs[i]).SetActive(true);
                GetGO(Id_To_GameObject(OpenSysIDs[i]).transform, "Text").SetText(
                    Singleton<SystemOpenModule>.Ins.GetSystemIDName((eSystemIDData)OpenSysIDs[i]));
            }
        }
        catch
        {
            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
        }
    }

    private void CloseAllIcon()
    {
        var content = GetGO("Content").transform;
        foreach (Transform child in content)
        {
            child.gameObject.SetActive(false);
        }
    }

    GameObject Id_To_GameObject(int iSystemID)
    {
        // Some ids share one object: 9 and 22 both show PVP, and 36 and 42 both show SpecialDaily.
        // If a list holds 9 then 22, PVP shows the name of 22 because it is written last.
        switch (iSystemID)
        {
            case 5: return GetGO("Egg").gameObject;
            case 2: return GetGO("Backpack").gameObject;
            case 9:
            case 22: return GetGO("PVP").gameObject;
            case 15: return GetGO("Activity").gameObject;
            case 31: return GetGO("Experiment").gameObject;
            case 21: return GetGO("Boss").gameObject;
            case 8: return GetGO("Alliance").gameObject;
            case 36: return GetGO("SpecialDaily").gameObject;
            case 35: return GetGO("Dragon_Btn").gameObject;
            case 33: return GetGO("Home_TrainBtn").gameObject;
            case 42: return GetGO("SpecialDaily").gameObject;
            case 44: return GetGO("Fight_Btn").gameObject;

            case 48:
                return GetGO("WuDou").gameObject;

            case 51:
                return GetGO("Yimo").gameObject;

            default:
                Debug.LogError("新系統開放，系統ID尚未定義，ID：" + iSystemID);
                return null;
        }

    }
    #endregion
}
