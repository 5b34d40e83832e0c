/*
 * Shows an activity area's star progress bar and its three reward chests, and handles taps on
 * those chests. Awake looks up the bar and chest objects once and caches them; SetChestStatus must
 * run after that, because it indexes those arrays to fill the bar, switch each chest's visuals by
 * its claim state and show each star threshold. AreaChestClick reads the current area from
 * StageModule. For a claimable chest it asks for confirmation and sends the claim request. The
 * reply callback refreshes the parent UI and this bar, then plays the reward or new-role flow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivityArea_StarBar : MonoBehaviour {

    /// <summary>
    /// Values index ChestInfoGos, so the array returned in Awake is expected to follow this enum's
    /// order, with DatabaseBar at slot 0.
    /// </summary>
    public enum eProgressBar
    {
        None = -1,
        DatabaseBar,
        Step1_Chest,
        Setp2_Chest,
        Setp3_Chest,
        Setp1_Bar,
        Setp2_Bar,
        Setp3_Bar,
        Max,
    }

    /// <summary>
    /// Values index each inner array of ChestStatusInfoGo; SetChestStatus uses raw indices 0 to 4,
    /// which match Chest_lock through Star in this order.
    /// </summary>
    public enum eStepChest
    {
        None = -1,
        Chest_lock,
        Chest_open_all,
        Chest_empty,
        Step_Chest_Text,
        Star,
        Max,
    }

    //-----------------------------------------------------
    public GameObject ChestGo;
    public GameObject[] ChestInfoGos;
    /// <summary>
    /// Holds one array per chest, added in chest order, so list index i matches rewardDataN,
    /// starCountN and receiveStarReward[i] for the same chest.
    /// </summary>
    public List<GameObject[]> ChestStatusInfoGo = new List<GameObject[]>();

    public GameObject ActivityArea_UI;

    void Awake()
    {
        // Every later index into ChestInfoGos assumes this lookup found the objects in enum order.
        ChestInfoGos = Utility.GetGOs(new Hashtable(), transform, Utility.EnumToStrArray<eProgressBar>());

        GameObject[] cTmp = Utility.GetGOs(new Hashtable(), ChestInfoGos[(int)eProgressBar.Step1_Chest].transform, Utility.EnumToStrArray<eStepChest>());
        // The order of these three adds fixes which chest each list index refers to.
        ChestStatusInfoGo.Add(cTmp);

        cTmp = Utility.GetGOs(new Hashtable(), ChestInfoGos[(int)eProgressBar.Setp2_Chest].transform, Utility.EnumToStrArray<eStepChest>());
        ChestStatusInfoGo.Add(cTmp);

        cTmp = Utility.GetGOs(new Hashtable(), ChestInfoGos[(int)eProgressBar.Setp3_Chest].transform, Utility.EnumToStrArray<eStepChest>());
        ChestStatusInfoGo.Add(cTmp);
    }

    public void SetChestStatus(SpecialAreaData iAreaData)
    {
        if (iAreaData == null)
            return;

        //進度條數值
        float fTmpFloat = (float)iAreaData.getAllStarCount() / (float)iAreaData.starCount3;
        RPSUtility.UI.SetImageFillment(ChestInfoGos[(int)eProgressBar.DatabaseBar].GetComponent<Image>(), fTmpFloat);
     


        //箱子動畫狀態
        bool cTmp_GoIsActiveMaxFloat = true;

        for (int i = 0; i < ChestStatusInfoGo.Count; i++)
        {
            List<StageRewardData> cCur_ck_BoxList = null;

            switch (i)
            {
                case 0:
                    cCur_ck_BoxList = iAreaData.rewardData1;
                    break;

                case 1:
                    cCur_ck_BoxList = iAreaData.rewardData2;
                    break;

                case 2:
                    cCur_ck_BoxList = iAreaData.rewardData3;
                    break;
            }

            if (cCur_ck_BoxList == null)
            {
                // With no reward list, the lock, open and empty visuals are all hidden, but the
                // threshold text and star are still handled further down.
                ChestStatusInfoGo[i][0].SetActive(false);
                ChestStatusInfoGo[i][1].SetActive(false);
                ChestStatusInfoGo[i][2].SetActive(false);
            }
            else
            {

                //寶箱動畫狀態設定
                //-1為星星不足無法領取,0為可領取,1為已經領取,其他數值則為不可領取
                ChestStatusInfoGo[i][0].SetActive(iAreaData.receiveStarReward[i] == -1);
                ChestStatusInfoGo[i][1].SetActive(iAreaData.receiveStarReward[i] == 0);
                ChestStatusInfoGo[i][2].SetActive((iAreaData.receiveStarReward[i] == 1));


                // Checking for an existing BtnClickEvent keeps repeated SetChestStatus calls from
                // stacking extra handlers. The chest index i is passed through as iNum.
                if (ChestStatusInfoGo[i][0].GetComponent<BtnClickEvent>() == null)
                    ChestStatusInfoGo[i][0].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i,AreaChestClick);


                if (ChestStatusInfoGo[i][1].GetComponent<BtnClickEvent>() == null)
                {
                    switch (i)
                    {
                        //第一組寶箱(會有音樂)
                        case 0:
                            // Only the first chest passes the extra "10_14" argument.
                            ChestStatusInfoGo[i][1].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, AreaChestClick, "10_14");
                            break;
                        //第二,三組寶箱(沒有音樂)
                        default:
                            ChestStatusInfoGo[i][1].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, AreaChestClick);
                            break;
                    }
                }

                  
            }


            //要集氣的星星
            //-1為不可達成(有可能該副本不需要全星),其他數值則為可達成
            int cTmpNums = 0;
            // The same branch picks both the threshold and the bar marker for this chest. Index 2
            // and anything beyond it fall to starCount3.
            if (i == 0)
            {
                cTmpNums = iAreaData.starCount1;
                ChestInfoGos[(int)eProgressBar.Setp1_Bar].SetActive(cTmpNums != -1);
            }
            else if (i == 1)
            {
                cTmpNums = iAreaData.starCount2;
                ChestInfoGos[(int)eProgressBar.Setp2_Bar].SetActive(cTmpNums != -1);
            }
            else
            {
                cTmpNums = iAreaData.starCount3;
                ChestInfoGos[(int)eProgressBar.Setp3_Bar].SetActive(cTmpNums != -1);
            }

            if (cTmpNums == -1)
            {
                // A -1 threshold hides the text and star, and leaves the visibility flag
                // untouched.
                ChestStatusInfoGo[i][3].SetActive(false);
                ChestStatusInfoGo[i][4].SetActive(false);
            }
            else
            {
                cTmp_GoIsActiveMaxFloat = false;
                ChestStatusInfoGo[i][3].SetActive(true);
                ChestStatusInfoGo[i][4].SetActive(true);
                // The text shows the threshold itself, for example "15", not the stars collected.
                ChestStatusInfoGo[i][3].GetComponent<Text>().text = cTmpNums.ToString();
            }
        }

        // Hides the whole bar when no chest has a reachable threshold; otherwise it makes sure the
        // bar is shown.
        if(cTmp_GoIsActiveMaxFloat)
            gameObject.SetActive(false);
        else
            gameObject.SetActive(true);


    }


    /// <summary>
    /// Runs for both the locked and the open chest visuals. Behaviour is chosen from the current
    /// claim state, so the same handler serves every state.
    /// </summary>
    public void AreaChestClick(bool iStatus, int iNum)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        // Reads fresh area data from StageModule instead of data passed in, so the state checked
        // is the one current at the time of the tap.
        SpecialAreaData cTmp_Area = Singleton<StageModule>.Ins.NowActiviyArea.ClientAreaData;


        // Stops before indexing receiveStarReward with a chest index beyond its entries.
        if (iNum >= cTmp_Area.receiveStarReward.Count)
            return;

        // Stays an empty list if iNum is not 0, 1 or 2.
        List<StageRewardData> cBox_RewardList = new List<StageRewardData>();

        switch (iNum)
        {
            case 0:
                cBox_RewardList = cTmp_Area.rewardData1;
                break;

            case 1:
                cBox_RewardList = cTmp_Area.rewardData2;
                break;

            case 2:
                cBox_RewardList = cTmp_Area.rewardData3;
                break;
        }

        // The rewards are converted once, because both dialog branches below show them as icons.
        com.teldatia.game.protobuf.GetObjClass cBox_RewardListGetObjClass = RPSUtility.Convert.ToGetObjClass(cBox_RewardList);

        if (cTmp_Area.receiveStarReward[iNum] == 0)
        {
            string cTmp_BoxTitle = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);
            string cTmp_BoxInfo = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_open);

            // The request is sent only when the player confirms; the null argument gives the
            // cancel button no action.
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(cTmp_BoxTitle,cTmp_BoxInfo , cBox_RewardListGetObjClass, ()=>
             {
                 // Paired with LoadingCount_Sub inside the reply callback, so the loading count
                 // drops again only once a reply arrives.
                 Singleton<LoadingViewModule>.Ins.LoadingCount_Add();

                 System.Action<com.teldatia.game.protobuf.ReceiveStarRewardRes> cTmp_ResCallBack = (iRes) =>
                 {
                     //更新箱子動畫
                     Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<ActivityArea_UIVIew_New>("UpdateUI");

                     //更新進度條
                     this.SetChestStatus(Singleton<StageModule>.Ins.NowActiviyArea.ClientAreaData);

                     //關閉弱連結
                     Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();

                     //獎勵說明
                     com.teldatia.game.protobuf.GetObjClass cTmp_mergeGetObjToOne = RPSUtility.Convert.GetObjClassMany_to_One(iRes.rewardList);

                     //ItemFrame光效
                     if (
                         (cTmp_mergeGetObjToOne.roleList != null && cTmp_mergeGetObjToOne.roleList.Count > 0) ||
                         iRes.repeatRoleID.Count > 0
                        )
                     {

                         //關閉社交廣播
                         Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;

                         //關閉關卡標籤
                         if (this.ActivityArea_UI != null)
                             this.ActivityArea_UI.SetActive(false);

                         //關閉角色資訊
                         Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);

                        //抽到角色，啟動抽角流程------------------------------------------------------------------------------------
                        Singleton<GlobalUIModule>.Ins.Congradulate_GetNewRole(iRes.rewardList, iRes.repeatRoleID,
                        (List<bool> iList_ItemFrameHighlight) =>
                        {
                            //顯示獎勵
                            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(
                                 cTmp_mergeGetObjToOne,
                                 true,
                                 () =>
                                 {
                                     //顯示廣播
                                     Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                                 },
                                 iList_ItemFrameHighlight,
                                 GlobalUIModule.eCongratutualType.StageBox);
                        });
                     }
                     else
                     {
                         //顯示獎勵
                         Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iRes.rewardList), true, null, null, GlobalUIModule.eCongratutualType.StageBox);
                     }


                 };

                 // The claim request carries the area id and the chest index; cTmp_ResCallBack
                 // handles the reply.
                 Singleton<StageModule>.Ins.SyncReceiveStarReward(cTmp_Area.areaID, iNum, false, cTmp_ResCallBack);
             }, null);
        }
        else if (cTmp_Area.receiveStarReward[iNum] == -1)
        {
            // For state -1, a one-button dialog previews the rewards and states that there are not
            // enough stars.
            string cTmp_BoxTitle = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_item);
            string cTmp_BoxInfo = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_star_no_receive);

            Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(cTmp_BoxTitle, cTmp_BoxInfo, cBox_RewardListGetObjClass);
        }
        else
        {
            // Reached for state 1 or any other value, and only logs.
            Debug.Log("已經領取了喔~!!");
        }
    }

}
