/*
 * One row of the mission list. It shows a mission's name, description, progress text and bar, and
 * up to as many reward icons as its icon group has children. It also shows exactly one state
 * control: received, receive, or go to another system. Click handling is shared through static
 * actions, so the owning view registers the receive and go-to callbacks once for every row. A
 * static instance that is never placed in the scene stands for "receive all". Its mission type is
 * set through SetOneKeyType, and IsOneKeyReceiveReward tells it apart by reference. After a reward
 * is claimed, OnSuccessReceiveReward updates the mission and recomputes which control is visible.
 */
using UnityEngine;  //using: 掛載 "Component" 類型的元件於 GameObject 上 
using System.Collections.Generic;
using static DailyMission_UIView;
using System;   //using Action

public class MissionElement : SubUIBase
{
    private static MissionElement m_stc_OneKeyReceive = new MissionElement();

    GameObject[] m_layout_MainGOs;
    Mission m_mission;
    static Action<MissionElement> m_stc_clickAction;
    static Action<MissionElement> m_stc_clickEvent_GoToOtherSys;

    /// <summary>
    /// Used only for the static one-key instance, which starts with Mission.ReceiveAllReward.
    /// </summary>
    MissionElement() { SetMission(Mission.ReceiveAllReward); }

    void SetMissionType(eType ieType) { m_mission.Set_eType(ieType); }

    /// <summary>
    /// The order must match the name list in Awake, because Layout indexes m_layout_MainGOs by the
    /// enum value.
    /// </summary>
    enum eMain
    {
        Click_Goto,
        Click_CanReceive,
        Group_RootRewardIcon,
        Root_RewardIcon1,
        Root_RewardIcon2,
        UI_HaveBeenReceived,
        UI_Bar_Completed,
        Txt_CompletedCountDivid,
        Txt_MisName,
        Txt_MisDescription,
        Txt_Receive,
        Txt_GoTo,
    }

    GameObject Layout(eMain ieMain)
    {
        return this.m_layout_MainGOs[(int)ieMain];
    }

    void Awake()
    {
        m_layout_MainGOs = GetGOs("Btn_Go", "Btn_Receive", "FlagBg", "MissionIcon_Root1", "MissionIcon_Root2",
            "Recieved", "Bar", "Text_number", "Text_titlemission", "Text_mission", "Text_Receive","Text_GoTo");

        // 注冊領取獎勵的點擊函式
        BtnClickEvent mBBtnClickEventTmp = Layout(eMain.Click_CanReceive).GetorAddComponent<BtnClickEvent>();
        mBBtnClickEventTmp.OnBtnClickCall = OnClick_ReceiveReward;
        // Removing the placeholder children of both icon roots leaves them empty for icons added
        // later.
        mBBtnClickEventTmp.InputID = "03_01";

        Layout(eMain.Click_Goto).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_GoToOtherSys;

        DestroyChild(eMain.Root_RewardIcon1);
        DestroyChild(eMain.Root_RewardIcon2);
    }

    void Start()
    {
        Layout(eMain.Txt_GoTo).SetText(eGameText.UIPhrase.Global.goto_);
        Layout(eMain.Txt_Receive).SetText(eGameText.UIPhrase.Global.receive);
    }

    void DestroyChild(eMain ieMain)
    {
        Transform mTransform = Layout(ieMain).transform;

        if (mTransform.childCount > 0)
        {
            // Each row sends itself to the shared action, so SetRequestRewardEvent must be called
            // before any receive button is clicked.
            for (int i = 0; i < mTransform.childCount; i++)
            {
                GameObject.Destroy(mTransform.GetChild(i).gameObject);
            }
        }
    }

    void OnClick_ReceiveReward()
    {
        m_stc_clickAction.Invoke(this);
    }

    void OnClick_GoToOtherSys()
    {
        PlaySE("01_ClickInto");
        // Like the receive click, this needs SetClickEvent_GoToOtherSys to have been set
        // beforehand.
        m_stc_clickEvent_GoToOtherSys.Invoke(this);
    }

    void OnUpdate_MissionState()
    {
        bool isCanReceive = m_mission.IsCanReceive();
        bool isReceive = m_mission.IsReceive();

        // The two flags give at most one of these controls. If both are true or both false,
        // neither is shown.
        Layout(eMain.UI_HaveBeenReceived).SetActive(!isCanReceive && isReceive);    // 已被領取 UI
        Layout(eMain.Click_CanReceive).SetActive(!isReceive && isCanReceive);       // 可被領取 UI

        // The go-to button shows only when neither state control is visible and the mission has a
        // destination.
        Layout(eMain.Click_Goto).SetActive(
            !Layout(eMain.UI_HaveBeenReceived).activeSelf       // 已被領取 UI 不開啟
            && !Layout(eMain.Click_CanReceive).activeSelf       // 可被領取 UI 不開啟
            && m_mission.IsGoToOtherSys());                     // 接着判定是否要開啟 "前往" 按鈕
    }

    #region 外部呼叫
    public void SetMission(Mission iMission)
    {
        m_mission = iMission;
    }

    public void OnSettingLayout()
    {
        if (gameObject.activeSelf == false) { gameObject.SetActive(true); }

        // A mission the player's VIP level does not allow hides the whole row and leaves its
        // content unset.
        if (m_mission.IsLimitByVIP() == false)
        {
            Layout(eMain.Txt_MisName).SetText(m_mission.GetTxt_MisName());      // 任務名稱文本
            Layout(eMain.Txt_MisDescription).SetText(m_mission.GetTxt_MisDescription());    // 任務描述文本
            Layout(eMain.Txt_CompletedCountDivid).SetText(GetGameText(eGameText.UIPhrase.Global.fraction,
                m_mission.GetCount_CompletedTimes(), m_mission.GetCount_Convention()));     // 任務完成次數文本

            // 判定任務的狀態
            OnUpdate_MissionState();

            // 任務進度條設置
            SetImageFillment(Layout(eMain.UI_Bar_Completed).GetComponent<UnityEngine.UI.Image>(), m_mission.GetRate_Completed());

            // icon 初始化
            List<OtherRewardData> mList_RewardSetting = m_mission.GetList_RewardSetting();     //每個任務可能含有複數個獎勵資訊 

            // With no reward list, the icons keep what they showed before.
            if (mList_RewardSetting != null)
            {
                var mRewardIcon = Layout(eMain.Group_RootRewardIcon).transform;

                for (int i = 0, max = mRewardIcon.childCount; i < max; i++)
                {
                    GameObject mIconGO = mRewardIcon.GetChild(i).gameObject;
                    // Children beyond the reward count are hidden. With 3 icon children and 2
                    // rewards, the first two get icons and the third is switched off.
                    mIconGO.SetActive(i < mList_RewardSetting.Count);

                    if (mIconGO.activeSelf)
                    {
                        var mCIcon_SubUI = mIconGO.GetorAddComponent<CacheIcon_SubUI>();
                        mCIcon_SubUI.SetIcon(mList_RewardSetting[i]);
                    }
                }
            }
        }
        else { gameObject.SetActive(false); }
    }

    public void OnSuccessReceiveReward()
    {
        // 通知該任務項目："我已被領取獎勵了!"
        m_mission.OnSuccessReceiveReward();

        // 判定任務的狀態
        OnUpdate_MissionState();
    }

    public int GetMissionId()
    {
        return m_mission.ID;
    }

    /// <summary>
    /// Reference comparison, so only the static instance returns true.
    /// </summary>
    public bool IsOneKeyReceiveReward()
    {
        return this == m_stc_OneKeyReceive;
    }

    public Mission ToMission()
    {
        return m_mission;
    }

    public static void SetRequestRewardEvent(Action<MissionElement> iClickAction)
    {
        m_stc_clickAction = iClickAction;
    }

    public static void SetClickEvent_GoToOtherSys(Action<MissionElement> iClickAction)
    {
        m_stc_clickEvent_GoToOtherSys = iClickAction;
    }

    public static MissionElement OneKey { get { return m_stc_OneKeyReceive; } }

    /// <summary>
    /// Changes the type of the Mission shared by the one-key instance, which affects every later
    /// user of OneKey.
    /// </summary>
    public static void SetOneKeyType(eType ieType)
    {
        m_stc_OneKeyReceive.SetMissionType(ieType);
    }
    #endregion
}
