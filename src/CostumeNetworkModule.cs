/*
 * Sends costume requests to the server and applies each reply to CostumeModule or the data
 * modules, then runs the caller's callback. Each public method builds its packet, turns the
 * loading view on and passes a reply handler to NetWorkModule.SendPacket, so every result arrives
 * asynchronously. BuyCostume and UseCostume read the reply's error code, show a dialog or the
 * diamond purchase window on failure, and call the callback only on code 0. The other three
 * requests store the reply's data without checking any code.
 */
using com.teldatia.game.protobuf;

public class CostumeNetworkModule : DataModuleBase
{
    public CostumeNetworkModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    public void GetAllCostume(System.Action _afterPacket)
    {
        var Packet = new GetAllCostumePacket();

        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<NetWorkModule>.Ins.SendPacket(Packet, (Res) =>
        {
            // Overwrites local costume state with the server's costumeClass list, then hands
            // control back to the caller.
            Singleton<CostumeModule>.Ins.SetCostumesState(Res.GetAllCostumeRes.costumeClass);

            _afterPacket();
        });
    }

    public void BuyCostume(Costume iCos, System.Action _afterPacket)
    {
        var Packet = new BuyCostumePacket();
        // Only the costume ID is sent; iCos is also captured by the reply handler so its ID can be
        // logged for the error codes.
        Packet.costumeID = iCos.costumeID;

        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<NetWorkModule>.Ins.SendPacket(Packet, (Res) =>
        {
            // Codes -4, -3 and -2 all show the same data-error dialog and differ only in the
            // logged warning; -1 opens the diamond purchase window; a code not listed shows
            // nothing and does not call _afterPacket.
            switch (Res.BuyCostumeRes.errorCode)
            {
                case -4:
                    UnityEngine.Debug.LogWarning("ErrorCode:-4, 不存在的時裝(settings表中無此時裝資料),時裝ID：" + iCos.costumeID);
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_buy_costume_error),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error));
                    break;
                case -3:
                    UnityEngine.Debug.LogWarning("ErrorCode:-3, 重複購買:已買過此時裝,時裝ID：" + iCos.costumeID);
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_buy_costume_error),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error));
                    break;
                case -2:
                    UnityEngine.Debug.LogWarning("ErrorCode:-2, 此時裝為未解鎖的時裝，無法購買,時裝ID：" + iCos.costumeID);
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_buy_costume_error),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error));
                    break;
                case -1:
                    UnityEngine.Debug.LogWarning("ErrorCode:-1, 鑽石不足，無法購買");
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    break;
                case 0:
                    // On success the added items (addList) and the cost (costList) are each merged
                    // into one object and written to the data modules; _afterPacket runs only
                    // after both are applied.
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(Res.BuyCostumeRes.addList));
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(Res.BuyCostumeRes.costList));

                    _afterPacket();
                    break;
            }

            // Runs after the switch, so the loading view closes for every error code, listed or
            // not.
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    public void UseCostume(RoleMain irole, Costume iCostume, System.Action _afterPacket, CostumeModule.UseActionType actionType = CostumeModule.UseActionType.Equip)
    {
        var Packet = new UseCostumePacket();
        Packet.costumeSid = iCostume.costumeSID;
        Packet.roleSid = irole.serialID;
        // The enum goes out as its integer value, and the same enum is passed to
        // CostumeModule.UseCostume on success; it defaults to Equip.
        Packet.actionType = (int)actionType;

        Singleton<LoadingViewModule>.Ins.Loading(true);

        // Fetched once so the reply handler reuses this instance for all its dialog texts.
        SettingsModule settingModule = Singleton<SettingsModule>.Ins;

        Singleton<NetWorkModule>.Ins.SendPacket(Packet, (Res) =>
        {
            // Each negative code logs an error and shows a use-costume dialog with its own
            // message; unknown codes show nothing. Only code 0 changes local state.
            switch (Res.UseCostumeRes.errorCode)
            {
                case -3:
                    UnityEngine.Debug.LogError("ErrorCode:-3, 此時裝不屬於該角色，時裝ID：" + iCostume.costumeID + " , 角色ID:" + irole.RoleDataSetting.roleMainID);

                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        settingModule.GetGameText(eGameText.DialogSentence.title_use_costume_error),
                        settingModule.GetGameText(eGameText.DialogSentence.message_costume_not_owner));
                    break;
                case -2:
                    UnityEngine.Debug.LogError("ErrorCode:-2, 玩家不擁有此時裝,時裝SID：" + iCostume.costumeSID);

                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        settingModule.GetGameText(eGameText.DialogSentence.title_use_costume_error),
                        settingModule.GetGameText(eGameText.DialogSentence.message_costume_not_exist));
                    break;
                case -1:
                    UnityEngine.Debug.LogError("ErrorCode:-1, 不存在的角色,角色SID：" + irole.serialID);

                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        settingModule.GetGameText(eGameText.DialogSentence.title_use_costume_error),
                        settingModule.GetGameText(eGameText.DialogSentence.message_costume_has_no_role));
                    break;
                case 0:
                    // Local costume state is changed only after the server accepts, so it follows
                    // the server's decision.
                    Singleton<CostumeModule>.Ins.UseCostume(irole, iCostume, actionType);

                    _afterPacket();
                    break;
            }

            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    public void GetWearCostume(System.Action  _afterCosSync)
    {
        var Packet = new GetWearCostumePacket();

        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<NetWorkModule>.Ins.SendPacket(Packet, (Res) =>
        {
            Singleton<CostumeModule>.Ins.SetCostumesState(Res.GetWearCostumeRes.costumeClass);

            // This handler closes the loading view before running _afterCosSync.
            Singleton<LoadingViewModule>.Ins.Loading(false);

            _afterCosSync();
        });
    }

    public void GetCostumeShow(System.Action _afterPacket)
    {
        var Packet = new GetCostumeShowPacket();

        Singleton<LoadingViewModule>.Ins.Loading(true);

        Singleton<NetWorkModule>.Ins.SendPacket(Packet, (Res) =>
        {
            // Stores the costume IDs from the reply as the show list, then calls _afterPacket with
            // no error check.
            Singleton<CostumeModule>.Ins.SetCostumeShowList(Res.GetCostumeShowRes.costumeID);

            _afterPacket();
        });
    }
}
