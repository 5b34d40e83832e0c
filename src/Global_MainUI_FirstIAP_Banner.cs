/*
 * Shows a banner listing the first-purchase rewards, with buttons to close it, open the store, or
 * toggle a flag kept in player prefs. Start looks up the reward rows for the configured
 * first-purchase reward ID and clones the "List" template under "contentCopy" once per row.
 * SetIcon then fills each clone with a name, an amount and an icon. The icon arrives later through
 * a callback. Start sets up the buttons, hides some of them in certain states, and calls UIInitEnd
 * last, after the view is fully built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 首儲獎勵橫幅
/// </summary>
public class Global_MainUI_FirstIAP_Banner : MainUIBase {
    #region InterFace
    public override void OnCreateUISend(params object[] iObject) { }
    /// <summary>
    /// Plays the back sound and destroys this object directly, while the Esc path below goes
    /// through DesrtoyUIView_MySelf instead.
    /// </summary>
    public override void OnDirectlyCloseThisUI() {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        GameObject.Destroy(gameObject);
    }
    public override void OnEscKeyCalled() {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        DesrtoyUIView_MySelf();
    }
    public override void OnUIMessage(params object[] iObject) { }
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject) { }
    #endregion

    /// <summary>
    /// Holds the toggle button so that SetBtnState can hide it after Start has run.
    /// </summary>
    GameObject m_checkSwitchBtn;

    void Start() {
        
        // Every reward row whose otherRewardID equals the first-purchase reward ID becomes one
        // entry in the list.
        var datas = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, RPS_ProjectSettings.GetFirstIAPRewardID);

        var contentCopy = GetGO("contentCopy");
        var refer = GetGO("List");
        GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = () =>  OnEscKeyCalled();
        GetGO("Close_Btn").GetComponent<BtnClickEvent>().InputID = "1";
        ExtendFunction.SetText(GetGO("Tip_Text"), GetGameText(eGameText.UIPhrase.Iap.firstIAP_tip));

        for (int i = 0; i < datas.Count; i++) {
            GameObject t = null;
            // The "List" template is cloned and then activated, which implies the template itself
            // stays inactive as the source for clones.
            t = Instantiate(refer);
            Utility.AddChild(t, contentCopy);
            t.SetActive(true);

            SetIcon(datas[i].chgToObjID , datas[i].minAmount , t);

        }
 

        var iapbtn = GetGO("Iap_Btn");
        iapbtn.SetActive(true);
        iapbtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () => 
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            Singleton<LoadingViewModule>.Ins.Loading(true);
            // The loading indicator is switched off only in the creation callback, so it stays up
            // until the store view exists.
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", (IAPStore_UIView iap) => {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
        };
        ExtendFunction.SetText(GetGO(iapbtn.transform, "Text"), GetGameText(eGameText.UIPhrase.SpecialWord.value));
        
        ExtendFunction.SetText(GetGO("Display_Text"), GetGameText(eGameText.UIPhrase.Global.today_not_show));
        GameObject _checkBtn = GetGO("Check");
        // The check mark shows when the stored value is 1. With no stored value it defaults to 0,
        // so it starts hidden.
        _checkBtn.SetActive(Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginIapBannerFristOpen", 0) == 1);
        m_checkSwitchBtn = GetGO("Display");
        m_checkSwitchBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () => 
        {
            // Flips the check mark, saves the new state as 1 or 0, and then closes the banner. One
            // click therefore both toggles the setting and dismisses the view.
            _checkBtn.SetActive(!_checkBtn.activeSelf);
            var checkIntValue = _checkBtn.activeSelf ? 1 : 0;
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginIapBannerFristOpen", checkIntValue);

            OnEscKeyCalled();

        };

        m_checkSwitchBtn.GetComponent<BtnClickEvent>().InputID = "1";

        // During the newbie tutorial, or when a store view is already open, both the purchase
        // button and the toggle are hidden. This also keeps a second store from being stacked.
        if ( Singleton<HomeModule>.Ins.isTeachingNewbieCeremonyOn() ||
            GameObject.FindObjectOfType<IAPStore_UIView>() != null)
        {
            iapbtn.SetActive(false);
            m_checkSwitchBtn.SetActive(false);
        }

        UIInitEnd();
        
    }

    public void SetBtnState()
    {
         m_checkSwitchBtn.SetActive(false);
    }

    /// <summary>
    /// Resolves the reward ID by category. Item, equip and costume IDs get a name and an icon.
    /// Missing data, gem IDs and main-role IDs return early and leave the clone's texts unchanged.
    /// Any other ID falls through with an empty name.
    /// </summary>
    private void SetIcon(int iIconID, int iAmount, GameObject iListObje) {
        int rewardID = iIconID;
        int rewordAmount = iAmount;

        GameObject iIconUI = GetGO(iListObje.transform, "IconRoot");
        GameObject iname = GetGO(iListObje.transform, "Item_Name_Text");
        GameObject iAmounts = GetGO(iListObje.transform, "NumText");

        var sName = string.Empty;

        if (ExtendFunction.IsItem(rewardID))
        {
            Item tItem = new Item(rewardID, rewordAmount);
            if (tItem.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + rewardID);
                return;
            }
            sName = tItem.Name;
            Singleton<GlobalIconModule>.Ins.GetItemIcon(tItem, (Item iItem, ItemIcon iItemIcon) =>
            {
                // The icon arrives in a callback. If the target has been destroyed by then (a
                // destroyed Unity object compares equal to null), the new icon is destroyed
                // instead of being attached.
                if (iIconUI == null && iItemIcon.gameObject != null)
                {
                    GameObject.DestroyObject(iItemIcon.gameObject);
                    return;
                }
                Utility.AddChild(iItemIcon.gameObject, iIconUI);

            });
        }
        else if (ExtendFunction.IsEquip(rewardID)) {
            // The equip object is built with amount 1, but the amount text below still shows the
            // reward's own amount.
            Equip tEquip = new Equip(rewardID, 1);
            if (tEquip.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + rewardID);
                return;
            }
            sName = tEquip.Name;
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(tEquip, (Equip iEquip, EquipIcon iEquipIcon) =>
            {
                if (iIconUI == null && iEquipIcon.gameObject != null)
                {
                    GameObject.DestroyObject(iEquipIcon.gameObject);
                    return;
                }
                Utility.AddChild(iEquipIcon.gameObject, iIconUI);
            });
        }
        else if (ExtendFunction.IsGem(rewardID))
        {
            Debug.LogWarning("目前無寶珠資料");
            return;
        }
        else if (ExtendFunction.IsRoleMain(rewardID))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
            return;
        }
        else if (ExtendFunction.IsCostumes(rewardID))
        {
            Costume tcostume = Singleton<CostumeModule>.Ins.GetCostume(rewardID);
            if (tcostume.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + rewardID);
                return;
            }
            sName = tcostume.CostumesDataSetting.name;

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(tcostume, (Costume iCostume, CostumeIcon iCostumeIcon) =>
            {
                if (iIconUI == null && iCostumeIcon.gameObject != null)
                {
                    GameObject.DestroyObject(iCostumeIcon.gameObject);
                    return;
                }
                Utility.AddChild(iCostumeIcon.gameObject, iIconUI);
            });
        }
        else
        {
            Debug.LogWarning("It cant handle for setting id : " + rewardID);
        }
        ExtendFunction.SetText(iname, sName);
        // The configured phrase is used as a format string, and the amount fills its {0} slot.
        ExtendFunction.SetText(iAmounts, string.Format(GetGameText(eGameText.UIPhrase.Global.multiplyOne), iAmount));
    }
}
