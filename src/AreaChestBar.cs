/*
 * Displays one area's star progress as a fraction text and a filled bar, and sets up the gold
 * chest button for the three-star chest tier. Awake has to run before SetData, because SetData
 * indexes the object array that Awake builds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AreaChestBar : SubUIBase
{
    #region 內部變數

    /// <summary>
    /// Holds the children in GetGOs order, so index 0 is the bar, 1 the chest and 2 the count text,
    /// matching the enum values.
    /// </summary>
    private GameObject[] m_gameObjectList;

    /// <summary>
    /// 物件群
    /// </summary>
    private enum eStage_AreaChestBar_ObjGroup
    {
        None = -1,
        Script_StarPercentage = 0,
        Obj_GoldChest,
        Txt_StarCount,
        MAX
    }
    #endregion

    void Start()
    {

    }

    void Awake()
    {
        m_gameObjectList = GetGOs(transform
            , "DatabaseBar"
            , "Gold"
            , "ClearingBottom_Text"
        );
    }

    /// <summary>
    /// 設定資料
    /// </summary>
    /// <param name="iAreaData"></param>
    /// <param name="iOnClickCallback"></param>
    public void SetData(StageAreaData iAreaData, Action<bool> iOnClickCallback)
    {
        // With 12 of 30 stars, the fraction text gets "12" and "30" and the bar fills to 0.4.
        string iTextStr = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), iAreaData.allStar.ToString(), iAreaData.starCount3.ToString());
        m_gameObjectList[(int)eStage_AreaChestBar_ObjGroup.Txt_StarCount].GetComponent<Text>().text = iTextStr;

        SetImageFillment(
           m_gameObjectList[(int)eStage_AreaChestBar_ObjGroup.Script_StarPercentage].GetComponent<Image>(),
           ((float)iAreaData.allStar / (float)iAreaData.starCount3));

        // Init runs in both branches. The BtnChest component is only added when the chest object
        // lacks one, so repeated calls reuse it.
        if (m_gameObjectList[(int)eStage_AreaChestBar_ObjGroup.Obj_GoldChest].GetComponent<BtnChest>() == null)
        {
            m_gameObjectList[(int)eStage_AreaChestBar_ObjGroup.Obj_GoldChest].AddComponent<BtnChest>().Init(iAreaData, StageModule.eStarChestLv.Three, iOnClickCallback);
        }
        else
        {
            m_gameObjectList[(int)eStage_AreaChestBar_ObjGroup.Obj_GoldChest].GetComponent<BtnChest>().Init(iAreaData, StageModule.eStarChestLv.Three, iOnClickCallback);
        }
    }
}
