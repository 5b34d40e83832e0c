/*
 * Sends gem requests to the server and applies the replies to local gem, astrolabe and resource
 * state. The requests cover fetching the bag, equipping or unloading, selling, evolving, toning,
 * replacing and levelling up. Each request other than the bag fetch turns the loading view on and
 * sends a packet through NetWorkModule. That packet is usually one prepared by a nested data
 * class. In the reply callback, the class's TransErrBy maps the numeric error code to eResErrCode.
 * A failure shows a dialog or the currency purchase window. A success updates GemModule,
 * AstrolabeModule and resources, then runs the data object's response action. The cached module
 * fields stay null until Start has run.
 */
using com.teldatia.game.protobuf;
using System.Collections.Generic;
using System;
using UnityEngine;

public class GemstoneNetWorkModule : DataModuleBase {

    LoadingViewModule m_LoadingViewModule;
    GlobalUIModule m_dialogue;

    GemModule m_GemModule;
    NetWorkModule m_net;

    Action m_ErrResAction;

    public GemstoneNetWorkModule()
        : base() { }

    public override void OnDataModuleMessage(params object[] iObjects) {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack) {
    }


    #region Handler

    string SystemTitle() {
        return DialogTxt(eGameText.DialogSentence.title_system);
    }

    string DialogTxt(eGameText.DialogSentence iDialog, params object[] iParams_Txt) {
        return RPSUtility.Logic.GetGameTxt(iDialog, iParams_Txt);
    }


    /// <summary>
    /// Shows a one-button dialog with the system title and the localized sentence, with iParams_Txt
    /// passed along for formatting. No callback is passed for the OK button.
    /// </summary>
    void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content, params object[] iParams_Txt) {
        m_dialogue.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(iDialog_Content, iParams_Txt), null);
    }

    void ShowSystemOnDeadline() {
        m_dialogue.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_activity_close_backhome), null);        
    }

    /// <summary>
    /// Fills the module references that every handler below dereferences, so it must run before any
    /// request or reply arrives.
    /// </summary>
    void Start() {
        m_GemModule = Singleton<GemModule>.Ins;
        m_LoadingViewModule = Singleton<LoadingViewModule>.Ins;
        m_dialogue = Singleton<GlobalUIModule>.Ins;
        m_net = Singleton<NetWorkModule>.Ins;
    }

    /// <summary>
    /// Forwards the packet to NetWorkModule and calls iCallBackResponse with the reply root packet.
    /// Every caller here keeps the default iIsUseVirtualPacket of true.
    /// </summary>
    void SendPacket<T>(T iPacket, Action<RootPacket> iCallBackResponse, bool iIsUseVirtualPacket = true) {
        m_net.SendPacket(iPacket, (RootPacket iResRootPacket) => {
            iCallBackResponse(iResRootPacket);
        }, iIsUseVirtualPacket);
    }
    #endregion

    /// <summary>
    /// Replaces the local gem list with the server's list, then calls iResCallback. This path has
    /// no loading view and no error-code check.
    /// </summary>
    public void Request_GemsInBag(Action iResCallback) {        
        this.SendPacket(new GemBagPacket(), (RootPacket iResPacket) => {
            OnGemstonesInBagRes(iResPacket);
            iResCallback();
        });
    }

    void OnGemstonesInBagRes(RootPacket iRes) {      
        m_GemModule.SetGemsFromServer(iRes.GemBagRes.gemList);
    }

    /// <summary>
    /// 使用寶石 
    /// </summary>    
    public void RequestUseGemstone(UseGemData iUseGemData) {
        // The caller must already have called SetConventionCodeAndGemstone,
        // SetPosition_GemLocation and SetRoleData on iUseGemData, because the packet sent here is
        // built by those calls. The loading view opened here is closed at the end of the callback
        // on both the error and the success path.
        m_LoadingViewModule.Loading(true);
        SendPacket(iUseGemData.UseGemPacket, (RootPacket iRootPacket) => {
            UseGemRes iRes = iRootPacket.UseGemRes;
            // For example, a code of -5 maps to Error_RoleMain_AstrolabeData and shows the
            // data-error dialog. A code of -4 maps to NonAchieve_ResourceRequest, which has no
            // case in OnErrorSituation, so the undefined-code text is shown followed by "-4".
            eResErrCode ieResErrCode = UseGemData.TransErrBy(iRes.errorCode);

            if(IsOnErrorSituation(ieResErrCode)) {
                OnErrorSituation(ieResErrCode, iRes.errorCode);

            } else {
                iUseGemData.OnUseGemRes(iRes);
                // Equip puts EquipGem into the astrolabe slot and takes it out of the bag. Unload
                // applies the server's item list, clears the slot and returns the same gem to the
                // bag, because UnloadGem and EquipGem read the same field.
                if(iUseGemData.IsEquipGem()) {
                    Singleton<AstrolabeModule>.Ins.OnEquipGemEvent(iUseGemData.TargetAstrolabe, iUseGemData.TargetPosition, iUseGemData.EquipGem);
                    m_GemModule.RemoveGem(iUseGemData.EquipGem);

                } else {
                    SetGameResource(iRes.itemList);
                    Singleton<AstrolabeModule>.Ins.OnUnloadGemEvent(iUseGemData.TargetAstrolabe, iUseGemData.TargetPosition);
                    m_GemModule.ReturnGem(iUseGemData.UnloadGem);
                }
                // The caller's response action runs only on success; on error, only the dialog
                // appears.
                iUseGemData.ExcuteResponseAction();
            }
            m_LoadingViewModule.Loading(false);
        });
    }


    /// <summary>
    /// Converts the gems to packet entries. The reply code is handled inline rather than through a
    /// TransErrBy: 0 is success, -1 shows the data-error dialog, and any other value shows the
    /// undefined-code text with the raw code appended. For example, -7 produces that text followed
    /// by "-7".
    /// </summary>
    public void RequestSellGemstone(Gem[] iAryOfSellGemstones, Action iResponeAction) {
        m_LoadingViewModule.Loading(true);
        var iPacket = new SellGemPacket();
        iPacket.sellGemData.AddRange(Gem.GetList_TranslateOf(iAryOfSellGemstones));
        
        this.SendPacket(iPacket, (RootPacket iRootPacket) => {            
            SellGemRes iSellGemRes = iRootPacket.SellGemRes;
            int iErrCode = iRootPacket.SellGemRes.errorCode;

            switch(iErrCode) {
                case 0:
                    SetGameResource(iSellGemRes.itemList);
                    // Sold gems are removed from the bag only after the resources returned by the
                    // server are applied.
                    m_GemModule.RemoveGem(iAryOfSellGemstones);
                    iResponeAction();
                    break;
                case -1:
                    OnErrorSituation(eResErrCode.Error_TargetGemData);
                    break;
                default:
                    OnErrorSituation(eResErrCode.None, iErrCode);
                    break;
            }
            m_LoadingViewModule.Loading(false);
        });        
    }

    /// <summary>
    /// 寶石進化、點金、替換
    /// </summary>
    void OnGemEvolutionRes(GemEvolutionRes iRes, GemEvolutionData iEvolutionGem) {
        // On success, the branch depends on the type chosen when the data was set up. Evolution
        // applies resources and asks GemModule to promote TargetGem with StuffGem, then stores the
        // result in PromoteGem for the caller. Toned applies resources and sets TonedGem to
        // Gem.Empty. Every other type takes the replace branch, which puts ReplaceGem into the
        // astrolabe slot and removes it from the bag without applying resources.
        eResErrCode ieResErrCode = GemEvolutionData.TransErrBy(iRes.errorCode);

        if (IsOnErrorSituation(ieResErrCode)) {
            OnErrorSituation(ieResErrCode, iRes.errorCode);
        }else {
            if(iEvolutionGem.eType == GemEvolutionData.eConventionCode.Evolution) {
                SetGameResource(iRes.itemList);
                Gem iPromoteGem = m_GemModule.OnPromoteGem(iEvolutionGem.TargetGem, iEvolutionGem.StuffGem);
                iEvolutionGem.PromoteGem = iPromoteGem;

            } else if(iEvolutionGem.eType == GemEvolutionData.eConventionCode.Toned) {
                SetGameResource(iRes.itemList);
                iEvolutionGem.TonedGem = Gem.Empty;

            } else {
                Singleton<AstrolabeModule>.Ins.OnEquipGemEvent(iEvolutionGem.RoleAstrolabe, iEvolutionGem.TargetPosition, iEvolutionGem.ReplaceGem);
                m_GemModule.RemoveGem(iEvolutionGem.ReplaceGem);
            }
            iEvolutionGem.ExcuteResponseAction();
        }
    }

    /// <summary>
    /// 寶石進化、點金、替換
    /// </summary>
    public void RequestGemstoneEvolution(GemEvolutionData iGemEvolutionData) {
        // Reply handling is delegated to OnGemEvolutionRes, and the loading view closes after it
        // returns, whatever the outcome.
        m_LoadingViewModule.Loading(true);
        SendPacket(iGemEvolutionData.GemEvolutionPacket, (RootPacket iRootPacket) => {
            OnGemEvolutionRes(iRootPacket.GemEvolutionRes, iGemEvolutionData);
            m_LoadingViewModule.Loading(false);
        });
    }

    /// <summary>
    /// 寶石強化
    /// </summary>
    public void RequestGemstoneStrenght(GemLevelUpData iGemLvUpData) {
        // On success, only the returned resources are applied before the response action runs. The
        // target and sacrifice gems are not changed in GemModule on this path.
        m_LoadingViewModule.Loading(true);
        SendPacket(iGemLvUpData.GemLevelUpPacket, (RootPacket iRootPacket) => {
            GemLevelUpRes iRes = iRootPacket.GemLevelUpRes;
            eResErrCode ieResErrCode = GemLevelUpData.TransErrBy(iRes.errorCode);

            if(IsOnErrorSituation(ieResErrCode)) {
                OnErrorSituation(ieResErrCode, iRes.errorCode);
            }else {
                SetGameResource(iRes.itemList);
                iGemLvUpData.ExcuteResponseAction();
            }
            m_LoadingViewModule.Loading(false);
        });
    }

    /// <summary>
    /// Merges the server's item list into one object, then hands it to the data module update. The
    /// diff that call returns is discarded.
    /// </summary>
    void SetGameResource(List<GetObjClass> iList_GetObjClz) {            
        RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iList_GetObjClz));        
    }

    /// <summary>
    /// Any value other than Success counts as an error, including None, which TransErrBy returns
    /// for unmapped codes.
    /// </summary>
    bool IsOnErrorSituation(eResErrCode ieResErrCode) {
        return (ieResErrCode != eResErrCode.Success);
    }

    /// <summary>
    /// Tries the specific handling first. Only when that reports the code as unhandled does it show
    /// the undefined-code sentence with the raw server code appended. For example, level-up code -8
    /// becomes HaveBeen_MaxLvOfGem, shows the data-error dialog and returns false, so no second
    /// dialog appears.
    /// </summary>
    void OnErrorSituation(eResErrCode ieResErrCode, int iOriginalErrCode) {
        if(OnErrorSituation(ieResErrCode)) {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_undefine_code) + iOriginalErrCode, null);
        }
    }

    /// <summary>
    /// Returns true only when no case matched, for example None, Success or
    /// NonAchieve_ResourceRequest, which tells the caller to show the generic message. Each handled
    /// case returns false after showing its own dialog or window.
    /// </summary>
    bool OnErrorSituation(eResErrCode ieResErrCode) {
        switch(ieResErrCode) {
            case eResErrCode.Error_TargetGemData:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;

            case eResErrCode.Error_StuffGemData:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;

            case eResErrCode.Error_RoleMain_AstrolabeData:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;

            case eResErrCode.Error_TonedSettingData:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;

            case eResErrCode.Error_Operate:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;

            case eResErrCode.HaveBeen_MaxLvOfGem:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
            break;

            case eResErrCode.NonAchieve_CoinRequest:
                // A coin or diamond shortfall opens the purchase window for that currency instead
                // of showing a text dialog.
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                break;

            case eResErrCode.NonAchieve_DiamondRequest:
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                break;

            case eResErrCode.NonAchieve_MaxLvOfGem:
                // The gem phrase is passed as the format parameter of the not-full-level sentence.
                ShowSystemDialogView(eGameText.DialogSentence.message_not_full_lv_cant_do_next, eGameText.UIPhrase.Global.gem);
                break;

            default:
                return true;                
        }
        return false;
    }

    /// <summary>
    /// Holds the packet and context for an equip or unload request. SetConventionCodeAndGemstone
    /// creates the packet, so it must be called before SetPosition_GemLocation, SetRoleData or
    /// TargetPosition, all of which read or write the packet.
    /// </summary>
    public class UseGemData : PacketDataBase{
        UseGemPacket m_UseGemPacket;
        Gem m_equipGem;
        Astrolabe m_roleAstrolabe;
        RoleMain m_requestRole;

        public enum eType {
            Equip = 1,
            Unload_CostCoin = 2,
            Unload_CostDiamon = 3
        }

        public UseGemPacket UseGemPacket { get { return m_UseGemPacket; } }

        public RoleMain TargetRole { get { return m_requestRole; } }

        public Astrolabe TargetAstrolabe { get { return m_roleAstrolabe; } }

        public int TargetPosition { get { return this.UseGemPacket.number; } }

        /// <summary> 目標可以是鑲嵌的寶石或者卸下的寶石 </summary>
        public Gem EquipGem { get { return m_equipGem; } }
        
        public void SetConventionCodeAndGemstone(eType ieType, Gem iEquipGem) {
            m_equipGem = iEquipGem;
            // The action type is the numeric eType value: 1 for equip, 2 or 3 for the two unload
            // variants.
            m_UseGemPacket = new UseGemPacket() { actionType = (int)ieType, useGemData = iEquipGem };
        }

        public void SetPosition_GemLocation(int iPositionID) {
            m_UseGemPacket.number = iPositionID;
        }
        
        public void SetRoleData(RoleMain iRequestRole, Astrolabe iRoleAstrolabe) {
            m_requestRole = iRequestRole;
            m_roleAstrolabe = iRoleAstrolabe;
            // Only the role's serial ID and the astrolabe ID travel in the packet. The objects
            // themselves are kept for AstrolabeModule in the reply handler.
            m_UseGemPacket.roleSID = iRequestRole.serialID;
            m_UseGemPacket.gemPlateID = iRoleAstrolabe.ID;
        }

        /// <summary> 目標可以是鑲嵌的寶石或者卸下的寶石 </summary>
        public Gem UnloadGem { get { return m_equipGem; } }

        public void OnUseGemRes(UseGemRes iUseGemRes) {
        }

        /// <summary>
        /// Only action type 1 counts as equip, so both unload variants make IsUnloadGem true.
        /// </summary>
        public bool IsEquipGem() {
            return (UseGemPacket.actionType == (int)eType.Equip);
        }

        public bool IsUnloadGem() {
            return !IsEquipGem();
        }

        /// <summary>
        /// Maps codes 0, -1, -3, -4 and -5. Every other code, such as -2, becomes None and ends in
        /// the generic undefined-code dialog.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode) {
            switch(iErrorCode) {
                case 0:
                return eResErrCode.Success;

                case -1:
                return eResErrCode.Error_TargetGemData;

                case -3:
                return eResErrCode.Error_Operate;
                
                case -4:
                return eResErrCode.NonAchieve_ResourceRequest;
                

                case -5:
                return eResErrCode.Error_RoleMain_AstrolabeData;

                default:
                break;
            }
            return eResErrCode.None;
        }
    }

    /// <summary>
    /// Holds the packet and gems for an evolution, toning or replace request. Call one of the three
    /// setting methods first, because each rebuilds the packet, and any position or role set
    /// earlier would be lost. Then call SetPosition_GemLocation and SetRoleData.
    /// </summary>
    public class GemEvolutionData : PacketDataBase {

        Gem m_targetGem;
        Gem m_stuffGem;
        Gem m_replaceGem;
        GemEvolutionPacket m_GemEvolutionPacket;

        public enum eConventionCode {
            Toned = 1,
            Evolution = 2,
            Replace = 3
        }

        eConventionCode m_ConventionCode;

        public Gem TargetGem {
            get { return m_targetGem; }
        }

        /// <summary>master 臨時晉化的寶石模型 per server </summary>
        public Gem PromoteGem { get; set; }

        /// <summary>master 臨時點金的寶石模型 per server </summary>
        public Gem TonedGem { get; set; }

        public Gem StuffGem {
            get { return m_stuffGem; }
        }

        public Gem ReplaceGem {
            get { return m_replaceGem; }
        }
        
        public GemEvolutionPacket GemEvolutionPacket {
            get { return m_GemEvolutionPacket; }
        }

        public eConventionCode eType {
            get { return m_ConventionCode; }
        }

        public void OnPromoteGemSetting(Gem iTargetGem, Gem iStuffGem) {
            SetConventionCodeAndGemstone(eConventionCode.Evolution, iTargetGem, iStuffGem);
        }

        public void OnTonedGemSetting(Gem iTargetGem, Gem iStuffGem) {
            SetConventionCodeAndGemstone(eConventionCode.Toned, iTargetGem, iStuffGem);
        }

        /// <summary>
        /// ReplaceGem is set only here, and the replace branch of OnGemEvolutionRes reads it. The
        /// replacement gem is also sent as the packet's stuff gem.
        /// </summary>
        public void OnReplaceGemSetting(Gem iOriginalGem, Gem iReplaceGem) {
            m_replaceGem = iReplaceGem;
            SetConventionCodeAndGemstone(eConventionCode.Replace, iOriginalGem, iReplaceGem);
        }

        /// <summary>
        /// Creates a fresh packet with the action type set to the enum's number: 1 for toned, 2 for
        /// evolution or 3 for replace.
        /// </summary>
        void SetConventionCodeAndGemstone(eConventionCode iEnum_ConventionCode, Gem iTargetGem, Gem iStuffGem) {
            this.m_targetGem = iTargetGem;
            this.m_stuffGem = iStuffGem;
            this.m_ConventionCode = iEnum_ConventionCode;
            this.m_GemEvolutionPacket = new GemEvolutionPacket() { actionType = (int)iEnum_ConventionCode, evoGemData = iTargetGem, stuffGemData = iStuffGem };
        }

        public int TargetPosition { get { return this.GemEvolutionPacket.number; } }

        public void SetPosition_GemLocation(int iPositionID) {
            m_GemEvolutionPacket.number = iPositionID;
        }

        Astrolabe m_RoleAstrolabe;
        public Astrolabe RoleAstrolabe { get { return m_RoleAstrolabe; } }

        /// <summary>
        /// Unlike UseGemData, the role itself is not kept; only its serial ID goes into the packet.
        /// </summary>
        public void SetRoleData(RoleMain iRequestRole, Astrolabe iRoleAstrolabe) {
            m_RoleAstrolabe = iRoleAstrolabe;
            m_GemEvolutionPacket.roleSID = iRequestRole.serialID;
            m_GemEvolutionPacket.gemPlateID = iRoleAstrolabe.ID;
        }

        /// <summary>
        /// Maps codes 0, -1, -2, -3, -5, -6 and -7. Code -4 is not mapped here and becomes None.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode) {
            switch(iErrorCode) {
                case 0:
                return eResErrCode.Success;

                case -1:
                return eResErrCode.Error_TargetGemData;

                case -2:
                return eResErrCode.Error_StuffGemData;

                case -3:
                return eResErrCode.Error_Operate;

                case -5:
                return eResErrCode.Error_RoleMain_AstrolabeData;

                case -6:
                return eResErrCode.Error_TonedSettingData;

                case -7:
                return eResErrCode.NonAchieve_MaxLvOfGem;

                default:
                break;
            }
            return eResErrCode.None;
        }
    }

    /// <summary>
    /// Holds the packet for a level-up. OnStrengthGemSetting creates the packet, so it must precede
    /// SetRoleData and SetPosition_GemLocation.
    /// </summary>
    public class GemLevelUpData : PacketDataBase {

        Gem m_TargetGem;
        List<Gem> m_ListOfSacrificeGem;
        GemLevelUpPacket m_GemLevelUpPacket;

        public Gem TargetGem {
            get { return m_TargetGem; }
        }

        public List<Gem> ListOfSacrificeGem {
            get { return m_ListOfSacrificeGem; }
        }

        public GemLevelUpPacket GemLevelUpPacket {
            get { return m_GemLevelUpPacket; }
        }

        public void OnStrengthGemSetting(Gem iStrengthGem, List<Gem> iList_SacrificeGem) {
            this.m_TargetGem = iStrengthGem;
            this.m_ListOfSacrificeGem = iList_SacrificeGem;
            // The position number starts at -1 and stays so unless SetPosition_GemLocation is
            // called afterwards.
            this.m_GemLevelUpPacket = new GemLevelUpPacket() { mainGemData = m_TargetGem, number = -1 };
            this.m_GemLevelUpPacket.stuffGemData.AddRange(Gem.GetList_TranslateOf(m_ListOfSacrificeGem));
        }

        public void SetRoleData(RoleMain iRequestRole, Astrolabe iRoleAstrolabe) {
            m_GemLevelUpPacket.roleSID = iRequestRole.serialID;
            m_GemLevelUpPacket.gemPlateID = iRoleAstrolabe.ID;
        }

        public void SetPosition_GemLocation(int iIdx_Position) {
            m_GemLevelUpPacket.number = iIdx_Position;
        }

        /// <summary>
        /// Maps codes 0, -1, -2, -5 and -8. Codes such as -3 or -7 become None and show the
        /// undefined-code dialog.
        /// </summary>
        public static eResErrCode TransErrBy(int iErrorCode) {
            switch(iErrorCode) {
                case 0:
                return eResErrCode.Success;

                case -1:
                return eResErrCode.Error_TargetGemData;

                case -2:
                return eResErrCode.Error_StuffGemData;

                case -5:
                return eResErrCode.Error_RoleMain_AstrolabeData;

                case -8:
                return eResErrCode.HaveBeen_MaxLvOfGem;

                default:
                break;
            }
            return eResErrCode.None;
        }
        
    }

    /// <summary>
    /// None, the first and default value, is what every TransErrBy returns for an unmapped code.
    /// Success is the only value that IsOnErrorSituation treats as a non-error.
    /// </summary>
    public enum eResErrCode {
        None,
        Success,
        Error_TargetGemData,
        Error_StuffGemData,
        Error_Operate,
        Error_RoleMain_AstrolabeData,
        Error_TonedSettingData,
        NonAchieve_ResourceRequest,
        NonAchieve_DiamondRequest,
        NonAchieve_CoinRequest,
        NonAchieve_MaxLvOfGem,
        HaveBeen_MaxLvOfGem
    }

}
