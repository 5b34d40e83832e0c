/*
 * Shows a banner for one newly opened system. The caller passes the system id through
 * OnCreateUISend, and Start looks up that id's settings row and downloads its banner image into
 * the banner Image. The view reports itself ready only once the download callback runs. Closing
 * plays a sound, asks for dismissal and then asks SystemOpenModule to go on with its open-system
 * sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using ExcelEnum;

public sealed class Global_NewSystemOpenBanner_UIView : MainUIBase
{
    GameObject m_bannerObj;

    void Start()
    {
        m_bannerObj = GetGO("TeachingBanner01");

        GetGO("Text_title").SetText(eGameText.UIPhrase.SpecialWord.newSystemOpen);


        GetGO("Btn_back").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        GetGO("Btn_back").GetComponent<BtnClickEvent>().InputID = "1";


        // m_sysID must be set by OnCreateUISend before Start runs; otherwise it is still 0 and the
        // row for key 0 is looked up.
        var sysData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, m_sysID);


        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(
            sysData.banner,
            iSpri =>
            {
                Image htupleImage = m_bannerObj.GetComponent<Image>();

                // The colour turns white only when a sprite arrived; on a null sprite the Image
                // keeps its colour and gets a null sprite, and UIInitEnd still runs.
                if (iSpri != null)
                {
                    htupleImage.color = Color.white;
                }

                htupleImage.sprite = iSpri;

                UIInitEnd();
            });
    }


    int m_sysID;
    //---------------------------------------------------------------------------------

    #region 創UI參數，及 UIDependence功能
    public override void OnCreateUISend(params object[] iObject)
    {
        m_sysID = (int)iObject[0];
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);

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
    #endregion
}
