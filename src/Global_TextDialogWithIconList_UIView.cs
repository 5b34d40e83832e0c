/*
 * Shows a confirmation dialog with a title, body text and a row of reward icons for items,
 * equipment, roles and costumes. Awake finds the named parts and hides all three buttons. One of
 * the SetIcon overloads then fills the texts, clones an icon slot per entry under the content
 * object, asks GlobalIconModule for each icon and picks which buttons show. Start wires the
 * buttons to OnBtnClick, which runs the stored OK, cancel or Esc action and then destroys the
 * dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class Global_TextDialogWithIconList_UIView : MainUIBase
{
    /// <summary>
    /// Values 0 to 5 index m_gameObjectGroup in the same order as the names passed to GetGOs in
    /// Awake, so reordering either one breaks every lookup. ESC_Press and MAX lie beyond the array
    /// and serve only as tags for OnBtnClick.
    /// </summary>
    private enum ePreviewGroup
    {
        None = -1,

        Txt_Tilte = 0,//標題
        Txt_Content,
        Btn_Confirm,
        Btn_Cancel,

        Obj_ItemContent,
        Obj_IconPosition,
        ESC_Press,
        MAX
    }

    GameObject[] m_gameObjectGroup;

    void Awake()
    {
        // The lookups happen in Awake, which Unity runs before Start, so the array is ready for
        // SetIcon calls made before the first Start.
        m_gameObjectGroup = GetGOs(this.transform,
            "Tilte", "Text_content",
            "Btn_confirm", "Btn_cancel",
            "content",
            "Reward_Icon_Pos");

        // All three buttons start hidden; only the GetObjClass overloads of SetIcon switch a set
        // of them back on.
        GetGO("Btn_confirm_Only").SetActive(false);
        GetGO("Btn_cancel").SetActive(false);
        GetGO("Btn_confirm").SetActive(false);
    }

    void Start()
    {
        // The two-button confirm and Btn_confirm_Only are both tagged Btn_Confirm, so either one
        // runs m_command_OK.
        m_gameObjectGroup[(int)ePreviewGroup.Btn_Confirm].AddComponent<BtnClickEvent>().
            SetBtnClick_CallWithCustomObj(ePreviewGroup.Btn_Confirm, new System.Action<bool, ePreviewGroup>(OnBtnClick), "-1");
        GetGO(m_gameObjectGroup[(int)ePreviewGroup.Btn_Confirm].transform, "Text").SetText(
            GetGameText(eGameText.UIPhrase.Global.Confirm_text));

        m_gameObjectGroup[(int)ePreviewGroup.Btn_Cancel].AddComponent<BtnClickEvent>().
             SetBtnClick_CallWithCustomObj(ePreviewGroup.Btn_Cancel, new System.Action<bool, ePreviewGroup>(OnBtnClick), "-1");
        GetGO(m_gameObjectGroup[(int)ePreviewGroup.Btn_Cancel].transform, "Text").SetText(
            GetGameText(eGameText.UIPhrase.Global.Cancel_text));

        GetGO("Btn_confirm_Only").AddComponent<BtnClickEvent>().
            SetBtnClick_CallWithCustomObj(ePreviewGroup.Btn_Confirm, new System.Action<bool, ePreviewGroup>(OnBtnClick), "-1");
        GetGO((GetGO("Btn_confirm_Only")).transform, "Text").SetText(
            GetGameText(eGameText.UIPhrase.Global.Confirm_text));

        UIInitEnd();
    }
    /// <summary>
    /// Actions set by SetIcon and run by OnBtnClick; any left null is skipped, and the dialog still
    /// closes.
    /// </summary>
    System.Action m_command_OK;
    System.Action m_command_Cancel;
    /// <summary>
    /// Set only in the two-button GetObjClass overload, which the protobuf-list overload also
    /// reaches; after the other overloads Esc just closes the dialog.
    /// </summary>
    System.Action m_ESC_CallFunction;

    #region UIDependenceFunction
    public override void OnCreateUISend(params object[] iObject)
    {

    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {

    }

    /// <summary>
    /// Esc takes the same path as a click, so it also plays the click sound and destroys the
    /// dialog.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnBtnClick(true, ePreviewGroup.ESC_Press);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // The first argument must be an eDialogUIMessage. Reward_OK closes the dialog without
        // running any stored action, and other values are ignored.
        eDialogUIMessage selectType = (eDialogUIMessage)iObject[0];
        switch (selectType)
        {
            case eDialogUIMessage.Reward_OK:
                DesrtoyUIView_MySelf();
                break;
        }
    }

    /// <summary>
    /// Builds the icon row from model lists, one slot per entry, in the order items, equipment,
    /// roles, costumes. Unlike the GetObjClass overloads it switches no button on; it only hides
    /// the two-button confirm when no OK callback is given. It stores the cancel action but no Esc
    /// action.
    /// </summary>
    public void SetIcon(string iTextTitle,
                        string iTextContent,
                        List<Item> iItem,
                        List<Equip> iEquip,
                        List<Gem> iGemstone,
                        List<RoleMain> iRoleMain,
                        List<Costume> iCostume,
                        System.Action iShowEndCallback,
                        System.Action iClickOKCallBack,
                        System.Action iCancelCallBack)
    {
        m_gameObjectGroup[(int)ePreviewGroup.Txt_Tilte].SetText(iTextTitle);
        m_gameObjectGroup[(int)ePreviewGroup.Txt_Content].SetText(iTextContent);

        for (int j = 0; j < iItem.Count; j++)
        {
            // Each entry clones the Obj_IconPosition template under the content object and
            // activates it at once. _pos is declared inside the loop, so each icon callback
            // captures its own slot and parents its icon there whenever GlobalIconModule calls
            // back.
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
            Singleton<GlobalIconModule>.Ins.GetItemIcon(iItem[j], (iiItem, iItemIcon) =>
            {
                // Only item icons show a number, taken from the item's amount.
                iItemIcon.SetNum(iiItem.amount);
                Utility.AddChild(iItemIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        for (int i = 0; i < iEquip.Count; i++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(iEquip[i], (iiEquip, iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        for (int i = 0; i < iRoleMain.Count; i++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRoleMain[i], (iiRoleMain, iRoleMainIcon) =>
            {
                iRoleMainIcon.SetIconType_Role(false);
                Utility.AddChild(iRoleMainIcon.gameObject, _pos, false);
            }, false, true);
            _pos.SetActive(true);
        }

        for (int i = 0; i < iCostume.Count; i++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(iCostume[i], (iLamdaCostume, iCostumeIcon) =>
            {
                Utility.AddChild(iCostumeIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        // With no OK callback the confirm button is hidden and m_command_OK keeps whatever value
        // it already had.
        if (iClickOKCallBack == null)
        {
            m_gameObjectGroup[(int)ePreviewGroup.Btn_Confirm].SetActive(false);
        }
        else
        {
            m_command_OK = iClickOKCallBack;
        }
        m_command_Cancel = iCancelCallBack;
    }

    /// <summary>
    /// Appends the protobuf lists into a new GetObjClass and hands it to the two-button overload,
    /// so each list must not be null and the result is always the two-button dialog.
    /// </summary>
    public void SetIcon(string iTextTitle,
                      string iTextContent,
                      List<global::com.teldatia.game.protobuf.ItemClass> iItemClass,
                      List<global::com.teldatia.game.protobuf.EquipClass> iEquipClass,
                      List<global::com.teldatia.game.protobuf.GemClass> iGemstoneClass,
                      List<global::com.teldatia.game.protobuf.RoleClass> iRoleClass,
                      List<global::com.teldatia.game.protobuf.CostumeClass> iCostumeClass,
                      System.Action iCallback,
                      System.Action iClickOKCallBack,
                      System.Action iCancelCallBack)
    {
        global::com.teldatia.game.protobuf.GetObjClass getObjClass = new global::com.teldatia.game.protobuf.GetObjClass();
        getObjClass.itemList.AddRange(iItemClass);
        getObjClass.equipList.AddRange(iEquipClass);
        getObjClass.gemList.AddRange(iGemstoneClass);
        getObjClass.roleList.AddRange(iRoleClass);
        getObjClass.costumeList.AddRange(iCostumeClass);
        SetIcon(iTextTitle, iTextContent, getObjClass, iCallback, iClickOKCallBack, iCancelCallBack);
    }

    /// <summary>
    /// Two-button form: shows confirm and cancel and hides the single confirm. It stores
    /// iCancelCallBack both as the cancel action and as the Esc action, so Esc and cancel run the
    /// same code.
    /// </summary>
    public void SetIcon(
       string iTextTitle,
       string iTextContent,
       global::com.teldatia.game.protobuf.GetObjClass iGetObjClass,
       System.Action iCallback,
       System.Action iOKCommand,
       System.Action iCancelCallBack)
    {
        m_ESC_CallFunction = iCancelCallBack;

        GetGO("Btn_confirm_Only").SetActive(false);
        GetGO("Btn_cancel").SetActive(true);
        GetGO("Btn_confirm").SetActive(true);

        m_gameObjectGroup[(int)ePreviewGroup.Txt_Tilte].SetText(iTextTitle);
        m_gameObjectGroup[(int)ePreviewGroup.Txt_Content].SetText(iTextContent);

        for (int j = 0; j < iGetObjClass.itemList.Count; j++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);

            Singleton<GlobalIconModule>.Ins.GetItemIcon(iGetObjClass.itemList[j], (iiItem, iItemIcon) =>
            {
                iItemIcon.SetNum(iiItem.amount);
                Utility.AddChild(iItemIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        for (int j = 0; j < iGetObjClass.equipList.Count; j++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);

            Singleton<GlobalIconModule>.Ins.GetEquipIcon(iGetObjClass.equipList[j], (iiEquip, iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        for (int j = 0; j < iGetObjClass.roleList.Count; j++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
            // Role entries arrive as protobuf RoleClass and are wrapped in a RoleMain before the
            // icon request.
            RoleMain roleMain = new RoleMain(iGetObjClass.roleList[j]);
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(roleMain, (iiRoleMain, iRoleMainIcon) =>
            {
                iRoleMainIcon.SetIconType_Role(false);
                Utility.AddChild(iRoleMainIcon.gameObject, _pos, false);
            }, false, true);
            _pos.SetActive(true);
        }

        // Costume entries become Costume objects marked eCostumeState.have. Unlike the other
        // kinds, their slot is created inside the icon callback, so a slot appears only when the
        // icon arrives and its place in the row follows callback order.
        for (int j = 0; j < iGetObjClass.costumeList.Count; j++)
        {
            global::com.teldatia.game.protobuf.CostumeClass costumeClass = iGetObjClass.costumeList[j];
            Costume iCostume = new Costume(costumeClass.costumeID, costumeClass.costumeSid, eCostumeState.have);
            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(iCostume, (iCostumeLamdaCostume, iCostumeIcon) =>
            {
                GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
                Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
                _pos.SetActive(true);
                Utility.AddChild(iCostumeIcon.gameObject, _pos, false);
            });
        }

        // iCallback is invoked without a null check, so callers must pass one. It runs once every
        // icon request is issued, before or after their callbacks depending on when
        // GlobalIconModule calls them.
        iCallback.Invoke();
        m_command_OK = iOKCommand;
        m_command_Cancel = iCancelCallBack;
    }

    /// <summary>
    /// One-button form: only Btn_confirm_Only shows, and the icon row is built as in the two-button
    /// form. It leaves the cancel and Esc fields untouched, so on a fresh dialog Esc only closes
    /// it.
    /// </summary>
    public void SetIcon_OneBtn(
      string iTextTitle,
      string iTextContent,
      global::com.teldatia.game.protobuf.GetObjClass iGetObjClass,
      System.Action iCallback,
      System.Action iOKCommand)
    {
        GetGO("Btn_confirm_Only").SetActive(true);
        GetGO("Btn_cancel").SetActive(false);
        GetGO("Btn_confirm").SetActive(false);

        m_gameObjectGroup[(int)ePreviewGroup.Txt_Tilte].SetText(iTextTitle);
        m_gameObjectGroup[(int)ePreviewGroup.Txt_Content].SetText(iTextContent);

        for (int j = 0; j < iGetObjClass.itemList.Count; j++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);

            Singleton<GlobalIconModule>.Ins.GetItemIcon(iGetObjClass.itemList[j], (iiItem, iItemIcon) =>
            {
                iItemIcon.SetNum(iiItem.amount);
                Utility.AddChild(iItemIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        for (int j = 0; j < iGetObjClass.equipList.Count; j++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);

            Singleton<GlobalIconModule>.Ins.GetEquipIcon(iGetObjClass.equipList[j], (iiEquip, iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, _pos, false);
            });
            _pos.SetActive(true);
        }

        for (int j = 0; j < iGetObjClass.roleList.Count; j++)
        {
            GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
            Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
            RoleMain roleMain = new RoleMain(iGetObjClass.roleList[j]);
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(roleMain, (iiRoleMain, iRoleMainIcon) =>
            {
                iRoleMainIcon.SetIconType_Role(false);
                Utility.AddChild(iRoleMainIcon.gameObject, _pos, false);
            }, false, true);
            _pos.SetActive(true);
        }

        for (int j = 0; j < iGetObjClass.costumeList.Count; j++)
        {
            global::com.teldatia.game.protobuf.CostumeClass costumeClass = iGetObjClass.costumeList[j];
            Costume iCostume = new Costume(costumeClass.costumeID, costumeClass.costumeSid, eCostumeState.have);
            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(iCostume, (iCostumeLamdaCostume, iCostumeIcon) =>
            {
                GameObject _pos = Instantiate(m_gameObjectGroup[(int)ePreviewGroup.Obj_IconPosition]);
                Utility.AddChild(_pos, m_gameObjectGroup[(int)ePreviewGroup.Obj_ItemContent], false);
                _pos.SetActive(true);
                Utility.AddChild(iCostumeIcon.gameObject, _pos, false);
            });
        }

        // As in the two-button form, iCallback must not be null.
        iCallback.Invoke();
        m_command_OK = iOKCommand;
    }
    #endregion

    /// <summary>
    /// Plays the click sound, runs the action matching the tag if it is set, and then destroys the
    /// dialog in every branch, so no action can keep it open.
    /// </summary>
    void OnBtnClick(bool iBtnStatus, ePreviewGroup iEnumOnClick)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        switch (iEnumOnClick)
        {
            case ePreviewGroup.Btn_Confirm:
                if (m_command_OK != null) m_command_OK();
                break;
            case ePreviewGroup.Btn_Cancel:
                if (m_command_Cancel != null) m_command_Cancel();
                break;
            case ePreviewGroup.ESC_Press:
                if (m_ESC_CallFunction != null) m_ESC_CallFunction();
                break;
            default: break;
        }

        DesrtoyUIView_MySelf();
    }
    /// <summary>
    /// Destroys the GameObject directly, with no click sound and no stored action run.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }
}
