/*
 * Drives a world-boss score-chest panel. ShowChestInfo runs Init once, syncs chest status through
 * WorldBossModule, then fills the reset button, countdown and total score. It also feeds a looping
 * horizontal list whose cells ChestBoxUpdateInfo builds through a reordered index list. Each cell
 * is wrapped in a ChestMember that asks the server to open its chest and passes the result to
 * OpenChestAnima. OpenChestAnima fills eleven reward slots and shows the reward panel only after
 * eleven icons have loaded; its Again and Confirm buttons reopen or claim that chest. Update
 * refreshes the countdown every half second once Init has run.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class WorldBoss_ChestSubUIView:SubUIBase
{
    /// <summary>
    /// Reward panel slot indexes: Pos1 to Pos10 are 0 to 9, PosBonus is 10, and Max (11) is used as
    /// the slot count. None is -1 and is not used as a slot.
    /// </summary>
    private enum eChestBonus
    {
        None = -1,
        Pos1,
        Pos2,
        Pos3,
        Pos4,
        Pos5,
        Pos6,
        Pos7,
        Pos8,
        Pos9,
        Pos10,
        PosBonus,
        Max,
    }
    private GameObject mChestBonusGo;
    /// <summary>
    /// Built by GetGOs over eChestBonus and indexed by the enum's integer values, 0 to 10.
    /// </summary>
    private GameObject[] mChestBonusPosGo;
    private GameObject mDoAgainBtn;
    private GameObject mConfirmBtn;
    
    private GameObject mChestRoot;
    private GameObject mResetBtn;
    private GameObject mResetBtnText;
    private GameObject mResetBtnCoin;
    private GameObject mResetBtn_NotUse;
    private GameObject mCountDownText;
    private GameObject mTotalScoreText;

    private LoopHorizontalScrollRect mLoopScroll;
    /// <summary>
    /// Guards the one-time LoopHorizontalScrollRect setup in AddChestMember; it is separate from
    /// mIsInit, which guards Init.
    /// </summary>
    private bool mIsinit;
    private GameObject mChestCopy;

    private bool mIsInit = false;
    /// <summary>
    /// Starting at -1 makes the first Update after Init fire at once and start the half-second
    /// schedule from the current time.
    /// </summary>
    private float mUITimer = -1;
    private float mUIGapTime = 0.5f;


    /// <summary>
    /// Counts slot icons whose asynchronous load finished in the current reward display; reset to 0
    /// before the slots are filled.
    /// </summary>
    private int mNowShowCount;
    /// <summary>
    /// Kept from ShowChestInfo so RestBtnClick can redisplay with the same callback and
    /// CloseChectInfo can invoke it.
    /// </summary>
    private System.Action mCallBack;
    /// <summary>
    /// Maps a list cell index to an AllBox index: unclaimed boxes come first and claimed ones
    /// after, each group in its original order.
    /// </summary>
    private List<int> mRealSortChestNum =new List<int>(); //紀錄,,
    
    private void Init()
    {
        // ShowChestInfo calls Init every time; this return keeps the button handler and reset coin
        // icon from being added twice.
        if (mIsInit)
        {
            return;
        }

        mChestRoot = gameObject;
        mResetBtn = GetGO(mChestRoot.transform, "Reset_Btn");
        // AddComponent runs only once because of the guard above.
        mResetBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () => 
        {
            RestBtnClick();
        };
        mResetBtnText = GetGO(mResetBtn.transform, "moneyText");
        mResetBtnCoin = GetGO(mResetBtn.transform, "Coin_root");
        mResetBtn_NotUse = GetGO(mResetBtn.transform, "Unavailale");

        // The OpenBox reward panel is looked up under the owning main UI rather than under this
        // view's root.
        mChestBonusGo = GetGO(m_underWhichMainUI.transform,"OpenBox");
        mChestBonusPosGo = this.GetGOs<eChestBonus>(mChestBonusGo.transform);
        mDoAgainBtn = GetGO(mChestBonusGo.transform, "Again_Btn");
        mConfirmBtn = GetGO(mChestBonusGo.transform, "Confirm_Btn");

        // Stays hidden until CheckChestBonusCount has counted every slot icon.
        mChestBonusGo.SetActive(false);


        //get item icon 
        int nStoreID = GetOtherSettingValue(eOtherSettings.WorldBossIntegral_storeID);
        // Only the first StepTollSystemData row for the configured store supplies the reset-cost
        // icon, so that store must have at least one row.
        List<StepTollSystemData> nStepDatas = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, nStoreID);
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(nStepDatas[0].itemID.uiAssetID, (iGo) => 
        {
            if (iGo != null)
            {
                Utility.AddChild_OnlyMe(iGo, mResetBtnCoin);
            }
        });




        GameObject nTimeRoot = GetGO(mChestRoot.transform, "Time");
        mCountDownText = GetGO(nTimeRoot.transform,"Frequency2_Num");

        GameObject nScoreRoot = GetGO(mChestRoot.transform, "Point");
        mTotalScoreText = GetGO(nScoreRoot.transform, "Frequency2_Num");

        GameObject nScrollRoot = GetGO(mChestRoot.transform, "mask");
        mChestCopy = GetGO(nScrollRoot.transform, "List");
        mLoopScroll = nScrollRoot.GetorAddComponent<LoopHorizontalScrollRect>();
        // The template cell is hidden; the loop scroll copies it for each visible cell.
        mChestCopy.SetActive(false);

        mIsInit = true;

        #region 設定文字

        ExtendFunction.SetText( GetGO(mResetBtn.transform, "Text"), eGameText.UIPhrase.WorldBoss.restBox);

        ExtendFunction.SetText(GetGO(GetGO("Time").transform, "Text"), eGameText.UIPhrase.WorldBoss.reciprocal); 


        ExtendFunction.SetText(GetGO(GetGO("Point").transform, "Text"), eGameText.UIPhrase.WorldBoss.accumulateScore); 

        #endregion

    }


    //新增成員
    void AddChestMember(int iNum , bool iNeedAdd = false)
    {
        // Splits AllBox indexes by claim state. For example, claim flags [got, not, got, not] give
        // nNotGetNum [1,3] and nGotPlace [0,2], so mRealSortChestNum becomes [1,3,0,2].
        List<int> nNotGetNum = new List<int>();
        List<int> nGotPlace = new List<int>();
        for (int i = 0; i < Singleton<WorldBossModule>.Ins.AllBox.Count; i++)
        {
            if (Singleton<WorldBossModule>.Ins.AllBox[i].ServerBoxData.isGet == WorldBossModule.eIsReciveBox.HasRecive.GetHashCode())
            {
                nGotPlace.Add(i);
            }
            else
            {
                nNotGetNum.Add(i);
            }
        }
        nNotGetNum.AddRange(nGotPlace);
        mRealSortChestNum = nNotGetNum;

        #region 設置滑動區域 num 數量
        if(mLoopScroll != null)
        {
            if(!mIsinit)
            {
                // Registers ChestBoxUpdateInfo as the cell builder only on the first call.
                mLoopScroll.InitLoopScrollRect(mChestCopy, ChestBoxUpdateInfo);
                mIsinit = true;
            }
            // Clearing the cells and then setting totalCount rebuilds them, so they read the new
            // mRealSortChestNum.
            mLoopScroll.ClearCells();
            mLoopScroll.totalCount = iNum;
        }
        #endregion
    }
    /// <summary>
    /// The scroll calls this for each cell. A fresh ChestMember is made on every refresh, and the
    /// receive button handler is replaced through GetorAddComponent.
    /// </summary>
    void ChestBoxUpdateInfo(Transform iTrans, int iNum) // indeed this is copy member
    {
        if (iTrans == null)
            return;
        GameObject iGO = iTrans.gameObject;
        iGO.SetActive(true);
        ChestMember iChest = new ChestMember();
        iChest.Chest = iGO;
        iChest.ItemIconRoot = GetGO(iGO.transform, "Icon_root");
        iChest.ItemNameText = GetGO(iGO.transform, "List_Text1");
        iChest.ItemNeedScoreText = GetGO(iGO.transform, "number_Text");
        iChest.CompleteIcon = GetGO(iGO.transform,"Complete");
        iChest.CompleteBtn = GetGO(iGO.transform, "btn_off");
        iChest.ReciveBtn = GetGO(iGO.transform, "btn_on");

        // With the order [1,3,0,2], cell 2 shows AllBox[0].
        iChest.SetChestNum(mRealSortChestNum[iNum]);
        iChest.SetChestInfo(OpenChestAnima);




        // 設定 文字
        ExtendFunction.SetText(GetGO(iChest.CompleteBtn.transform, "btn_Text"), eGameText.UIPhrase.Global.open);

        ExtendFunction.SetText(GetGO(iChest.ReciveBtn.transform, "btn_Text"), eGameText.UIPhrase.Global.open);
    }


    void OpenChestAnima(ChestMember iChest ,com.teldatia.game.protobuf.GetObjClass iObj,Item iItem)
    {

        // The Again button shows iItem's amount and icon, which is the item passed back alongside
        // the reward.
        GameObject nBoxMoneyIcon = GetGO(mDoAgainBtn.transform, "Coin_root");
        GameObject nBoxMoneyText = GetGO(mDoAgainBtn.transform, "moneyText");

        nBoxMoneyText.GetComponent<Text>().text = iItem.amount.ToString();
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iItem.ItemDataSetting.uiAssetID, (iGo) =>
        {
            if (iGo != null)
            {
                Utility.AddChild_OnlyMe(iGo, nBoxMoneyIcon);
            }
        });

        // Reassigning these handlers means Again and Confirm always act on the chest opened most
        // recently.
        mDoAgainBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () => 
        {
            mChestBonusGo.SetActive(false);
            iChest.OpenChest(WorldBossModule.eBoxOpenStatus.OpenAgain);
        };

        mConfirmBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () => 
        {
            mChestBonusGo.SetActive(false);
            iChest.ConfirmThisChest();
        };

        //表演動畫
        List<ItemChangeData> nItemChgDatas = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ItemChangeData>>(ExcelEnum.ItemChangeData.fromItemID, iChest.ChestInfo.ClientBoxData.fromItemID.fromItemID);

        if (nItemChgDatas == null || nItemChgDatas.Count == 0)
        {
            Debug.LogError("找不到任何道具可以更換 : ID = " + iChest.ChestInfo.ClientBoxData.fromItemID.fromItemID);
            return;
        }
        // Reset before filling so CheckChestBonusCount counts only this run's icons.
        mNowShowCount = 0;
        // The int overload of Random.Range excludes its max, so nBonusPos is 0 to 8 (Pos1 to
        // Pos9).
        int nBonusPos = Random.Range(eChestBonus.Pos1.GetHashCode(), eChestBonus.Pos10.GetHashCode());
        // Slot PosBonus and the random nBonusPos slot both receive the real reward; every other
        // slot receives a random decoy.
        for (int i = 0; i < eChestBonus.Max.GetHashCode(); i++)
        {
            if (i == eChestBonus.PosBonus.GetHashCode())
            {//獲得實際物品 
                if (iObj.itemList != null && iObj.itemList.Count > 0)
                {
                    AddItemIcon(mChestBonusPosGo[i], new Item(iObj.itemList[0].itemID, iObj.itemList[0].itemAmount));
                }
                else if (iObj.equipList != null && iObj.equipList.Count > 0)
                {
                    AddEquipIcon(mChestBonusPosGo[i], new Equip(iObj.equipList[0].equipID, iObj.equipList[0].equipLV));
                }
                else
                {
                    Debug.LogError("超出顯示範圍 請檢察 獲得物品不是 道具 也是 裝備~!!");
                }
            }
            else if (i == nBonusPos)
            {
                if (iObj.itemList != null && iObj.itemList.Count > 0)
                {
                    AddItemIcon(mChestBonusPosGo[i], new Item(iObj.itemList[0].itemID, iObj.itemList[0].itemAmount));
                }
                else if (iObj.equipList != null && iObj.equipList.Count > 0)
                {
                    AddEquipIcon(mChestBonusPosGo[i], new Equip(iObj.equipList[0].equipID, iObj.equipList[0].equipLV));
                }
                else
                {
                    Debug.LogError("超出顯示範圍 請檢察 獲得物品不是 道具 也是 裝備~!!");
                }
            }
            else
            {
                // The max is excluded, so the index is always within nItemChgDatas.
                int nRandomIndex = Random.Range(0, nItemChgDatas.Count);
                int nObjID = nItemChgDatas[nRandomIndex].chgToObjID;
                // The amount is fixed when min equals max; otherwise the max is excluded, so min 5
                // and max 8 give 5, 6 or 7.
                int nObjAmount = nItemChgDatas[nRandomIndex].minAmount == nItemChgDatas[nRandomIndex].maxAmount ? nItemChgDatas[nRandomIndex].minAmount : Random.Range(nItemChgDatas[nRandomIndex].minAmount, nItemChgDatas[nRandomIndex].maxAmount);
                if (ExtendFunction.IsItem(nObjID))
                {
                    AddItemIcon(mChestBonusPosGo[i], new Item(nObjID, nObjAmount));
                }
                else if (ExtendFunction.IsEquip(nObjID))
                {
                    // Decoy equipment is always shown at level 1.
                    AddEquipIcon(mChestBonusPosGo[i], new Equip(nObjID,1 ));
                }
                else
                {
                    // A slot whose object is neither item nor equipment loads no icon, so
                    // mNowShowCount stays below 11 and the panel stays hidden.
                    Debug.LogError("超出顯示範圍 請檢察 獲得物品不是 道具 也是 裝備~!!");
                }
            }
        }
    }
    void AddItemIcon(GameObject iGo, Item iItem)
    {
        if (iGo == null || iItem == null)
            return;
        // The icon arrives through a callback, and only a non-null icon counts toward
        // mNowShowCount.
        Singleton<GlobalIconModule>.Ins.GetItemIcon(iItem, (iNewItem, iNewItemGo) =>
        {
            if (iNewItemGo != null)
            {
                Utility.AddChild_OnlyMe(iNewItemGo.gameObject, iGo);
                iNewItemGo.SetNum( iItem.amount);
                CheckChestBonusCount();
            }
        });
    }
    void AddEquipIcon(GameObject iGo,Equip iEquip)
    {
        if (iGo == null || iEquip == null)
            return;
        Singleton<GlobalIconModule>.Ins.GetEquipIcon(iEquip, (iNewEquip,iNewEquipGo) =>
        {
            if (iNewEquipGo != null)
            {
                Utility.AddChild_OnlyMe(iNewEquipGo.gameObject, iGo);
                CheckChestBonusCount();
            }
        });
    }
    void CheckChestBonusCount()
    {
        mNowShowCount++;
        // Max is 11, so the panel appears on the eleventh loaded icon.
        if(mNowShowCount >= eChestBonus.Max.GetHashCode())
        {
            Debug.Log("Done~!!");
            mChestBonusGo.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when a refresh is not allowed. Otherwise it shows loading and, after the
    /// refresh packet, reruns ShowChestInfo with the stored callback; that rerun clears the loading
    /// unless an interrupted chest is reopened.
    /// </summary>
    public void RestBtnClick()
    {
        if(!Singleton<WorldBossModule>.Ins.IsCanRefresh)
        {
            return;
        }
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<WorldBossModule>.Ins.SyncRefreshIntegralBoxPacket(()=> 
        {
            ShowChestInfo(mCallBack);
        });
    }
    void Update()
    {
        if (!mIsInit)
            return;
        // After the first tick the gap is added to the previous target, not to the current time. A
        // first tick at 3.2 sets 3.7, and the next tick sets 4.2.
        if (Time.time >= mUITimer)
        {
            if (mUITimer <= 0)
            {
                mUITimer = Time.time + mUIGapTime;
            }
            else
            {
                mUITimer += mUIGapTime;
            }
            mCountDownText.GetComponent<Text>().text = Singleton<WorldBossModule>.Ins.ChestEndTimeStr;
        }
    }
    public void ShowChestInfo(System.Action iCallBack)
    {
        Init();
        mCallBack = iCallBack;

        // Loading is cleared below only when no interrupted chest is found; otherwise the reopen
        // callback in CheckIsNeedShowItem clears it.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<WorldBossModule>.Ins.SyncIntegralBoxStatusPacket(()=> 
        {
            if (mChestRoot != null)
            {
                mChestRoot.SetActive(true);
            }
            bool nIsCheck = Singleton<WorldBossModule>.Ins.IsCanRefresh;
            mResetBtn_NotUse.SetActive(!nIsCheck);
            mResetBtnText.GetComponent<Text>().text = GetOtherSettingValue(eOtherSettings.WorldBossIntegral_RefreshMoney).ToString();
            mCountDownText.GetComponent<Text>().text = Singleton<WorldBossModule>.Ins.ChestEndTimeStr;
            mTotalScoreText.GetComponent<Text>().text = Singleton<WorldBossModule>.Ins.GetNowBoxTotalScore.ToString();
            if (Singleton<WorldBossModule>.Ins.AllBox == null)
                return;
            int nBoxCount = Singleton<WorldBossModule>.Ins.AllBox.Count;

            AddChestMember(nBoxCount,true);

            // Runs after the list is built, so a resumed reward display opens over the refreshed
            // list.
            bool nCheck = CheckIsNeedShowItem(); 

            if (!nCheck)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        });

    }

    /// <summary>
    /// Looks for the first box that is CanOpen with isGet equal to ReciveInterup. For that box it
    /// sends a NormalOpen request and returns true; the callback then plays the reward display for
    /// it.
    /// </summary>
    bool CheckIsNeedShowItem()
    {
        bool nCheck = false;
        if (Singleton<WorldBossModule>.Ins.AllBox == null)
            return nCheck;
        for (int i = 0; i < Singleton<WorldBossModule>.Ins.AllBox.Count; i++)
        {
            WorldBossModule.IntegralBoxMember nCurBox = Singleton<WorldBossModule>.Ins.AllBox[i];
            // A null box is skipped, so the following check always sees a non-null box.
            if (nCurBox == null)
                continue; //如果為空則不做此動作
            if (nCurBox != null)
            {
                if (nCurBox.ServerBoxData.isOpen == WorldBossModule.eIsCanOpenBox.CanOpen.GetHashCode())
                {//如果是 CanOpen 
                    if (nCurBox.ServerBoxData.isGet == WorldBossModule.eIsReciveBox.ReciveInterup.GetHashCode())
                    {//是否被中斷
                        Singleton<LoadingViewModule>.Ins.Loading(true);  
                        Singleton<WorldBossModule>.Ins.SyncOpenIntegralBoxPacket(WorldBossModule.eBoxOpenStatus.NormalOpen, nCurBox.ServerBoxData.integralID,(iGetObj,ReOpenDiamod)=> 
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false);
                            ChestMember iChest = new ChestMember();
                            // The lambda captures the loop variable, but the break right after the
                            // request leaves i at this box's index.
                            iChest.SetChestNum(i);
                            // SimpleSetChestInfo is used because this member has no cell objects
                            // to fill.
                            iChest.SimpleSetChestInfo(OpenChestAnima);//拆出邏輯
                            iChest.ShowAndNeedCheckThisItem(iGetObj[0], ReOpenDiamod);

                        });
                        nCheck = true;
                        break;
                    }
                    
                }

            }

        }
         return nCheck;
    }




    /// <summary>
    /// Hides the root and invokes the callback from the latest ShowChestInfo.
    /// </summary>
    public void CloseChectInfo()
    {
        if (mChestRoot != null)
        {
            mChestRoot.SetActive(false);
        }
        if (mCallBack != null)
        {
            mCallBack();
        }
    }

    public bool IsOpenChestUI()
    {
        if (mChestRoot == null)
            return false;
        // activeInHierarchy is false when the root or any parent is inactive.
        return mChestRoot.activeInHierarchy;
    }
    //點寶箱或是確定打開要做的動作
    class ChestMember
    {
        /// <summary>
        /// Index into WorldBossModule AllBox, set through SetChestNum.
        /// </summary>
        private int mChestNum;
        private WorldBossModule.IntegralBoxMember mChestInfo;
        public WorldBossModule.IntegralBoxMember ChestInfo
        {
            get
            {
                return mChestInfo;
            }
        }
        public GameObject Chest;
        public GameObject ItemIconRoot;
        public GameObject ItemNameText;
        public GameObject ItemNeedScoreText;
        public GameObject ReciveBtn;
        public GameObject CompleteBtn;
        public GameObject CompleteIcon;

        public void SetChestNum(int iNum)
        {
            mChestNum = iNum;
        }

        /// <summary>
        /// Receives this member, the server reward and the item returned with it, which
        /// OpenChestAnima shows on the Again button.
        /// </summary>
        Action<ChestMember, GetObjClass, Item> mChectOpenCallBack;
        public void SimpleSetChestInfo( Action<ChestMember, GetObjClass, Item> iCallBack)
        {
            mChectOpenCallBack = iCallBack;
            // Reads AllBox at mChestNum, so SetChestNum must be called first.
            mChestInfo = Singleton<WorldBossModule>.Ins.AllBox[mChestNum];
        }

        public void SetChestInfo(Action<ChestMember,GetObjClass,Item> iCallBack)
        {
            if (Singleton<WorldBossModule>.Ins.AllBox == null)
                return;
            SimpleSetChestInfo(iCallBack);

            // Without cell objects only the data and callback are set.
            if (Chest == null)
                return;
            //設置道具圖片
            Item nShowItem = null;
            Equip nShowEquip = null;
            // A claimed box shows what was received, falling back to the chest's own fromItemID
            // item; an unclaimed box shows that item with amount 1.
            if (mChestInfo.ServerBoxData.isGet == WorldBossModule.eIsReciveBox.HasRecive.GetHashCode())
            {//如果被領取則是要顯示領到的東西
                if (mChestInfo.ServerBoxData.getObjClass != null)
                {
                    if (mChestInfo.ServerBoxData.getObjClass.itemList != null && mChestInfo.ServerBoxData.getObjClass.itemList.Count > 0)
                    {
                        nShowItem = new Item(mChestInfo.ServerBoxData.getObjClass.itemList[0].itemID, mChestInfo.ServerBoxData.getObjClass.itemList[0].itemAmount);
                    }
                    else if (mChestInfo.ServerBoxData.getObjClass.equipList != null && mChestInfo.ServerBoxData.getObjClass.equipList.Count > 0)
                    {
                        nShowEquip = new Equip(mChestInfo.ServerBoxData.getObjClass.equipList[0].equipID, mChestInfo.ServerBoxData.getObjClass.equipList[0].equipLV);
                    }
                    else
                    {
                        //顯示錯誤不是裝備 也不是裝備 則是道具
                        ItemData nData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, mChestInfo.ClientBoxData.fromItemID.fromItemID);
                        nShowItem = new Item(nData.itemID, 1);
                    }
                }
                else //理論不會有錯
                {
                    ItemData nData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, mChestInfo.ClientBoxData.fromItemID.fromItemID);
                    nShowItem = new Item(nData.itemID, 1);
                }

            }
            else //沒被領取則是要顯示通用道具
            {
                ItemData nData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemData>(ExcelEnum.ItemData.itemID, mChestInfo.ClientBoxData.fromItemID.fromItemID);
                nShowItem = new Item(nData.itemID, 1);
            }

            //設定文字
            ItemNeedScoreText.GetComponent<Text>().text = mChestInfo.ClientBoxData.integration.ToString();
            // nShowItem is null only when a claimed box's reward came from equipList, so
            // nShowEquip is set in the else branch.
            if (nShowItem != null)
            {
                ItemNameText.GetComponent<Text>().text = nShowItem.Name;
                Singleton<GlobalIconModule>.Ins.GetItemIcon(nShowItem, (iItem, iItemGO) =>
                {
                    if (iItemGO != null)
                    {
                        Utility.AddChild_OnlyMe(iItemGO.gameObject, ItemIconRoot);
                    }
                });
            }
            else
            {
                ItemNameText.GetComponent<Text>().text = nShowEquip.Name;
                Singleton<GlobalIconModule>.Ins.GetEquipIcon(nShowEquip,( iEquip,iEquipIcon)=> 
                {
                    if(iEquipIcon != null)
                    {
                        Utility.AddChild_OnlyMe(iEquipIcon.gameObject, ItemIconRoot);
                    }
                });
            }




            // 設定按紐 是否完成過
            if (mChestInfo.ServerBoxData.isOpen == WorldBossModule.eIsCanOpenBox.CanOpen.GetHashCode())
            {//如果是開放的
                // Open and claimed shows the done button with the complete mark; open and
                // unclaimed shows the receive button; not open shows the done button without the
                // mark.
                if (mChestInfo.ServerBoxData.isGet == WorldBossModule.eIsReciveBox.HasRecive.GetHashCode())
                {
                    ReciveBtn.SetActive(false);
                    CompleteBtn.SetActive(true);
                    CompleteIcon.SetActive(true);
                }
                else
                {
                    ReciveBtn.SetActive(true);
                    CompleteBtn.SetActive(false);
                    CompleteIcon.SetActive(false);
                }
            }
            else
            {
                ReciveBtn.SetActive(false);
                CompleteBtn.SetActive(true);
                CompleteIcon.SetActive(false);
            }
            // The receive button sends a NormalOpen request through OpenChest.
            ReciveBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                OpenChest();
            };


        }

        /// <summary>
        /// iOpenType is NormalOpen from the receive button or OpenAgain from the reward panel's
        /// Again button.
        /// </summary>
        public void OpenChest(WorldBossModule.eBoxOpenStatus iOpenType = WorldBossModule.eBoxOpenStatus.NormalOpen)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<WorldBossModule>.Ins.SyncOpenIntegralBoxPacket(iOpenType,mChestInfo.ServerBoxData.integralID,(iGetObj, ReOpenDiamod)=>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);

                // Only the first returned reward is passed on to the display callback.
                ShowAndNeedCheckThisItem(iGetObj[0], ReOpenDiamod); //iItem 是道具換物後數量多少
            });
        }

        /// <summary>
        /// After the server confirms, the local AllBox entry is marked received and given the
        /// reward, then SetChestInfo redraws this member's cell. The list order is not recomputed,
        /// so the cell stays in place until the next ShowChestInfo.
        /// </summary>
        public void ConfirmThisChest()
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<WorldBossModule>.Ins.SyncGetIntegralBoxItemPacket((iGetObj)=> 
            {
                Singleton<WorldBossModule>.Ins.AllBox[mChestNum].ServerBoxData.isGet = WorldBossModule.eIsReciveBox.HasRecive.GetHashCode();//已領取
                Singleton<WorldBossModule>.Ins.AllBox[mChestNum].ServerBoxData.getObjClass = iGetObj;
                SetChestInfo(mChectOpenCallBack);
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iGetObj);
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
            );
        }




        /// <summary>
        /// Forwards to the callback stored by SimpleSetChestInfo; nothing happens if it was never
        /// set.
        /// </summary>
        public void ShowAndNeedCheckThisItem(GetObjClass iObj,Item iItem) //所得物品 //iItem 耗損物品
        {
            if(mChectOpenCallBack !=null)
            {
                mChectOpenCallBack(this,iObj,iItem);
            }
        }
    }
}
