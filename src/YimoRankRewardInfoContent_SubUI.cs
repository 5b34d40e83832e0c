/*
 * Fills one row of a ranking-reward list from a YimoRankRewardData, with rank badges for the
 * covered rank range and up to five reward item icons. Init must run first, because it resolves
 * the child objects named in eRewardGos into Gos, and every later step indexes that array by enum
 * value. SetContentInfo is the entry point: it hides the row for null data; otherwise it resets
 * and fills the rank badges, then the item slots, and finally shows the row.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;

public class YimoRankRewardInfoContent_SubUI : SubUIBase
{
    #region enum
    /// <summary>
    /// Names match child objects looked up in Init. Values 0 to 9 double as indexes into Gos, while
    /// None and Max only mark the bounds.
    /// </summary>
    public enum eRewardGos
    {
        None = -1,
        Root_SingleRank,
        Root_Rank1,
        Root_Rank2,
        Go_Arrow,
        Go_After,
        Root_Icon1,
        Root_Icon2,
        Root_Icon3,
        Root_Icon4,
        Root_Icon5,
        Max,
    }
    #endregion

    #region 參數設定
    private bool mIsInit = false;
    public GameObject[] Gos;
    //------------------------------------------------------------
    private const int mMaxItemCount = 5;
    #endregion


    #region Method
    /// <summary>
    /// Returns the enum names without None and Max, which are compared without regard to case.
    /// Because the kept values run from 0 upward without gaps, position i holds the name whose
    /// value is i.
    /// </summary>
    private string[] EnumToStringArray<T>()
    {
        List<string> resultList = new List<string>();
        foreach (string eName in Enum.GetNames(typeof(T)))
        {
            if (eName == null)
                continue;

            string tempWord = eName.ToString().ToLower();

            if (tempWord == "none" || tempWord == "max")
                continue;

            resultList.Add(eName.ToString());
        }
        return resultList.ToArray();
    }
    #endregion

    public void Init()
    {
        // Repeat calls keep the first lookup.
        if (mIsInit)
            return;

        // Indexing Gos by enum value below relies on this array following the name order passed
        // in.
        Gos = GetGOs(gameObject.transform, EnumToStringArray<eRewardGos>());

        mIsInit = true;
    }

    public void SetContentInfo(YimoRankRewardData iReward)
    {
        if (iReward == null)
        {
            gameObject.SetActive(false);
            return;
        }

        SetRankIcons(iReward);
        SetRewardItems(iReward);

        gameObject.SetActive(true);
    }

    private void SetRankIcons(YimoRankRewardData iReward)
    {
        // All badge objects are hidden first so that a reused row keeps no badge from its previous
        // data.
        Gos[eRewardGos.Root_SingleRank.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Root_Rank1.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Root_Rank2.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Go_After.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Go_Arrow.GetHashCode()].SetActive(false);


        // There are three layouts. Start 3 with end 3 shows the single badge. Start 11 with end -1
        // shows Rank1 with Go_After. Start 4 with end 10 shows Rank1, the arrow and Rank2.
        if(iReward.startRanking == iReward.endRanking)
        {
            SimpleIcon tempIconComp = Gos[eRewardGos.Root_SingleRank.GetHashCode()].GetorAddComponent<SimpleIcon>();
            tempIconComp.SetRankIcon(iReward.startRanking);
            Gos[eRewardGos.Root_SingleRank.GetHashCode()].SetActive(true);
        }
        else
        {
            // A negative end marks a range that has only a starting rank.
            if(iReward.endRanking < 0)
            {
                SimpleIcon tempIconComp = Gos[eRewardGos.Root_Rank1.GetHashCode()].GetorAddComponent<SimpleIcon>();
                tempIconComp.SetRankIcon(iReward.startRanking);

                Gos[eRewardGos.Root_Rank1.GetHashCode()].SetActive(true);
                Gos[eRewardGos.Go_After.GetHashCode()].SetActive(true);
            }
            else
            {
                SimpleIcon tempIconComp1 = Gos[eRewardGos.Root_Rank1.GetHashCode()].GetorAddComponent<SimpleIcon>();
                SimpleIcon tempIconComp2 = Gos[eRewardGos.Root_Rank2.GetHashCode()].GetorAddComponent<SimpleIcon>();
                tempIconComp1.SetRankIcon(iReward.startRanking);
                tempIconComp2.SetRankIcon(iReward.endRanking);

                Gos[eRewardGos.Root_Rank1.GetHashCode()].SetActive(true);
                Gos[eRewardGos.Root_Rank2.GetHashCode()].SetActive(true);
                Gos[eRewardGos.Go_Arrow.GetHashCode()].SetActive(true);
            }
        }
    }

    private void SetRewardItems(YimoRankRewardData iReward)
    {
        // Slots are cleared first, so a reward without an attached reward shows no item icons.
        DisableAllItemIcon();
        if (iReward.attachReward == null)
            return;

        // Every settings row that shares the attached reward's otherRewardID becomes one icon, in
        // list order.
        List<OtherRewardData> mergeItems = Singleton<SettingsModule>.Ins.GetSettingsData<OtherRewardData>().FindAll(x => x.otherRewardID == iReward.attachReward.otherRewardID);

        if (mergeItems == null)
            return;

        // Only the first mMaxItemCount matches appear. With 7 matches, slots 0 to 4 fill and two
        // matches are dropped; with 3, slots 3 and 4 stay hidden.
        for (int i = 0; i < mMaxItemCount; i++)
        {
            // Root_Icon1 to Root_Icon5 have consecutive values, so adding i walks the five slots.
            GameObject go = Gos[eRewardGos.Root_Icon1.GetHashCode() + i];
            if (i < mergeItems.Count)
            {
                SimpleIcon tempIconComp = go.GetorAddComponent<SimpleIcon>();
                tempIconComp.SetIconUseID(mergeItems[i].chgToObjID, mergeItems[i].minAmount, (GameObject iGo, SimpleIcon.eSimpleIconType iType)=>
                {
                    // A filled slot becomes visible only when the icon's callback runs, not when
                    // the request is made.
                    go.SetActive(true);
                });
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    private void DisableAllItemIcon()
    {
        Gos[eRewardGos.Root_Icon1.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Root_Icon2.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Root_Icon3.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Root_Icon4.GetHashCode()].SetActive(false);
        Gos[eRewardGos.Root_Icon5.GetHashCode()].SetActive(false);
    }

    private void SetItemIcon(Item iItem, GameObject iGo)
    {
        if (iItem == null)
        {
            iGo.SetActive(false);
            return;
        }
    }
}
