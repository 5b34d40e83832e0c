/*
 * Runs the alliance screen. On creation it checks alliance membership. A member gets the domain
 * sub-UI, which loads alliance info, then the lobby, then sets the red dot, and only then calls
 * UIInitEnd. A non-member gets the first-entry view instead, which can later be swapped for the
 * domain through OnIntoHomeDomainFromJoinPage. Esc and the return button share one path that steps
 * the domain back a layer or closes the system. Create, list and operation requests are forwarded
 * to the cached AllianceNetWorkModule.
 */
using UnityEngine;

public class Alliance_MainUI : MainUIBase
{
    public class BadgeIcon : SubUIBase
    {
        private string m_res_name_Badge;
        private GameObject m_icon;

        public void SetIcon(BadgeInfo iBadgeInfo)
        {
            // Loads a new prefab only when the resource differs from the last one requested, or
            // when no icon exists. The Unity object bool also treats a destroyed icon as missing.
            if (false == iBadgeInfo.Resource.Equals(this.m_res_name_Badge) || false == m_icon)
            {
                this.m_res_name_Badge = iBadgeInfo.Resource;
                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(m_res_name_Badge, iBadgeGO => {
                    m_icon = iBadgeGO;
                    Utility.AddChild_OnlyMe(iBadgeGO, base.gameObject);
                });
            }
        }
    }

    // 第二層分頁 界面
    private Alliance_SubUI_Domain    m_subUI_Domain;
    private Alliance_SubUI_First     m_firstView;
    // 網路需求(聯盟系統)
    private AllianceNetWorkModule    m_allianceNet;
           public AllianceNetWorkModule AllianceNet { get { return m_allianceNet; } }
    
    private ReturnBtnScript  m_returnScript;
    /// <summary>
    /// Last page title passed to SetReturnTxt; OnClick_IntoSystemTutorial reads it to choose which
    /// rule text to show.
    /// </summary>
    private eGameText.UIPhrase.AllianceUI m_eAllianceUI;
    // 一開始建立UI的時候
    public override void OnCreateUISend(params object[] iObject)
    {
        // 判斷有沒有加入聯盟
        if (IsOwendAlliance())
        {
            // UIInitEnd is passed in as the completion callback, so initialisation ends only after
            // the domain info and lobby requests have both returned.
            CreateSubUI_HomeDomain(new System.Action(UIInitEnd));
        }
        else
        {
            // m_firstView is kept so that OnIntoHomeDomainFromJoinPage can destroy it after the
            // member view is built; the first view itself decides when to call UIInitEnd.
            this.CreateSubUI<Alliance_SubUI_First>("Alliance_SubUI_First", iFirstEnterView => {
                m_firstView = iFirstEnterView;
                Utility.AddChild(iFirstEnterView.gameObject, GetGO("AllianceFirst_parent"), false);
                iFirstEnterView.OnCreateUI(new System.Action(UIInitEnd));
            });
        }
    }

    // 建立回聯盟首頁 (顯示的子 UI 為 Alliance_SubUI_Domain)
    private void CreateSubUI_HomeDomain(System.Action iResAction)
    {
        // Strictly chained steps: create and parent the sub-UI, request domain info, then the
        // lobby, then set the red dot, and call iResAction last.
        this.CreateSubUI<Alliance_SubUI_Domain>("Alliance_SubUI", iSubUI_Domain => {
            m_subUI_Domain = iSubUI_Domain;
            Utility.AddChild(iSubUI_Domain.gameObject, GetGO("Alliance_parent"), false);

            // 初始化聯盟資訊(-> 初始化聯盟成員資訊 -> 回呼外面 iResAction)
            m_subUI_Domain.Require_DomainInfo(true, () => {
                // 發送查看聯盟成員請求
                m_subUI_Domain.Require_AllianceLobby(() => {
                    m_subUI_Domain.SetSystemClickRedDot();
                    iResAction();
                });
            });
        });
    }


    // 設定功能結束時呼叫
    void OnCloseSetting()
    {
    }
    // 收到 Esc 時
    public override void OnEscKeyCalled()
    {
        OnCheckReturnBack();
    }
    // 要銷毀 UI 時
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        // Destroys the object directly, whereas CloseSystem goes through DesrtoyUIView_MySelf.
        Object.Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
        // Only the first argument is read, cast to AllianceModule.eState; an empty array or any
        // other state is ignored.
        if (0 < iObject.Length)
        {
            switch((AllianceModule.eState)iObject[0])
            {
                case AllianceModule.eState.BeKickOut: // 被踢出聯盟
                    // After a kick-out the home red dot is cleared, and the dialog's OK button
                    // closes the whole system.
                    RemoveSystemRedDot();
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                                                                              GetGameText(eGameText.DialogSentence.message_kick_out_alliance),
                                                                              this.CloseSystem);
                    break;
                case AllianceModule.eState.BeAgreedApply: // 被同意入會申請
                    // The OK button switches from the join page to the member home view.
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_system), 
                                                                              GetGameText(eGameText.DialogSentence.message_apply_alliance_be_agreed), 
                                                                              this.OnIntoHomeDomainFromJoinPage);
                    break;
                case AllianceModule.eState.HaveBox: // 收到獎勵箱
                    m_subUI_Domain.OnUpdateRedDotState();
                    break;
            }
        }
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        // Global settings are refreshed only while the domain exists and is on its first layer; on
        // the first-entry view or on a second-layer page this is skipped.
        if (m_subUI_Domain && false == m_subUI_Domain.IsOnSecondLayer())
        {
            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        }
    }


    private void OnLoading()
    {
        // Always paired with OffLoading, which is called from the completion callbacks below.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
    }
    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }

    private void Awake()
    {
        m_allianceNet = Singleton<AllianceNetWorkModule>.Ins;

        // 按鈕建立
        CreateHomeButton_AndAutoAddParent();
        // The return button's close event plays a sound and then takes the same path as Esc; the
        // info button opens the rule view.
        this.m_returnScript = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        m_returnScript.AddReturnBtnCloseEvent(this.OnClick_ReturnBack, "36_02");
        m_returnScript.AddInfoBtnEvent(this.OnClick_IntoSystemTutorial, "-1");

        // 預設值
        this.SetDefaultReturn();
    }

    void OnClick_ReturnBack()
    {
        PlaySE("02_ClickBack");
        OnCheckReturnBack();
    }
    void OnCheckReturnBack()
    {
        // With no domain yet, as on the first-entry view, this always closes the system.
        if (m_subUI_Domain && m_subUI_Domain.IsOnSecondLayer())
            m_subUI_Domain.SetToFirstLayer();
        else
            CloseSystem();
    }
    public void CloseSystem()
    {
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }
    void OnClick_IntoSystemTutorial()
    {
        PlaySE("01_ClickInto");
        OnLoading();

        // 顯示系統教學規則
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack("Global_MainUI_Rule", (Global_MainUI_Rule iUIView) =>
        {
            // Falls back to rule_alliance. For example, title_rank maps to rule_allianceRank,
            // while alliance or any unlisted title keeps the default.
            eGameText.GuideSentence eDescribtion = eGameText.GuideSentence.rule_alliance;
            if (m_eAllianceUI == eGameText.UIPhrase.AllianceUI.title_lobby)
                eDescribtion = eGameText.GuideSentence.rule_allianceLoby;
            else if (m_eAllianceUI == eGameText.UIPhrase.AllianceUI.title_rank)
                eDescribtion = eGameText.GuideSentence.rule_allianceRank;
            else if (m_eAllianceUI == eGameText.UIPhrase.AllianceUI.title_mine_pit)
                eDescribtion = eGameText.GuideSentence.rule_alliancePit;
            else if (m_eAllianceUI == eGameText.UIPhrase.AllianceUI.title_box)
                eDescribtion = eGameText.GuideSentence.rule_allianceBox;
            else if (m_eAllianceUI == eGameText.UIPhrase.AllianceUI.title_donate)
                eDescribtion = eGameText.GuideSentence.rule_allianceDonate;
            iUIView.ShowRuleView(GetGameText(eGameText.UIPhrase.AllianceUI.introdution_rule), GetGameText(eDescribtion));

            // Loading is hidden only after the rule view has been filled.
            OffLoading();
        });
    }

    // 按聯盟區域
    public void OnActiveRTCamera()
    {
        // Requires the domain sub-UI to have been created.
        m_subUI_Domain.OnActiveRTCamera();
    }

    public bool IsOwendAlliance()
    {
        return Singleton<AllianceModule>.Ins.IsJoinAlliance;
    }

    public void OnIntoHomeDomainFromJoinPage()
    {
        OnLoading();
        // Requires m_firstView, so this applies only when the screen was opened as a non-member.
        // The first view is destroyed only after the domain has finished its own chained loading.
        this.CreateSubUI_HomeDomain(() =>
        {
            Object.Destroy(m_firstView.gameObject);
            m_subUI_Domain.OnActiveRTCamera();
            OffLoading();
        });
    }



    public void SetReturnTxt(eGameText.UIPhrase.AllianceUI ieAllianceUI)
    {
        m_eAllianceUI = ieAllianceUI; 

        // 設定預設文字
        if (ieAllianceUI == eGameText.UIPhrase.AllianceUI.alliance)
            m_returnScript.SetReturnBtnTitleName(eSystemIDData.Alliance);
        else
            m_returnScript.SetReturnBtnTitleName(GetGameText(ieAllianceUI));
    }
    // 設定回到默認，聯盟
    public void SetDefaultReturn()
    {
        SetReturnTxt(eGameText.UIPhrase.AllianceUI.alliance);
    }



    // 移除聯盟系統 紅點
    public void RemoveSystemRedDot()
    {
        Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Alliance);
    }


    // 發送創立聯盟
    public void Require_CreateAlliance(AllianceNetWorkModule.CreateReq iCreateReq)
    {
        // Success enters the home domain. An error that the request reports as "already joined"
        // also enters it, so the player still reaches their alliance.
        iCreateReq.ResponseAction += OnIntoHomeDomainFromJoinPage;
        iCreateReq.ErrorResAction += iErr => {
            if (iCreateReq.IsErr_JoinedAlliance(iErr))
                OnIntoHomeDomainFromJoinPage();
        };
        m_allianceNet.Request_CreateAlliance(iCreateReq);
    }

    // 要求聯盟列表
    public void Require_CheckList_Alliacne(AllianceNetWorkModule.CheckListReq iAllianceListData)
    {
        m_allianceNet.Request_CheckList(iAllianceListData);
    }

    // 操作要求(聯盟)
    public void Require_AllianceOperation(AllianceNetWorkModule.OperateReq iOperateReq)
    {
        m_allianceNet.Request_Operation(iOperateReq);
    }
}
