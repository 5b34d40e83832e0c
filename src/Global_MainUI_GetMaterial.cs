/*
 * Builds a window that shows one material's name, icon and owned amount, then lists places to get
 * it: a daily-stage row, draw-card machines, stores and stage sections. Start runs a chain of
 * callbacks: SetData makes sure the last section is synced, SetListData syncs the content of
 * finished sections, the store type list is requested, then the daily and draw-card rows are added
 * and a coroutine fetches store IDs. That coroutine's callback adds the store rows and the stage
 * rows, then calls UIInitEnd. Each row is a clone of one template added under the content root.
 * stageListStart counts the rows placed before the stage rows, so UpdateStageData can find a
 * stage's row from its position in tempStageSectionList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;

public class Global_MainUI_GetMaterial : MainUIBase
{
    private GameObject m_ItemName;
    private GameObject m_ItemIconRoot;
    private GameObject m_HaveNum;
    private GameObject m_ListRoot;
    /// <summary>
    /// Template row found under Get_mask; it is never shown itself, only cloned once per source
    /// row.
    /// </summary>
    private GameObject m_ListObj;

    private int m_MaterialId;
    /// <summary>
    /// Number of non-stage rows (daily, draw-card, store) added ahead of the stage rows. It is the
    /// offset from a tempStageSectionList index to a child index under m_ListRoot.
    /// </summary>
    private int stageListStart;
    /// <summary>
    /// Section last entered through OnGoToStage; OnUpdateUI uses it to refresh that one row.
    /// </summary>
    private int tempStageSectionID;

    private StageModule m_stageModule;
    /// <summary>
    /// Stage sections in the same order as their rows: finished ones first, then unfinished ones.
    /// </summary>
    private List<StageSectionData> tempStageSectionList = new List<StageSectionData>();

    public override void OnCreateUISend(params object[] iObject)
    {
        // Start reads m_MaterialId, so it relies on this having been stored first. With no
        // arguments, the error is logged and the ID keeps its default of 0.
        if (iObject.Length > 0)
        {
            m_MaterialId = (int)iObject[0];
        }
        else
        {
            Debug.LogError("**請設定素材ID**");
            return;
        }

    }
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        DesrtoyUIView_MySelf();
    }
    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        Destroy(this.gameObject);
    }
    public override void OnUIMessage(params object[] iObject)
    {

    }
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        // Runs when the window becomes current again, for example after returning from a section
        // entered through OnGoToStage. That section's remaining count may have changed, so its row
        // is refreshed.
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, iDestroyUIClassType);

        UpdateStageData();
    }
    private void Awake()
    {
        ExtendFunction.SetText(GetGO("TitleText"), base.GetGameText(eGameText.UIPhrase.GetMaterial.GETMATERIAL));
        ExtendFunction.SetText(GetGO("HaveText"), base.GetGameText(eGameText.UIPhrase.GetMaterial.HAVECOUNT));
        // The close button shares the Esc path, so both play the back sound and destroy this view.
        GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        m_ItemName = GetGO("ItemNameText");
        m_ItemIconRoot = GetGO("Root");
        m_HaveNum = GetGO("HaveNumText");
        ExtendFunction.SetText(GetGO("InfoText"), base.GetGameText(eGameText.UIPhrase.GetMaterial.SPECIAL_WAY));
        m_ListRoot = GetGO("content");
        m_ListObj = GetGO(GetGO("Get_mask").transform, "Get");
        ExtendFunction.SetText(GetGO(m_ListObj.transform, "GetText"), base.GetGameText(eGameText.UIPhrase.GetMaterial.HAVEGETCOUNT));
        ExtendFunction.SetText(GetGO(m_ListObj.transform, "LockText"), base.GetGameText(eGameText.UIPhrase.GetMaterial.UNLOCK));


        ExtendFunction.SetText(GetGO(GetGO("Button1").transform, "Text"), base.GetGameText(eGameText.UIPhrase.GetMaterial.GOGET));
        ExtendFunction.SetText(GetGO(GetGO("Button2").transform, "Text"), base.GetGameText(eGameText.UIPhrase.GetMaterial.SWEEP_ONE));
        ExtendFunction.SetText(GetGO(GetGO("Button3").transform, "Text"), base.GetGameText(eGameText.UIPhrase.GetMaterial.SWEEP_TEN));
        ExtendFunction.SetText(GetGO(GetGO("Button4").transform, "Upgrade_Text"), base.GetGameText(eGameText.UIPhrase.GetMaterial.RESET));
    }
    void Start()
    {
        // Fills the header from local module data before the network chain starts, so the name and
        // icon do not wait on any sync.
        SetUI(m_MaterialId);

        MaterialGetInfoModule _module = Singleton<MaterialGetInfoModule>.Ins;
        m_stageModule = Singleton<StageModule>.Ins;
        // Each step starts only inside the previous step's callback. The rows are therefore
        // appended in a fixed order: daily, draw-card, store, then stage. stageListStart depends
        // on that order.
        SetData(() =>
            {
                SetListData(_module, () =>
                {
                    Singleton<StoreNetWorkModule>.Ins.RequestStoreTypeList(() =>
                    {
                        SetDaialyStageData();
                        SetDrawCardData();
                        // SetStoreDataCallBack runs when the coroutine delivers the store IDs. It
                        // adds the stage rows last and ends initialisation.
                        StartCoroutine(_module.GetUseStoreTypeDataList(m_MaterialId, SetStoreDataCallBack));
                    });
                });
            });
    }
    private void SetUI(int iMaterialId)
    {
        Debug.Log("=========iMaterialId========" + iMaterialId);

        string itemName = string.Empty; ;
        string haveNum = string.Empty;
        // The ID category picks which module supplies the name, the owned count and the icon. The
        // gem and whole-role branches return early and leave both texts as they were. An unknown
        // category only logs, then still writes empty strings.
        if (ExtendFunction.IsItem(iMaterialId))
        {
            Item _item = Singleton<ItemModule>.Ins.GetItem(iMaterialId);
            if (_item.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + iMaterialId);
                return;
            }
            itemName = _item.ItemDataSetting.name;
            haveNum = _item.amount.ToString();
            // The icon arrives through a callback and is parented under the icon root without
            // keeping world position.
            Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (iItem, iItemIcon) =>
                {
                    Utility.AddChild(iItemIcon.gameObject, m_ItemIconRoot, false);
                });


        }
        else if (ExtendFunction.IsEquip(iMaterialId))
        {
            // A temporary Equip with amount 1 is built only to read its settings; the owned count
            // comes from EquipModule.
            Equip _equip = new Equip(iMaterialId, 1);
            if (_equip.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + iMaterialId);
                return;
            }
            itemName = _equip.EquipDataSetting.name;
            haveNum = Singleton<EquipModule>.Ins.GetPlayerEquipAmount(iMaterialId).ToString();

            Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, (iEquip, iEquipIcon) =>
                {
                    Utility.AddChild(iEquipIcon.gameObject, m_ItemIconRoot, false);
                });
        }
        else if (ExtendFunction.IsGem(iMaterialId))
        {
            Debug.LogWarning("目前無寶珠資料");
            return;
        }
        else if (ExtendFunction.IsRoleMain(iMaterialId))
        {
            Debug.LogWarning("大部份都會給角色碎片,不會給一整隻的角色");
            return;
        }
        else if (ExtendFunction.IsCostumes(iMaterialId))
        {
            Costume _costume = Singleton<CostumeModule>.Ins.GetCostume(iMaterialId);
            if (_costume.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + iMaterialId);
                return;
            }
            itemName = _costume.CostumesDataSetting.name;
            haveNum = Singleton<CostumeModule>.Ins.GetPlayerCostumeAmount(iMaterialId).ToString();
            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume, (iCostume, iCostumeIcon) =>
                {
                    Utility.AddChild(iCostumeIcon.gameObject, m_ItemIconRoot, false);
                });
        }
        else
        {
            Debug.LogWarning("It cant handle for setting id : " + iMaterialId);
        }
        ExtendFunction.SetText(m_ItemName, itemName);
        ExtendFunction.SetText(m_HaveNum, haveNum);
    }


    private void SetData(Action iCallback)
    {
        // Runs the callback at once when the last section is already known, otherwise after
        // syncing it, so later steps can assume the data exists.
        if (m_stageModule.IsGetLastSection)
            iCallback();
        else
            m_stageModule.SyncGetLastSection(() =>
                {
                    iCallback();
                });

    }
    private void SetListData(MaterialGetInfoModule iModule, Action iCallback)
    {
        List<StageSectionData> _stagelist = iModule.GetUseStageSectionDataList(m_MaterialId);
        List<int> _sectionOpenList = new List<int>();
        // A section is synced only when it is finished and still has drops left. A limitItemMax of
        // 0 or less skips the count test. For example, max 3 with count 3 is left out, and max 0
        // is always kept.
        foreach (var item in _stagelist)
        {
            m_stageModule.CheckSectionIsFinish(item.sectionID, (outbool) =>
                {
                    if (outbool)
                    {
                        if (item.limitItemCount < item.limitItemMax || item.limitItemMax <= 0)
                        {
                            _sectionOpenList.Add(item.sectionID);
                        }
                    }
                });
        }

        // The count is read right after the loop, so it includes only sections whose finish-check
        // callback has already run. With none, the chain continues without a sync.
        if (_sectionOpenList.Count > 0)
        {
            m_stageModule.SyncTargetSectionContent(_sectionOpenList, () =>
                {

                    iCallback();
                });

        }
        else
            iCallback();

    }


    private void UpdateStageData()
    {
        StageSectionData _data = m_stageModule.GetSectionBySectionID(tempStageSectionID);
        // Returns when the stage rows are not all built yet, or the section is unknown.
        if (m_ListRoot.transform.childCount < tempStageSectionList.Count || _data == null)
            return;

        // The position in tempStageSectionList, plus stageListStart, gives the child index. For
        // example, with one daily row, two machines and one store, stageListStart is 4, and list
        // index 2 maps to child 6.
        int index = tempStageSectionList.IndexOf(_data);

        int haveCount = 0;
        // Same rule as SetStageListUI: with a limit, the value shown is what remains. For example,
        // max 5 and count 2 gives 3.
        if (_data.limitItemMax > 0)
        {
            haveCount = _data.limitItemMax - _data.limitItemCount;
        }
        else
        {
            haveCount = _data.limitItemCount;
        }
        ExtendFunction.SetText(GetGO(m_ListRoot.transform.GetChild(index + stageListStart).gameObject.transform, "GetHaveText"), haveCount.ToString());
    }

    private void OnGoToStage(bool ibool, StageSectionData iData)
    {
        if (iData == null)
            return;
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // Each sync is wrapped in its own add and subtract on the loading counter, so the loading
        // view stays up across both nested requests.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        m_stageModule.SyncAreaByDifficulty((eStageDifficulty)(int)iData.areaID.regionID.difficultyType, iData.areaID.regionID.regionID, () =>
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                m_stageModule.SyncAllStageSectionByArea(iData.areaID.regionID.regionID, () =>
                    {
                        // The section is looked up again after the area sync, so the ready UI
                        // receives the freshly synced data rather than the list's copy.
                        StageSectionData _enterSectiondata = m_stageModule.GetSectionBySectionID(iData.sectionID);
                        // Recorded so the next OnUpdateUI refreshes this section's row.
                        tempStageSectionID = iData.sectionID;
                        m_stageModule.OpenSectionReadyUI(_enterSectiondata, new object[] { SectionReady_OB.eStage_OpenFrom.GetMaterial });
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    });
            });
    }
    private void SetDrawCardData()
    {
        List<string> _machineNameList = new List<string>();
        // 是否為碎片,有角色類別.
        if (ExtendFunction.IsItem(m_MaterialId) &&
            Singleton<ItemModule>.Ins.GetItem(m_MaterialId).eUseType == eItemUseType.rolePieces)
        {
            int _roleId = Singleton<RoleMainModule>.Ins.GetRoleByPieceID(m_MaterialId).RoleMainID;
            List<string> _machineName = Singleton<DrawCardModule>.Ins.GetDrawMachineName_ByRewardId(_roleId);
            List<string> _pieceMachineName = Singleton<DrawCardModule>.Ins.GetDrawMachineName_ByRewardId(m_MaterialId);
            _pieceMachineName.AddRange(_machineName);
            _machineNameList.AddRange(_pieceMachineName.Distinct());
        }
        else
        {
            List<string> _machineName = Singleton<DrawCardModule>.Ins.GetDrawMachineName_ByRewardId(m_MaterialId);
            _machineNameList.AddRange(_machineName.Distinct());
        }
        //召喚數據
        if (_machineNameList.Count > 0)
        {
            // The fallback info text is hidden as soon as any source row will appear; the store
            // and stage steps repeat this check for their own rows.
            GetGO("InfoText").SetActive(false);
        }
        for (int i = 0; i < _machineNameList.Count; i++)
        {
            var listItem = GameObject.Instantiate(m_ListObj);
            var listGotoBtn = GetGO(listItem.transform, "Button1");
            ExtendFunction.SetText(GetGO(listItem.transform, "LevelText"), _machineNameList[i]);
            // Draw-card rows have no drop limit, so all count texts are hidden.
            GetGO(listItem.transform, "GetText").SetActive(false);
            GetGO(listItem.transform, "GetHaveText").SetActive(false);
            GetGO(listItem.transform, "GetCountText").SetActive(false);
            ExtendFunction.SetText(GetGO(listItem.transform, "Title"), Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.DrawCard));
            Utility.AddChild(listItem, m_ListRoot, false);
            listItem.SetActive(true);
            listGotoBtn.SetActive(true);
            listGotoBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                // Opens the draw-card view on the UI stack, and passes this view to the global
                // settings of the new one.
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCard_New2UIView>("Drawcard_Main_new", (iUIView) =>
                {
                    Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iUIView, eSettingState.OnStart, this);
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });
            };

            // Counted so UpdateStageData can skip this row.
            stageListStart++;
        }
    }
    private void SetStoreDataCallBack(List<int> iStoreIDList)
    {
        //限時活動
        if (iStoreIDList.Count > 0)
        {
            // The info text is hidden whenever the list is non-empty, even if every entry is -1
            // and no store row is added.
            GetGO("InfoText").SetActive(false);
        }
        for (int i = 0; i < iStoreIDList.Count; i++)
        {
            // An ID of -1 adds no row and is not counted in stageListStart.
            if (iStoreIDList[i] != -1)
            {
                var listItem = GameObject.Instantiate(m_ListObj);
                var listGotoBtn = GetGO(listItem.transform, "Button1");
                ExtendFunction.SetText(GetGO(listItem.transform, "LevelText"), Singleton<StoreModule>.Ins.GetStoreTypeName(iStoreIDList[i]));
                GetGO(listItem.transform, "GetText").SetActive(false);
                GetGO(listItem.transform, "GetHaveText").SetActive(false);
                GetGO(listItem.transform, "GetCountText").SetActive(false);
                ExtendFunction.SetText(GetGO(listItem.transform, "Title"), Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Store));
                Utility.AddChild(listItem, m_ListRoot, false);
                listItem.SetActive(true);
                listGotoBtn.SetActive(true);
                // Copied into a local so each button's closure keeps its own store ID. Inside the
                // lambda, the loop variable i would be read when the button is clicked, not when
                // the row was built.
                int _storeID = iStoreIDList[i];
                listGotoBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                {
                    Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                    Singleton<LoadingViewModule>.Ins.Loading(true, true);
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Store_UIView>("Store_Main", (sw) =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    }, _storeID);


                };
                stageListStart++;
            }
        }
        // The stage rows must come after all the store rows, and UIInitEnd marks the end of the
        // whole Start chain.
        SetStageData();
        base.UIInitEnd();
    }
    private void SetDaialyStageData()
    {
        // The game text holds a comma-separated list of material IDs. For example, with
        // "1001,1002" and material 1002, the row is added. A material not in the list adds
        // nothing.
        string allDayItem = base.GetGameText(eGameText.GuideSentence.daily_material_jump);
        string[] allitems = allDayItem.Split(',');
        List<string> newlist = new List<string>(allitems);
        if (!newlist.Contains(m_MaterialId.ToString()))
            return;

        var listItem = GameObject.Instantiate(m_ListObj);
        var listGotoBtn = GetGO(listItem.transform, "Button1");
        // The daily row is information only: its level text and counts are hidden, and it has no
        // go button.
        GetGO(listItem.transform, "LevelText").SetActive(false);
        GetGO(listItem.transform, "GetText").SetActive(false);
        GetGO(listItem.transform, "GetHaveText").SetActive(false);
        GetGO(listItem.transform, "GetCountText").SetActive(false);
        ExtendFunction.SetText(GetGO(listItem.transform, "Title"), Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.SpecialDaily));
        Utility.AddChild(listItem, m_ListRoot, false);
        listItem.SetActive(true);
        listGotoBtn.SetActive(false);
        stageListStart++;
    }
    private void SetStageData()
    {
        MaterialGetInfoModule _module = Singleton<MaterialGetInfoModule>.Ins;
        List<StageSectionData> _stagelist = _module.GetUseStageSectionDataList(m_MaterialId);
        List<StageSectionData> finishList = new List<StageSectionData>();
        List<StageSectionData> nofinishList = new List<StageSectionData>();
        tempStageSectionList.Clear();
        //關卡數據
        if (_stagelist.Count > 0)
        {
            GetGO("InfoText").SetActive(false);
        }

        // Sorting by section ID in descending order first means the finished list keeps the
        // highest IDs first, since items are appended in this order.
        _stagelist.Sort((StageSectionData x, StageSectionData y) =>
        {
            return -(x.sectionID.CompareTo(y.sectionID));
        });
        foreach (var item in _stagelist)
        {
            // Rows are split by whether the section is finished. Only callbacks that run before
            // the loop ends place a section in either list.
            m_stageModule.CheckSectionIsFinish(item.sectionID, (outbool) =>
            {
                if (outbool)
                {
                    finishList.Add(item);
                }
                else
                {
                    nofinishList.Add(item);
                }
            });
        }
        // Unfinished sections are re-sorted into ascending order. For example, IDs 101, 102 and
        // 103, with 101 and 102 finished, give finished [102, 101] and unfinished [103].
        nofinishList.Sort((StageSectionData x, StageSectionData y) =>
        {
            return x.sectionID.CompareTo(y.sectionID);
        });
        // Filled in the same order as the rows are appended below, which is what keeps
        // UpdateStageData's index mapping correct.
        tempStageSectionList.AddRange(finishList);
        tempStageSectionList.AddRange(nofinishList);
        SetStageListUI(finishList, true);
        SetStageListUI(nofinishList, false);

    }

    private void SetStageListUI(List<StageSectionData> iList, bool iGoToBool)
    {
        foreach (var item in iList)
        {
            var listItem = GameObject.Instantiate(m_ListObj);
            var listGotoBtn = GetGO(listItem.transform, "Button1");
            ExtendFunction.SetText(GetGO(listItem.transform, "LevelText"), item.areaID.areaName + " : " + item.sectionName);
            int haveCount = 0;
            // The count texts are shown only for sections with a drop limit; they show the
            // remaining drops over the maximum.
            GetGO(listItem.transform, "GetText").SetActive(item.limitItemMax > 0);
            GetGO(listItem.transform, "GetHaveText").SetActive(item.limitItemMax > 0);
            GetGO(listItem.transform, "GetCountText").SetActive(item.limitItemMax > 0);
            if (item.limitItemMax > 0)
            {
                haveCount = item.limitItemMax - item.limitItemCount;
                ExtendFunction.SetText(GetGO(listItem.transform, "GetHaveText"), haveCount.ToString());
                ExtendFunction.SetText(GetGO(listItem.transform, "GetCountText"), base.GetGameText(eGameText.UIPhrase.Global.Slash) + item.limitItemMax);
            }
            ExtendFunction.SetText(GetGO(listItem.transform, "Title"), base.GetGameText(eGameText.UIPhrase.Stage.AREA));
            Utility.AddChild(listItem, m_ListRoot, false);
            listItem.SetActive(true);
            // Only finished sections get an active go button, wired to OnGoToStage with this
            // section as its data.
            listGotoBtn.SetActive(iGoToBool);
            if (iGoToBool)
            {
                listGotoBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(item, OnGoToStage, "-1");
            }
        }
    }
}
