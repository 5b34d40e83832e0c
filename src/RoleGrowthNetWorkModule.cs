/*
 * Sends growth-related requests to the game server for items, storage, equipment, skills, role
 * experience, star and summon, job transfer, team choice and equipment inheritance, then applies
 * each reply to the local game modules. Each public request method builds a protobuf packet,
 * usually shows the loading indicator, and sends it through NetWorkModule with a reply delegate.
 * The delegate switches on the reply's errorCode: negative codes mostly open a one-button system
 * dialog, and success codes update EquipModule, RoleMainModule, item data or the role objects
 * before the caller's continuation runs. The nested SkillUpgradeReq holds the state of a single
 * skill upgrade between building the packet and handling the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.teldatia.game.protobuf;
using System.Linq;

public class RoleGrowthNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Hides the base class Ins with `new`, so callers typing RoleGrowthNetWorkModule.Ins get the
    /// Singleton instance of this exact type.
    /// </summary>
    public static new RoleGrowthNetWorkModule Ins => Singleton<RoleGrowthNetWorkModule>.Ins;
    /// <summary>
    /// These module references are only filled in Start, so any method that uses them depends on
    /// Start having run first.
    /// </summary>
    EquipModule m_equipModule;
    RoleMainModule m_roleModule;
    LoadingViewModule m_loadingModule;
    GlobalUIModule m_dialogView;
    RecommendModule m_recommendModule;

    public RoleGrowthNetWorkModule()
        : base()
    { }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    void Start()
    {
        m_equipModule = Singleton<EquipModule>.Ins;
        m_roleModule = Singleton<RoleMainModule>.Ins;
        m_loadingModule = Singleton<LoadingViewModule>.Ins;
        m_dialogView = Singleton<GlobalUIModule>.Ins;
        m_recommendModule = Singleton<RecommendModule>.Ins;
    }

    // ===== Dialog =====
    string SystemTitle()
    {
        // Every system dialog in this class uses this localized text as its title.
        return DialogTxt(eGameText.DialogSentence.title_system);
    }

    string DialogTxt(eGameText.DialogSentence iDialog)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }

    /// <summary>
    /// Returns the text unchanged; every string-based dialog passes through here before it is
    /// shown.
    /// </summary>
    string DialogTxt_WithSystemTime(string iDialog_Content)
    {
        return iDialog_Content;
    }

    /// <summary>
    /// With no argument, shows the generic data-error message. The other overloads resolve their
    /// text and then route to the string overload.
    /// </summary>
    void ShowSystemDialogView()
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_data_error));
    }

    void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        ShowSystemDialogView(DialogTxt(iDialog_Content));
    }

    /// <summary>
    /// The localized template is filled with one argument through string.Format. For example, a
    /// "does not exist" template containing {0} combined with a role's Name shows that name in the
    /// message.
    /// </summary>
    void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content, string iParameter)
    {
        ShowSystemDialogView(string.Format(DialogTxt(iDialog_Content), iParameter));
    }

    void ShowSystemDialogView(string iDialog_Content)
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt_WithSystemTime(iDialog_Content));
    }

    // ===== 角色 =====
    void OnLoading()
    {
        // Turns the indicator on only when it is not already showing, so nested calls do not
        // re-trigger it. OffLoading below has no such check and always hides it.
        if (!m_loadingModule.isLoading) { m_loadingModule.Loading(true); };
    }

    void OffLoading()
    {
        m_loadingModule.Loading(false);
    }

    // ===== 道具 =====
    public void GetAllItemFromServer()
    {
        // The reply content is not read here. The delegate only hides the loading indicator that
        // was shown before sending.
        GetAllItemPacket iGetAllItemPacket = new GetAllItemPacket();
        OnLoading();
        Singleton<NetWorkModule>.Ins.SendPacket(iGetAllItemPacket, delegate(RootPacket res)
        {
            OffLoading();
        });
    }

    /// <summary>
    /// Asks the server to use iAmount of the item held in iUseItem. On success the received objects
    /// are stored back into iUseItem before iNextAfterUseItem runs, so the continuation can read
    /// them. This method never calls OnLoading itself.
    /// </summary>
    public void RequestUseItem(UseItemGetObj iUseItem, int iAmount, Action iNextAfterUseItem)
    {
        com.teldatia.game.protobuf.UseItemPacket iUseItemPacket = new com.teldatia.game.protobuf.UseItemPacket();
        iUseItemPacket.itemID = iUseItem.UseItem.itemID;
        iUseItemPacket.itemAmount = iAmount;

        Singleton<NetWorkModule>.Ins.SendPacket(iUseItemPacket, delegate(RootPacket iRes)
        {
            UseItemRes iUseItemRes = iRes.UseItemRes;
            switch (iUseItemRes.errorCode)
            {
                // The three full-bag codes (-197, -198, -199) each get their own message. Codes 0
                // and 1 both count as success. Any code not listed here goes to the shared
                // UniversalErrorCode handler.
                case -197:
                    // 抽卡背包已滿
                    ShowSystemDialogView(eGameText.DialogSentence.message_gem_bag_full);
                    break;
                case -198:
                    // 裝備背包已滿
                    ShowSystemDialogView(eGameText.DialogSentence.message_equip_bag_full);
                    break;
                case -199:
                    // 道具背包已滿
                    ShowSystemDialogView(eGameText.DialogSentence.message_item_bag_full);
                    break;
                case -3:
                    ShowSystemDialogView();
                    break;
                case -2:
                    // 數量不對！
                    ShowSystemDialogView(eGameText.DialogSentence.message_item_bag_full);
                    break;
                case -1:
                    // 物品不存在
                    ShowSystemDialogView(eGameText.DialogSentence.message_not_find_item);
                    break;
                case 0:
                case 1:
                    // Combines the reply's add and cost lists into a single GetObjClass. The
                    // server's repeatRoleID list is passed along with it.
                    GetObjClass _getObj = RPSUtility.Logic.AddGetObjBeforeCostObj(iUseItemRes.addList, iUseItemRes.costList);
                    OnSettingUseItemGetObj(iUseItem, _getObj, iUseItemRes.repeatRoleID);
                    iNextAfterUseItem();
                    break;
                default:
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)iRes.UseItemRes.errorCode);
                    break;
            }
            // The indicator is hidden only for negative codes. On success or positive codes it is
            // left as it is.
            if (iUseItemRes.errorCode < 0) { OffLoading(); }
        });
    }

    void OnSettingUseItemGetObj(UseItemGetObj iUseItemGetObj, GetObjClass iGetObjClz, List<int> iList_RepeatRoleID)
    {
        // Replaces whatever UnknowBox the holder had with a new one built from this reply.
        // UseSelectBoxGetObj is passed here too, so it must be usable as a UseItemGetObj.
        iUseItemGetObj.UnknowBox = new UnknowBoxGetNewRole(iGetObjClz, iList_RepeatRoleID);
    }

    /// <summary>
    /// Works like RequestUseItem for a box where the player chooses the contents: AassignObj is
    /// sent as the chosen getObjClass. Only code 0 is success, and codes outside -3..0 produce no
    /// dialog.
    /// </summary>
    public void RequestUseSelectedBox(UseSelectBoxGetObj iUseSelectBox, int iAmount, Action iNextAfterUseItem)
    {
        SelectBoxPacket iSelectBoxPacket = new SelectBoxPacket()
        {
            boxID = iUseSelectBox.UseItem.itemID,
            amount = iAmount,
            getObjClass = iUseSelectBox.AassignObj
        };

        Singleton<NetWorkModule>.Ins.SendPacket(iSelectBoxPacket, delegate(RootPacket iRootRes)
        {
            SelectBoxRes iSelectBoxRes = iRootRes.SelectBoxRes;
            switch (iSelectBoxRes.errorCode)
            {
                case -3:
                    ShowSystemDialogView();
                    break;
                case -2:
                    ShowSystemDialogView(eGameText.DialogSentence.message_item_amount_error);
                    break;
                case -1:
                    ShowSystemDialogView(eGameText.DialogSentence.message_not_find_item);
                    break;
                case 0:
                    GetObjClass _getObj = RPSUtility.Logic.AddGetObjBeforeCostObj(iSelectBoxRes.addList, iSelectBoxRes.costList);
                    OnSettingUseItemGetObj(iUseSelectBox, _getObj, iSelectBoxRes.repeatRoleID);
                    iNextAfterUseItem();
                    break;
            }
            if (iSelectBoxRes.errorCode < 0) { OffLoading(); }
        });
    }


    // ===== 主城儲藏室 =====


    public void SellItem(List<Item> isellItems ,Action iNextAfterSellItem)
    {
        // An empty list logs an error and returns before the loading indicator is shown or any
        // packet is sent.
        if (isellItems.Count <= 0) { Debug.LogError("出售道具列表是空的!"); return; }
        OnLoading();
        SellPacket iSellPacket = new SellPacket();
        for (int i = 0; i < isellItems.Count; i++)
        {
            // BatchSellAmount, not the held amount, is what gets sold for each item. The item's
            // serial ID and item ID identify the stack on the server.
            ItemClass iCell = new ItemClass()
                {
                    itemSid = isellItems[i].serialID,
                    itemID = isellItems[i].itemID,
                    itemAmount = isellItems[i].BatchSellAmount
                };
            iSellPacket.itemClass.Add(iCell);
        }
        Singleton<NetWorkModule>.Ins.SendPacket(iSellPacket, delegate(RootPacket res)
        {
            // Codes -5, -4, -3, -2, 1 and any unlisted code show nothing to the player. Only -1
            // opens the generic dialog. OffLoading after the switch runs in every case.
            switch (res.SellRes.errorCode)
            {
                case -5:
                    break;
                case -4:
                    break;
                case -3:
                    // 格式有誤
                    break;
                case -2:
                    // 服務器錯誤
                    break;
                case -1:
                    ShowSystemDialogView();
                    break;
                case 0:
                    // Each returned item amount is written into the data module through a ref
                    // call. Only items whose amount is still above zero are collected for the
                    // reward frame. For example, [A:0, B:3] shows only B.
                    GetObjClass _getObj = new GetObjClass();
                    List<ItemClass> iItemClasses = res.SellRes.itemClass; // 出售後沒有的數量會是0.
                    for (int i = 0; i < iItemClasses.Count; i++)
                    {
                        ItemClass iItemClass = iItemClasses[i];
                        RPSUtility.Logic.SetItemAmmountToDataModule(ref iItemClass);
                        if (iItemClass.itemAmount > 0)
                        {
                            _getObj.itemList.Add(iItemClass);
                        }
                    }
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_getObj);
                    iNextAfterSellItem();
                    break;
                case 1:
                    Debug.LogWarning("ErrorCode = 1");
                    break;
                default:                    
                    break;
            }

            OffLoading();
        });
    }


    /// <summary>
    /// Sends a mix request with actionType 1 and the given mix ID. Despite its name,
    /// iNextAfterSellItem runs after a successful compose.
    /// </summary>
    public void Request_ComposeEquipFragment(int iMixItemID, Action iNextAfterSellItem)
    {
        OnLoading();
        MixItemsPacket iMixItemsPacket = new MixItemsPacket();
        iMixItemsPacket.actionType = 1;
        iMixItemsPacket.mixID = iMixItemID;

        Singleton<NetWorkModule>.Ins.SendPacket(iMixItemsPacket, delegate(RootPacket Res)
        {
            // The indicator is hidden as soon as the reply arrives, before any branch runs.
            OffLoading();
            MixItemsRes res = Res.MixItemsRes;
            switch (res.errorCode)
            {
                // Codes -5 through -1 fall through to the same generic data-error dialog.
                case -5:
                    // 已經有此角色拉!
                case -4:                    
                    // 格式有誤
                case -3:                   
                    // 服務器錯誤
                case -2:
                    // 沒有Request 資料
                case -1:                               
                    ShowSystemDialogView();
                    break;
                case 0:
                case 1:
                    // The reward frame shows the combined add/cost result, and then the
                    // continuation runs.
                    GetObjClass _getObj = RPSUtility.Logic.AddGetObjBeforeCostObj(res.addList, res.costList);
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_getObj);
                    iNextAfterSellItem();
                    break;
                default:
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)Res.MixItemsRes.errorCode);
                    break;
            }
        });
    }


    /// <summary>
    /// Sends the packet already prepared inside iComposeReq. On success it calls back into the
    /// request object in this order: update the result count, set the resource objects, register
    /// the congratulation event, then run the response action.
    /// </summary>
    public void Request_Compose(ComposeReq iComposeReq)
    {
        
        OnLoading();
        Singleton<NetWorkModule>.Ins.SendPacket(iComposeReq.Packet, delegate(RootPacket iRootPacket)
        {
            OffLoading();
            MixItemsRes res = iRootPacket.MixItemsRes;
            switch (res.errorCode)
            {
                case -4:
                    ShowSystemDialogView(eGameText.DialogSentence.message_item_amount_error);
                    break;
                case -3:
                    // 服務器錯誤
                    ShowSystemDialogView();
                    break;
                case -2:                    
                    // 沒有Request 資料
                    ShowSystemDialogView(eGameText.DialogSentence.message_material_not_enough, string.Empty);
                    break;
                // Code -1 is consumed silently, with no dialog.
                case -1:
                    // 碎片不存在,數量不足,系統錯誤
                    break;               
                case 0:
                case 1:
                    // The added objects are written to the data module first. The returned
                    // difference is what the congratulation frame will show later.
                    GetObjClass _getObj = RPSUtility.Logic.SetToDataModule_ReturnDiff(res.addList);
                    iComposeReq.OnUpdateCount_ResultObj();                    
                    // Consumed equips are removed through EquipModule and then cleared from
                    // costList. As a result, the following SetToDataModule_ReturnDiff call sees no
                    // equips and handles only the remaining costs.
                    if (res.costList.equipList.Count > 0)
                    {
                        Singleton<EquipModule>.Ins.RemoveEquips(RPSUtility.Convert.ToEquipList(res.costList.equipList));
                        res.costList.equipList.Clear();
                    }                    
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(res.costList);
                    iComposeReq.OnSetResourceObjs();
                    // The reward frame is not opened here. It is handed to iComposeReq as a
                    // callback, so the request object decides when it appears.
                    iComposeReq.SetEvent_GetCongratulationDialoge(() =>
                        {
                            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_getObj);
                        } );
                    iComposeReq.ExcuteResponseAction();
                    break;
                // The three full-bag codes go to UniversalErrorCode. Codes not listed in this
                // switch are ignored.
                case -199:
                case -198:
                case -197:
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)res.errorCode);
                    break;
            }
        });
    }


    // ===== 械が =====
    /// <summary>
    /// 装备给角色.
    /// </summary>
    public void RequestWearEquip(Equip iequip, RoleMain irole, Action iNextAfterEquipchange)
    {
        // ChangeEquipPacket's actionType picks the operation. Here 0 with a role SID means wear.
        // RequestUnloadOneEquip uses 0 with roleSid -1, RequestUnloadRoleEquips uses 1, and
        // RequestUnloadAllRoleEquips uses 2.
        ChangeEquipPacket iChangeEquipPacket = new ChangeEquipPacket();
        iChangeEquipPacket.actionType = 0;
        iChangeEquipPacket.equipSid = iequip.numberSerialID;
        iChangeEquipPacket.roleSid = irole.serialID;
        OnLoading();
        Singleton<NetWorkModule>.Ins.SendPacket(iChangeEquipPacket, delegate(RootPacket iRootRes)
        {
            // Only an error code of 0 equips locally and runs the continuation. Every outcome
            // hides the indicator.
            if (IsSuccessForWearEquipRespone(iRootRes.ChangeEquipRes.errorCode, irole))
            {
                irole.OnEquip(iequip, true);
                iNextAfterEquipchange();
            }
            OffLoading();
        });
    }

    /// <summary>
    /// 能戴上裝備時，會傳回True.
    /// </summary>
    bool IsSuccessForWearEquipRespone(int iError, RoleMain iRole)
    {
        // Shared by RequestWearEquip and RequestWearBestEquip. Only 0 returns true. Every other
        // code shows feedback and returns false; unlisted codes go to UniversalErrorCode.
        switch (iError)
        {
            case -8:
                ShowSystemDialogView(eGameText.DialogSentence.hero_lv_not_enough);
                return false;
            case -7:
                // Code -7 opens the diamond purchase window instead of showing a message dialog.
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                return false;
            case -6:
                ShowSystemDialogView(eGameText.DialogSentence.message_money_not_enough);
                return false;
            case -5:
                ShowSystemDialogView(eGameText.DialogSentence.message_convention_code_error);
                return false;
            case -4:
                ShowSystemDialogView(eGameText.DialogSentence.message_dont_exist, iRole.Name);
                return false;
            case -3:
                ShowSystemDialogView(eGameText.DialogSentence.message_equip_dont_exist);
                return false;
            case -2:                    
                ShowSystemDialogView(eGameText.DialogSentence.message_equip_have_unload);
                return false;
            case -1:                    
                ShowSystemDialogView(eGameText.DialogSentence.message_equip_have_worn);
                return false;
            case 0:                    
                return true;
            default:
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)iError);
                return false;
        }
    }

    RoleMain GetNowReviewRole()
    {
        // The role comes from the UI preference module's clicked role, not from any role passed
        // into the request methods below.
        return Singleton<UIPreferecneModule>.Ins.getClickRoleMainData();
    }

    bool OnUpdateBestEqPartBy(Equip iEquip)
    {
        // The returned bool is what the equip improve and promote requests pass to their callbacks
        // as iIsRefreshPointScore.
        return m_equipModule.OnUpdateRoleBestEquipBy(GetNowReviewRole(), iEquip);
    }

    void OnUpdateBestEq()
    {
        m_equipModule.OnUpdateRoleBestEquip(GetNowReviewRole());
    }

   /// <summary>
   /// 一次性模式.
   /// </summary>
    public void RequestWearBestEquip(List<Equip> iList_BestEquips, RoleMain iRequestRole, Action iNextAfterEquipchange)
    {
        // Sends every equip for the role in one packet. Null list entries are skipped when the
        // packet is built, but all entries are iterated again on success.
        OnLoading();
        WearAllEquipPacket iWearAllEquipPacket = new WearAllEquipPacket();
        iWearAllEquipPacket.roleSid = iRequestRole.serialID;
        iWearAllEquipPacket.equipClass.AddRange(GetList_EquipToEquipClz(iList_BestEquips));
        Singleton<NetWorkModule>.Ins.SendPacket(iWearAllEquipPacket, delegate(RootPacket iRootRes)
        {
            if (IsSuccessForWearEquipRespone(iRootRes.WearAllEquipRes.errorCode, iRequestRole))
            {
                // Each equip is applied with OnEquip(…, false). The destiny-skill and power checks
                // then run once after the loop, not once per equip.
                foreach (Equip iT in iList_BestEquips)
                {
                    iRequestRole.OnEquip(iT, false);
                }
                Singleton<RoleMainModule>.Ins.CheckRoleDestinyForSkill(iRequestRole, false);
                iRequestRole.CheckRolePower(false);
                iNextAfterEquipchange();               
            }            
            OffLoading();
        });
    }

    #region 械
    /// <param name="iNextAfterEquipStren">
    ///     是否存在装备更新时接续的委派动作.
    /// </param>
    public void RequestEquipImprove(Equip iEquip, int iImporveLv, Action<bool> iNextAfterEquipStren)
    {
        // count carries the number of levels to improve. On success the same value is added
        // locally through ImproveEquipLv.
        OnLoading();
        StrengthenEquipPacket iStrengthenEquipPacket = new StrengthenEquipPacket()
        {
             count = iImporveLv,
             equipSid = iEquip.numberSerialID
        };
        
        Singleton<NetWorkModule>.Ins.SendPacket(iStrengthenEquipPacket, delegate(RootPacket Res)
        {
            OffLoading();
            // Codes -6/-5 show the generic dialog, and -4 through -1 all show the powder-shortage
            // message. Unlisted codes do nothing beyond the OffLoading call already made.
            switch (Res.StrengthenEquipRes.errorCode)
            {
                case -6:
                    // 公共錯誤代碼__沒有動用到庫存資料！
                case -5:
                    // 公共錯誤代碼__沒有Request資料！
                    ShowSystemDialogView();
                    break;
                case -4:
                    // 粉末數量不夠！
                case -3:                    
                    // 沒有Request資料
                case -2:                    
                    // 角色與裝備不存在
                case -1:                   
                    // 角色或是角色所擁有的的粉末不足!
                    ShowSystemDialogView(eGameText.DialogSentence.message_powder_not_enough);                    
                    break;
                case 0:                    
                case 1:
                    // The order matters: the level is raised first, so the best-equip check and
                    // cache rearrangement both see the new level. Item costs from the reply are
                    // applied before the callback gets the refresh flag.
                    iEquip.ImproveEquipLv(iImporveLv);
                    bool iIsRefreshPointScore = OnUpdateBestEqPartBy(iEquip);
                    m_equipModule.OnRearrangeCacheEquipCollection(iEquip);
                    RPSUtility.Logic.GetItemClassDiff_AndSetToIitemDataModule(Res.StrengthenEquipRes.itemClass);
                    iNextAfterEquipStren(iIsRefreshPointScore);
                    break;
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// Converts each Equip into the protobuf EquipClass, including the role it is worn by. Null
    /// entries are logged and skipped, so the result can be shorter than the input. For example,
    /// [A, null, B] gives two entries.
    /// </summary>
    List<EquipClass> GetList_EquipToEquipClz(List<Equip> iList_BkEquips)
    {
        List<EquipClass> iEquipClzs = new List<EquipClass>();
        for (int i = 0; i < iList_BkEquips.Count; i++)
        {
            Equip iBkequip = iList_BkEquips[i];
            if (iBkequip == null) { Debug.LogError("List<Equip> iLanrerel_BkEquips  Index = " + i + "，是Null"); continue; }
            EquipClass iEquipClass = new EquipClass() { equipSid = iBkequip.numberSerialID, equipID = iBkequip.equipID, equipLV = iBkequip.equipLV, roleSid = iBkequip.EquipRoleSID };
            iEquipClzs.Add(iEquipClass);
        }
        return iEquipClzs;
    }


    /// <summary>
    /// 械の分解.
    /// </summary>
    public void RequestEquipsBreakdown(List<Equip> iList_BkEquips, Action iSuccessBreakdownEquipAction)
    {
        // An empty list returns before loading starts or any packet is sent.
        if (iList_BkEquips.Count <= 0) { Debug.LogError("出售道具列表是空的!"); return; }
        OnLoading();

        // Breakdown reuses SellPacket, filling its equipClass list instead of itemClass.
        SellPacket iSellPacket = new SellPacket();
        iSellPacket.equipClass.AddRange(GetList_EquipToEquipClz(iList_BkEquips));

        Singleton<NetWorkModule>.Ins.SendPacket(iSellPacket, delegate(RootPacket iRes)
        {
            switch (iRes.SellRes.errorCode)
            {
                case -5:
                case -4:

                    //解構道具類型錯誤
                    ShowSystemDialogView(eGameText.DialogSentence.message_setting_error);
                    break;
                case -3:                    
                case -2:                    
                case -1:
                        // 服务器错误
                    ShowSystemDialogView();
                    break;
                // Unlike SellItem, here code 0 does nothing and code 1 is the success path.
                case 0:                    
                    break;
                case 1:
                    // The equips are broken down locally before the returned item differences are
                    // applied and shown in the reward frame.
                    m_equipModule.BreakDownEquips(iList_BkEquips);
                    List<ItemClass> iItemClasses =RPSUtility.Logic.GetItemClassDiff_AndSetToIitemDataModule(iRes.SellRes.itemClass); // 出售後沒有的數量會是0.
                    GetObjClass _getObj = new GetObjClass();
                    _getObj.itemList.AddRange(iItemClasses);
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_getObj);
                    iSuccessBreakdownEquipAction();
                    break;
                default:
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)iRes.SellRes.errorCode);
                    break;
            }

            OffLoading();
        });
    }


    /// <summary>
    /// Ranks up the main equip by consuming the listed equips; only their serial IDs are sent. The
    /// bool callback receives whether the best-equip scoring changed.
    /// </summary>
    public void RequestEquipPromote(Equip iMainRKEquips, List<Equip> iList_ConsumeEqSID, Action<bool> iNextAfterSellItem)
    {
        OnLoading();
        RankUpEquipPacket iRkEqPacket = new RankUpEquipPacket();
        iRkEqPacket.mainEquipSid = iMainRKEquips.numberSerialID;
        iRkEqPacket.useEquipSids.AddRange(new List<int> ( from iEq in iList_ConsumeEqSID select iEq.numberSerialID));

        Singleton<NetWorkModule>.Ins.SendPacket(iRkEqPacket, delegate(RootPacket res)
        {
            OffLoading();
            switch (res.RankUpEquipRes.errorCode)
            {
                case -3:                    
                    // 沒有Request資料
                case -2:                    
                    // 相等裝備不存在
                case -1:                    
                    // 公共錯誤
                    ShowSystemDialogView();
                    break;
                case 0:
                    // The many returned objects are merged into one GetObjClass and written to the
                    // data modules. After that the consumed equips are removed locally, the main
                    // equip is re-scored and re-cached, and the recommend module is told about the
                    // promotion.
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(res.RankUpEquipRes.getList));

                    m_equipModule.RemoveEquips(iList_ConsumeEqSID);
                    bool iIsRefreshPointScore= OnUpdateBestEqPartBy(iMainRKEquips);
                    m_equipModule.OnRearrangeCacheEquipCollection(iMainRKEquips);

                    m_recommendModule.OnEquipPromote(iMainRKEquips);
                    iNextAfterSellItem(iIsRefreshPointScore);
                    break;
                default:
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)res.RankUpEquipRes.errorCode);
                    break;
            }            
        });
    }
    #endregion

    // ===== 角色 =====
    #region 技能


    /// <summary>
    /// 执行技能提升.
    /// </summary>
    public void UpgradeSkill(SkillUpgradeReq iSkillUpgradeReq)
    {
        OnLoading();

        // The packet comes fully prepared from SkillUpgradeReq, so SetType and SetImproveLv must
        // have been called on it first.
        Singleton<NetWorkModule>.Ins.SendPacket(iSkillUpgradeReq.Packet, delegate(RootPacket iRes)
        {
            // Item differences from the reply are applied before the error code is checked, so
            // they apply on every code.
            RPSUtility.Logic.GetItemClassDiff_AndSetToIitemDataModule(iRes.UpgradeSkillRes.itemClass);
            switch (iRes.UpgradeSkillRes.errorCode)
            {
                case -8:
                    ShowSystemDialogView(eGameText.DialogSentence.message_skill_max_lv);
                    break;
                case -7:
                    ShowSystemDialogView(eGameText.DialogSentence.message_no_skill_data_for_role);
                    break;
                case -6:
                    // 要升级的技能等级必须大于当前技能等级1，等同格式不对.
                    ShowSystemDialogView(eGameText.DialogSentence.message_setting_error);
                    break;
                case -5:
                    ShowSystemDialogView(eGameText.DialogSentence.message_dont_exist, iSkillUpgradeReq.RoleName);
                    break;
                case -4:
                    ShowSystemDialogView(eGameText.DialogSentence.message_skill_not_open);
                    break;
                case -3:
                    //技能等級上限不可以超過角色等級
                    ShowSystemDialogView(eGameText.DialogSentence.message_skill_lv_cant_cross_role_lv);
                    break;
                case -2:
                    // 玩家钱不够
                    ShowSystemDialogView(eGameText.DialogSentence.message_money_not_enough);
                    break;
                case -1:
                    ShowSystemDialogView(eGameText.DialogSentence.message_skill_point_not_enough);
                    break;
                // Only code 0 raises the skill level locally. Codes 1 and unlisted codes change
                // nothing.
                case 0:
                    iSkillUpgradeReq.OnSkillUpdrageRes();
                    break;
                case 1:                    
                    break;
                default:                    
                    break;
            }

            // OffLoading and the response action run after every code, including errors.
            OffLoading();
            iSkillUpgradeReq.ExcuteResponseAction();
        });
    }

    #endregion
    #region 升级
    /// <summary>
    /// Consumes the given experience books on a role. The callback always runs, with true only when
    /// the server's level is above the role's current local level.
    /// </summary>
    public void RequestImproveRoleExp(RoleMain iRole, List<Item> iexpBooks, Action<bool> iNextUpRoleExp)
    {
        OnLoading();
        com.teldatia.game.protobuf.UpRoleExpPacket iUpRoleExpPacket = new com.teldatia.game.protobuf.UpRoleExpPacket();
        iUpRoleExpPacket.roleSid = iRole.serialID;
        for (int i = 0; i < iexpBooks.Count; i++)
        {
            com.teldatia.game.protobuf.ItemClass iItemClass = new com.teldatia.game.protobuf.ItemClass()
                {
                    itemSid = Singleton<ItemModule>.Ins.GetItem(iexpBooks[i].itemID).serialID,
                    itemID = iexpBooks[i].itemID,
                    itemAmount = iexpBooks[i].amount
                };
            iUpRoleExpPacket.itemClass.Add(iItemClass);
        }
        Singleton<NetWorkModule>.Ins.SendPacket(iUpRoleExpPacket, delegate(RootPacket iRootRes)
        {
            UpRoleExpRes iUpRoleRes = iRootRes.UpRoleExpRes;
            // isLevelUp stays false on every error code, so the callback still runs but reports no
            // level-up.
            bool isLevelUp = false;
            switch (iRootRes.UpRoleExpRes.errorCode)
            {
                case -4:
                    // 公共錯誤.
                    ShowSystemDialogView();
                    break;
                case -3:
                    // 經驗書使用失敗(經驗書數量、格式錯誤)
                    ShowSystemDialogView(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CharacterGrowth.tip_exp_book_failure));
                    break;
                case -2:
                    // 指定的主角ID不存在
                    ShowSystemDialogView(eGameText.DialogSentence.message_dont_exist, iRole.Name);
                    break;
                case -1:
                    ShowSystemDialogView(eGameText.DialogSentence.message_full_lv_cant_do_next, iRole.Name);
                    break;
                case 0:
                    int iRoleLv = iUpRoleRes.roleClass.roleLV;
                    // The comparison is made before SetServerRole, against the level held in
                    // iRole. For example, local level 10 and returned roleLV 12 gives true.
                    if (iRole.Level < iRoleLv) { isLevelUp = true; }                    
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iUpRoleRes.costList));                    
                    m_roleModule.SetServerRole(iUpRoleRes.roleClass);                    
                    break;
            }
            OffLoading();
            iNextUpRoleExp(isLevelUp);
        });
    }
    #endregion
    #region 杂项进化系统
    public void RequestSummonRoleByShred(int iRoleMainID, Action iNextUpRoleExp)
    {
        // actionType 0 summons a role from fragments. Its roleSid field carries the role's main ID
        // here.
        RequestRoleOverfulfil(0, iRoleMainID, iNextUpRoleExp);
    }

    public void RequestPromoteRoleStar(int iRoleSID, Action iNextUpRoleExp)
    {
        // actionType 1 raises a star. The same field carries the role's serial ID here.
        RequestRoleOverfulfil(1, iRoleSID, iNextUpRoleExp);
    }

    /// <summary>
    /// 主界面碎片合成角色功能.(或是備選角色轉換星星數量)
    /// </summary>
    void RequestRoleOverfulfil(int iactionType, int iRoleIdOrSerialId, Action iNextUpRoleExp)
    {
        // Neither entry point shows the loading indicator, yet negative codes hide it at the end.
        OverfulfilRolePacket iOverfulfilRolePacket = new OverfulfilRolePacket();
        iOverfulfilRolePacket.actionType = iactionType;
        iOverfulfilRolePacket.roleSid = iRoleIdOrSerialId;
        Singleton<NetWorkModule>.Ins.SendPacket(iOverfulfilRolePacket, delegate(RootPacket iRootRes)
        {
            switch (iRootRes.OverfulfilRoleRes.errorCode)
            {
                case -6:
                    ShowSystemDialogView(eGameText.DialogSentence.message_role_cant_summon);
                    break;
                case -5:
                    ShowSystemDialogView(eGameText.DialogSentence.message_convention_code_error);
                    break;
                case -4:
                    ShowSystemDialogView(eGameText.DialogSentence.message_star_max);
                    break;
                case -3:                    
                    ShowSystemDialogView(eGameText.DialogSentence.message_money_not_enough);
                    //升星需要的金钱不足
                    break;
                case -2:
                    ShowSystemDialogView(eGameText.DialogSentence.title_not_have_role);
                    break;
                case -1:
                    ShowSystemDialogView(eGameText.DialogSentence.message_roleplece_not_enough);
                    //碎片不足以取得角色 !
                    break;
                case 0: //獲得角色				
                case 1://碎片升级角色
                    // Codes 0 (role obtained) and 1 (fragments upgrade the role) share this path:
                    // costs are applied, the server role is stored, and the continuation runs.
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iRootRes.OverfulfilRoleRes.costList));
                    m_roleModule.SetServerRole(iRootRes.OverfulfilRoleRes.roleClass);
                    iNextUpRoleExp();
                    break;
                default:
                    break;
            }
            if (iRootRes.OverfulfilRoleRes.errorCode < 0) { OffLoading(); }
        });
    }

    #endregion

    #region 改名/转职
    /// <summary>
    /// 选择角色转职功能
    /// </summary>
    /// <param name="iTargetRole"></param>
    /// <param name="iNextAfterUpgrade"></param>
    public void RequestRoleOnTransfer(RoleMain iTargetRole, Action iNextAfterUpgrade)
    {
        OnLoading();
        TransferRolePacket Packet = new TransferRolePacket();
        Packet.roleSid = iTargetRole.serialID;
        Singleton<NetWorkModule>.Ins.SendPacket(Packet, delegate(RootPacket iRootRes)
        {
            switch (iRootRes.TransferRoleRes.errorCode)
            {
                // Code -6 and any unlisted code show nothing. OffLoading after the switch runs on
                // every code.
                case -6:
                    // 錯誤的傳承格式.
                    break;
                case -5:
                    // 人物等級不足
                    ShowSystemDialogView(eGameText.DialogSentence.hero_lv_not_enough);//轉職失敗，人物等級未開啟
                    break;
                case -4:
                    // 角色数量上限
                    ShowSystemDialogView(eGameText.DialogSentence.message_setting_error);                    
                    break;
                case -3:
                    // 不能转职.
                    ShowSystemDialogView(eGameText.DialogSentence.message_role_cant_transfer);
                    break;
                case -2:
                    // 指定的主角ID不存在
                    ShowSystemDialogView(eGameText.DialogSentence.message_dont_exist, iTargetRole.Name);
                    break;
                case -1:
                    ShowSystemDialogView(eGameText.DialogSentence.trans_material_not_enough); // 找不到可以提升的转职材料
                    break;
                case 0:                    
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iRootRes.TransferRoleRes.costList));
                    RoleClass iResRoleClz = iRootRes.TransferRoleRes.roleClass;
                    RoleClass iLeaderRole = Singleton<PlayerModule>.Ins.iconClass.leaderRole;
                    // 如果现在传承的角色是主角，那么主角的信息也需要更新.
                    if (iLeaderRole.roleID.Equals(iTargetRole.RoleMainID))
                    {
                        // A new RoleClass is built that copies six fields from the returned role,
                        // replacing the leader entry on the player icon.
                        Singleton<PlayerModule>.Ins.iconClass.leaderRole = new RoleClass()
                            { 
                                roleID = iResRoleClz.roleID, 
                                roleSid = iResRoleClz.roleSid, 
                                roleExp = iResRoleClz.roleExp, 
                                roleLV = iResRoleClz.roleLV, 
                                roleStar = iResRoleClz.roleStar,
                                skillsLV = iResRoleClz.skillsLV
                            };
                    }
                    m_roleModule.TargetRoleOnTransfer(iTargetRole, iResRoleClz);
                    m_recommendModule.OnRoleTransfer(iTargetRole);
                    iNextAfterUpgrade();
                    break;
                default:
                    break;
            }
            OffLoading();
        });
    }

    /// <summary>
    /// Does not use the loading indicator. The callback always receives the raw error code, and the
    /// local PvE team is switched only on 0, by casting iteamID to TeamType.
    /// </summary>
    public void SetUseTeamID(int iteamID, Action<int> iCallback)
    {
        SetUseTeamIDPacket iSetUseTeamID = new SetUseTeamIDPacket();
        iSetUseTeamID.teamID = iteamID;
        Singleton<NetWorkModule>.Ins.SendPacket(iSetUseTeamID, delegate(RootPacket Res)
        {
            switch (Res.SetUseTeamIDRes.errorCode)
            {
                case -4:
                    // 格式错误.
                    ShowSystemDialogView();
                    break;
                case 0:
                    Singleton<TeamModule>.Ins.SetPVETeamInUse((TeamType)iteamID);
                    break;
            }
            iCallback(Res.SetUseTeamIDRes.errorCode);
        });
    }
    #endregion

    #region 脱装
    public void RequestUnloadRoleEquips(RoleMain iTargetRole, Action iResAction)
    {
        OnLoading();
        ChangeEquipPacket iChangeEquipPacket = new ChangeEquipPacket();
        iChangeEquipPacket.actionType = 1;
        iChangeEquipPacket.roleSid = iTargetRole.serialID;
        // The error code is not checked: all equips are removed from the role locally and the
        // continuation runs for any reply.
        Singleton<NetWorkModule>.Ins.SendPacket(iChangeEquipPacket, delegate(RootPacket iRootRes)
        {
            iTargetRole.OutAllEquip();
            iResAction();            
            OffLoading();
        });
    }

    public void RequestUnloadAllRoleEquips(Action iResAction)
    {
        OnLoading();
        Singleton<NetWorkModule>.Ins.SendPacket(new ChangeEquipPacket() { actionType = 2}, delegate(RootPacket iRootRes)
        {
            // Every role held by RoleMainModule is stripped locally for any reply. The best-equip
            // refresh then applies only to the currently clicked role.
            List<RoleMain> iList_RoleMain = m_roleModule.GetAllRole();

            foreach (RoleMain iT in iList_RoleMain)
            {
                iT.OutAllEquip();
            }
            OnUpdateBestEq();
            iResAction();            
            OffLoading();
        });
    }


    public void RequestUnloadOneEquip(Equip iUnloadEquip, RoleMain iTargetRole, Action iResAction)
    {
        OnLoading();
        ChangeEquipPacket iChangeEquipPacket = new ChangeEquipPacket()
        {
            actionType = 0,
            equipSid = iUnloadEquip.numberSerialID,
            roleSid = -1
        };
        Singleton<NetWorkModule>.Ins.SendPacket(iChangeEquipPacket, delegate(RootPacket iRootRes)
        {
            // Only 0 removes the equip locally and runs the continuation. Other codes show a
            // dialog or, if unlisted, nothing.
            switch (iRootRes.ChangeEquipRes.errorCode)
            {
                case 0:
                    iTargetRole.OutEquip(iUnloadEquip.eEquipPart);                    
                    iResAction();
                    break;
                case -1:
                    ShowSystemDialogView(eGameText.DialogSentence.message_equip_have_worn);
                    break;
                case -2:
                    ShowSystemDialogView(eGameText.DialogSentence.message_equip_have_unload);
                    break;
                case -3:
                    ShowSystemDialogView(eGameText.DialogSentence.message_equip_dont_exist);
                    break;
                case -4:
                    ShowSystemDialogView(eGameText.DialogSentence.message_dont_exist, iTargetRole.Name);
                    break;
                case -5:
                    ShowSystemDialogView(eGameText.DialogSentence.message_convention_code_error);
                    break;
                case -8:
                    ShowSystemDialogView(eGameText.DialogSentence.hero_lv_not_enough);
                    break;
            }
            OffLoading();           
        });
    }
    #endregion
    #region 继承
    public void RequestInheritEquip(RoleMain iRole, Equip iCurrentEquip, Equip iInheritEquip, Action iSuccessAction)
    {
        OnLoading();
        InheritEquipPacket iRequestPacket = new InheritEquipPacket();
        // The equip to keep is sent as the main equip, and the currently worn one as the material.
        iRequestPacket.mainEquipSid = iInheritEquip.numberSerialID;
        iRequestPacket.materialEquipSid = iCurrentEquip.numberSerialID;
        Singleton<NetWorkModule>.Ins.SendPacket(iRequestPacket, delegate(RootPacket iRootRes)
        {
            // Any code of 0 or above counts as success. Every negative code shows the generic
            // dialog.
            if (iRootRes.InheritEquipRes.errorCode > -1)
            {
                // The role is equipped with the inheriting equip, and the material equip is
                // removed from EquipModule before the reply's objects are combined.
                iRole.OnEquip(iInheritEquip, true);

                m_equipModule.RemoveEquip(iCurrentEquip);


                GetObjClass _getObj = RPSUtility.Logic.AddGetObjBeforeCostObj(iRootRes.InheritEquipRes.getList, iRootRes.InheritEquipRes.costList);
                // The first equip entry of the combined result is dropped before the result is
                // used for display.
                _getObj.equipList.RemoveAt(0);
                OnUpdateBestEqPartBy(iInheritEquip);
                m_equipModule.OnRearrangeCacheEquipCollection(iInheritEquip);
                // The reward frame is shown only when items were returned, and it is given
                // iSuccessAction to run. Otherwise the success action is called directly.
                if (_getObj.itemList.Count > 0)
                {
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_getObj, false, iSuccessAction);
                }
                else
                {
                    iSuccessAction();
                }
            }
            else
            {
                ShowSystemDialogView();
            }
            OffLoading();
        });
    }
    #endregion

    /// <summary>
    /// Holds one skill upgrade while its packet is being built. Create it with ToCreate, then call
    /// SetType before SetImproveLv, because SetImproveLv builds the target level from the level
    /// stored by SetType. OnSkillUpdrageRes later applies the stored change to the role.
    /// </summary>
    public class SkillUpgradeReq : PacketDataBase<UpgradeSkillPacket>
    {
        RoleMain m_role;
        int m_storage_SillLV;
        SkillEnum.eSkillType m_eSkillType;
        int m_improveLv;

        /// <summary>
        /// The constructor is private, so instances come only from ToCreate. The role's serial ID
        /// is written into the packet straight away.
        /// </summary>
        SkillUpgradeReq(RoleMain iRole)
        {
            m_role = iRole;
            Packet.roleSid = iRole.serialID;
        }

        /// <summary>
        /// 技能位置从0开始,是后端的设计.
        /// </summary>
        public void SetType(SkillEnum.eSkillType ieSkillType)
        {
            m_eSkillType = ieSkillType;
            // The server counts skill slots from 0 while the enum value is one higher. For
            // example, an enum value of 2 is sent as skillPlace 1.
            Packet.skillPlace = (int)ieSkillType - 1;
            // Stores the role's current level for this skill; SetImproveLv adds to it.
            m_storage_SillLV = m_role.GetSkill(m_eSkillType).Level;
        }

        public void SetImproveLv(int iImproveLv)
        {
            m_improveLv = iImproveLv;
            // The first targetLV entry is overwritten if one exists, so repeated calls keep a
            // single entry instead of appending more. For example, stored level 3 with improve 2
            // sends 5.
            if (Packet.targetLV.Count > 0)
            {
                Packet.targetLV[0] = m_storage_SillLV + iImproveLv;
            }
            else
            {
                Packet.targetLV.Add(m_storage_SillLV + iImproveLv);
            }
        }

        public string RoleName
        {
            get { return m_role.Name; }
        }

        /// <summary>
        /// Called by UpgradeSkill only on code 0. It raises the skill locally by the stored improve
        /// amount and rechecks the role's power.
        /// </summary>
        public void OnSkillUpdrageRes()
        {
            m_role.Skill_ImproveLv(m_eSkillType, m_improveLv);
            m_role.CheckRolePower(true);
        }

        public static SkillUpgradeReq ToCreate(RoleMain iRole)
        {
            return new SkillUpgradeReq(iRole);
        }
    }
}
