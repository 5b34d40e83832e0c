/*
 * Fills a battle-result reward list. ShowItem clones a slot template under a list root for each
 * item, equipment, role and gem, asks GlobalIconModule for the matching icon, and attaches that
 * icon to its slot in a callback. The slots come from the two private AddChildToList overloads,
 * which clone the template through BattleCenter and return or fill a named icon-root child. While
 * spawning, ShowItem also totals how much of the current section's chgToObjID object was gained,
 * then adds that total to the section's limitItemCount as its last step. The lifecycle overrides
 * are empty, except that closing destroys the view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Keeps no fields of its own, so every ShowItem call works only from its arguments and from
/// singleton modules.
/// </summary>
public class BattleResult_BaseUIView :MainUIBase
{
    #region 公共函式

    #region 生命週期

    #endregion
    #region 繼承複寫函式
    /// <summary>
    /// 創建該介面時可能會發送的參數
    /// </summary>
    /// <param name="iObjects"></param>
    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    /// <summary>
    /// 被直接關閉介面時會呼叫的事件
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        // Destroying the view's GameObject also destroys all of its child objects.
        Destroy(gameObject);
    }

    /// <summary>
    /// 接受其他介面發送的訊息可用參數(沒實作前)
    /// </summary>
    /// <param name="iObject"></param>
    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// 丟自己被DstroyUIView時呼叫，更新自己存在時被打開或關閉的UI
    /// </summary>
    /// <param name="iDestroyUIClassType">被關閉的UI類型</param>
    /// <param name="iObject">傳遞參數(ex:UIMessageTipsGetItem.OnWorldBossChancgeTimeLast)</param>
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {

    }

    /// <summary>
    /// 當按下ESC按鍵時，會作何動作
    /// </summary>
    public override void OnEscKeyCalled()
    {

    }

    #endregion



    #region 初始化
    #endregion

    #region 自訂函式
    #region ShowItem 生怪物顯示item
    /// <summary>
    /// iItemGo is the slot template, iItemRoot is the parent the clones go under, and iStrIconRoot
    /// names the child in each clone that receives the icon. Icons arrive through callbacks, so
    /// slots are created in list order while their contents may fill in later. An iNowSectionID of
    /// zero or below (the default is -1) turns off the section count. A non-null iUnknowBox
    /// replaces iRoleMainList as the source of roles.
    /// </summary>
    public void ShowItem(GameObject iItemGo, GameObject iItemRoot, string iStrIconRoot
        , List<Item> iItemList, List<Equip> iEquipList, List<RoleMain> iRoleMainList
        , List<Gem> iGemList, int iNowSectionID = -1, UnknowBoxGetNewRole iUnknowBox = null)
    {
        #region 取得章節資料
        // At most one of these two section records gets set, depending on the stage difficulty;
        // the last step writes to whichever one is non-null.
        SpecialSectionData _specialSectionData = null;
        StageSectionData _sectionData = null;
        // _chgId stays -1 unless a section is found, and every count check below requires it to be
        // above zero, so without a section nothing is counted or written back.
        int _chgId = -1;
        int _objCount = 0;
        // Daily and Activity stages look up the section in the special-section table; every other
        // difficulty uses the normal section table.
        if (iNowSectionID <= 0)
        {
            _chgId = -1;
        }
        else if ((Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily)
            || (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity))
        {
            //透過章節編號取得章節
            _specialSectionData = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(iNowSectionID);

            //取得道具ID
            if (_specialSectionData != null)
            {
                _chgId = _specialSectionData.chgToObjID;
            }
        }
        else
        {

            //透過章節編號取得章節
            _sectionData = Singleton<StageModule>.Ins.GetSectionBySectionID(iNowSectionID);

            //取得道具ID
            if (_sectionData != null)
            {
                _chgId = _sectionData.chgToObjID;
            }
        }
        #endregion

        #region 生道具
        List<Item> _itemlist = iItemList;
        for (int i = 0; i < _itemlist.Count; i++)
        {
            // Items add their whole amount: an entry whose itemID equals _chgId with amount 3 adds
            // 3, while equipment, roles and gems below add 1 per matching entry.
            if ((_chgId > 0)
                && (_chgId == _itemlist[i].itemID))
            {
                _objCount += _itemlist[i].amount;
            }

            #region 金幣靈魂石icon不顯示
            //不顯示貨幣的部分
            if ((_itemlist[i].itemID == 200000050)
                || (_itemlist[i].itemID == 200000017))
            {
                // This skip comes after the count, so these two IDs still add to _objCount when
                // they match _chgId, but they get no slot at all.
                continue;
            }
            #endregion

            #region GameObject
            //把item丟進佇列裡
            GameObject _tempGo = AddChildToList(iItemGo, iItemRoot, iStrIconRoot);
            // The slot is the clone's icon-root child if one is found, otherwise the clone itself;
            // a null result means the clone failed, and the entry is dropped.
            if (_tempGo == null) continue;
            #endregion

            // An entry with zero or negative amount keeps its slot but requests no icon, so that
            // slot stays empty.
            if (_itemlist[i].amount > 0)
            {
                #region GetItemIcon_Display
                // _tempGo is declared inside the loop body, so each callback captures its own slot
                // and attaches to the right one, even if it runs after the loop has moved on.
                Singleton<GlobalIconModule>.Ins.GetItemIcon(_itemlist[i],
                    (Item iItem, ItemIcon iItemIcon) =>
                    {

                        // If either the icon or the item comes back null, the slot is left without
                        // an icon.
                        if (iItemIcon == null) return;
                        if (iItem == null) return;
                        //顯示道具數量
                        iItemIcon.SetNum(iItem.amount);
                        Utility.AddChild(iItemIcon.gameObject, _tempGo, false);
                    });
                #endregion
            }
        }
        #endregion

        #region 生裝備
        List<Equip> _equipList = iEquipList;
        for (int i = 0; i < _equipList.Count; i++)
        {
            if ((_chgId > 0)
                && (_chgId == _equipList[i].equipID))
            {
                _objCount += 1;
            }

            #region GameObject
            //把item丟進佇列裡
            GameObject _tempGo = AddChildToList(iItemGo, iItemRoot, iStrIconRoot);
            if (_tempGo == null) continue;
            #endregion

            #region 裝備Icon
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equipList[i],
                (Equip iEquip, EquipIcon iEquipIcon) =>
                {
                    Utility.AddChild(iEquipIcon.gameObject, _tempGo, false);
                });
            #endregion
        }
        #endregion

        #region 生角色
        //如果有不認識的觸發盒
        if (iUnknowBox != null)
        {
            // _highlightList is indexed across items, then equipment, then roles, so role i reads
            // index _tempCount + i. With 3 items and 2 equipment entries, role 0 reads index 5. An
            // index past the end of the list counts as not highlighted.
            int _tempCount = _itemlist.Count + _equipList.Count;
            List<bool> _highlightList = iUnknowBox.ToItemHighLigthList();
            List<RoleMain> _roleMainList = iUnknowBox.ToRole_Display();

            for (int i = 0; i < _roleMainList.Count; i++)
            {
                if ((_chgId > 0)
                    && (_chgId == _roleMainList[i].RoleMainID))
                {
                    _objCount += 1;
                }
                //這個有沒有要特別顯示碎片
                bool _isJumpSrc = (_tempCount + i < _highlightList.Count) ? _highlightList[_tempCount + i] : false;

                #region 角色Icon
                // Role slots here are plain clones of iItemGo, activated and added to iItemRoot
                // rather than built by AddChildToList. The role icon goes under the clone's
                // "Hero_Root" child, not under iStrIconRoot.
                GameObject _tempGO = GameObject.Instantiate(iItemGo);
                _tempGO.SetActive(true);
                Utility.AddChild(_tempGO, iItemRoot);

                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_roleMainList[i],
                    (RoleMain iRoleMain, RoleMainIcon iRoleMainIcon) =>
                    {
                        if (iRoleMainIcon == null)
                        {
                            return;
                        }
                        iRoleMainIcon.SetIconType_Role(false);
                        iRoleMainIcon.SetGetRoleState(true);
                        Utility.AddChild(iRoleMainIcon.gameObject, GetGO(_tempGO.transform, "Hero_Root"));
                    }, false, true);
                #endregion

                #region 碎片Icon
                if (_isJumpSrc)
                {
                    //隱藏人物
                    Animator _myAni = _tempGO.GetComponent<Animator>();
                    // A highlighted role also switches the slot's Animator and gets a second icon:
                    // the role converted to an item by RPSUtility.Convert.ToItem, showing its
                    // amount, placed under "Shred_Root" in the same clone.
                    _myAni.SetBool("IsSwitch", true);

                    Singleton<GlobalIconModule>.Ins.GetItemIcon(RPSUtility.Convert.ToItem(_roleMainList[i]),
                        (Item iItem, ItemIcon iItemIcon) =>
                        {
                            //顯示道具數量
                            iItemIcon.SetNum(iItem.amount);
                            Utility.AddChild(iItemIcon.gameObject, GetGO(_tempGO.transform, "Shred_Root"));
                        });
                }

                #endregion
            }
        }

        //如果沒有觸發盒
        else
        {
            // Without an unknown box, roles come from iRoleMainList and use ordinary slots from
            // AddChildToList, with no highlight handling.
            List<RoleMain> _roleMainList = iRoleMainList;

            for (int i = 0; i < _roleMainList.Count; i++)
            {
                if ((_chgId > 0)
                    && (_chgId == _roleMainList[i].RoleMainID))
                {
                    _objCount += 1;
                }
                GameObject _tempGo = AddChildToList(iItemGo, iItemRoot, iStrIconRoot);
                if (_tempGo == null) continue;

                #region 角色Icon
                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_roleMainList[i],
                    (RoleMain iRoleMain, RoleMainIcon iRoleMainIcon) =>
                    {
                        if (iRoleMainIcon == null)
                        {
                            return;
                        }
                        iRoleMainIcon.SetIconType_Role(false);
                        iRoleMainIcon.SetGetRoleState(true);
                        Utility.AddChild(iRoleMainIcon.gameObject, _tempGo);
                    }, false, true);
                #endregion
            }
        }
        #endregion
        #region 生成寶石
        // Gem slots are built differently. AddChildToList creates the "GemstoneDataIcon_new"
        // prefab inside the slot, and the callback adds a GemstoneDataIcon to the GameObject it
        // receives and gives it this gem's data.
        List<Gem> _gemstonlist = iGemList;
        for (int i = 0; i < _gemstonlist.Count; i++)
        {
            if ((_chgId > 0) && (_chgId == _gemstonlist[i].TypeID))
            {
                _objCount += 1;
            }
            // The for-loop variable i is a single variable shared by all iterations, so it is
            // copied here. A callback that runs later then reads this iteration's gem, not the
            // final value of i.
            int _gemNum = i;
            AddChildToList("GemstoneDataIcon_new", iItemGo, iItemRoot, iStrIconRoot,
                (GameObject _Go) =>
                {
                    GemstoneDataIcon _gemStrIcon = _Go.AddComponent<GemstoneDataIcon>();
                    _gemStrIcon.SetGemData(_gemstonlist[_gemNum]);
                });
        }
        #endregion

        #region 更改章節資料可以獲得的道具數量
        // The gained count is added to the section's limitItemCount. For example, if chgToObjID
        // matches one item entry of amount 2 and one equipment entry, limitItemCount grows by 3.
        // The normal section is checked first, then the special one.
        if (_chgId > 0)
        {
            if (_sectionData != null)
            {
                _sectionData.limitItemCount += _objCount;
            }

            else if (_specialSectionData != null)
            {
                _specialSectionData.limitItemCount += _objCount;
            }
            else
            {
                Debug.LogError("需要增加的章節資料錯誤~!!");
            }
        }
        #endregion
    }
    #endregion // ShowItem

    #region 動態將清單加在iFatherObj下_目標對象iTargetObj下的GO

    /// <summary>
    /// Builds one slot and fills it with a prefab, but only when both the template and the parent
    /// are non-null. It clones iTargetObj through BattleCenter and parents the clone under
    /// iFatherObj. It then has UIPrefabCreatorModule create iAssetID under the clone's child named
    /// iChildRootName, or under the clone itself if that child is missing. If either object is null
    /// or the clone fails, nothing is created and iCallBack is never passed on.
    /// </summary>
    private void AddChildToList(string iAssetID, GameObject iTargetObj, GameObject iFatherObj,
        string iChildRootName, System.Action<GameObject> iCallBack)
    {
        GameObject _iShopButton = null;
        if ((iTargetObj != null) && (iFatherObj != null))
        {
            _iShopButton = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);
            if (_iShopButton != null)
            {
                Utility.AddChild(_iShopButton, iFatherObj);
                GameObject _rootGo = GetGO(_iShopButton.transform, iChildRootName);
                if (_rootGo == null)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _iShopButton);
                }
                else
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _rootGo);
                }
            }
        }
    }

    /// <summary>
    /// Clones iTargetObj, parents the clone under iFatherObj, and returns the child named
    /// iChildRootName, falling back to the clone itself when that child is missing. It returns null
    /// only when the clone is null; callers then skip the entry.
    /// </summary>
    private GameObject AddChildToList(GameObject iTargetObj, GameObject iFatherObj, string iChildRootName)
    {
        GameObject _iShopButton = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);
        if (_iShopButton != null)
        {
            Utility.AddChild(_iShopButton, iFatherObj);
            GameObject _tempGo = GetGO(_iShopButton.transform, iChildRootName);
            if (_tempGo != null)
            {
                return _tempGo;
            }
        }
        return _iShopButton;
    }
    #endregion

    #endregion

    #region 清單
    #endregion

    #endregion
}
