/*
 * Builds a world boss reward-rule panel. On Start it finds named child objects in its prefab, then
 * fills two reward groups and three explanation sections from settings data and game text. FindUI
 * must run before SetUI, because SetUI writes into the Text and root fields that FindUI assigns.
 * Reward rows are placed by their index: rows 0 to 2 fill the first group and rows 3 to 5 fill the
 * second. Item icons arrive through callbacks and are attached under the matching root object.
 * Both the back button and Esc play the dismiss transition first and destroy the view when it
 * completes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// When FindUI finds a field's parent object, it reassigns that public field. Otherwise the field
/// keeps whatever it held before Start.
/// </summary>
public class WorldBoss_RewardRule_CBT2 : MainUIBase
{

    /// <summary>
    /// 返回按鈕
    /// </summary>
    public GameObject Btn_back;

    /// <summary>
    /// 水晶-模式名稱
    /// </summary>
    public Text Mode1_Name;

    /// <summary>
    /// 水晶-ItemRoot
    /// </summary>
    public GameObject Mode1_Item1Root;

    /// <summary>
    /// 水晶-ItemName
    /// </summary>
    public Text Mode1_Item1Name;

    /// <summary>
    /// 水晶-ItemRoot
    /// </summary>
    public GameObject Mode1_Item2Root;

    /// <summary>
    /// 水晶-ItemName
    /// </summary>
    public Text Mode1_Item2Name;


    /// <summary>
    /// 水晶-額外掉落-ItemRoot
    /// </summary>
    public GameObject Mode1_ExtraItemRoot;

    /// <summary>
    /// 水晶-額外掉落-ItemName
    /// </summary>
    public Text Mode1_ExtraItemName;


    /// <summary>
    /// 紫晶-模式名稱
    /// </summary>
    public Text Mode2_Name;

    /// <summary>
    /// 紫晶-ItemRoot
    /// </summary>
    public GameObject Mode2_Item1Root;

    /// <summary>
    /// 紫晶-ItemName
    /// </summary>
    public Text Mode2_Item1Name;

    /// <summary>
    /// 紫晶-ItemRoot
    /// </summary>
    public GameObject Mode2_Item2Root;

    /// <summary>
    /// 紫晶-ItemName
    /// </summary>
    public Text Mode2_Item2Name;



    /// <summary>
    /// 紫晶-額外掉落-ItemRoot
    /// </summary>
    public GameObject Mode2_ExtraItemRoot;

    /// <summary>
    /// 紫晶-額外掉落-ItemName
    /// </summary>
    public Text Mode2_ExtraItemName;


    /// <summary>
    /// 獎勵說明-標題
    /// </summary>
    public Text Reward_Title;

    /// <summary>
    /// 獎勵說明
    /// </summary>
    public Text Reward_Content;

    /// <summary>
    /// 額外掉落機率-標題
    /// </summary>
    public Text RewardChance_Title;

    /// <summary>
    /// 額外掉落機率說明
    /// </summary>
    public Text RewardChance_Content;

    /// <summary>
    /// 頭像獎勵說明-標題
    /// </summary>
    public Text SpecialReward_Title;

    /// <summary>
    /// 頭像獎勵說明
    /// </summary>
    public Text SpecialReward_Content;


    /// <summary>
    /// Creation arguments are ignored, since all content comes from settings data in SetUI.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    /// <summary>
    /// Destroys the object at once, without the dismiss callback that the back button and Esc go
    /// through.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// This handler and OnUpdateUI do nothing, so the panel is not changed after it is built.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {
        // The view is destroyed only inside the completion callback, after the dismissal has
        // finished.
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    private void Start()
    {
        // UIInitEnd runs after InitUI, so the panel signals the end of initialisation once the
        // texts are set. Icons may still arrive later through their callbacks.
        InitUI();
        UIInitEnd();
    }

    /// <summary>
    /// 初始化UI
    /// </summary>
    private void InitUI()
    {
        // FindUI must come first, because SetUI writes into the fields that FindUI fills.
        FindUI();
        SetUI();
    }
    /// <summary>
    /// 尋找Prefab 上的物件
    /// </summary>
    private void FindUI()
    {
        Btn_back = GetGO("Btn_back");
        // Attaches a new click handler each time FindUI runs. Start calls FindUI once, so there is
        // one handler.
        Btn_back.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            OnUIDismiss(() =>
            {
                DesrtoyUIView_MySelf();
            });

        };
        // Each group is looked up by name and only its children are searched. That is why the same
        // child names (Item1, ItemRoot, ItemName, ExtraReward) can repeat in both groups.
        GameObject Mode_1 = GetGO("Mode1_Reward");
        if (Mode_1 != null)
        {
            Mode1_Name = GetGO(Mode_1.transform, "Mode_Text").GetComponent<Text>();

            GameObject Mode1_Item1 = GetGO(Mode_1.transform, "Item1");
            if (Mode1_Item1 != null)
            {
                Mode1_Item1Root = GetGO(Mode1_Item1.transform, "ItemRoot");
                Mode1_Item1Name = GetGO(Mode1_Item1.transform, "ItemName").GetComponent<Text>();
            }

            GameObject Mode1_Item2 = GetGO(Mode_1.transform, "Item2");
            if (Mode1_Item2 != null)
            {
                Mode1_Item2Root = GetGO(Mode1_Item2.transform, "ItemRoot");
                Mode1_Item2Name = GetGO(Mode1_Item2.transform, "ItemName").GetComponent<Text>();
            }


            // This local is scoped to this block. The second group declares its own local with the
            // same name.
            GameObject ExtraReward = GetGO(Mode_1.transform, "ExtraReward");
            if (ExtraReward != null)
            {
                Mode1_ExtraItemRoot = GetGO(ExtraReward.transform, "ItemRoot");
                Mode1_ExtraItemName = GetGO(ExtraReward.transform, "ItemName").GetComponent<Text>();
            }
        }

        GameObject Mode_2 = GetGO("Mode2_Reward");
        if (Mode_2 != null)
        {
            Mode2_Name = GetGO(Mode_2.transform, "Mode_Text").GetComponent<Text>();

            GameObject Mode2_Item1 = GetGO(Mode_2.transform, "Item1");
            if (Mode2_Item1 != null)
            {
                Mode2_Item1Root = GetGO(Mode2_Item1.transform, "ItemRoot");
                Mode2_Item1Name = GetGO(Mode2_Item1.transform, "ItemName").GetComponent<Text>();
            }

            GameObject Mode2_Item2 = GetGO(Mode_2.transform, "Item2");
            if (Mode2_Item2 != null)
            {
                Mode2_Item2Root = GetGO(Mode2_Item2.transform, "ItemRoot");
                Mode2_Item2Name = GetGO(Mode2_Item2.transform, "ItemName").GetComponent<Text>();
            }


            GameObject ExtraReward = GetGO(Mode_2.transform, "ExtraReward");
            if (ExtraReward != null)
            {
                Mode2_ExtraItemRoot = GetGO(ExtraReward.transform, "ItemRoot");
                Mode2_ExtraItemName = GetGO(ExtraReward.transform, "ItemName").GetComponent<Text>();
            }
        }


        // The three explanation sections share the child names Title and Content. They are told
        // apart only by the parent looked up here.
        GameObject Reward = GetGO("Reward");
        if (Reward != null)
        {
            Reward_Title = GetGO(Reward.transform, "Title").GetComponent<Text>();
            Reward_Content = GetGO(Reward.transform, "Content").GetComponent<Text>();
        }

        GameObject RewardChance = GetGO("RewardChance");
        if (RewardChance != null)
        {
            RewardChance_Title = GetGO(RewardChance.transform, "Title").GetComponent<Text>();
            RewardChance_Content = GetGO(RewardChance.transform, "Content").GetComponent<Text>();
        }

        GameObject SpecialReward = GetGO("SpecialReward");
        if (SpecialReward != null)
        {
            SpecialReward_Title = GetGO(SpecialReward.transform, "Title").GetComponent<Text>();
            SpecialReward_Content = GetGO(SpecialReward.transform, "Content").GetComponent<Text>();
        }
    }


    private void SetUI()
    {
        // If no reward rows are returned, the method leaves here. Then nothing is set, not even
        // the explanation texts below.
        List<WorldBossFightRewardData> rewardRows = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossFightRewardData>();
        if (rewardRows == null)
        {
            return;
        }

        // Each index fills a fixed slot. For six rows: i=0 sets the first group's name and Item1,
        // i=1 sets Item2, i=2 sets the extra drop, i=3 sets the second group's name and Item1, i=4
        // sets Item2, i=5 sets the extra drop. Rows at index 6 or above match no branch and are
        // ignored. With fewer rows, the later slots keep their prefab content.
        for(int i= 0; i< rewardRows.Count;i++)
        {
            // The row's otherRewardID is used as the bossID key. If no boss record matches, the
            // whole row is skipped, including its item name and icon, even though only rows 0 and
            // 3 read the boss data.
            WorldBossData oBossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<WorldBossData>(ExcelEnum.WorldBossData.bossID, rewardRows[i].otherRewardID);
            if (oBossData == null)
            {
                continue;
            }

            if (i == 0)
            {
                // The group title is the boss1_LvDesc of the boss that row 0 refers to. Row 3 does
                // the same for the second group.
                Mode1_Name.text = oBossData.boss1_LvDesc;
                Mode1_Item1Name.text = rewardRows[i].itemID.name;

                // An Item with count 1 is built only to request its icon. The shown name comes
                // from the row directly.
                Item item = new Item(rewardRows[i].itemID.itemID, 1);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    // If no icon is returned, the root stays empty while the name text is already
                    // set.
                    if (iItemIcon == null)
                    {
                        return;
                    }

                    // Puts the icon under the first group's Item1 root. The callback captures the
                    // field, so it uses whatever the field holds when the icon arrives.
                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, Mode1_Item1Root);
                });
            }
            else if (i == 1)
            {
                Mode1_Item2Name.text = rewardRows[i].itemID.name;

                Item item = new Item(rewardRows[i].itemID.itemID, 1);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    if (iItemIcon == null)
                    {
                        return;
                    }

                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, Mode1_Item2Root);
                });
            }
            else if (i == 2)
            {
                // Row 2 fills the first group's extra drop slot.
                Mode1_ExtraItemName.text = rewardRows[i].itemID.name;

                Item item = new Item(rewardRows[i].itemID.itemID, 1);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    if (iItemIcon == null)
                    {
                        return;
                    }

                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, Mode1_ExtraItemRoot);
                });
            }
            else if (i == 3)
            {
                // The second group's name comes from row 3's own boss record, again through
                // boss1_LvDesc.
                Mode2_Name.text = oBossData.boss1_LvDesc;
                Mode2_Item1Name.text = rewardRows[i].itemID.name;

                Item item = new Item(rewardRows[i].itemID.itemID, 1);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    if (iItemIcon == null)
                    {
                        return;
                    }

                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, Mode2_Item1Root);
                });
            }
            else if (i == 4)
            {
                Mode2_Item2Name.text = rewardRows[i].itemID.name;

                Item item = new Item(rewardRows[i].itemID.itemID, 1);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    if (iItemIcon == null)
                    {
                        return;
                    }

                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, Mode2_Item2Root);
                });
            }
            else if (i == 5)
            {
                // Row 5 is the last row with a slot. It fills the second group's extra drop.
                Mode2_ExtraItemName.text = rewardRows[i].itemID.name;

                Item item = new Item(rewardRows[i].itemID.itemID, 1);
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    if (iItemIcon == null)
                    {
                        return;
                    }

                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, Mode2_ExtraItemRoot);
                });
            }
        }

        // These texts come from fixed game-text keys, not from the reward rows. They are set even
        // when the row list is empty, but not when it is null.
        Reward_Title.text = GetGameText(eGameText.GuideSentence.WB_Title_1);
        Reward_Content.text = GetGameText(eGameText.GuideSentence.WB_Content_1);
        RewardChance_Title.text = GetGameText(eGameText.GuideSentence.WB_Title_2);
        RewardChance_Content.text = GetGameText(eGameText.GuideSentence.WB_Content_2);
        SpecialReward_Title.text = GetGameText(eGameText.GuideSentence.WB_Title_3);
        SpecialReward_Content.text = GetGameText(eGameText.GuideSentence.WB_Content_3);

    }
}
