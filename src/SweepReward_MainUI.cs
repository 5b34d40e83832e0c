/*
 * Shows the results of a sweep as a scrolling list: one row per run, an optional extra-reward row,
 * then a completion banner, with again and close buttons. Awake caches the named buttons and
 * objects and labels the again button with the run count. SetSweepAccount, called by the owner,
 * pads the stage module's result list and starts a coroutine. The coroutine adds rows one at a
 * time, scrolls to the bottom after each, and finally clears the loading overlay and runs the
 * callback. The buttons either request another sweep from the section view or close this view.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using com.teldatia.game.protobuf;
using System.Collections.Generic;
using System.Linq;

public class SweepReward_MainUI : MainUIBase
{
    //property
    #region gameObject list
    GameObject[]
        m_btnList
        ,
        m_gameObjectList;
    #endregion gameObject list

    /// <summary>
    /// These are indices into m_gameObjectList, matching the order of names given to GetGOs in
    /// Awake. The unnumbered members continue at 5, 6 and 7.
    /// </summary>
    private enum eSweepReward_ObjGroup
    {
        Txt_Number = 0,
        Txt_TipTxt = 1,
        Obj_Tip = 2,
        Obj_SweepScrollView = 3,
        Obj_SweepContent = 4,
        Obj_Sweep,
        Obj_SweepComplete,
        Txt_SweepComplete,
    }

    /// <summary>
    /// Max is the button count used by the loop in Start and must match the number of names in
    /// m_btnList.
    /// </summary>
    private enum eSweepReward_BtnGroup
    {
        Btn_SweepAgain = 0,
        Btn_SweepClose = 1,
        Max = 2
    }

    StageModule m_stageModule;

    #region unity funciton
    // Use this for initialization

    void Awake()
    {
        m_btnList = GetGOs("Again_Btn", "Close_Btn");
        m_gameObjectList = GetGOs("TtileSweep_Text", "tip_text", "tip", "Bg_Mask", "content", "Layout_GridIcon", "Anima_Level_SweepSuccess", "Text_SweepSuccess");
        m_stageModule = Singleton<StageModule>.Ins;

        Int32 _sweepCount = 0;
        // Ten-run sweeps on daily or activity stages use the area's limit as the count. Every
        // other case uses the numeric value of sweepType itself.
        if ((m_stageModule.nowStageDifficulty == eStageDifficulty.Daily || m_stageModule.nowStageDifficulty == eStageDifficulty.Activity)
            && m_stageModule.sweepType == StageModule.eSweepType.Ten)
        {
            _sweepCount = m_stageModule.nowDailySection.areaID.arealimit;
        }
        else
        {
            _sweepCount = (Int32)m_stageModule.sweepType;
        }
        
        // Index 0 is the again button because "Again_Btn" is the first name given to GetGOs.
        GetGO(m_btnList[0].transform, "Again_Text")
            .SetText(eGameText.UIPhrase.Stage.sweep_again, _sweepCount.ToString());
    }

    void Start()
    {
        m_gameObjectList[(int)eSweepReward_ObjGroup.Txt_SweepComplete].SetText(eGameText.UIPhrase.Stage.sweep_over);

        // Casting the index back to the enum gives each button the value OnBtnClick switches on.
        for (Int32 i = 0; i < (Int32)eSweepReward_BtnGroup.Max; i++)
        {
            //添加按键事件
            m_btnList[i].AddComponent<BtnClickEvent>().
                SetBtnClick_CallWithCustomObj((eSweepReward_BtnGroup)i, this.OnBtnClick, "-1");
        }
        UIInitEnd();
    }
    #endregion unity funciton
        
    #region override function
    public override void OnCreateUISend(params System.Object[] iObject)
    { }
    public override void OnUpdateUI(Type iDestroyUIClassType, params System.Object[] iObject)
    { }
    public override void OnEscKeyCalled()
    {
        // Escape closes the view the same way as the close button, but without its sound.
        DesrtoyUIView_MySelf();
    }
    public override void OnUIMessage(params System.Object[] iObject)
    { }
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }
    #endregion override function


    public void SetSweepAccount(System.Action iCallBack)
    {
        int _sweepTimes = m_stageModule.sweepTimes;
        m_gameObjectList[(int)eSweepReward_ObjGroup.Txt_Number].SetText(
            eGameText.UIPhrase.Stage.sweep_count,
            _sweepTimes.ToString());

        var _sweepSectionResList = m_stageModule.sweepSectionResList;
        // Pads the list with empty rewards so the coroutine can index every run from 0 to
        // sweepTimes - 1. A longer list keeps its extra entries.
        while (_sweepSectionResList.Count < _sweepTimes)
        {
            _sweepSectionResList.Add(new GetObjClass());
        }

        StartCoroutine(N_ShowReward(_sweepSectionResList, iCallBack));
    }

    private GameObject GetRewardCell()
    {
        return m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_Sweep];
    }

    private IEnumerator N_ShowReward(List<GetObjClass> iSweepSectionResList, System.Action iCallBack)
    {
        yield return null;

        Int32 _sweepTimes = m_stageModule.sweepTimes;
        
        for (Int32 i = 0; i < _sweepTimes; i++)
        {
            GameObject _gameObject = Instantiate(GetRewardCell());
            Utility.AddChild(_gameObject, m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_SweepContent]);
            _gameObject.SetActive(true);

            SweepRewardCell_SubUI _sweepRewardCell_SubUI = _gameObject.AddComponent<SweepRewardCell_SubUI>();
            // Row numbers are 1-based. The converted-role list for run i comes from the stage
            // module.
            _sweepRewardCell_SubUI.Init(i + 1, iSweepSectionResList[i], m_stageModule.GetObj_TransferToItem(i));

            // The 0.2 s pause reveals rows one by one. The scroll afterward keeps the newest row
            // in view, since 0 is the bottom of a vertical ScrollRect.
            yield return new WaitForSeconds(0.2f);
            m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_SweepScrollView].GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }
        
        // Only the entry at index sweepTimes becomes the extra-reward row; any entries beyond it
        // are not shown.
        if (iSweepSectionResList.Count > _sweepTimes)
        {
            GetObjClass _awardItems = iSweepSectionResList[_sweepTimes];

            //加總單次獲得道具
            List<ItemClass> _addItemList = new List<ItemClass>();
            foreach (ItemClass _itemClass in _awardItems.itemList)
            {
                // Duplicates are summed into the first item with the same id, so A×2, B×1, A×3
                // becomes A×5, B×1. That first ItemClass object is itself changed.
                ItemClass _commonItem = _addItemList.FirstOrDefault(x => x.itemID == _itemClass.itemID);

                if (_commonItem == null)
                {
                    _addItemList.Add(_itemClass);
                }
                else
                {
                    _commonItem.itemAmount = _commonItem.itemAmount + _itemClass.itemAmount;
                }
            }
            _awardItems.itemList.Clear();
            _awardItems.itemList.AddRange(_addItemList);



            GameObject _gameObject = Instantiate(GetRewardCell());
            Utility.AddChild(_gameObject, m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_SweepContent]);
            _gameObject.SetActive(true);

            SweepRewardCell_SubUI _sweepRewardCell_SubUI = _gameObject.AddComponent<SweepRewardCell_SubUI>();
            _sweepRewardCell_SubUI.Init(iSweepSectionResList[_sweepTimes]);
        }

        GameObject _Obj_SweepComplete = Instantiate(m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_SweepComplete]);
        Utility.AddChild(_Obj_SweepComplete, m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_SweepContent]);
        _Obj_SweepComplete.SetActive(true);

        yield return null;
        m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_SweepScrollView].GetComponent<ScrollRect>().verticalNormalizedPosition = 0;

        // The overlay, broadcast and callback wait until every row and the banner are in place.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
        if (iCallBack != null)
            iCallBack();

    }


    void OnBtnClick(bool iBtnStatus, eSweepReward_BtnGroup iEnumOnBtnClick)
    {
        switch (iEnumOnBtnClick)
        {
            case eSweepReward_BtnGroup.Btn_SweepAgain:
                //再次掃蕩

                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                // Shows a loading overlay and asks the active SectionReady_OB view to start
                // another sweep, then closes this one.
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<SectionReady_OB>(StageModule.eStageUIMessageType.SweepAgain);
                
                DesrtoyUIView_MySelf();
                break;
            case eSweepReward_BtnGroup.Btn_SweepClose:
                Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                DesrtoyUIView_MySelf();
                break;
            default:
                break;
        }
    }

    public void SetTip(string iTipTxt)
    {
        m_gameObjectList[(int)eSweepReward_ObjGroup.Obj_Tip].SetActive(true);
        m_gameObjectList[(int)eSweepReward_ObjGroup.Txt_TipTxt].SetText(iTipTxt);
    }
}
