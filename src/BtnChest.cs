/*
 * Shows one chest on an area's star-reward bar. Init stores the area, the chest level and a click
 * callback, and SetData picks the locked, receivable or received image from the area's
 * receiveStarReward entry for that level. Clicking the locked or receivable image opens a
 * two-button dialog that lists the level's rewards. Only when that entry is 0 does confirming mark
 * Area_UIView_new as waiting for a reward and show the loading view.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public class BtnChest : SubUIBase
{
    /// <summary>
    /// Values index m_gameObjectList in the order of the names passed to GetGOs in Awake.
    /// </summary>
    private enum eStage_BtnChest_ObjGroup
    {
        None = -1,

        Script_Lock,
        Script_CanReceive,
        Script_EndReceive,

        Txt_StarNum,

        MAX
    }

    private GameObject[] m_gameObjectList;

    private StageAreaData m_areaData;
    private System.Action<bool> m_onClickCallback;
    private StageModule.eStarChestLv m_starChestLv;

    void Start()
    {

    }

    private void Awake()
    {
        m_gameObjectList = GetGOs(
            this.transform,
            "Chest_lock",
            "Chest_open_all",
            "Chest_empty",
            "StarNum_Text"
        );

        // The value bound here is read before Init runs, so it is the default; OnStarChestClick
        // reads the m_starChestLv field instead.
        m_gameObjectList[(int)eStage_BtnChest_ObjGroup.Script_Lock]
            .AddComponent<BtnClickEvent>()
            .SetBtnClick_CallWithCustomObj<int>(
                (int)m_starChestLv,
                OnStarChestClick
            );

        m_gameObjectList[(int)eStage_BtnChest_ObjGroup.Script_CanReceive]
            .AddComponent<BtnClickEvent>()
            .SetBtnClick_CallWithCustomObj<int>(
                (int)m_starChestLv,
                OnStarChestClick
            );
    }

    public void Init(
        StageAreaData iAreaData,
        StageModule.eStarChestLv iStarChestLv,
        System.Action<bool> iOnClickCallback)
    {
        m_onClickCallback = iOnClickCallback;
        m_areaData = iAreaData;
        m_starChestLv = iStarChestLv;
        SetData();
    }

    #region SetData
    public void SetData()
    {
        var tampStarRewardType = (StageModule.eStarRewardType)m_areaData.receiveStarReward[(int)m_starChestLv];
        string tampChestDescribe = string.Empty;
        // Only level Three has a star-count text; every other level shows an empty string.
        switch (m_starChestLv)
        {
            case StageModule.eStarChestLv.Three:
                tampChestDescribe = m_areaData.starCount3.ToString();
                break;
        }

        m_gameObjectList[(int)eStage_BtnChest_ObjGroup.Txt_StarNum]
            .GetComponent<Text>().text = tampChestDescribe;

        m_gameObjectList[(int)eStage_BtnChest_ObjGroup.Script_Lock].SetActive(tampStarRewardType == StageModule.eStarRewardType.Lock);
        m_gameObjectList[(int)eStage_BtnChest_ObjGroup.Script_CanReceive].SetActive(tampStarRewardType == StageModule.eStarRewardType.CanReceive);
        m_gameObjectList[(int)eStage_BtnChest_ObjGroup.Script_EndReceive].SetActive(tampStarRewardType == StageModule.eStarRewardType.EndReceive);
    }
    #endregion

    private void OnStarChestClick(bool iBtnStatus, int iStarChestLv)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        Area_UIView_OB.IsNeedUpdate = false;

        System.Action tampAction = () =>
            {
                Area_UIView_new.isWaittingGetReward = true;

                Singleton<LoadingViewModule>.Ins.Loading(true);
            };

        var tampStageRewardList = new List<StageRewardData>();
        switch (m_starChestLv)
        {
            case StageModule.eStarChestLv.Three:
                tampStageRewardList = m_areaData.rewardData3;
                break;
        }

        var tampGetObjClassList = RPSUtility.Convert.ToGetObjClass(tampStageRewardList);

        // Raw state 0 gets the open-box dialog with a confirm action; any other value gets a
        // notice with no action.
        if (m_areaData.receiveStarReward[(int)m_starChestLv] == 0)
        {
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(
                GetGameText(eGameText.DialogSentence.title_box),
                GetGameText(eGameText.DialogSentence.message_box_open),
                tampGetObjClassList,
                tampAction
            );
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(
                GetGameText(eGameText.DialogSentence.message_box_item),
                GetGameText(eGameText.DialogSentence.message_no_star_no_receive),
                tampGetObjClassList,
                null
            );
        }

        // The callback receives false right after the dialog call, whatever the player later
        // chooses.
        m_onClickCallback(false);
    }
}
