/*
 * Builds a reward dialog's icon grid from a GetObjClass. One special item is taken out of the list
 * and shown as a text line instead. Item, equipment and role icons are requested asynchronously
 * from GlobalIconModule, and a request counter is compared with a completion counter. Each loaded
 * icon is placed in a clone of the "Reward_Icon_copy" template under "content". Once every
 * callback has run, the coroutine reveals the children one at a time and then invokes the caller's
 * callback. The static IsShowCriticalUI flag is consumed by the next CreateIcon call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class Dialog_CongratulationIcon_Sub : SubUIBase
{
    /// <summary>
    /// Read once and reset to false at the start of each CreateIcon, so it must be set again before
    /// every dialog that should show UP markers.
    /// </summary>
    public static bool IsShowCriticalUI = false;


    /// <summary>
    /// An item with this ID is removed from the icon grid and reported in the message text instead.
    /// </summary>
    public static int SpecialItem_id = 200000021;

    #region 初始化與顯示

    public Dialog_CongratulationIcon_Sub()
    {

    }

    void Awake()
    {

    }

    void Start()
    {

    }


    /// <summary>
    /// iItemUpStautsList is indexed by overall position: items first, then equipment slots (never
    /// read), then roles. Roles start at the item count plus the equipment count.
    /// </summary>
    public void SetIcon(com.teldatia.game.protobuf.GetObjClass iGetObjClass, Action iCallback, List<bool> iItemUpStautsList = null)
    {
        StartCoroutine(CreateIcon(iGetObjClass, iCallback, iItemUpStautsList));
    }

    IEnumerator CreateIcon(com.teldatia.game.protobuf.GetObjClass iGetObjClass, Action iCallback, List<bool> iItemUpStautsList = null)
    {
        //特別處理特殊道具
        var _special_item = null as com.teldatia.game.protobuf.ItemClass;
        for(int i = 0; i < iGetObjClass.itemList.Count; i++)
        {
            if(iGetObjClass.itemList[i].itemID == SpecialItem_id)
            {
                _special_item = iGetObjClass.itemList[i];
                // Only the first match is removed, and it is removed from the caller's list. Later
                // items shift down, so status indices refer to the list after removal.
                iGetObjClass.itemList.RemoveAt(i);
                break;
            }
        }

        //若有特殊獎勵，設定文字並顯示
        if (_special_item != null)
        {
            //文字
            var _itemname = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey
                <ItemData>(ExcelEnum.ItemData.itemID, SpecialItem_id).name;
            var _text_mono = GetGO("message_content_Text").GetComponent<Text>();
            // Example: the extra_reward phrase, then "：", then the item name and " x3" for an
            // amount of 3.
            _text_mono.text = GetGameText(eGameText.UIPhrase.Stage.extra_reward) + "：" + _itemname + " x" + _special_item.itemAmount;
            GetGO("message_content_Text").SetActive(true);
        }

        // A local copy keeps the flag for the callbacks, which run later, after the static has
        // been cleared.
        bool _isShowCriticalUI = IsShowCriticalUI;
        IsShowCriticalUI = false;

        // Each request increments the total before its callback can increment the loaded count.
        // The wait below only ends when every callback has fired.
        int _loaded_icon_count = 0;
        int _all_requestToLoad_icon_count = 0;

        //道具
        for (int i = 0; i < iGetObjClass.itemList.Count; i++)
        {
            _all_requestToLoad_icon_count++;
            var _itemClass = iGetObjClass.itemList[i];
            var _item = new Item(_itemClass.itemID, _itemClass.itemAmount);
            // A missing or short status list leaves IsChosen at its default.
            if (iItemUpStautsList != null && i < iItemUpStautsList.Count)
                _item.IsChosen = iItemUpStautsList[i];
            Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (iItem, iItemIcon) =>
            {
                iItemIcon.SetNum(iItem.amount);
                var _go = Instantiate(GetGO("Reward_Icon_copy"));
                Utility.AddChild(iItemIcon.gameObject, _go.transform.Find("Animation").gameObject, false);
                Utility.AddChild(_go.gameObject, GetGO("content"), false);
                // Hidden until the staggered reveal at the end.
                _go.SetActive(false);
                //检测上升
                if (iItem.IsChosen && _isShowCriticalUI)
                {
                    GetGO(iItemIcon.transform, "UP").SetActive(true);
                }
                else
                {
                }

                _loaded_icon_count++;
            });
        }

        //装备
        for (int i = 0; i < iGetObjClass.equipList.Count; i++)
        {
            _all_requestToLoad_icon_count++;
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(iGetObjClass.equipList[i], (iEquip, iEquipIcon) =>
             {
                 var _go = Instantiate(GetGO("Reward_Icon_copy"));
                 Utility.AddChild(iEquipIcon.gameObject, _go.transform.Find("Animation").gameObject, false);
                 Utility.AddChild(_go.gameObject, GetGO("content"), false);
                 _go.SetActive(false);
                 _loaded_icon_count++;
             });
        }




        //卡牌
        int _roleStartIdx = _all_requestToLoad_icon_count;
        for (int i = 0; i < iGetObjClass.roleList.Count; i++)
        {
            _all_requestToLoad_icon_count++;
            var _iconCopyGO = Instantiate(GetGO("Reward_Icon_copy"));
            _iconCopyGO.SetActive(true);
            var _itemAnimeGO = _iconCopyGO.transform.Find("Item_Anima").gameObject;
            _itemAnimeGO.SetActive(true);

            //播放 升階特效
            var _checkIdxBoundError = iItemUpStautsList != null &&
                _roleStartIdx + i < iItemUpStautsList.Count;
            // Example: with 2 items and 1 equipment, the role index starts at 3, so role 0 reads
            // status entry 3.
            var _is_trans_to_stone = _checkIdxBoundError &&
                iItemUpStautsList[_roleStartIdx + i];
            var _role = new RoleMain(iGetObjClass.roleList[i]);
            CreatRoleIcon(_role, _iconCopyGO, _is_trans_to_stone, () =>
            {
                _loaded_icon_count++;
            });

            //派我們特殊的add on 物件，來播放特殊特效
            if (_is_trans_to_stone)
            {
                var _anime = _itemAnimeGO.GetComponent<Animator>();
                // Drives the Animator into its switch state for a role converted to stone.
                _anime.SetBool("IsSwitch", true);


                //升階 角色碎片 物件
                _all_requestToLoad_icon_count++;
                // This counts as an extra request, so the wait also covers the shard icon.
                CreateRolePromoteItemIcon(_role, _iconCopyGO, () =>
                {
                    _loaded_icon_count++;
                });
            }


        }

        //寶珠(暫時沒有)

        if (iGetObjClass.gemList.Count > 0)
        {
            Debug.LogError("恭喜獲得視窗，不支援 寶珠的顯示");
        }

        //換裝(暫時沒有)
        if (iGetObjClass.costumeList.Count > 0)
        {
            Debug.LogError("恭喜獲得視窗，不支援 時裝的顯示");
        }

        //等到相關的icon 都初始化完成，且都顯示後
        while (_loaded_icon_count < _all_requestToLoad_icon_count)
        {
            // Polls once per frame until all icon callbacks have completed.
            yield return null;
        }

        yield return new UnityEngine.WaitForSeconds(0.1f);

        // Children appear in the order their callbacks parented them, not necessarily in list
        // order. There is 0.1 s between each reveal, and each child's Item_Particles object is
        // switched on.
        foreach (Transform _t in GetGO("content").transform)
        {
            yield return new WaitForSeconds(0.1f);
            _t.transform.Find("Animation/Item_Particles").gameObject.SetActive(true);
            _t.gameObject.SetActive(true);
        }

        if (iCallback != null)
            iCallback();

        yield return null;
    }

    void CreatRoleIcon(RoleMain iRole, GameObject iIconCopy, bool iIsTransToStone, Action iCreateOverAction)
    {
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole, (iRoleMain, iRoleMainIcon) =>
        {
            iRoleMainIcon.LongPressEnterLibary();
            iRoleMainIcon.SetIconType_Role(false);
            // Passes false when the role was turned into stone, true otherwise.
            iRoleMainIcon.SetGetRoleState(!iIsTransToStone);
            Utility.AddChild(
                iRoleMainIcon.gameObject,
                iIconCopy.transform.Find_Enhance("Hero_Root").gameObject,
                false);
            // The copy joins "content" only when the role icon arrives, so role order depends on
            // load timing.
            Utility.AddChild(
                iIconCopy,
                GetGO("content"),
                false);
            iCreateOverAction();
        }, false, true);
    }

    void CreateRolePromoteItemIcon(RoleMain iRole, GameObject iIconCopy, Action iCreateOverAction)
    {
        // The role is converted to an item so its shard is shown under "Shred_Root" with its
        // amount.
        Singleton<GlobalIconModule>.Ins.GetItemIcon(RPSUtility.Convert.ToItem(iRole), (iItem, iItemIcon) =>
        {
            iItemIcon.SetNum(iItem.amount);
            Utility.AddChild(
                iItemIcon.gameObject,
                iIconCopy.transform.Find_Enhance("Shred_Root").gameObject,
                false);
            iCreateOverAction();
        });
    }

    #endregion

}
