/*
 * Shows a screen that lists activity areas as banners and, for the chosen area, a column of stage
 * buttons with lock, boss, star, chest and drop-item markers. Awake finds scene objects by
 * matching enum member names to child object names. Start creates a render-texture camera, then
 * syncs area data through StageModule and builds the banners; a banner click or a later OnUpdateUI
 * selects an area, fills the side info panel, downloads the centre banner and then refreshes the
 * stage buttons through the nested SectionInfoMember. The static flags IsNeedUpdate and
 * IsNeedAutoOpenSection let other code ask for a resync or an automatic stage opening, and Update
 * and FixedUpdate rewrite the server clock and the countdown on every tick.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;

/// <summary>
/// This class act as UI controller.
/// </summary>
public class ActivityArea_UIVIew_New : MainUIBase
{
    /// <summary>
    /// Member names are looked up as children of the "Section" object by EnumToStringArray and
    /// GetGOs, so each value doubles as an index into mClearItem; renaming or reordering a member
    /// changes which object an index reaches.
    /// </summary>
    public enum ClearItem
    {
        ClearItem,
        Icon_Root,
        Complete,
    }

    /// <summary>
    /// Cached in Start and read only from code that runs after the sync callback, such as
    /// SetDetailForActivitySection; Awake and the static helpers go through the singleton directly.
    /// </summary>
    private StageModule m_stageModule;
    private MapPathMoveManager mMapPathMoveManager;
    /// <summary>
    /// Stays false until DelayInitCloseLoading finishes its frame delays after the first section
    /// setup. It gates the one-time showing of the camera and UIInitEnd, the initial banner scroll,
    /// and the Loading(false) calls in GetDetailForActivity.
    /// </summary>
    private bool m_isInitEnd;
    /// <summary>
    /// Render-texture camera root created in Start. It stays hidden until the first section setup,
    /// OnUpdateUI shows it again, and it is destroyed on escape or on a direct close.
    /// </summary>
    private GameObject m_RtGo;
    /// <summary>
    /// "Bg_root" under the camera. Each selected area's background prefab is added here; while this
    /// is still null, before the camera callback has run, the background step is skipped.
    /// </summary>
    private GameObject m_BGRoot;
    /// <summary>
    /// Awake clears this, so it only takes effect when set after this view exists.
    /// CheckNeedOpenNextSection reads it and clears it on every call, so a single request opens at
    /// most one stage.
    /// </summary>
    public static bool IsNeedAutoOpenSection;
    /// <summary>
    /// Set by the "UpdateUI" message; the next OnUpdateUI then resyncs area data and rebuilds the
    /// banners, and clears it.
    /// </summary>
    public static bool IsNeedUpdate=false;

    #region UI
    private GameObject m_ReturnGO;
    private GameObject[] mActivityRegion;      //List背景區域
    private ScrollRect BannerScrollRect;
    private Text m_serverTime;
    /// <summary>
    /// EnumToStringArray drops None and Max, so the found array holds BannerCopy at 0 and
    /// BannerContent at 1, matching these values. Kept members must stay in declaration order with
    /// values equal to their positions.
    /// </summary>
    public enum eActivityBanner
    {
        None = -1,
        BannerCopy = 0,                     //計時器-複製使用
        BannerContent = 1,                  
        Max = 2,
    }

    private GameObject[] mActivityRegionInfo;  //spending show
    /// <summary>
    /// None is -1 and is dropped, so ItemGetDesc (0) is the first name looked up and each value
    /// equals its index in mActivityRegionInfo. Inserting a member shifts both the names and the
    /// indices together.
    /// </summary>
    public enum eActivityAreaInfo
    {
        None = -1,
        ItemGetDesc,                           //[ItemGetDesc]說明此區域可獲得的分數
        Tip,                                   //[Tip]提示：   
        Condition_Text,                        //[enterCondition_Text]區域名稱
        ScenesName_Text,                       //[ClearCondition_Text]區域名稱
        Time_Text,                             //[TimeText]結束時間
        LeastCount,                            //[BannerCopy]最低消耗數量(>1)
        DailyTime,                             //[DailyTime]每日限定時間
        Title,                                 //[Title]標題
        Info,                                  //[Info]內文
        Tip_Btn,                               //[Tip_Btn]點擊前往
        GetItemList,                           //[GetItemList]取得icon
    }

    /// <summary>
    /// Template cloned once per reward id by addGetItem; the clones go under ItemListContent, which
    /// is emptied each time an area is selected.
    /// </summary>
    private GameObject ItemCopy;
    private GameObject ItemListContent;
    //關卡訊息
    public class SectionInfoMember
    {
        /// <summary>
        /// After None and Max are dropped, the nine Level names decide the length of SectionGo,
        /// SectionInfoGos and SectionDropItemIDs. An area with more sections than there are buttons
        /// shows only the first ones.
        /// </summary>
        public enum eLevelBtn
        {
            None = -1,
            Level_01=0,
            Level_02 = 1,
            Level_03 = 2,
            Level_04 = 3,
            Level_05 = 4,
            Level_06 = 5,
            Level_07 = 6,
            Level_08 = 7,
            Level_09 = 8,
            Max=9, 
        }

        /// <summary>
        /// Has no None or Max, so all fourteen names are kept and each value is the index into one
        /// button's info array. Star_1_Light through Star_3_Light must stay consecutive because
        /// SetStarStatus adds an offset to Star_1_Light.
        /// </summary>
        public enum eSectionInfo
        {
            Level = 0,
            New = 1,
            TagArrow = 2,
            Lock = 3,
            Boss = 4,
            Star_1_Light = 5,
            Star_2_Light = 6,
            Star_3_Light = 7,
            ItemRoot = 8,
            Box = 9,
            Chest_lock = 10,
            Chest_open_all=11,
            Chest_empty = 12,
            Touch = 13,
        }

        public enum eLevelItemIcon
        {
            None = -1,
            Item_01 = 0,
            Item_02 = 1,
            Item_03 = 2,
            Item_04 = 3,
            Item_05 = 4,
            Item_06 = 5,
            Item_07 = 6,
            Item_08 = 7,
            Item_09 = 8,
            Max = 9,
        }

        /// <summary>
        /// One root object per stage button; index i shows the area's i-th section.
        /// </summary>
        public GameObject[] SectionGo;
        public GameObject[] SectionItemGo;
        /// <summary>
        /// Same order as SectionGo; each entry holds that button's child objects, indexed by
        /// eSectionInfo.
        /// </summary>
        public List<GameObject[]> SectionInfoGos;
        /// <summary>
        /// The drop id last shown on each button, sized to SectionGo in Awake. SetDropItem compares
        /// against it to skip rebuilding an icon whose id has not changed; the initial zeros never
        /// match a positive id.
        /// </summary>
        public int[] SectionDropItemIDs;

        /// <summary>
        /// After every refresh its ScrollRect is set to vertical normalized position 1, which in
        /// Unity's ScrollRect is the top edge.
        /// </summary>
        public GameObject ScrollView;
        /// <summary>
        /// A null area hides every button. Otherwise button i is shown only when the area has an
        /// i-th section and is then fully refreshed. iCurrentSection is called on for each shown
        /// button, so it must be non-null whenever the area has sections.
        /// </summary>
        public void SetUI_SectionStatus(SpecialAreaData iAreaData,SpecialSectionData iCurrentSection ,Action<SpecialSectionData> iBtnClick = null)
        {                        
            //*** Disable All Item
            if (iAreaData == null)
            {
                // No area: hide every button and skip the scroll reset.
                for (int i = 0; i < SectionGo.Length; i++)
                {
                    SectionGo[i].SetActive(false);
                }
                return;
            }

            //activity area initial and size > 0
            List<SpecialSectionData> sections = Singleton<StageModule>.Ins.GetSpecialSectionListByAreaID(iAreaData.areaID);   
            for (int i = 0; i < SectionGo.Length; i++)
            {
                // For example, with 5 sections, buttons 0 to 4 are shown and 5 to 8 are hidden.
                SectionGo[i].SetActive(i < sections.Count);
                if(SectionGo[i].activeSelf)
                {
                    //設備關卡的資料
                    SpecialSectionData sectionData = sections[i];
                    // A sectionState of 1 or below counts as locked and turns on the Lock overlay.
                    bool locker = sectionData.sectionState <= 1;
                    // Any sectionIcon of 1 or more shows the Boss marker.
                    bool isBoss = sectionData.sectionIcon >= 1;
                    SetSectionStatus(i, locker, isBoss);
                    // Only the button whose sectionID matches iCurrentSection can show New, and
                    // only while IsNewProgress is true.
                    SetNewStatus(i, iCurrentSection.IsSameBy(sectionData.sectionID) ? iCurrentSection.IsNewProgress() : false);
                    // The arrow is always cleared on a full refresh; only
                    // ResetTargetIndexSectionStatus turns it on.
                    SetArrowStatus(i,false);
                    SetBoxStatus(i, (StageModule.eMapRewardType)sectionData.mapBonusState, sectionData);   //宝箱
                    SetStarStatus(i, sectionData.starCount); //星星
                    // SetDropItem keeps the existing icon when the id is unchanged, so repeated
                    // refreshes do not reload icons.
                    SetDropItem(i, sectionData.chgToObjID);
                    // Handlers are rebound on every refresh so the index and callback follow the
                    // current area.
                    SetSectionClick(i, sectionData.sectionID, iBtnClick);
                }
            }

            //關卡UI很多 可能會有初始化的延遲問題  監聽一小段時間
            TeldatiaThread.Start(DelayScrollSection());        
        }

        /// <summary>
        /// Waits two frames so the scroll position is applied after the newly activated buttons
        /// have had time to lay out.
        /// </summary>
        private IEnumerator DelayScrollSection()
        {
            yield return null;
            yield return null;
            //*** 滑動到最下層
            if (ScrollView != null)
            {
                ScrollRect mScrollRect = ScrollView.GetComponent<ScrollRect>();
                if (mScrollRect != null)
                {
                    mScrollRect.verticalNormalizedPosition = (float)1;
                }
            }
        }

        //更新指定index的關卡資訊
        public void ResetTargetIndexSectionStatus(int iNum, int iNewSection=-1, int iLastSection = -1)
        {
            //數據
            List<StageSectionData> sectionDatas = Singleton<StageModule>.Ins.GetSectionListByAreaID(Singleton<StageModule>.Ins.nowArea.areaID);
            // Nothing to refresh when the module has no section list for the current area.
            if (sectionDatas == null)
            {
                return;
            }
            if (iNum > sectionDatas.Count)
            {                
                return;
            }

            // Reads StageSectionData for nowArea rather than the special-section list. Here only a
            // state of 0 or below counts as locked. It is used after a chest claim to refresh just
            // that button.
            SetSectionStatus(iNum, sectionDatas[iNum].sectionState <= 0, sectionDatas[iNum].sectionIcon >= 1);
            // New and the arrow turn on only for the section ids passed in; the defaults of -1
            // turn both off.
            SetNewStatus(iNum, iNewSection == sectionDatas[iNum].sectionID);
            SetArrowStatus(iNum, iLastSection == sectionDatas[iNum].sectionID);
            SetBoxStatus(iNum, (StageModule.eMapRewardType)sectionDatas[iNum].mapBonusState, sectionDatas[iNum]);   //宝箱
            SetStarStatus(iNum, sectionDatas[iNum].starCount); //星星
            SetDropItem(iNum, sectionDatas[iNum].chgToObjID);
            // Forces the button visible even if a full refresh had hidden it.
            SectionGo[iNum].SetActive(true);
        }

        /// <summary>
        /// Entry i lights star i when it equals 1. For example, [1,1,0] lights Star_1 and Star_2
        /// and hides Star_3. The list is expected to hold at most three entries, since a fourth
        /// would reach ItemRoot.
        /// </summary>
        public void SetStarStatus(int iSectionIndex, List<int> iStarStatus)
        {
            GameObject[] infoGos = GetSectionInfos(iSectionIndex);
            for (int i = 0; i < iStarStatus.Count; i++)
            {
                int index = (int)eSectionInfo.Star_1_Light + i;
                infoGos[index].SetActive(iStarStatus[i] == 1);
            }
        }

        /// <summary>
        /// 檢查並將Icon加入Target
        /// </summary>
        /// <param name="iID"></param>
        /// <param name="iRoot"></param>
        public static void AddGlobalIcon(int iID, GameObject iRoot)
        {            
            // The id is tested in order as item, equip, gem, role, costume, and the first match
            // wins. Gems add nothing, and unknown ids only log a warning. The icon arrives through
            // a callback, so it may be attached to iRoot after this returns.
            if (ExtendFunction.IsItem(iID))
            {
                //道具
                Item itemSample = new Item(iID, 0);                
                Singleton<GlobalIconModule>.Ins.GetItemIcon(itemSample, (Item iItem, ItemIcon iItemIcon) =>
                {
                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, iRoot);
                });
            }
            else if (ExtendFunction.IsEquip(iID))
            {
                //裝備--暫時沒有!
                Equip equipSample = new Equip(iID, 1);                
                Singleton<GlobalIconModule>.Ins.GetEquipIcon(equipSample, (Equip iEquip, EquipIcon iEquipIcon) =>
                {
                    Utility.AddChild_OnlyMe(iEquipIcon.gameObject, iRoot);
                });
            }
            else if (ExtendFunction.IsGem(iID))
            {
                //寶石--先沒有用到
            }
            else if (ExtendFunction.IsRoleMain(iID))
            {
                RoleMain roleData = new RoleMain(iID);                
                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(roleData, (RoleMain iRoleMain, RoleMainIcon iRoleMainIcon) =>
                {
                    iRoleMainIcon.SetIconType_Role(false);
                    Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iRoot);
                });
            }
            else if (ExtendFunction.IsCostumes(iID))
            {
                Costume costumeData =  new Costume(iID, 0, eCostumeState.have);
#pragma warning disable CS0618 // '類型或成員已被取代
                // CS0618 is the obsolete-member warning; it is silenced only around the
                // GetCostumeIcon call.
                Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costumeData, (Costume iCostume, CostumeIcon iCostumeIcon) =>
#pragma warning restore CS0618 // '類型或成員已被取代
                {
                    Utility.AddChild_OnlyMe(iCostumeIcon.gameObject, iRoot);
                });
            }         
            else
            {
                Debug.LogWarning("It cant handle for setting id : " + iID);
            }
        }

        /// <summary>
        /// The int is the button index bound in SetBoxStatus. The section list is fetched again at
        /// click time from the current area, so the index refers to whatever area is selected then.
        /// CanReceive asks for confirmation and then claims; Lock only shows the contents; any
        /// other state just logs.
        /// </summary>
        private void SectionChestClick(bool iStatus, int iNum)
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            SpecialAreaData spData = Singleton<StageModule>.Ins.NowActiviyArea.ClientAreaData;
            SpecialSectionData _sectionData = Singleton<StageModule>.Ins.GetSpecialSectionListByAreaID(spData.areaID)[iNum];
            // Create a list of GetObjClass to display all reward items within an area. (The item might include Row Stone.)
            GetObjClass _pGetObj = _sectionData.mapBonus.ToGetObjClass();
            // Variable _rewardState:
            //      -1 : No item can receive (after click Boss once).
            //      0  : Item can receive.
            //      > 0: Item has been received.
            if (_sectionData.mapBonusState == (int)StageModule.eMapRewardType.CanReceive)
            {
                string _title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);                  //Title -> 寶箱
                string _content = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_open);        //繼續可以獲得以下獎勵~!!
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(_title, _content, _pGetObj, () =>
                {
                    // The loading counter goes up before the request and down in the response
                    // callback; the two must stay paired or the loading view will not close.
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();                    
                    Action<com.teldatia.game.protobuf.ReceiveMapBonusRes> action = (com.teldatia.game.protobuf.ReceiveMapBonusRes iRes) =>
                    {
                        // After the claim only this button is redrawn, with the module's current
                        // new-section id and last-section id, which also sets the New marker and
                        // the arrow.
                        ResetTargetIndexSectionStatus(iNum, Singleton<StageModule>.Ins.NeedShowNewID, Singleton<StageModule>.Ins.lastSection.sectionID);
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    };                      
                    Singleton<StageModule>.Ins.SyncReceiveMapBonus(_sectionData.sectionID, true, action);
                }, null);
                return;
            }
            else if (_sectionData.mapBonusState == (int)StageModule.eMapRewardType.Lock)
            {
                //*** No getting!
                string _title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_item);        //Title -> 寶箱內容
                string _content = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_pass_no_receive);       //還沒通關不能領取喔~!!
                Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(_title, _content, _pGetObj);
                return;
            }
            Debug.Log("已經領取過了喔~!!");
        }


        /// <summary>
        /// None hides all three chest objects. Any other state shows at most one: open for
        /// CanReceive, lock for Lock, empty for EndReceive. Click handlers are attached only when
        /// an object has none yet, so the first state seen decides the argument bound on
        /// Chest_open_all, and later calls do not rebind.
        /// </summary>
        private void SetBoxStatus(int iSectionIndex, StageModule.eMapRewardType iRewardStatus,  object iSectionData)
        {
            GameObject[] infoGos = GetSectionInfos(iSectionIndex);
            if (iRewardStatus == StageModule.eMapRewardType.None)
            {
                //*** Nothing no Reward;
                infoGos[(int)eSectionInfo.Chest_empty].SetActive(false);
                infoGos[(int)eSectionInfo.Chest_lock].SetActive(false);
                infoGos[(int)eSectionInfo.Chest_open_all].SetActive(false);
            }
            else
            {
                //*** Can Click
                infoGos[(int)eSectionInfo.Chest_open_all].SetActive(iRewardStatus == StageModule.eMapRewardType.CanReceive);
                infoGos[(int)eSectionInfo.Chest_lock].SetActive(iRewardStatus == StageModule.eMapRewardType.Lock);
                infoGos[(int)eSectionInfo.Chest_empty].SetActive(iRewardStatus == StageModule.eMapRewardType.EndReceive);

                //封装方法
                if (infoGos[(int)eSectionInfo.Chest_open_all].GetComponent<BtnClickEvent>() == null)
                {
                    if (iRewardStatus == StageModule.eMapRewardType.CanReceive)
                    {
                        infoGos[(int)eSectionInfo.Chest_open_all].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iSectionIndex, SectionChestClick, "10-13");
                    }
                    else
                    {
                        infoGos[(int)eSectionInfo.Chest_open_all].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iSectionIndex, SectionChestClick, "-1");
                    }
                }
                if (infoGos[(int)eSectionInfo.Chest_lock].GetComponent<BtnClickEvent>() == null)
                {
                    infoGos[(int)eSectionInfo.Chest_lock].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iSectionIndex, SectionChestClick, "-1");
                }
                if (infoGos[(int)eSectionInfo.Chest_empty].GetComponent<BtnClickEvent>() == null)
                {
                    // Clicking an emptied chest behaves like clicking the stage button itself.
                    infoGos[(int)eSectionInfo.Chest_empty].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iSectionIndex, OnSectionClick, "-1");
                }
            }
        }

        /// <summary>
        /// An id of 0 or below clears the icon. An unchanged positive id returns early. Any other
        /// id clears the old icon and requests a new one. The record is then updated so the next
        /// call can compare.
        /// </summary>
        private void SetDropItem(int iSectionIndex, int iID)
        {
            GameObject[] _infoGos = GetSectionInfos(iSectionIndex);
            if (iID <= 0)
            {
                //*** Destroy Input Data
                if (_infoGos[(int)eSectionInfo.ItemRoot].transform.childCount > 0)
                {
                    // Unity's Destroy is deferred to the end of the frame, so childCount does not
                    // shrink during the loop and every child index is visited.
                    for (int i = 0; i < _infoGos[(int)eSectionInfo.ItemRoot].transform.childCount; i++)
                    {
                        UnityEngine.Object.Destroy(_infoGos[(int)eSectionInfo.ItemRoot].transform.GetChild(i).gameObject);
                    }
                }
            }
            else
            {
                //*** Same Item ID
                int preSectionItemID = -1;
                bool isNeedInit = false;
                // An index past the record array is treated as a new id.
                if (iSectionIndex >= SectionDropItemIDs.Length)
                {
                    isNeedInit = true;
                }
                else
                {
                    preSectionItemID = SectionDropItemIDs[iSectionIndex];
                    // For example, if 7 was recorded and 7 arrives, the icon is kept. If 0 was
                    // recorded, as after Awake or a clear, any positive id rebuilds.
                    if (preSectionItemID == iID)
                    {
                        return;
                    }
                    else
                    {
                        isNeedInit = true;
                    }
                }

                if (isNeedInit)
                {
                    //*** Destroy Target
                    if (_infoGos[(int)eSectionInfo.ItemRoot].transform.childCount > 0)
                    {
                        for (int i = 0; i < _infoGos[(int)eSectionInfo.ItemRoot].transform.childCount; i++)
                        {
                            UnityEngine.Object.Destroy(_infoGos[(int)eSectionInfo.ItemRoot].transform.GetChild(i).gameObject);
                        }
                    }

                    //***Search And Add Icon
                    if (ExtendFunction.IsItem(iID))
                    {
                        //道具
                        Item itemSample = new Item(iID, 0);
                        Singleton<GlobalIconModule>.Ins.GetItemIcon(itemSample, (Item iItem, ItemIcon iItemIcon) =>
                        {
                            Utility.AddChild(iItemIcon.gameObject, _infoGos[(int)eSectionInfo.ItemRoot], false);
                            //*** Reigist
                            BtnClickEvent btnGemClick = iItemIcon.gameObject.GetComponent<BtnClickEvent>();
                            if (btnGemClick == null)
                            {
                                btnGemClick = iItemIcon.gameObject.AddComponent<BtnClickEvent>();
                                btnGemClick.SetBtnClick_CallWithCustomObj(iSectionIndex, OnSectionClick,"-1");
                            }
                        });
                    }
                    else if (ExtendFunction.IsEquip(iID))
                    {
                        //裝備--暫時沒有!
                        Equip equipSample = new Equip(iID, 1);
                        Singleton<GlobalIconModule>.Ins.GetEquipIcon(equipSample, (Equip iEquip, EquipIcon iEquipIcon) =>
                        {
                            Utility.AddChild(iEquipIcon.gameObject, _infoGos[(int)eSectionInfo.ItemRoot], false);
                        });
                    }
                    else if (ExtendFunction.IsGem(iID))
                    {
                        //寶石--先沒有用到
                    }
                    else if (ExtendFunction.IsRoleMain(iID))
                    {
                        RoleMain roleData = new RoleMain(iID);
                        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(roleData, (RoleMain iRoleMain, RoleMainIcon iRoleMainIcon) =>
                        {
                            iRoleMainIcon.SetIconType_Role(false);
                            Utility.AddChild(iRoleMainIcon.gameObject, _infoGos[(int)eSectionInfo.ItemRoot], false);
                        });
                    }
                    else if (ExtendFunction.IsCostumes(iID))
                    {
                        Costume costumeData = new Costume(iID, 0, eCostumeState.have);
#pragma warning disable CS0618 // '類型或成員已被取代
                        Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costumeData, (Costume iCostume, CostumeIcon iCostumeIcon) =>
#pragma warning restore CS0618 // '類型或成員已被取代
                        {
                            Utility.AddChild(iCostumeIcon.gameObject, _infoGos[(int)eSectionInfo.ItemRoot], false);
                        });
                    }
                    else
                    {
                        Debug.LogWarning("It cant handle for setting id : " + iID);
                    }
                }
            }
            //*** Update Record
            SectionDropItemIDs[iSectionIndex] = iID;
        }

        public void SetNewStatus(int iSectionIndex, bool iStatus)
        {
            GameObject[] infoGos = GetSectionInfos(iSectionIndex);
            infoGos[(int)eSectionInfo.New].SetActive(iStatus);
        }
        public void SetArrowStatus(int iSectionIndex, bool iStatus)
        {
            GameObject[] infoGos = GetSectionInfos(iSectionIndex);
            infoGos[(int)eSectionInfo.TagArrow].SetActive(iStatus);
        }
        /// <summary>
        /// iStatus true shows the Lock overlay; the boss flag defaults to hidden.
        /// </summary>
        public void SetSectionStatus(int iSectionIndex, bool iStatus,bool iIsBoss = false)
        {
            GameObject[] infoGos = GetSectionInfos(iSectionIndex);  
            //開啟或關閉
            infoGos[(int)eSectionInfo.Lock].SetActive(iStatus);
            infoGos[(int)eSectionInfo.Boss].SetActive(iIsBoss);
        }
        //Preparing for Click
        Action<SpecialSectionData> sectionClickCallback;
        /// <summary>
        /// Reuses an existing BtnClickEvent and rebinds its index on each refresh, so buttons do
        /// not stack handlers. Button 0 also gets a fixed InputID string, as the first area banner
        /// does in SetAllAreaBanner.
        /// </summary>
        private void SetSectionClick(int iSectionIndex, int sectionID, Action<SpecialSectionData> iBtnClick)
        {
            GameObject[] infoGos = GetSectionInfos(iSectionIndex);
            sectionClickCallback = iBtnClick;
            BtnClickEvent _btnClick = null;
            _btnClick = infoGos[(int)eSectionInfo.Touch].GetComponent<BtnClickEvent>();
            if (_btnClick == null)
            {
                _btnClick = infoGos[(int)eSectionInfo.Touch].AddComponent<BtnClickEvent>();
            }
            _btnClick.SetBtnClick_CallWithCustomObj(iSectionIndex, OnSectionClick,"-1");
            if (iSectionIndex == 0)
            {
                _btnClick.InputID = "33_02";
            }
        }

        /// <summary>
        /// Looks up the section by index in the current area's list. If it is the pending new
        /// section, the module's new id is reset and the marker hidden before the callback runs.
        /// The stage-ready UI then opens.
        /// </summary>
        public void OnSectionClick(bool iStatus, int iNum)
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            List<SpecialSectionData> sectionDatas = Singleton<StageModule>.Ins.GetSpecialSectionListByAreaID(Singleton<StageModule>.Ins.NowActiviyArea.ClientAreaData.areaID);
            SpecialSectionData _targetData = sectionDatas[iNum];
            if (_targetData != null)
            {
                //*** New Clear
                if (_targetData.sectionID == Singleton<StageModule>.Ins.NeedShowNewID)
                {
                    Singleton<StageModule>.Ins.ResetNewSectionID();
                    SetNewStatus(iNum, false);
                }

                if (sectionClickCallback != null)
                {
                    sectionClickCallback(_targetData);
                }

                Singleton<StageModule>.Ins.OpenSectionReadyUI(sectionDatas[iNum]);
            }
        }

        /// <summary>
        /// Returns one button's eSectionInfo-indexed objects. When the index is not below
        /// SectionInfoGos.Count, it logs an error and returns null.
        /// </summary>
        private GameObject[] GetSectionInfos(int iSectionIndex)
        {
            if (iSectionIndex >= SectionInfoGos.Count)
            {
                Debug.LogError("超過索引範圍~!!");
                return null;
            }
            GameObject[] infoGos = SectionInfoGos[iSectionIndex];
            return infoGos;
        }
    }

    /// <summary>
    /// Replaced in Awake before any of its arrays are filled.
    /// </summary>
    private SectionInfoMember mSectionLevel = new SectionInfoMember();                           //關卡關閉

    #region Section Buttn and Scroll Code
    //StageID按扭 與事件  
    //*** for Activity -- 偏用到的地方自己用
    private string[] EnumToStringArray<T>()
    {
        //GameObject
        List<string> _enumStrings = new List<string>();
        // Names come back in declaration order with "none" and "max" removed in any letter case;
        // for example, eActivityBanner yields BannerCopy then BannerContent. That order is why
        // enum values can index the arrays GetGOs builds from these names.
        string[] objArrays = Enum.GetNames(typeof(T));
        foreach (var item in objArrays)
        {
            if (item == null)
            {
                continue;
            }
            string toLowerItem = item.ToString().ToLower();
            if (toLowerItem != "none" && toLowerItem != "max")
            {
                _enumStrings.Add(item.ToString());
            }
        }
        return _enumStrings.ToArray(); ;
    }
    #endregion

    #endregion

    #region MonoBehaviour相關
    /// <summary>
    /// Runs before Start. The banner dictionaries and SectionDropItemIDs must exist here because
    /// the sync callback started in Start fills and reads them.
    /// </summary>
    void Awake()
    {
        // Marks the module's activity-section data as stale; OnDisable and a direct close set this
        // again.
        Singleton<StageModule>.Ins.IsActivitySectionDirty = true;

        SetupEnterActivityTime();

        m_isInitEnd = false;
        IsNeedAutoOpenSection = false;

        m_bannerSelectList = new Dictionary<int , GameObject>();
        m_dic_AreaBanner = new Dictionary<int, GameObject>();

        //*** Init and Find
        mSectionLevel = new SectionInfoMember();
        GameObject _sectionGo = GetGO("Section");
        // Buttons are found under "Section" by the eLevelBtn names, so SectionGo[i] matches Level
        // index i.
        mSectionLevel.SectionGo = GetGOs(_sectionGo.transform, EnumToStringArray<SectionInfoMember.eLevelBtn>());  //關卡關閉Root        
        mSectionLevel.ScrollView = GetGO(_sectionGo.transform, "Scroll View");
        mSectionLevel.SectionInfoGos = new List<GameObject[]>();
        for (int i = 0; i < mSectionLevel.SectionGo.Length; i++)
        {
            // For each button, its info children are looked up by eSectionInfo names, and the New
            // marker's text is set once here rather than on every refresh.
            mSectionLevel.SectionInfoGos.Add(GetGOs(mSectionLevel.SectionGo[i].transform, EnumToStringArray<SectionInfoMember.eSectionInfo>()));
            ExtendFunction.SetText(mSectionLevel.SectionInfoGos[i][(int)SectionInfoMember.eSectionInfo.New].transform.Find("New_Text"), eGameText.UIPhrase.Global.new_tip);
        }
        mClearItem = GetGOs(_sectionGo.transform, EnumToStringArray<ClearItem>());


        //*** 活動Banner
        GameObject _spActBannerList = GetGO("BannerList_mask");
        BannerScrollRect = _spActBannerList.GetComponent<ScrollRect>();
        mActivityRegion = GetGOs(_spActBannerList.transform, EnumToStringArray<eActivityBanner>());                          //活動Content

        // Looked up without a parent transform, unlike the banner objects, which are searched
        // under "BannerList_mask".
        mActivityRegionInfo = GetGOs(EnumToStringArray<eActivityAreaInfo>());                                                //活動區域資訊
        // The template stays hidden; DelayShowBanner activates each clone.
        mActivityRegion[(int)eActivityBanner.BannerCopy].SetActive(false);
        mActivityRegion[(int)eActivityBanner.BannerContent].SetActive(true);
        mCenterBG = GetGO("TopBanner_Root");
        // Sized from SectionGo so each button has one slot; the zeros mean no icon has been
        // recorded.
        mSectionLevel.SectionDropItemIDs = new int[mSectionLevel.SectionGo.Length];

        //返回鈕
        m_ReturnGO = CreateReturnButton_AndAutoAddParent();
        m_ReturnGO.AddComponent<ReturnBtnScript>();
        // The return button and the escape key share OnEscKeyCalled, so both clear the flags and
        // destroy the camera.
        m_ReturnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        m_ReturnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.ActivitySection);

        // 獎勵領取/進度條------------------------------------------------------------------------------------
        GameObject _go = GetGO("progress");
        if (_go != null)
        {
            m_starBar = _go.GetComponent<ActivityArea_StarBar>();
            if (m_starBar == null)
            {
                m_starBar = _go.AddComponent<ActivityArea_StarBar>();
                m_starBar.ActivityArea_UI =  this.gameObject;
            }
        }
        else
        {
            Debug.LogError("進度條未發現");
        }
        //-------------------------------------------------------------------------

        //可玩時長
        spendTime = mActivityRegionInfo[(int)eActivityAreaInfo.Time_Text].GetComponent<Text>();

        ExtendFunction.SetText(GetGO("Title_Text"), eGameText.UIPhrase.Stage.reward_pass);

        //前往Web按鈕
        BtnClickEvent _btn = mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].GetComponent<BtnClickEvent>();
        if (_btn == null)
        {
            _btn = mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].AddComponent<BtnClickEvent>();
        }

        ExtendFunction.SetText(GetGO(mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].transform, "Text"), eGameText.UIPhrase.Stage.tip_guide);

        // Visibility follows the project setting, but Update still writes the text every frame.
        GetGO("ServerTime").SetActive(RPS_ProjectSettings.isShowServerTime);
        m_serverTime = GetGO("ServerTime").transform.Find("Text").GetComponent<Text>();

        //取得物品 -> Item
        ItemCopy = GetGO(mActivityRegionInfo[(int)eActivityAreaInfo.GetItemList].transform, "ItemCopy");
        ItemListContent = GetGO(mActivityRegionInfo[(int)eActivityAreaInfo.GetItemList].transform, "Content");
    }

    /// <summary>
    /// Camera creation is asynchronous and the area sync runs only inside its callback, so the
    /// banners and the first section setup always happen after m_RtGo and m_BGRoot exist.
    /// </summary>
    void Start()
    {
       //設置模組
        m_stageModule = Singleton<StageModule>.Ins;


       

        // Shared by the first sync: banners are rebuilt before GetLastActivity selects an area, so
        // its banner can be highlighted.
        Action callBack = () =>
        {
            SetAllAreaBanner();
            GetLastActivity();          //初始化取得(自動開啟頁面專用)
        };

        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Stage", (GameObject iGO) =>
        {
            m_RtGo = iGO;           
            m_BGRoot = GetGO(m_RtGo.transform, "Bg_root");            
            Singleton<StageModule>.Ins.nowStageDifficulty = eStageDifficulty.Activity;
            // Hidden until SetDetailForActivitySection shows it at the end of the first setup.
            m_RtGo.SetActive(false);
            //*** Update Data
            m_stageModule.SyncActivityArea(callBack);
        });

        CreateHomeButton_AndAutoAddParent();

        Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.ActivitySection, eHaveState.HaveOpen);
        
    }

    /// <summary>
    /// Rewrites the clock each frame: hour, minute and second go into the countdown format, and
    /// that result goes into the server-time phrase. For example, 9:05:03 passes 9, 5 and 3.
    /// </summary>
    void Update()
    {
        DateTime _serverNow = Singleton<TimeModule>.Ins.ServerTime;
        m_serverTime.text = GetGameText(eGameText.UIPhrase.Stage.format_stage_server_time,
            GetGameText(eGameText.UIPhrase.Global.formt_countdown_time, 
            _serverNow.Hour, _serverNow.Minute, _serverNow.Second));
    }

    public override void OnCreateUISend(params object[] iObject)
    {

    }

    /// <summary>
    /// Runs when this view is brought back. The camera is shown again; if an update was requested,
    /// area data is resynced under the loading counter and banners are rebuilt, otherwise only the
    /// default area is reselected.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        m_RtGo.SetActive(true);
        if (IsNeedUpdate)
        {
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();            
            m_stageModule.SyncActivityArea(() => {
                SetAllAreaBanner();
                GetLastActivity();          //初始化取得(自動開啟頁面專用)
                // Cleared inside the callback, after the resync has finished.
                IsNeedUpdate = false;
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
        }
        else
        {
            GetLastActivity();
            IsNeedUpdate = false;
        }        
    }

    /// <summary>
    /// 設置全域 下方需要
    /// </summary>
    private void UpdateGlobalSetting()
    {
        //Default
        Singleton<PlayerModule>.Ins.activityCoinItemID = 200000002;        //關卡轉盤幣 ID

        //Get Area Setting
        if (Singleton<StageModule>.Ins.NowActiviyArea != null)
        {
            // The preset default applies only when there is no current area; otherwise the area's
            // energyItemRequire replaces it before the global settings are pushed.
            Singleton<PlayerModule>.Ins.activityCoinItemID = Singleton<StageModule>.Ins.NowActiviyArea.ClientAreaData.energyItemRequire;
        }
        //Set To Global
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);   
    }
    #endregion

    #region UI相關

    /// <summary>
    /// Clears both static flags and destroys the camera at once; the view itself is destroyed only
    /// after the dismiss completes.
    /// </summary>
    public override void OnEscKeyCalled()	//返回鍵
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        IsNeedUpdate = false;
        IsNeedAutoOpenSection = false;
        UnityEngine.Object.Destroy(m_RtGo);
        base.OnUIDismiss(()=>
        {
            base.DesrtoyUIView_MySelf();
        });
    }

    /// <summary>
    /// 任一方向消失 call 該方法
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        //指令---------------------------------------------------    
        switch ((string)iObject[0])
        {
            // The first argument is cast to string, so it must be one. Only "UpdateUI" has an
            // effect, and it only marks the view for a resync at the next OnUpdateUI.
            case "UpdateUI":
                {
                    IsNeedUpdate = true;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
	/// 直接關閉該UI 資料也會遭到刪除
	/// </summary>
	public override void OnDirectlyCloseThisUI()
    {
        // Unlike the escape path, this destroys the view immediately with no dismiss step, and it
        // marks section data stale.
        IsNeedUpdate = false;
        IsNeedAutoOpenSection = false;
        UnityEngine.Object.Destroy(m_RtGo);
        UnityEngine.Object.Destroy(this.gameObject);
        Singleton<StageModule>.Ins.IsActivitySectionDirty = true;
        StopAllCoroutines();
    }

    /// <summary>
    /// Objects the disable.
    /// </summary>
    void OnDisable()
    {
        // Touches the module only while its singleton still exists.
        if (Singleton<StageModule>.isSingletonExist())
        {
            Singleton<StageModule>.Ins.IsActivitySectionDirty = true;
        }

        StopAllCoroutines();
    }

    /// <summary>
    /// Picks the module's default area, makes it current, fills the side panel and highlights its
    /// banner, then loads its sections before the stage buttons are drawn. With no area, it goes
    /// straight to GetDetailForActivity, which hides the centre banner.
    /// </summary>
    private void GetLastActivity()
    {
        StageModule.ActivityAreaMember _nowArea = Singleton<StageModule>.Ins.GetDefActivityArea();
        Singleton<StageModule>.Ins.NowActiviyArea = _nowArea;
        SetDetailForActivityArea(_nowArea);
        if (_nowArea != null)
        {
            UpdateBannerSelectState(_nowArea.ClientAreaData.areaID);
        }
        if (_nowArea != null)
        {
            Singleton<StageModule>.Ins.GetActivitySectionByArea(_nowArea.ClientAreaData.areaID, () =>
            {
                GameObject banner;
                // Once section data arrives, the banner's tip is reset from getProgress.
                if (m_dic_AreaBanner.TryGetValue(_nowArea.AreaID, out banner))
                {
                    //Set Banner Tip
                    SetBannerTip(banner, _nowArea.getProgress());
                }
                GetDetailForActivity();
            }); 
        }
        else
        {
            GetDetailForActivity();            
        }    
    }

    /// <summary>
    /// All three tips are hidden first, and then at most one is shown for NewSection, PassSection
    /// or Completed; any other state leaves all hidden. Missing child objects are skipped.
    /// </summary>
    private void SetBannerTip(GameObject _bannerGO, int sectionState)
    {        
        GameObject _gameObjectNew = GetGO(_bannerGO.transform, "NewTip");
        GameObject _gameObjectFinish = GetGO(_bannerGO.transform, "FinishTip");
        GameObject _gameObjectAllClear = GetGO(_bannerGO.transform, "ClearTip");         //全破

        if (_gameObjectNew != null)
        {
            _gameObjectNew.SetActive(false);
        }
        if (_gameObjectFinish != null)
        {
            _gameObjectFinish.SetActive(false);
        }
        if (_gameObjectAllClear != null)
        {
            _gameObjectAllClear.SetActive(false);
        }

        //Set
        switch (sectionState)
        {
            case (int)eSectionState.NewSection:
                if (_gameObjectNew != null)
                {
                    _gameObjectNew.SetActive(true);
                }
                break;
            case (int)eSectionState.PassSection:
                if (_gameObjectFinish != null)
                {
                    _gameObjectFinish.SetActive(true);
                }
                break;
            case (int)eSectionState.Completed:
                if (_gameObjectAllClear != null)
                {
                    _gameObjectAllClear.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// With a current area and a centre object, this raises the loading counter, downloads the
    /// centre image and only then draws the stage buttons and checks for an automatic opening. With
    /// no area, it hides the centre and draws the buttons with null, which hides them all.
    /// </summary>
    private void GetDetailForActivity()
    {
        if (Singleton<StageModule>.Ins.NowActiviyArea != null)
        {
            if (mCenterBG != null)
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                DelayLoadCenterBanner(()=> 
                {                    
                    SetDetailForActivitySection(Singleton<StageModule>.Ins.NowActiviyArea);
                    CheckNeedOpenNextSection();
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                });
            }
            else if (m_isInitEnd)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        }
        else
        {
            //Disble CenterBanner
            if (mCenterBG != null)
            {
                mCenterBG.SetActive(false);
                //Refresh Missing..
                SetDetailForActivitySection(null);
            }
            if (m_isInitEnd)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        }
    }
    /// <summary>
    /// The download callback may run after the view has closed. In that case it only lowers the
    /// loading counter, which balances the raise in GetDetailForActivity, and skips iCallBack,
    /// whose own decrement would otherwise do so.
    /// </summary>
    private void DelayLoadCenterBanner(Action iCallBack)
    {
        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(Singleton<StageModule>.Ins.NowActiviyArea.ServerAreaData.bannerCenter, (Sprite bannerSprite) =>
        {
            if (gameObject == null || !gameObject.activeInHierarchy || mCenterBG == null)
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                return;
            }
            Image image = GetGO(mCenterBG.transform, "Image").GetComponent<Image>();
            if (image != null)
            {
                image.sprite = bannerSprite;
            }
            if (iCallBack != null)
            {
                iCallBack();
            }
        });
    }

    /// <summary>
    /// When requested: if the current section is the last one, the last opens. Otherwise the
    /// current section's next opens if it exists in the module and belongs to the same area, else
    /// the current section opens again. The flag is cleared in every case.
    /// </summary>
    public void CheckNeedOpenNextSection()
    {
        //*** Need Open Next Section 解除關卡
        if (IsNeedAutoOpenSection)
        {
            //*** 所有關卡都解除
            if (Singleton<StageModule>.Ins.nowSection.sectionID == Singleton<StageModule>.Ins.lastSection.sectionID)
            {
                Singleton<StageModule>.Ins.OpenSectionReadyUI(Singleton<StageModule>.Ins.lastSection);
            }
            else
            {
                //變化Branch
                SpecialSectionData nextSection = null;
                if (Singleton<StageModule>.Ins.nowSection.next != null)
                {
                    nextSection = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(Singleton<StageModule>.Ins.nowSection.next.sectionID);
                }
                if (nextSection == null)
                {
                    //*** 當前關卡
                    Singleton<StageModule>.Ins.OpenSectionReadyUI(Singleton<StageModule>.Ins.nowSection);
                }
                else
                {
                    if (nextSection.areaID.areaID != Singleton<StageModule>.Ins.nowSection.areaID.areaID)
                    {
                        //*** 當前關卡
                        Singleton<StageModule>.Ins.OpenSectionReadyUI(Singleton<StageModule>.Ins.nowSection);
                    }
                    else
                    {
                        //*** 下一關卡
                        Singleton<StageModule>.Ins.OpenSectionReadyUI(nextSection);
                    }
                }
            }
        }
        IsNeedAutoOpenSection = false;
    }

    //*** 設置關卡狀態
    private void SetDetailForActivitySection(StageModule.ActivityAreaMember iAreaMember)
    {
        //*** 設置側邊區域資訊
        mSectionLevel.SetUI_SectionStatus(iAreaMember == null ? null : iAreaMember.ClientAreaData, iAreaMember == null ? null : m_stageModule.GetActivityNewSection(iAreaMember.AreaID), (SpecialSectionData selectSectionData) =>
        {
            // Only logs; OnSectionClick itself opens the stage-ready UI after calling this.
            Debug.Log("打開 關卡嚕~!!");
        });

        // The star bar's chests are refreshed only when an area exists.
        if (m_starBar != null && iAreaMember != null)
        {
            m_starBar.SetChestStatus(iAreaMember.ClientAreaData);
        }
        //*** Fade Loading Close
        if (!m_isInitEnd)
        {
            // First setup only: shows the camera and ends the view's init. m_isInitEnd is set
            // later, by DelayInitCloseLoading.
            m_RtGo.SetActive(true);
            UIInitEnd();                        
        }
        // Started on every call, but it does work only while m_isInitEnd is still false.
        StartCoroutine(DelayInitCloseLoading());
    }

    /// <summary>
    /// Waits one frame, then, if still uninitialised, one more, starts scrolling the banner list to
    /// the current area and marks init done, so this runs once.
    /// </summary>
    IEnumerator DelayInitCloseLoading()
    {
        yield return null;
        if (!m_isInitEnd)
        {
            yield return null;
            //*** Test Refine
            if (Singleton<StageModule>.Ins.NowActiviyArea != null)
            {
                StartCoroutine(UpdateBannerPosition(Singleton<StageModule>.Ins.NowActiviyArea.ClientAreaData.areaID));
            }
            //*** Only Once
            m_isInitEnd = true;
        }        
    }

    private GameObject mCenterBG;
    /// <summary>
    /// Clears both banner maps and destroys old clones, then builds one banner per area in
    /// descending priority. During the tutorial, the configured tutorial area is moved first and
    /// made current.
    /// </summary>
    private void SetAllAreaBanner()
    {
        //刪除舊BannerList
        m_bannerSelectList.Clear();
        m_dic_AreaBanner.Clear();
        DeleteAllChildGo(mActivityRegion[(int)eActivityBanner.BannerContent]);

        //*** 生成活動區域
        bool isNeedBtnClickEvent = true;        //只生成一次 InputID 提供教學
        StageModule m_sModule = Singleton<StageModule>.Ins;
        //*** 整理照排序排列(降序 依照優先序) 教學要用到
        List<StageModule.ActivityAreaMember> sortList = m_sModule.ActivityAreaList.Values.OrderByDescending(x => x.ClientAreaData.priority).ToList();
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            //*** 教學期間
            //*** Distance
            int tutorialId = GetOtherSettingValue(eOtherSettings.Tutorial_Use_SpecialArea);
            // If no area has the tutorial id, the priority order and the current area are left
            // unchanged.
            StageModule.ActivityAreaMember teach = sortList.FirstOrDefault(x => x.ClientAreaData.areaID == tutorialId);
            if (teach != null)
            {
                //*** 教學生成最前面
                sortList.Remove(teach);
                sortList.Insert(0, teach);
                m_sModule.NowActiviyArea = teach;
            }
        }
        //增加新活動
        foreach (StageModule.ActivityAreaMember iAreaData in sortList)
        {
            //將資料給父類處裡 Before 解構式 StageModule.ActivityAreaMember newAreaData = iAreaData
            StageModule.ActivityAreaMember activityAreaMemberInfo = m_sModule.ActivityAreaList[iAreaData.ClientAreaData.areaID];
            // DelayShowBanner also registers the banner's Select object in m_bannerSelectList.
            GameObject _go = DelayShowBanner(activityAreaMemberInfo);
            if (isNeedBtnClickEvent)
            {
                isNeedBtnClickEvent = false;
                // Only the first banner in the final order gets this InputID, so during the
                // tutorial it is the tutorial area's banner.
                _go.GetorAddComponent<BtnClickEvent>().InputID = "33_01";
            }
             // Keyed by AreaID; a repeated key throws, so area ids must be unique.
             m_dic_AreaBanner.Add(activityAreaMemberInfo.AreaID, _go);
        }
    }

    /// <summary>
    /// For selec
    /// </summary>
    private void SetDetailForActivityArea(StageModule.ActivityAreaMember iSpAreaData)
    {
        // A null area hides the title and info and still refreshes global settings so the default
        // coin id applies. Otherwise the background, texts, timer visibility, reward list, clear
        // reward and web button are all redone.
        if (iSpAreaData == null)
        {
            mActivityRegionInfo[(int)eActivityAreaInfo.Title].SetActive(false);
            mActivityRegionInfo[(int)eActivityAreaInfo.Info].SetActive(false);
            UpdateGlobalSetting();
            return;
        }
        //Refresh 遊戲活動本身設定
        UpdateGlobalSetting();

        if (m_BGRoot != null)
        {
            // The background prefab is created asynchronously and attached under m_BGRoot when it
            // arrives.
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iSpAreaData.ClientAreaData.regionID.bgAssetID, (iGo) =>
            {
                Utility.AddChild_OnlyMe(iGo, m_BGRoot);
            });
        }

        mActivityRegionInfo[(int)eActivityAreaInfo.Title].SetActive(true);
        mActivityRegionInfo[(int)eActivityAreaInfo.Info].SetActive(true);
        //slowly
        mActivityRegionInfo[(int)eActivityAreaInfo.ItemGetDesc].SetActive(true);
        ExtendFunction.SetText(mActivityRegionInfo[(int)eActivityAreaInfo.ItemGetDesc], iSpAreaData.ClientAreaData.areaDescribe.GetTextByNewLineSymbol());
        ExtendFunction.SetText(mActivityRegionInfo[(int)eActivityAreaInfo.Condition_Text], eGameText.UIPhrase.Stage.activity_area_condition);
        ExtendFunction.SetText(mActivityRegionInfo[(int)eActivityAreaInfo.ScenesName_Text], iSpAreaData.ClientAreaData.areaName);
        SetAreaLimit(iSpAreaData);
        //*** 可玩時長
        StageModule.eSpActTimeType showType =  Singleton<StageModule>.Ins.GetShoweSpActTimeType(iSpAreaData.ServerAreaData.endTime, iSpAreaData.ServerAreaData.weeks);
        // FixedUpdate skips the countdown while this is hidden.
        if (showType != StageModule.eSpActTimeType.None)
        {
            spendTime.gameObject.SetActive(true);                    
        }
        else
        {
            spendTime.gameObject.SetActive(false);
        }
        //旋轉次數增加 Content初始化
        for (int i = 0; i < ItemListContent.transform.childCount; i++)
        {
            GameObject _del = ItemListContent.transform.GetChild(i).gameObject;
            UnityEngine.Object.Destroy(_del);
        }
        //**** for新增 取得物品
        if (iSpAreaData.ClientAreaData != null)
        {
            // Entries of -1 are skipped by addGetItem.
            for (int i = 0; i < iSpAreaData.ClientAreaData.rewardObj.Length; i++)
            {
                addGetItem(iSpAreaData.ClientAreaData.rewardObj[i]);
            }
        }
        
        //Mark
        if (mClearItem[(int)ClearItem.Icon_Root] != null)
        {
            //*** 全區 破圖獎勵 -> 找尋有破獎勵的關卡
            List<SpecialSectionData> nowSections = Singleton<StageModule>.Ins.GetSpecialSectionListByAreaID(iSpAreaData.ClientAreaData.areaID);
            int clearBonusIndex = -1;
            // Ends on the last section with a non-empty mapBonus; for example, with bonuses at
            // sections 2 and 6, index 6 is used.
            for(int i = 0; i < nowSections.Count; i++)
            {
                if(nowSections[i].mapBonus != null && nowSections[i].mapBonus.Count > 0)
                {
                    clearBonusIndex = i;
                }
            }
            if (clearBonusIndex != -1)
            {
                SpecialSectionData allClearRewardBonus = nowSections[clearBonusIndex];
                if (allClearRewardBonus != null && allClearRewardBonus.mapBonus != null && allClearRewardBonus.mapBonus.Count > 0 &&allClearRewardBonus.mapBonus[0].chgToObjID != -1)
                {
                    mClearItem[(int)ClearItem.ClearItem].gameObject.SetActive(true);
                    SectionInfoMember.AddGlobalIcon(allClearRewardBonus.mapBonus[0].chgToObjID, mClearItem[(int)ClearItem.Icon_Root]);
                    if (mClearItem[(int)ClearItem.Complete] != null)
                    {
                        mClearItem[(int)ClearItem.Complete].SetActive(allClearRewardBonus.mapBonusState == (int)StageModule.eMapRewardType.EndReceive);
                    }
                }
                else
                {
                    mClearItem[(int)ClearItem.ClearItem].gameObject.SetActive(false);
                }
            }
            else
            {
                mClearItem[(int)ClearItem.ClearItem].gameObject.SetActive(false);
            }
        }

        // This project setting hides the web button regardless of the area's URL.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].SetActive(false);
        }
        else
        {
            //*** 前往網站
            if (iSpAreaData.ClientAreaData.url != "-1")
            {
                mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].SetActive(true);
                BtnClickEvent _btn = mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].GetComponent<BtnClickEvent>();
                // Rebinding on each selection replaces the previous area's URL.
                _btn.SetBtnClick_CallWithCustomObj(iSpAreaData.ClientAreaData.url, (bool iStatus, string iUrl) =>
                {
                    Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(iUrl, (MainUIBase iWebPlacard) => { });
                }, "-1");
            }
            else
            {
                mActivityRegionInfo[(int)eActivityAreaInfo.Tip_Btn].SetActive(false);
            }
        }      
    }

    /// <summary>
    /// 添加物品的方法
    /// </summary>
    /// <param name="itemId"></param>
    private void addGetItem(int itemId)
    {
        // Clones the template under ItemListContent and copies its scale. Role ids get a role
        // icon, and every other id is requested as an item with count 1. The icon arrives in a
        // callback and goes under the clone's "IconRoot".
        if (itemId == -1)
        {
            return;
        }

        //数据赋值的方法
        GameObject _ItemCopy = GameObject.Instantiate(ItemCopy);
        Utility.AddChild(_ItemCopy, ItemListContent, false);
        _ItemCopy.transform.localScale = ItemListContent.transform.localScale;

        _ItemCopy.SetActive(true);
        //*** 該ID為 主角皮膚 or 情人
        if (ExtendFunction.IsRoleMain(itemId))
        {
            Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(new RoleMain(itemId), (RoleMain roleMain, RoleMainIcon roleMainIcon) =>
            {
                if (roleMainIcon != null)
                {
                    Utility.AddChild(roleMainIcon.gameObject, GetGO(_ItemCopy.transform, "IconRoot"), false);
                    roleMainIcon.gameObject.transform.localScale = ItemListContent.transform.localScale;
                    roleMainIcon.gameObject.SetActive(true);
                }
            });
            return;
        }else{
            Singleton<GlobalIconModule>.Ins.GetItemIcon(new Item(itemId, 1), (iItem, iItemIcon) => {
                if (iItemIcon != null)
                {
                    Utility.AddChild(iItemIcon.gameObject, GetGO(_ItemCopy.transform, "IconRoot"), false);
                    iItemIcon.gameObject.transform.localScale = ItemListContent.transform.localScale;
                    iItemIcon.gameObject.SetActive(true);
                }
            });
        }
    }

    //*** 設置可參加的等級 若沒輸入 則抓取當下區域
    private void SetAreaLimit(StageModule.ActivityAreaMember iSpAreaData = null)
    {
        // With no argument, falls back to the module's current area.
        if (iSpAreaData == null)
        {
            iSpAreaData = Singleton<StageModule>.Ins.NowActiviyArea;
        }
    }

    /// <summary>
    /// Clones the banner template under the content and fills its tag, title, tip, timer and click
    /// handler. It returns at once; the banner image is downloaded and set later.
    /// </summary>
    private GameObject DelayShowBanner(StageModule.ActivityAreaMember iArea)
    {
        GameObject banner = GameObject.Instantiate(mActivityRegion[(int)eActivityBanner.BannerCopy]);        
        Utility.AddChild(banner, mActivityRegion[(int)eActivityBanner.BannerContent], false);
        banner.SetActive(true);
        GetGO(banner.transform, "TageRoot").GetorAddComponent<SimpleIcon>().SetIcon(iArea.ClientAreaData.tagResource, (iTagUI) =>
        {
            ExtendFunction.SetText(iTagUI.transform.Find("Text"), iArea.ClientAreaData.tagName);         //改成::Tag[new、finish...之類的標籤]顯示Name            
        });
        ExtendFunction.SetText(GetGO(banner.transform, "NewTip").transform.Find("New_Text"), eGameText.UIPhrase.Global.new_tip);
        SetBannerTip(banner, iArea.getProgress());
        // Add throws on a repeated area id; SetAllAreaBanner clears this map before each rebuild.
        m_bannerSelectList.Add(iArea.ClientAreaData.areaID, GetGO(banner.transform, "Select"));
        ExtendFunction.SetText(GetGO(banner.transform, "Text_Title"), iArea.ClientAreaData.areaName);   //名稱

        //*** 昨晚Timer之間的轉換----------------------------------------------------
        Text timeText = GetGO(banner.transform, "Text_Time").GetComponent<Text>();
        StageModule.eSpActTimeType showType = Singleton<StageModule>.Ins.GetShoweSpActTimeType(iArea.ServerAreaData.endTime, iArea.ServerAreaData.weeks);
        // A countdown component drives the timer only when the time type is not None; otherwise
        // the text is blanked.
        if (showType != StageModule.eSpActTimeType.None)
        {
            ActivityArea_Banner_CountDownText _countDown = banner.AddComponent<ActivityArea_Banner_CountDownText>();
            _countDown.TimeText = timeText;
            _countDown.SetupStartAndEndTime(iArea.ServerAreaData.startTime, iArea.ServerAreaData.endTime, iArea.ServerAreaData.weeks, showType);                      
        }
        else
        {
            timeText.text = string.Empty;
        }
        //------------------------------------------------------------
        //Load Banners
        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(iArea.ServerAreaData.banner, (Sprite bannerSprite) =>
        {
            GetGO(banner.transform, "Image").SetActive(true);
            Image image = GetGO(banner.transform, "Image").GetComponent<Image>();
            //*** Update Toggle Graphic
            image.sprite = bannerSprite;
        });

        //*** 切換Banner顯示的區域事件
        BtnClickEvent _btn = banner.GetorAddComponent<BtnClickEvent>();
        // The bound int is the area id. A click raises the loading counter, fetches that area's
        // sections, and then makes it current, fills the panel, redraws the stages and highlights
        // the banner before lowering the counter.
        _btn.SetBtnClick_CallWithCustomObj(iArea.ClientAreaData.areaID, (bool iStatus, int iNum) =>
        {
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<StageModule>.Ins.GetActivitySectionByArea(iNum,()=> 
            {
                //*** Call Data and Set Data
                Singleton<StageModule>.Ins.NowActiviyArea = Singleton<StageModule>.Ins.ActivityAreaList[iNum];
                SetDetailForActivityArea(Singleton<StageModule>.Ins.NowActiviyArea);
                GetDetailForActivity();
                // Update Banner Selector State
                UpdateBannerSelectState(iNum);
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });            
        }, "-1");
        return banner;
    }

    /// <summary>
    /// Deletes all all  childGO.
    /// </summary>
    /// <param name="iGo">I go.</param>
    private void DeleteAllChildGo(GameObject iGo)
    {
        // Children are collected first and destroyed afterwards, so the loop never indexes a
        // changing child list.
        if (iGo == null)
        {
            return;
        }

        List<GameObject> oldActivityObj = new List<GameObject>();
        for (int i = 0; i < iGo.transform.childCount; i++)
        {
            oldActivityObj.Add(iGo.transform.GetChild(i).gameObject);
        }

        foreach (GameObject _delGo in oldActivityObj)
        {
            if (_delGo != null)
            {
                UnityEngine.Object.Destroy(_delGo);
            }
        }
    }

    #endregion

    #region Banner 操作

    /// <summary>
    /// Area id to the banner's "Select" highlight object; filled by DelayShowBanner.
    /// </summary>
    private Dictionary<int,GameObject> m_bannerSelectList;                   //全域的BannerObj管理
    /// <summary>
    /// Area id to banner root, used to reset its tip after sections load.
    /// </summary>
    private Dictionary<int, GameObject> m_dic_AreaBanner;
    private ActivityArea_StarBar m_starBar;
    private GameObject[] mClearItem;
    /// <summary>
    /// 只顯示被選取到
    /// </summary>
    private void UpdateBannerSelectState(int selectAreaId)
    {
        // Nothing happens until every area has a registered banner; then only the selected area's
        // highlight stays visible.
        if (m_bannerSelectList == null || m_bannerSelectList.Count == 0)
        {
            return;
        }

        if (m_bannerSelectList.Count >= Singleton<StageModule>.Ins.ActivityAreaList.Count)
        {
            foreach (var item in m_bannerSelectList)
            {
                item.Value.SetActive(item.Key == selectAreaId);
            }
        }
    }

    /// <summary>
    /// Waits frame by frame until every area has a banner, then finds the selected banner's root
    /// among the content's children and scrolls to it.
    /// </summary>
    private System.Collections.IEnumerator UpdateBannerPosition(int selectAreaId)
    {
        if (m_bannerSelectList == null || m_bannerSelectList.Count == 0)
        {
            yield return null;
        }

        while( m_bannerSelectList.Count < Singleton<StageModule>.Ins.ActivityAreaList.Count)
        {
            yield return null;
        }

        if (m_bannerSelectList.Count >= Singleton<StageModule>.Ins.ActivityAreaList.Count)
        {
            Transform content = mActivityRegion[(int)eActivityBanner.BannerContent].transform;
            // The Select object's grandparent is taken to be the banner clone under the content.
            Transform selecterTransform = m_bannerSelectList[selectAreaId].transform.parent.parent;

            for (int i = 0; i < content.childCount; i++)
            {
                var child = content.GetChild(i);
                if (child == selecterTransform)
                {
                    //content 正確位置
                    float posRatio = 1 - ((float)(i >= content.childCount/2 ? i + 1 : i - 1) / content.childCount);
                    BannerScrollRect.verticalNormalizedPosition = posRatio;
                    break;
                }
            }
        }
    }

    #endregion

    #region TimeShow
    private Text spendTime;
    /// <summary>
    /// Rewrites the countdown on every fixed step, but only for a current area while spendTime is
    /// active. It shows the time left to endTime; for weekly areas, it adds the weekday tag and the
    /// time left today on a second line.
    /// </summary>
    void FixedUpdate()
    {
        StageModule.ActivityAreaMember area = Singleton<StageModule>.Ins.NowActiviyArea;

        if (area == null)
        {
            return;
        }
        if (mActivityRegionInfo == null || mActivityRegionInfo.Length <= 0)
        {
            return;
        }
        if (!spendTime.isActiveAndEnabled)
        {
            return;
        }
        //Update Timer
        DateTime targetTime = area.ServerAreaData.endTime.ServerLongToDateTime();        
        // For example, an end 2 days 3 hours away passes Days 2 and Hours 3 to the phrase.
        TimeSpan SpanTimer = targetTime - Singleton<TimeModule>.Ins.ServerTime;
        string spanText = GetGameText(eGameText.UIPhrase.Stage.activity_area_spend_time,SpanTimer.Days,SpanTimer.Hours,SpanTimer.Minutes,SpanTimer.Seconds);
        string _timeText = string.Empty;       
        string _allText = string.Empty;
        //2016/10/14 new
        if (area.ServerAreaData.endTime == -1)
        {
            spanText = string.Empty;
        }
        if (area.ServerAreaData.weeks > 0)
        {
            DateTime todayClearTime = Singleton<TimeModule>.Ins.ServerTime;
            // Today's cut-off is 23:59:59 server time; at 22:30:00 the remaining time is 1:29:59.
            DateTime clearTodayTime = new DateTime(todayClearTime.Year, todayClearTime.Month, todayClearTime.Day, 23, 59, 59);
            TimeSpan loseSpanTimer = clearTodayTime - Singleton<TimeModule>.Ins.ServerTime;
            string trueTime = GetGameText(eGameText.UIPhrase.Global.format_bracket, Singleton<StageModule>.Ins.TargetWeekString((eWeekType)area.ServerAreaData.weeks));
            string etcTime = GetGameText(eGameText.UIPhrase.AllianceUI.format_remain_time, "0", "0", "0");
            // Within the last fraction of a second after 23:59:59, now is past the cut-off and the
            // zero text is kept.
            if (clearTodayTime >= Singleton<TimeModule>.Ins.ServerTime)
            {
                etcTime = GetGameText(eGameText.UIPhrase.AllianceUI.format_remain_time, loseSpanTimer.Hours, loseSpanTimer.Minutes, loseSpanTimer.Seconds);
            }
            //*** 星期顯示                    
            _timeText =  trueTime + etcTime;

            _allText = GetGameText(eGameText.UIPhrase.Global.line_feed, spanText, _timeText);
        }
        else
        {
            _allText = spanText;
        }
        spendTime.text = _allText;
    }
    #endregion

    #region UpdateData
    /// <summary>
    /// 開關進入關卡
    /// </summary>
    private void SetupEnterActivityTime()
    {
        // Stores the server date as an eight-digit year-month-day string under a fixed key each
        // time the view wakes.
        string todayDt = Singleton<TimeModule>.Ins.ServerTime.ToString("yyyyMMdd");
        Singleton<PlayerPrefsModule>.Ins.SetString("EnterActivityStageTimeKey", todayDt, true);   //紀錄進入日期 -> 要換日重置 [OpenTeach不太會變，顯示上的danger最大]
    }

    /// <summary>
    /// 離開活動備清除
    /// </summary>
    private void OnDestroy()
    {
        // Clears the banner module's large-image cache only if that module still exists.
        if (Singleton<BannerModule>.isSingletonExist())
        {
            Singleton<BannerModule>.Ins.ClearCache_ActivityBigPng();
        }
    }


    #endregion
}
