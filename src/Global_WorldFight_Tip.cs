/*
 * Shows a world-boss friend-buff offer with up to three buttons. Start takes one pending broadcast
 * from WorldBossModule, loads the buff rows for its group, and fills a button per row with the
 * skill description and either a cost with a currency icon or a free mark. A click checks the
 * player's currency, asks VipModule to confirm, then sends the sync packet with the broadcast's
 * player ID, the buff's skill ID and the token. The close button removes the broadcast and
 * dismisses the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExcelEnum;
using UnityEngine;
using UnityEngine.UI;

public class Global_WorldFight_Tip : MainUIBase
{
    /// <summary>
    /// Btn is a button root, and BtnM holds its children in eBtnMember order.
    /// </summary>
    public class BtnMember
    {
        public GameObject Btn;

        public GameObject[] BtnM;
    }

    /// <summary>
    /// Names other than None and Max are also the child names looked up under each button, so their
    /// order sets the BtnM indexes.
    /// </summary>
    public enum eBtnMember
    {
        None = -1,
        SkillDesc_Text,//0技能描述
        ItemUiRoot,//1Item
        Num_Text,//2數量Text
        Free,//3免費
        Max
    }

    private BtnMember mBtn1;

    private BtnMember mBtn2;

    private BtnMember mBtn3;

    private Text mFriendName;
    private GameObject mCloseBtn;

    private WorldBossBuffBroadcast mWbBuff;

    private List<WorldBossFriendBuffData> mfriendBuffs;

    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
    }

    public override void OnEscKeyCalled()
    {
    }

    void Awake()
    {
    }

    /// <summary>
    /// Returns the enum names in value order, skipping None and Max whatever their case. For
    /// eBtnMember that gives SkillDesc_Text, ItemUiRoot, Num_Text, Free, which lines up with
    /// indexes 0 to 3.
    /// </summary>
    private string[] EnumToStringArray<T>()
    {
        List<string> ret = new List<string>();
        var names = System.Enum.GetNames(typeof(T));
        foreach (string n in names)
        {
            if (n == null) continue;
            string _tempS = n.ToString().ToLower();
            if (_tempS == "none" || _tempS == "max")
            {
                continue;
            }

            ret.Add(n.ToString());
        }
        return ret.ToArray();
    }

    // Use this for initialization
    void Start()
    {
        mFriendName = GetGO(transform, "FriendName_Text").GetComponent<Text>();
        mCloseBtn = GetGO(transform, "Btn_Close");
        mBtn1 = new BtnMember();
        mBtn1.Btn = GetGO(transform, "Btn_1");
        mBtn1.BtnM = GetGOs(mBtn1.Btn.transform, EnumToStringArray<eBtnMember>());

        mBtn2 = new BtnMember();
        mBtn2.Btn = GetGO(transform, "Btn_2");
        mBtn2.BtnM = GetGOs(mBtn2.Btn.transform, EnumToStringArray<eBtnMember>());

        mBtn3 = new BtnMember();
        mBtn3.Btn = GetGO(transform, "Btn_3");
        mBtn3.BtnM = GetGOs(mBtn3.Btn.transform, EnumToStringArray<eBtnMember>());

        // All three buttons start hidden, and only those with a buff row are shown below.
        mBtn1.Btn.SetActive(false);
        mBtn2.Btn.SetActive(false);
        mBtn3.Btn.SetActive(false);

        mWbBuff = Singleton<WorldBossModule>.Ins.GetOneWorldBossBuffBroadcast();
        // The broadcast's buffGroup selects which WorldBossFriendBuffData rows are offered.
        mfriendBuffs = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<WorldBossFriendBuffData>>(ExcelEnum.WorldBossFriendBuffData.friendBuffID, mWbBuff.buffGroup, true);
        mFriendName.text = mWbBuff.battlePlayerName;
        // At most three rows are used. Extra rows are ignored, and missing rows leave their
        // buttons hidden.
        for (int i = 0; i < 3; i++)
        {//數量還是三個

            if (i < mfriendBuffs.Count)
            {
                //this is for setbtn
                BtnMember _targetM = null;
                if (i == 0)
                {
                    _targetM = mBtn1;
                }
                else if (i == 1)
                {
                    _targetM = mBtn2;
                }
                else
                {
                    _targetM = mBtn3;
                }
                if (_targetM == null) continue;
                // The row index is the button's custom value, so BtnClick can find its buff in
                // mfriendBuffs.
                _targetM.Btn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, BtnClick);
                _targetM.Btn.SetActive(true);
                // A level-1 Skill is built only to produce the description text.
                var _temSkill = new Skill(mfriendBuffs[i].buff, 1, 0, SkillEnum.eSkillType.active);
                _targetM.BtnM[(int)eBtnMember.SkillDesc_Text].GetComponent<Text>().text = _temSkill.SkillData.N_Get_SkillDes(_temSkill);
                // A cost of 0 or less shows the free mark and hides the cost area. Otherwise the
                // amount is shown and the currency icon loads later under ItemUiRoot.
                if (mfriendBuffs[i].buff_CurAmount <= 0)
                {
                    _targetM.BtnM[(int)eBtnMember.Free].SetActive(true);
                    _targetM.BtnM[(int)eBtnMember.ItemUiRoot].SetActive(false);
                }
                else
                {
                    _targetM.BtnM[(int)eBtnMember.Free].SetActive(false);
                    _targetM.BtnM[(int)eBtnMember.ItemUiRoot].SetActive(true);
                    _targetM.BtnM[(int)eBtnMember.Num_Text].SetActive(true);
                    _targetM.BtnM[(int)eBtnMember.Num_Text].GetComponent<Text>().text = mfriendBuffs[i].buff_CurAmount.ToString();
                    // _targetM is declared inside the loop, so each icon callback attaches to its
                    // own button.
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(mfriendBuffs[i].buff_Currency.uiAssetID, (iIcon) =>
                    {
                        if (iIcon != null)
                        {
                            iIcon.AddChild(_targetM.BtnM[(int)eBtnMember.ItemUiRoot]);
                        }
                    });
                }
            }
        }

        // Closing removes the broadcast, so it is not offered again.
        mCloseBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
            CloseUI(true);
        };

        UIInitEnd();
    }

    /// <summary>
    /// iNum is the row index set on the button in Start.
    /// </summary>
    private void BtnClick(bool iState, int iNum)
    {

        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (CheckIsEnough(mfriendBuffs[iNum].buff_Currency, mfriendBuffs[iNum].buff_CurAmount))
        {
            // The loading cover is turned on here and is not turned off in this view.
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(mfriendBuffs[iNum].buff_Currency.itemID, mfriendBuffs[iNum].buff_CurAmount, () =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<WorldBossModule>.Ins.SyncWB_FriendBuffPacket(this.mWbBuff.battlePlayerID, this.mfriendBuffs[iNum].buff.skillID,this.mWbBuff.token);
            });
        }
        else
        {
            string _text = string.Format(GetGameText(eGameText.DialogSentence.message_something_not_enought), mfriendBuffs[iNum].buff_Currency.name);
            Singleton<HintViewModule>.Ins.ShowText(_text);
        }
    }

    /// <summary>
    /// Returns true for a cost of 0 or less or for null item data. Two known item IDs are compared
    /// with the player's diamond and coin amounts, and any other ID logs an error and returns
    /// false. For example, a cost of 50 with 30 held returns false, and BtnClick shows the hint.
    /// </summary>
    private bool CheckIsEnough(ItemData iData, int iAmount)
    {
        if (iAmount <= 0) return true;


        if (iData == null) return true;

        //鑽石
        if (iData.itemID == 200000001)
        {
            return Singleton<PlayerModule>.Ins.diamond.amount >= iAmount;
        }
        //金幣
        else if (iData.itemID == 200000050)
        {
            return Singleton<PlayerModule>.Ins.coins.amount >= iAmount;
        }
        Debug.LogError("未知的貨幣類型 請檢察ID : " + iData.itemID);
        return false;
    }

    /// <summary>
    /// The broadcast is removed only when asked. In both cases the view is destroyed once the
    /// dismiss callback runs.
    /// </summary>
    private void CloseUI(bool iNeedRemove = false)
    {
        if (iNeedRemove)
        {
            Singleton<WorldBossModule>.Ins.RemoveOneWorldBossBuffBroadcast();
        }
        {

            OnUIDismiss(delegate
            {
                DesrtoyUIView_MySelf();
            });
        }
    }
}
