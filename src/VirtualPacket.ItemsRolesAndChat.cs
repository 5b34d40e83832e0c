/*
 * Builds replies to item, equipment, role, team, chat and costume requests inside the client and
 * hands them to NetWorkModule as if they came from the network. Most handlers follow one path:
 * read the request through GetDefault_RootPacket(iObjs[0]), store a Res object on that root
 * packet, wait TeldatiaDefineStatic.delaySecNetWork seconds, then pass the packet to the
 * NetWorkModule in iObjs[1]; the costume handlers deliver first and wait one second after. Item
 * amounts in replies are mostly new totals worked out from ItemModule's current stock through
 * StockAfter and ItemLeft. Equipment and costumes kept across calls live in m_OwnEquipClass and
 * m_OwnCostumeClass, so sell, strengthen, equip and costume calls change what later calls see.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

using Newtonsoft.Json;

public partial class VirtualPacket : MonoBehaviour
{
    #region GetUseItemRes
    /// <summary>
    /// Handles a use-item request by ID range. Every request, matched or not, also gets the used
    /// item's new stock in costList.
    /// </summary>
    private IEnumerator Get_UseItemRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        UseItemRes _useItemRes = new UseItemRes();

        Debug.Log("UseItemPacketReciever:" + _rootPacket.UseItemPacket.itemID);

        int _UseitemType = _rootPacket.UseItemPacket.itemID;

        // Only IDs 200000006 to 200000008 match, because both bounds are exclusive. These IDs get
        // errorCode 0 and a fixed grant for each box used (200 coins, 2 energy), sent as the new stock.
        // An ID outside both ranges gets no branch, so errorCode keeps its default and addList stays empty.
        if (_UseitemType > 200000005 && _UseitemType < 200000009)
        {
            _useItemRes.errorCode = 0;
            _useItemRes.addList.Add(StockAfter(200000050, 200 * _rootPacket.UseItemPacket.itemAmount));
            _useItemRes.addList.Add(StockAfter(200000002, 2 * _rootPacket.UseItemPacket.itemAmount));
        }

        // IDs 200000001 to 200000003 match here, since both bounds are exclusive. They get
        // errorCode 1 and a fixed bundle of three items at 2 each plus two equipment pieces,
        // whatever itemAmount is. These literal amounts do not go through StockAfter.
        if (_UseitemType > 200000000 && _UseitemType < 200000004)
        {
            _useItemRes.errorCode = 1;
            ItemClass[] _CurItems = new ItemClass[] { 
                new ItemClass() { itemID = 200000022, itemAmount = 2 },
                new ItemClass() { itemID = 200000002, itemAmount = 2 },
                new ItemClass() { itemID = 200000037, itemAmount = 2 }
            };

            EquipClass[] _CurEquips = new EquipClass[] { 
                new EquipClass() { equipID = 300000010, equipSid = 22, equipLV = 0, roleSid = 0 },
                new EquipClass() { equipID = 300000013, equipSid = 15, equipLV = 10, roleSid = 0 }
            };
            GetObjClass _CurGetObj = new GetObjClass();
            _useItemRes.addList.Add(_CurGetObj);
            // The two ranges don't overlap, so for these IDs addList was empty before the Add
            // above, and index 0 is the bundle just added.
            _useItemRes.addList[0].itemList.AddRange(_CurItems);
            _useItemRes.addList[0].equipList.AddRange(_CurEquips);
        }

        // The used item's stock after the use goes in the cost list (item amounts here are the new stock).
        _useItemRes.costList.Add(StockAfter(_UseitemType, -_rootPacket.UseItemPacket.itemAmount));

        _rootPacket.UseItemRes = _useItemRes;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        // The JSON string only feeds the log line; NetWorkModule receives the packet object
        // itself.
        string _receiveStr = JsonConvert.SerializeObject(_useItemRes);
        Debug.Log("UseItemRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region GetSellRes
    /// <summary>
    /// Sells items and breaks down equipment in one request. Sold pieces are also dropped from
    /// m_OwnEquipClass, so later lookups by equipSid in this class won't find them.
    /// </summary>
    private IEnumerator Get_SellRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SellRes _SellRes = new SellRes();

        // An empty item list gives errorCode 1, but the equipment part below still runs, so a
        // breakdown-only request is answered with code 1 and its materials.
        if (_rootPacket.SellPacket.itemClass.Count > 0)
        {
            _SellRes.errorCode = 0;
            // Each sold item's stock after the sale, then the coins it brings (ItemData.soldPrice each).
            int _coins = 0;
            foreach (ItemClass _sold in _rootPacket.SellPacket.itemClass)
            {
                _SellRes.itemClass.AddRange(StockAfter(_sold.itemID, -_sold.itemAmount).itemList);
                // Example: selling 3 of an item whose soldPrice is 40 adds 120 to _coins. The
                // totals of all sold items are summed, so the coin stock is sent once, after the
                // loop.
                _coins += Singleton<ItemModule>.Ins.GetItem(_sold.itemID).ItemDataSetting.soldPrice * _sold.itemAmount;
            }
            _SellRes.itemClass.AddRange(StockAfter(200000050, _coins).itemList);
        }
        else
        {
            _SellRes.errorCode = 1;
        }

        // Broken down equipment leaves the bag and gives its dust and materials (EquipBreakPowderData,
        // EquipBreakOreData); the amounts sent are the new totals.
        Dictionary<int, int> _gained = new Dictionary<int, int>();
        foreach (EquipClass _equipClz in _rootPacket.SellPacket.equipClass)
        {
            // RemoveAll drops every kept piece with this equipSid. The breakdown returns below are
            // priced from the request's own fields, not from the kept piece.
            m_OwnEquipClass.RemoveAll(iEq => iEq.equipSid == _equipClz.equipSid);
            BreakdownItem _breakdown = Singleton<EquipModule>.Ins.GetBreakdownEqReturnItem(new Equip(_equipClz.equipID, _equipClz.equipSid, _equipClz.equipLV, _equipClz.roleSid));
            // The dust is added as one more return item, 200200049, so it is merged with the other
            // returns below.
            _breakdown.List_Return.Add(new Item(200200049, _breakdown.ImproveDustAmout));
            foreach (Item _item in _breakdown.List_Return)
                _gained[_item.itemID] = (_gained.ContainsKey(_item.itemID) ? _gained[_item.itemID] : 0) + _item.amount;
        }
        foreach (KeyValuePair<int, int> _item in _gained)
            _SellRes.itemClass.Add(ItemLeft(_item.Key, -_item.Value));

        _rootPacket.SellRes = _SellRes;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_SellRes);
        Debug.Log("SellRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region MixItemsRes
    /// <summary>
    /// Builds a craft reply from settings rows. actionType 1 reads EquipFragmentData by the
    /// fragment's item ID, and any other value reads ComposeData by recipe ID. Both paths replace
    /// costList and addList with fresh GetObjClass objects instead of appending to them.
    /// </summary>
    private IEnumerator Get_MixItemsRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        MixItemsRes _MixItemRes = new MixItemsRes();

        MixItemsPacket _mix = _rootPacket.MixItemsPacket;
        if (_mix.actionType == 1)
        {
            // An equipment's fragments (mixID the fragment item): they are spent and the equipment is added.
            EquipFragmentData _fragment = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<EquipFragmentData>(ExcelEnum.EquipFragmentData.itemID, _mix.mixID);
            // Example: a stock of 25 and materialAmount 20 send 5. The request's times and item
            // lists are not read on this path, and one equipment is made per call.
            _MixItemRes.costList = StockAfter(_mix.mixID, -_fragment.materialAmount);
            _MixItemRes.addList = new GetObjClass();
            // New equipment gets a random equipSid from 100000 to 999998, because Unity's int
            // Random.Range excludes its top. It also gets roleSid -1, the value Get_ChangeEquipRes
            // uses for a piece on no role.
            _MixItemRes.addList.equipList.Add(new EquipClass() { equipID = _fragment.outputTargetEquip.equipID, equipSid = UnityEngine.Random.Range(100000, 999999), roleSid = -1 });
        }
        else
        {
            // A recipe (mixID the ComposeData row) made times over: the materials sent are spent, the output added.
            ComposeData _recipe = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ComposeData>(ExcelEnum.ComposeData.composeID, _mix.mixID);
            _MixItemRes.costList = new GetObjClass();
            foreach (ItemClass _use in _mix.useItemList)
            {
                // Material amounts come from the request, not from the recipe row, so the reply
                // spends exactly what the client sent.
                _MixItemRes.costList.itemList.AddRange(StockAfter(_use.itemID, -_use.itemAmount).itemList);
            }
            // Equipment used as material is echoed back as sent. m_OwnEquipClass is not changed.
            _MixItemRes.costList.equipList.AddRange(_mix.useEquipList);
            // Example: outputTargetAmount 2 and times 3 add 6 to the output item's stock. When
            // there is no output item, the empty GetObjClass still lets the equipment line below
            // append to it.
            _MixItemRes.addList = _recipe.outputTargetItem != null
                ? StockAfter(_recipe.outputTargetItem.itemID, _recipe.outputTargetAmount * _mix.times)
                : new GetObjClass();
            if (_recipe.outputTargetEquip != null)
            {
                _MixItemRes.addList.equipList.Add(new EquipClass() { equipID = _recipe.outputTargetEquip.equipID, equipSid = UnityEngine.Random.Range(100000, 999999), roleSid = -1 });
            }
        }
        _rootPacket.MixItemsRes = _MixItemRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_MixItemRes);
        Debug.Log("SellRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    /// <summary>
    /// An item's stock after a change of iChange, in a GetObjClass as the replies carry it (item amounts there are the
    /// new stock): from the player's backpack as ItemModule keeps it.
    /// </summary>
    GetObjClass StockAfter(int iItemID, int iChange)
    {
        // GetItem's result is read directly, so the item must be known to ItemModule. Only a reply
        // object is built here; the backpack is not changed.
        Item _item = Singleton<ItemModule>.Ins.GetItem(iItemID);
        GetObjClass _stock = new GetObjClass();
        // Example: a stock of 500 and iChange -200 give itemAmount 300. The held item's serialID
        // goes along as itemSid.
        _stock.itemList.Add(new ItemClass() { itemSid = _item.serialID, itemID = iItemID, itemAmount = _item.amount + iChange });
        return _stock;
    }

    #region Select Box Command

    /// <summary>
    /// Opens choice boxes. When the request's getObjClass has no role, it grants the chosen item.
    /// Otherwise it grants roleList[0] as a role or as roleShred items.
    /// </summary>
    private IEnumerator Get_SelectBoxRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SelectBoxRes _res = new SelectBoxRes();
        // The reply is attached before it is filled, so both exits below deliver the same object
        // with whatever has been added to it.
        _rootPacket.SelectBoxRes = _res;

        _res.errorCode = 0;

        // A chosen item (no role in the request): the box's ItemChangeData row for it, times the boxes opened, and
        // the boxes spent.
        if (_rootPacket.SelectBoxPacket.getObjClass.roleList.Count == 0)
        {
            int _chosenID = _rootPacket.SelectBoxPacket.getObjClass.itemList[0].itemID;
            // The box's ItemChangeData rows are fetched by fromItemID, and the row whose
            // chgToObjID is the chosen item is used; only itemList[0] is read. Example: maxAmount
            // 5 and 4 boxes add 20.
            ItemChangeData _choice = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ItemChangeData>>(ExcelEnum.ItemChangeData.fromItemID, _rootPacket.SelectBoxPacket.boxID, true).Find(iRow => iRow.chgToObjID == _chosenID);
            _res.addList.Add(StockAfter(_chosenID, _choice.maxAmount * _rootPacket.SelectBoxPacket.amount));
            _res.costList.Add(StockAfter(_rootPacket.SelectBoxPacket.boxID, -_rootPacket.SelectBoxPacket.amount));
            yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
            ((NetWorkModule)iObjs[1]).OnReceive_Virtual_RootPacket(_rootPacket);
            // This path returns early with its own wait and delivery and skips the log line that
            // the role path writes.
            yield break;
        }

        // Only roleList[0] is read. amount, the number of boxes opened, counts copies of that
        // role.
        RoleMain _newRole = new RoleMain(_rootPacket.SelectBoxPacket.getObjClass.roleList[0].roleID);
        int _getShredLength = _rootPacket.SelectBoxPacket.amount;

        // 檢查是否有這個角色
        if (!Singleton<RoleMainModule>.Ins.IsOwnedRolebyMainID(_newRole.RoleMainID))
        {
            GetObjClass _newCharacter = new GetObjClass();
            _newCharacter.roleList.Add(
                    new RoleClass
                    {
                        roleSid = 999999,
                        roleID = _newRole.RoleMainID,
                        roleStar = _newRole.StarLv,
                        skillsLV = RPSUtility.Convert.ToDefaultSkillClz()
                    });
            _res.addList.Add(_newCharacter);
            // The first box becomes the new role, with fixed roleSid 999999, the role's own star
            // and default skills. That leaves one fewer box to turn into shreds.
            _getShredLength--;
        }

        // repeatRoleID lists the role once whenever at least one box turned into shreds, not once
        // per box.
        if (_getShredLength > 0)
        {
            _res.repeatRoleID.Add(_newRole.RoleMainID);
        }

        // Each remaining box becomes its own GetObjClass of 30 roleShred items, sent as a literal
        // amount rather than a new stock. Example: 3 boxes for an unowned role give the role plus
        // two entries of 30; for an owned role they give three entries of 30.
        for (int i = 0; i < _getShredLength; i++)
        {
            GetObjClass _newShred = new GetObjClass();
            _newShred.itemList.Add(new ItemClass() { itemID = _newRole.InfoSetting.roleShred, itemAmount = 30 });
            _res.addList.Add(_newShred);
        }

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        string _receiveStr = JsonConvert.SerializeObject(_res);
        Debug.Log("SelectBoxRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region Skill
    /// <summary>
    /// Skill upgrade with errorCode 0. It sends two new totals: item 200000014 one lower, and item
    /// 200000050 lowered by the upgrade cost.
    /// </summary>
    private IEnumerator Get_UpgradeSkillRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        UpgradeSkillRes _UpgradeSkillRes = new UpgradeSkillRes();
        Item TempSkillPoint = Singleton<ItemModule>.Ins.GetItem(200000014);
        _UpgradeSkillRes.errorCode = 0;
        _UpgradeSkillRes.itemClass.Add(new ItemClass() { itemSid = TempSkillPoint.serialID, itemID = TempSkillPoint.itemID, itemAmount = TempSkillPoint.amount - 1 });
        // The coins the skill page shows for the skill's next level.
        UpgradeSkillPacket _request = _rootPacket.UpgradeSkillPacket;
        RoleMain _role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_request.roleSid);
        // skillPlace is cast to eSkillType after adding 1, so place 0 maps to enum value 1. The
        // role is looked up by roleSid and used directly, so it must be owned. The cost is negated
        // because StockAfter adds its change.
        _UpgradeSkillRes.itemClass.AddRange(StockAfter(200000050, -new RoleMainInGrowth.SkillUpgrade(_role, (SkillEnum.eSkillType)(_request.skillPlace + 1)).GetCost_UpgradeSkill()).itemList);
        _rootPacket.UpgradeSkillRes = _UpgradeSkillRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_UpgradeSkillRes);
        Debug.Log("UpgradeSkillRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region SetTeam
    /// <summary>
    /// Takes the team's seats as sent (the client keeps the teams): -4 for a team number the player doesn't have, -1 for
    /// a wrong seat count, -2 for a role the player doesn't have, -3 for a team with no role.
    /// </summary>
    private IEnumerator Get_SetTeamRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SetTeamRes _SetTeamRes = new SetTeamRes();
        SetTeamPacket _request = _rootPacket.SetTeamPacket;
        // The checks run in this order, and the first failure wins; a seat of -1 is empty.
        // Example: the right seat count with every seat -1 gives -3, and one unowned sid among
        // them gives -2 first. Passing every check leaves errorCode at its default.
        if (!Singleton<TeamModule>.Ins.IsTeamExist((TeamType)_request.teamID)) { _SetTeamRes.errorCode = -4; }
        else if (_request.roleSid.Count != RPS_Const.ROLE_COUNT_IN_PVE_TEAM) { _SetTeamRes.errorCode = -1; }
        else if (_request.roleSid.Exists(iSid => iSid != -1 && !Singleton<RoleMainModule>.Ins.IsOwnedRolebySID(iSid))) { _SetTeamRes.errorCode = -2; }
        else if (_request.roleSid.TrueForAll(iSid => iSid == -1)) { _SetTeamRes.errorCode = -3; }
        // Nothing about the team is stored here; the reply carries only the code.
        _rootPacket.SetTeamRes = _SetTeamRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        Debug.Log("Get_SetTeamRes(VirtualServer)");

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region GetAllRole
    /// <summary>
    /// Answers with an empty GetAllRoleRes: no role is filled in, so the client gets only default
    /// fields.
    /// </summary>
    private IEnumerator Get_GetAllRoleRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAllRoleRes _GetAllRoleRes = new GetAllRoleRes();
        _rootPacket.GetAllRoleRes = _GetAllRoleRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        string _receiveStr = JsonConvert.SerializeObject(_GetAllRoleRes);
        Debug.Log("GetAllRoleRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region UpRoleExp
    private IEnumerator Get_UpRoleExpRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        UpRoleExpRes _UpRoleExpRes = new UpRoleExpRes();
        _UpRoleExpRes.errorCode = 0;
        // The role gains each book's exp (ExpBooksData) times the books used; the books left go back as the cost,
        // and the role with its new exp and level. -2 for an unknown role, -3 for more books than the bag holds.
        RoleMain _role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_rootPacket.UpRoleExpPacket.roleSid);
        int _gainExp = 0;
        GetObjClass _books = new GetObjClass();
        foreach (ItemClass _book in _rootPacket.UpRoleExpPacket.itemClass)
        {
            ExpBooksData _bookSetting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExpBooksData>(ExcelEnum.ExpBooksData.itemID, _book.itemID);
            // _left is worked out even for a book with no ExpBooksData row, so every requested
            // book appears in _books; they are sent only if no error is set.
            int _left = Singleton<ItemModule>.Ins.GetItem(_book.itemID).amount - _book.itemAmount;
            if (_bookSetting == null || _left < 0) { _UpRoleExpRes.errorCode = -3; }
            else { _gainExp += (int)(_bookSetting.baseValue * (_bookSetting.jobMatchEffectPercent / 10000f)) * _book.itemAmount; }
            _books.itemList.Add(new ItemClass() { itemSid = _book.itemSid, itemID = _book.itemID, itemAmount = _left });
        }
        // The role check comes after the loop, so -2 replaces a -3 from the books when both apply.
        if (_role == null) { _UpRoleExpRes.errorCode = -2; }
        if (_UpRoleExpRes.errorCode == 0)
        {
            _UpRoleExpRes.roleClass = RPSUtility.Convert.ToRoleClass(_role);
            _UpRoleExpRes.roleClass.roleExp += _gainExp;
            // PresumeRoleByExp is given the same gain added to roleExp above, and the Level it
            // returns becomes roleLV in the reply.
            _UpRoleExpRes.roleClass.roleLV = _role.PresumeRoleByExp(_gainExp).Level;
            _UpRoleExpRes.costList.Add(_books);
        }
        _rootPacket.UpRoleExpRes = _UpRoleExpRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_UpRoleExpRes);
        Debug.Log("_UpRoleExpRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region OverfulfilRole
    /// <summary>
    /// actionType 0 answers errorCode 0 and nothing else. actionType 1 is a star-up checked against
    /// RoleStarUpData. Any other value leaves errorCode at its default.
    /// </summary>
    private IEnumerator Get_OverfulfilRoleRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        OverfulfilRoleRes _OverfulfilRoleRes = new OverfulfilRoleRes();

        int _OverfulfilType = _rootPacket.OverfulfilRolePacket.actionType;

        // 升級
        if (_OverfulfilType == 0)
        {
            _OverfulfilRoleRes.errorCode = 0;
        }
        else if (_OverfulfilType == 1)
        {
            // A successful star-up keeps this 1, because the branches below set only negative
            // codes.
            _OverfulfilRoleRes.errorCode = 1;
            // A star-up costs the RoleStarUpData row of the role's star: -4 at the top star, -1 for too few of its
            // item, -3 for too few coins; otherwise the role one star up and what is left of the item and the coins.
            RoleMain _role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_rootPacket.OverfulfilRolePacket.roleSid);
            // The row used is the one whose starLV equals the role's current star, among the rows
            // for the role's QulificationId. Example: a 3-star role uses the starLV 3 row.
            RoleStarUpData _starUp = Singleton<RoleMainModule>.Ins.GetRoleStarUpDataBy(_role.QulificationId).Find(iStarUp => iStarUp.starLV == _role.StarLv);
            // _stone is null only when _starUp is null, and the first check below catches that
            // case before any later check reads _stone.amount.
            Item _stone = _starUp == null ? null : Singleton<ItemModule>.Ins.GetItem(_starUp.PromoteItemID);
            Item _coins = Singleton<PlayerModule>.Ins.coins;
            if (_starUp == null || _starUp.costItemAmount < 0) { _OverfulfilRoleRes.errorCode = -4; }
            else if (_stone.amount < _starUp.costItemAmount) { _OverfulfilRoleRes.errorCode = -1; }
            else if (_coins.amount < _starUp.moneyCost) { _OverfulfilRoleRes.errorCode = -3; }
            else
            {
                _OverfulfilRoleRes.roleClass = RPSUtility.Convert.ToRoleClass(_role);
                _OverfulfilRoleRes.roleClass.roleStar++;
                GetObjClass _cost = new GetObjClass();
                _cost.itemList.Add(new ItemClass() { itemSid = _stone.serialID, itemID = _stone.itemID, itemAmount = _stone.amount - _starUp.costItemAmount });
                // Example: 50 stones with costItemAmount 30, and 10000 coins with moneyCost 4000,
                // send 20 and 6000 as the new amounts.
                _cost.itemList.Add(new ItemClass() { itemSid = _coins.serialID, itemID = _coins.itemID, itemAmount = _coins.amount - _starUp.moneyCost });
                _OverfulfilRoleRes.costList.Add(_cost);
            }
        }

        _rootPacket.OverfulfilRoleRes = _OverfulfilRoleRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_OverfulfilRoleRes);
        Debug.Log("_OverfulfilRoleRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region ZodiacBuffRes
    /// <summary>
    /// Sends back only the default root packet made from the request, with no ZodiacBuffRes built,
    /// after the usual delay.
    /// </summary>
    private IEnumerator Get_ZodiacBuffRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region TransferRoleRes
    private IEnumerator Get_TransferRoleRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        TransferRoleRes _TransferRoleRes = new TransferRoleRes();
        _TransferRoleRes.errorCode = 0;
        // The role becomes its next quality (qualityUpRoleSubID) for the materials of its qualityUpMaterial row:
        // -3 when it has no next quality, -1 for too few materials; what is left of them is the cost.
        RoleMain _role = Singleton<RoleMainModule>.Ins.GetRoleBySerialID(_rootPacket.TransferRolePacket.roleSid);
        RoleQualityMaterialData _materials = _role.RoleDataSetting.qualityUpMaterial;
        GetObjClass _cost = new GetObjClass();
        // When a next quality exists but there is no qualityUpMaterial row, _cost stays empty and
        // the reply succeeds with nothing spent.
        if (!_role.IsExistNextStepModel()) { _TransferRoleRes.errorCode = -3; }
        else if (_materials != null)
        {
            // The three material slots are walked as pairs of setting and count, and an empty slot
            // with a null ItemData is skipped.
            foreach ((ItemData _itemSetting, int _count) in new[] { (_materials.item1, _materials.count1), (_materials.item2, _materials.count2), (_materials.item3, _materials.count3) })
            {
                if (_itemSetting == null) continue;
                Item _item = Singleton<ItemModule>.Ins.GetItem(_itemSetting.itemID);
                // A short material sets -1, but the loop goes on, so _cost holds every slot; it is
                // sent only when there is no error. Example: holding 8 with count 10 gives -1,
                // while holding 12 puts 2 in the cost entry.
                if (_item.amount < _count) _TransferRoleRes.errorCode = -1;
                _cost.itemList.Add(new ItemClass() { itemSid = _item.serialID, itemID = _item.itemID, itemAmount = _item.amount - _count });
            }
        }
        if (_TransferRoleRes.errorCode == 0)
        {
            _TransferRoleRes.roleClass = RPSUtility.Convert.ToRoleClass(_role);
            // Only roleID changes, to qualityUpRoleSubID; every other field is the current role's,
            // as converted.
            _TransferRoleRes.roleClass.roleID = _role.RoleDataSetting.qualityUpRoleSubID;
            _TransferRoleRes.costList.Add(_cost);
        }
        _rootPacket.TransferRoleRes = _TransferRoleRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_TransferRoleRes);
        Debug.Log("TransferRoleRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region SetUseTeamID
    /// <summary>
    /// Accepts any team choice with errorCode 0 and stores nothing.
    /// </summary>
    private IEnumerator Get_SetUseTeamIDRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SetUseTeamIDRes _setUseTeamIDRes = new SetUseTeamIDRes();
        _setUseTeamIDRes.errorCode = 0;
        _rootPacket.SetUseTeamIDRes = _setUseTeamIDRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_setUseTeamIDRes);
        Debug.Log("SetUseTeamIDRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region GetAllEquip
    /// <summary>
    /// Answers with an empty GetAllEquipRes. m_OwnEquipClass, which other handlers here change, is
    /// not copied into it.
    /// </summary>
    private IEnumerator Get_GetAllEquipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAllEquipRes _GetAllEquipRes = new GetAllEquipRes();
        _rootPacket.GetAllEquipRes = _GetAllEquipRes;


        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_GetAllEquipRes);
        Debug.Log("GetAllEquipRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region StrengthenEquip
    private IEnumerator Get_StrengthenEquipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        StrengthenEquipRes _StrengthenEquipRes = new StrengthenEquipRes();

        _StrengthenEquipRes.errorCode = 0;
        // Each level up costs its dust and coins (EquipEnhanceData); the amounts sent are what is left. -4 when
        // the dust is too little.
        StrengthenEquipPacket _request = _rootPacket.StrengthenEquipPacket;
        // Find returns the kept EquipClass itself, so raising equipLV below changes
        // m_OwnEquipClass for later calls. A local Equip built from it is used to price the
        // levels.
        EquipClass _equipClz = m_OwnEquipClass.Find(iEq => iEq.equipSid == _request.equipSid);
        Equip _equip = new Equip(_equipClz.equipID, _equipClz.equipLV);
        int _dust = 0, _coin = 0;
        // Each pass prices the local Equip's current level and then raises it by one. Example:
        // count 3 from level 5 sums the costs of levels 5, 6 and 7.
        for (int i = 0; i < _request.count; i++)
        {
            ImproveCost _cost = _equip.GetEnhanceConsume();
            _dust += _cost.Cost_Dust;
            _coin += _cost.Cost_Coin;
            _equip.ImproveEquipLv(1);
        }
        // _dust is compared only with the stock of item 200200049. On failure the kept level stays
        // as it was, and no amounts are sent.
        if (_dust > Singleton<ItemModule>.Ins.GetItem(200200049).amount) { _StrengthenEquipRes.errorCode = -4; }
        else
        {
            // The kept piece's level rises by the whole count only on success.
            _equipClz.equipLV += _request.count;
            _StrengthenEquipRes.itemClass.Add(ItemLeft(200200049, _dust));
            _StrengthenEquipRes.itemClass.Add(ItemLeft(200000050, _coin));
        }

        _rootPacket.StrengthenEquipRes = _StrengthenEquipRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_StrengthenEquipRes);
        Debug.Log("StrengthenEquipRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region ChangeEquip
    private IEnumerator Get_ChangeEquipRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ChangeEquipRes _ChangeEquipRes = new ChangeEquipRes();

        // errorCode echoes actionType for 0, 1 and 2. Any other value keeps the default, and the
        // loop below then changes no piece.
        if (_rootPacket.ChangeEquipPacket.actionType == 0)
        {
            _ChangeEquipRes.errorCode = 0;
        }
        else if (_rootPacket.ChangeEquipPacket.actionType == 1)
        {
            _ChangeEquipRes.errorCode = 1;
        }
        else if (_rootPacket.ChangeEquipPacket.actionType == 2)
        {
            _ChangeEquipRes.errorCode = 2;
        }
        // The kept pieces follow: action 0 puts one on a role (or takes it off, role -1), 1 takes the role's off,
        // 2 takes every role's off.
        ChangeEquipPacket _change = _rootPacket.ChangeEquipPacket;
        foreach (EquipClass _equipClz in m_OwnEquipClass)
        {
            // Action 0 moves only the piece with the request's equipSid and leaves the role's
            // other pieces as they are. Action 1 clears every piece whose roleSid equals the
            // request's; for example, action 1 with roleSid 7 sets every piece on role 7 to -1.
            if (_change.actionType == 0 && _equipClz.equipSid == _change.equipSid) _equipClz.roleSid = _change.roleSid;
            else if ((_change.actionType == 1 && _equipClz.roleSid == _change.roleSid) || _change.actionType == 2) _equipClz.roleSid = -1;
        }

        _rootPacket.ChangeEquipRes = _ChangeEquipRes;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(_ChangeEquipRes);
        Debug.Log("ChangeEquipRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region GetChatHistory

    /// <summary>
    /// Returns fixed chat lines. The System channel gets three lines with playerID -1 and empty
    /// names. Any other channel gets twelve lines: nine from player 500 and three from the local
    /// player. messageTime rises by one per line from 987654321.
    /// </summary>
    private IEnumerator Get_ChatHistoryRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ChatHistoryRes _getChatHistoryRes = new ChatHistoryRes();
        _getChatHistoryRes.errorCode = 0;

        if (_rootPacket.ChatHistoryPacket.chatChannel == (int)E_ChatChannel.System)
        {
            _getChatHistoryRes.chatMessage.AddRange(new List<ChatMessageClass>()
            {
                new ChatMessageClass() { message = "測試1", messageTime = 987654321, playerID = -1,iconClass = new IconClass() {accNickName = string.Empty, accLV = 1, roleMainID = -1 }, allianceName = string.Empty} ,
                new ChatMessageClass() { message = "測試2", messageTime = 987654322, playerID = -1,iconClass = new IconClass() {accNickName = string.Empty, accLV = 1, roleMainID = -1 }, allianceName = string.Empty} ,
                new ChatMessageClass() { message = "測試3", messageTime = 987654323, playerID = -1,iconClass = new IconClass() {accNickName = string.Empty, accLV = 1, roleMainID = -1 }, allianceName = string.Empty}
            });
        }
        else
        {
            // 500 serves as the other speaker's playerID and, formatted into the name and alliance
            // strings, as their suffix.
            int _test = 500;
            // Messages 3, 4 and 7 use the local player's ID, so the client can show them as the
            // XX
            int _playerID = Singleton<PlayerModule>.Ins.playerID;
            // The local player's lines show accLV 30 but reuse the name and alliance built from
            // 500.
            _getChatHistoryRes.chatMessage.AddRange(new List<ChatMessageClass>()
            {
                new ChatMessageClass { message = "測試1", messageTime = 987654321, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 1, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試2", messageTime = 987654322, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 2, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試3", messageTime = 987654323, playerID = _playerID, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 30, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試4", messageTime = 987654324, playerID = _playerID, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 30, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試5", messageTime = 987654325, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 5, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試6", messageTime = 987654326, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 6, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試7", messageTime = 987654327, playerID = _playerID, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 30, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試8", messageTime = 987654328, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 8, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試9", messageTime = 987654329, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 9, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試10", messageTime = 987654330, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 10, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試11", messageTime = 987654331, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 11, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) },
                new ChatMessageClass { message = "測試12", messageTime = 987654332, playerID = _test, iconClass = new IconClass { accNickName = string.Format("玩家名字{0}", _test.ToString()), accLV = 12, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _test) }
            });
        }

        _rootPacket.ChatHistoryRes = _getChatHistoryRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region Chat
    /// <summary>
    /// Echoes the sent message back with errorCode 0. The fixed lists in Get_ChatHistoryRes are not
    /// updated.
    /// </summary>
    private IEnumerator Get_ChatRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ChatRes _getChatRes = new ChatRes();
        _getChatRes.errorCode = 0;
        _getChatRes.message = _rootPacket.ChatPacket.message;

        _rootPacket.ChatRes = _getChatRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region ChatBC
    /// <summary>
    /// Builds one broadcast chat line with a channel picked by Random.Range from _channel and a
    /// random sender.
    /// </summary>
    private IEnumerator Get_ChatBC(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ChatBC _getChatBC = new ChatBC();

        int[] _channel = new int[]
        {
                (int)E_ChatChannel.World,
                (int)E_ChatChannel.Alliance,
                4
        };

        _getChatBC.chatChannel = _channel[UnityEngine.Random.Range(0, 2)];

        int[] _playerID = new int[]
        {
                -1,
                1,
                2,
                3,
                4,
                5,
                6,
                7,
                8,
                9,
                10,
                11
        };

        // Unity's int Random.Range(1, 8) gives 1 to 7, and for those indexes _playerID[_number]
        // equals _number. So the nickname, playerID and alliance suffix all carry the same number.
        int _number = UnityEngine.Random.Range(1, 8);
        _getChatBC.message = new ChatMessageClass() { message = "測試1", messageTime = 987654321, playerID = _playerID[_number], iconClass = new IconClass() { accNickName = string.Format("玩家名字{0}", _number.ToString()), accLV = 1, roleMainID = -1 }, allianceName = string.Format("青龍幫{0}", _playerID[_number]) };

        _rootPacket.ChatBC = _getChatBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    #endregion

    #region 衣服


    private IEnumerator Get_GetAllCostumeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAllCostumeRes _GetAllCostumeRes = new GetAllCostumeRes();

        // m_OwnCostumeClass is a field kept across calls, so costumes added by Get_BuyCostumeRes
        // are returned here too. The five entries are added the first time only, so that a costume
        // worn or taken off since (Get_UseCostumeRes) stays so.
        if (!m_OwnCostumeClass.Exists(iCos => iCos.costumeSid == 2501))
        {
            m_OwnCostumeClass.Add(new com.teldatia.game.protobuf.CostumeClass() { costumeSid = 2501, costumeID = 189000001, roleSid = 1222321 });
            m_OwnCostumeClass.Add(new com.teldatia.game.protobuf.CostumeClass() { costumeSid = 2502, costumeID = 189000002, roleSid = -1 });
            m_OwnCostumeClass.Add(new com.teldatia.game.protobuf.CostumeClass() { costumeSid = 2503, costumeID = 189000003, roleSid = 1222323 });
            m_OwnCostumeClass.Add(new com.teldatia.game.protobuf.CostumeClass() { costumeSid = 2504, costumeID = 189000004, roleSid = -1 });
            m_OwnCostumeClass.Add(new com.teldatia.game.protobuf.CostumeClass() { costumeSid = 2505, costumeID = 189000005, roleSid = 1222325 });
        }

        // The reply lists every kept costume in the order added, the five seeded ones first and
        // bought ones after.
        _GetAllCostumeRes.costumeClass.AddRange(m_OwnCostumeClass);
        _rootPacket.GetAllCostumeRes = _GetAllCostumeRes;

        string _receiveStr = JsonConvert.SerializeObject(_GetAllCostumeRes);
        Debug.Log("_GetAllCostumeRes(VirtualServer) = " + _receiveStr);

        // Unlike most handlers here, delivery comes before the wait, so the reply arrives at once;
        // the one-second wait after it only delays the end of the coroutine.
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(1);
    }


    private IEnumerator Get_BuyCostumeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BuyCostumeRes _BuyCostumeRes = new BuyCostumeRes();
        _BuyCostumeRes.errorCode = 0;
        // The new costumeSid is random from 2506 to 2598, above the five seeded ones, and roleSid
        // -1 means no role wears it.
        CostumeClass _bought = new com.teldatia.game.protobuf.CostumeClass()
        {
            costumeSid = UnityEngine.Random.Range(2506, 2599),
            costumeID = _rootPacket.BuyCostumePacket.costumeID,
            roleSid = -1
        };
        // It is kept before the reply is built, so the next Get_GetAllCostumeRes lists it and
        // Get_UseCostumeRes can find it by costumeSid.
        m_OwnCostumeClass.Add(_bought);

        GetObjClass _tmp = new GetObjClass();
        _tmp.costumeList.Add(_bought);

        GetObjClass _cost = new GetObjClass();
        // The cost is the costume's sale price in its sale item, the player's amount left after it. GetCostume must
        // find the requested costumeID, since its data setting is read directly.
        Costume _costume = Singleton<CostumeModule>.Ins.GetCostume(_rootPacket.BuyCostumePacket.costumeID);
        Item _saleItem = _costume.GetSaleItem();
        // Example: holding 1000 of the sale item with a sale cost of 300 sends 700 as the new
        // amount.
        _cost.itemList.Add(new com.teldatia.game.protobuf.ItemClass()
        {
            itemSid=_saleItem.serialID,
            itemID=_saleItem.itemID,
            itemAmount=_saleItem.amount - _costume.GetSaleCost()
        });
        _BuyCostumeRes.addList.Add(_tmp);
        _BuyCostumeRes.costList.Add(_cost);


        _rootPacket.BuyCostumeRes = _BuyCostumeRes;

        string _receiveStr = JsonConvert.SerializeObject(_BuyCostumeRes);
        Debug.Log("_BuyCostumeRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Wears (actionType 0) or takes off (1) a held costume on the role; wearing takes off the role's other costume. -1
    /// for a role the player doesn't have, -2 for a costume not held, -3 for another role's costume.
    /// </summary>
    private IEnumerator Get_UseCostumeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        UseCostumeRes _UseCostumeRes = new UseCostumeRes();
        UseCostumePacket _request = _rootPacket.UseCostumePacket;
        CostumeClass _costume = m_OwnCostumeClass.Find(iCos => iCos.costumeSid == _request.costumeSid);
        RoleMainModule _roles = Singleton<RoleMainModule>.Ins;
        // The checks run in order: role ownership, then whether the costume is held, then whether
        // its belongRoleInfo is the role's RoleInfoID. The null check runs before the costume's
        // data is read. Success keeps errorCode at its default.
        if (!_roles.IsOwnedRolebySID(_request.roleSid)) { _UseCostumeRes.errorCode = -1; }
        else if (_costume == null) { _UseCostumeRes.errorCode = -2; }
        else if (Singleton<CostumeModule>.Ins.GetCostume(_costume.costumeID).CostumesDataSetting.belongRoleInfo
                 != _roles.GetRoleBySerialID(_request.roleSid).RoleInfoID) { _UseCostumeRes.errorCode = -3; }
        else
        {
            bool _isWear = _request.actionType == (int)CostumeModule.UseActionType.Equip;
            // Wearing first frees every kept costume on that role, so afterwards this costume is
            // the only one on it.
            if (_isWear) { m_OwnCostumeClass.FindAll(iCos => iCos.roleSid == _request.roleSid).ForEach(iCos => iCos.roleSid = -1); }
            // Taking off sets -1 whatever role the costume had, and any actionType other than
            // Equip counts as taking off.
            _costume.roleSid = _isWear ? _request.roleSid : -1;
        }
        _rootPacket.UseCostumeRes = _UseCostumeRes;

        string _receiveStr = JsonConvert.SerializeObject(_UseCostumeRes);
        Debug.Log("_UseCostumeRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(1);
    }
    #endregion
}
