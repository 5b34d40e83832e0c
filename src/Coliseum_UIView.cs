/*
 * Runs the coliseum menu, which has four entry buttons for world boss, PVP, WuDou PVP and Yimo
 * battle, and opens each mode's UI on the stack when its button is clicked. Awake collects the
 * buttons and their top parts. Start wires clicks, lock states and visibility, then asks the
 * server for the daily challenge counts. The count reply fills each button's count text, updates
 * the Yimo red dot and finishes the first load. SetRedDot decides the "new" labels and red points,
 * OnUpdateUI refreshes counts and dots when the screen becomes current again, and Update swaps the
 * Yimo count text for a countdown outside open time.
 */
using System;

using UnityEngine;

using UnityEngine.UI;

//競技場(PVP,PVE,JJC...)
public class Coliseum_UIView : MainUIBase
{
    #region Enum
    /// <summary>
    /// Each value is used as an index into m_BtnGroup and m_BtnGroup_Top, so the order must match
    /// the object names given to GetGOs in Awake: Btn01 is world boss, Btn02 PVP, Btn03 WuDou and
    /// Btn04 Yimo. None = -1 keeps the first real value at 0.
    /// </summary>
    private enum eColiseum_BtnGroup
    {
        None = -1,
        Btn_WorldBoss,
        Btn_PVP,
        Btn_WuDouPvP,
        Btn_Yimo,
    }
    #endregion

    #region Parameter

    /// <summary>
    /// Parallel to m_BtnGroup: the same index is the same mode, and Start hides or shows both
    /// together.
    /// </summary>
    GameObject[] m_BtnGroup_Top;
    GameObject[] m_BtnGroup;
    /// <summary>
    /// Set only when the WuDou UI is created from this screen and stays null until then;
    /// OnUIMessage uses it to forward red dot checks.
    /// </summary>
    WuDouPvP_MainUI m_system_WuDou;
    PvP_MainUI m_system_PvP;
    GameObject m_closeBtn;

    Text m_Yimo_Content_Text;
    /// <summary>
    /// The Yimo count text built from the last server reply, which Update restores during open
    /// time; it is null until the first reply.
    /// </summary>
    string m_Yimo_Context_String;
    #endregion

    #region  MainUIBase

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    /// <summary>
    /// Restores the home BGM, reapplies global settings for the UI type that was destroyed, then
    /// requests the counts again without the init flag, so the reply hides the loading view instead
    /// of calling UIInitEnd.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<SoundModule>.Ins.PlayBGM("HomeBGM");    //播放BGM

        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate, iDestroyUIClassType);
        GetColiseumStatus();
        SetRedDot();
    }

    /// <summary>
    /// Plays the back sound first, then destroys this view only in the dismiss callback, after
    /// OnUIDismiss has finished.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);

        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    /// <summary>
    /// Only a first argument of type eSystemIDData is handled, and only for PVP and WuDou; any
    /// other payload is ignored. The child UI is asked to recheck its own dots when it exists, and
    /// the button's red point is switched on without checking the red dot list. A later SetRedDot
    /// recomputes it and may switch it off.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        if (iObject.Length > 0)
        {
            if (iObject[0] is eSystemIDData)
            {
                eSystemIDData MessageXXX_ID = (eSystemIDData)iObject[0];

                if (MessageXXX_ID == eSystemIDData.PVP)
                {
                    // Unity's object-to-bool test is false both before the PVP UI was ever opened
                    // and after it has been destroyed.
                    if (m_system_PvP)
                    {
                        m_system_PvP.CheckRedDot();
                    }
                    GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_PVP].transform, "Global_RedPoint").SetActive(true);
                }
                else if (MessageXXX_ID == eSystemIDData.WuDouPVP)
                {
                    if (m_system_WuDou)
                    {
                        m_system_WuDou.OnCheckRedDot();
                    }
                    GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "Global_RedPoint").SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Destroys at once, without the dismiss step or sound that OnEscKeyCalled uses.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    #endregion
    #region  unity
    void Awake()
    {
        // The name order fixes the index-to-mode mapping that eColiseum_BtnGroup relies on
        // everywhere.
        m_BtnGroup = GetGOs("bounce_Btn01", "bounce_Btn02", "bounce_Btn03", "bounce_Btn04");
        //--for new text
        ExtendFunction.SetText(GetGO(m_BtnGroup[0].transform, "New_Text"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[0].transform, "New_Text1"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[1].transform, "New_Text"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[1].transform, "New_Text1"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[2].transform, "New_Text"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[2].transform, "New_Text1"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[3].transform, "New_Text"), eGameText.UIPhrase.Global.new_tip);
        ExtendFunction.SetText(GetGO(m_BtnGroup[3].transform, "New_Text1"), eGameText.UIPhrase.Global.new_tip);

        // Must list the same four buttons in the same order as m_BtnGroup, because both arrays are
        // indexed with the same enum.
        m_BtnGroup_Top = GetGOs("bounce_Btn01_Top", "bounce_Btn02_Top", "bounce_Btn03_Top", "bounce_Btn04_Top");
    }

    void Start()
    {
        // InitBtn attaches the BtnClickEvent components that it reads back a few lines later, and
        // SetRedDot needs the arrays filled in Awake.
        InitBtn();
        SetRedDot();

        // Each button must carry a LockSprite component; otherwise GetComponent returns null and
        // the call throws.
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_PVP].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.PVP);
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WorldBoss].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.WorldBoss);
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.WuDouPVP);
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].GetComponent<LockSprite>().SetLockStatus(eSystemIDData.YimoBattle);

        // The world boss entry is always hidden here, yet its texts and red point are still
        // updated later.
        m_BtnGroup_Top[(int)eColiseum_BtnGroup.Btn_WorldBoss].SetActive(false);
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WorldBoss].SetActive(false);

        // The project flags hide WuDou and Yimo entirely; the click handler checks the same flags
        // again.
        m_BtnGroup_Top[(int)eColiseum_BtnGroup.Btn_WuDouPvP].SetActive(RPS_ProjectSettings.is_WuDouPVP_enable);
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].SetActive(RPS_ProjectSettings.is_WuDouPVP_enable);

        m_BtnGroup_Top[(int)eColiseum_BtnGroup.Btn_Yimo].SetActive(RPS_ProjectSettings.is_YimoBattle_enable);
        m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].SetActive(RPS_ProjectSettings.is_YimoBattle_enable);

        // Passing true makes the count reply call UIInitEnd instead of Loading(false).
        GetColiseumStatus(true);
    }


    #endregion

    /// <summary>
    /// 取得本日競技場次數
    /// </summary>
    void GetColiseumStatus(bool iNeedInit = false)
    {
        // The reply callback ends this loading state: with UIInitEnd on the first load, or with
        // Loading(false) on a refresh.
        Singleton<LoadingViewModule>.Ins.Loading(true);

        // The WuDou lock and beta state uses only local data, so it is set before the request
        // instead of waiting for the reply.
        OnCheckWuDouPvPState();

        // All child lookups happen inside the callback, so they run only once the counts have
        // arrived.
        Singleton<WorldBossModule>.Ins.SyncColiseumCountPacket((iRes) =>
        {
            Text Btn_PVP_FighTip_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_PVP].transform, "Fight_content_Text").GetComponent<Text>();
            Text Btn_WB_FighTip_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WorldBoss].transform, "Fight_content_Text").GetComponent<Text>();
            Text Btn_Yimo_FighTip_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].transform, "Fight_content_Text").GetComponent<Text>();

            Text Btn_PVP_Count_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_PVP].transform, "Count_Text").GetComponent<Text>();
            Text Btn_WB_Count_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WorldBoss].transform, "Count_Text").GetComponent<Text>();
            Text Btn_Yimo_Count_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].transform, "Count_Text").GetComponent<Text>();
            // Index 2 is Btn_WuDouPvP. It is kept as a GameObject because its text is set through
            // ExtendFunction.SetText.
            GameObject Btn_WuDouPVP_Count_Text = GetGO(m_BtnGroup[2].transform, "Count_Text");

            // A missing Text component makes GetComponent return null, and the tip for that button
            // is then skipped.
            if (Btn_PVP_FighTip_Text != null)
            {
                Btn_PVP_FighTip_Text.gameObject.SetActive(true);
                Btn_PVP_FighTip_Text.text = GetGameText(eGameText.GuideSentence.Coliseum_PVP_Tip);
            }
            if (Btn_WB_FighTip_Text != null)
            {
                Btn_WB_FighTip_Text.gameObject.SetActive(true);
                Btn_WB_FighTip_Text.text = GetGameText(eGameText.GuideSentence.Coliseum_WB_Tip);
            }
            if (Btn_Yimo_FighTip_Text != null)
            {
                Btn_Yimo_FighTip_Text.gameObject.SetActive(true);
                Btn_Yimo_FighTip_Text.text = GetGameText(eGameText.GuideSentence.Coliseum_Yimo_Tip);
            }

            // Each count line nests three templates. For example, pvp_Count 3 is first put into
            // the green template, then the fraction template joins that coloured 3 with the
            // PVPFreeChallengeNum maximum, and the branches template joins the daily challenge
            // label with that fraction.
            string tFractionText = GetGameText(eGameText.UIPhrase.Global.fraction);
            string tRedText = GetGameText(eGameText.UIPhrase.TextColor.Red);
            string tTipGreenText = GetGameText(eGameText.UIPhrase.TextColor.TipeGreen);
            string tBranchesText = GetGameText(eGameText.UIPhrase.Global.Branches);

            string tDaliyChallength = GetGameText(eGameText.UIPhrase.PvPUI.daily_challenge);
            string tWorldBossChallength = GetGameText(eGameText.UIPhrase.WorldBoss.CanBattleCount);
            if (Btn_PVP_Count_Text != null)
            {
                string _DBG_CountColor = "";
                // Red is used only when zero challenges remain; any other count, including a
                // negative one, is shown in green.
                if (iRes.pvp_Count == 0)
                {
                    _DBG_CountColor = string.Format(tRedText, iRes.pvp_Count);
                }
                else
                {
                    _DBG_CountColor = string.Format(tTipGreenText, iRes.pvp_Count);
                }
                Btn_PVP_Count_Text.text = string.Format(tBranchesText, tDaliyChallength, string.Format(tFractionText, _DBG_CountColor, GetOtherSettingValue(eOtherSettings.PVPFreeChallengeNum)));
            }
            if (Btn_WB_Count_Text != null)
            {
                string _DBG_CountColor = "";
                if (iRes.wb_Count == 0)
                {
                    _DBG_CountColor = string.Format(tRedText, iRes.wb_Count);
                }
                else
                {
                    _DBG_CountColor = string.Format(tTipGreenText, iRes.wb_Count);
                }
                // The world boss maximum comes from WorldBossModule.maxTimes, while the WuDou and
                // Yimo maximums come from RPS_Const.
                Btn_WB_Count_Text.text = string.Format(tBranchesText, tWorldBossChallength, string.Format(tFractionText, _DBG_CountColor, Singleton<WorldBossModule>.Ins.maxTimes));
            }

            // Unity's implicit bool is false when the object is missing or destroyed, and then
            // this count text is left as it is.
            if (Btn_WuDouPVP_Count_Text)
            {
                string _DBG_CountColor = "";
                if (iRes.wudou_Count == 0)
                {
                    _DBG_CountColor = string.Format(tRedText, iRes.wudou_Count);
                }
                else
                {
                    _DBG_CountColor = string.Format(tTipGreenText, iRes.wudou_Count);
                }
                ExtendFunction.SetText(Btn_WuDouPVP_Count_Text, string.Format(tBranchesText, tDaliyChallength, string.Format(tFractionText, _DBG_CountColor, RPS_Const.WUDOU_CHALLENGE_COUNT)));
            }

            if (Btn_Yimo_Count_Text)
            {
                string _DBG_CountColor = "";
                if (iRes.yimo_Count == 0)
                {
                    _DBG_CountColor = string.Format(tRedText, iRes.yimo_Count);
                }
                else
                {
                    _DBG_CountColor = string.Format(tTipGreenText, iRes.yimo_Count);
                }
                Btn_Yimo_Count_Text.text = string.Format(tBranchesText, tDaliyChallength, string.Format(tFractionText, _DBG_CountColor, RPS_Const.YIMO_CHALLENGE_COUNT));

                // Cached so that Update can put the count back after it has shown the countdown.
                m_Yimo_Context_String = Btn_Yimo_Count_Text.text;

                // The Yimo red dot is added only when challenges remain, the system is open and it
                // is open time; in every other case it is removed. SetRedDot then redraws so the
                // change is visible, which happens only when the Yimo count text exists.
                if (iRes.yimo_Count > 0 &&
                    Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.YimoBattle, false) &&
                    Singleton<YimoBattleModule>.Ins.IsOpenTime())
                {
                    Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.YimoBattle);
                }
                else
                {
                    Singleton<RedDotModule>.Ins.RemoveColiseumPageRedDot(eSystemIDData.YimoBattle);
                }

                SetRedDot();
            }

            if (iNeedInit)
            {
                UIInitEnd();
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        });
    }

    /// <summary>
    /// Shows the beta label according to RPS_Const.WUDOU_ISBETA. A server-side lock shows the lock
    /// sprite and the closed-system text; otherwise the WuDou tip text is shown.
    /// </summary>
    void OnCheckWuDouPvPState()
    {
        GameObject iWuDouTip = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "Beta_Text");
        ExtendFunction.SetText(iWuDouTip, eGameText.UIPhrase.WuDouPvPUI.tip_beta);
        iWuDouTip.SetActive(RPS_Const.WUDOU_ISBETA);

        bool check;
        if (Singleton<SystemOpenModule>.Ins.IsDirectLockByServer(eSystemIDData.WuDouPVP, out check))
        {
            GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "LockSprite").SetActive(true);
            GameObject Sub = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "LvOpen_Text");
            Sub.SetActive(true);
            ExtendFunction.SetText(Sub, eGameText.UIPhrase.WuDouPvPUI.close_system);
        }
        else
        {
            GameObject Sub = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "Fight_content_Text");
            Sub.SetActive(true);
            ExtendFunction.SetText(Sub, eGameText.GuideSentence.Coliseum_WuDouPVP_Tip);
        }
    }

    /// <summary>
    /// Runs once from Start. Each button's index is cast to eColiseum_BtnGroup as its click value,
    /// so the array order decides which mode a click opens. InputID strings are set on the first
    /// three buttons only.
    /// </summary>
    void InitBtn()
    {
        for (int i = 0; i < m_BtnGroup.Length; i++)
        {
            m_BtnGroup[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj((eColiseum_BtnGroup)i, OnBtnClick, "-1");
        }

        // The return button closes this screen through OnClick_LeaveArean, with its own InputID
        // string.
        m_closeBtn = CreateReturnButton_AndAutoAddParent();
        m_closeBtn.AddComponent<ReturnBtnScript>();
        m_closeBtn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Coliseum);
        m_closeBtn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnClick_LeaveArean, "09_03");

        m_BtnGroup[0].GetComponent<BtnClickEvent>().InputID = "09_01";
        m_BtnGroup[1].GetComponent<BtnClickEvent>().InputID = "09_02";
        m_BtnGroup[2].GetComponent<BtnClickEvent>().InputID = "35_01";
    }

    /// <summary>
    /// Every case plays its entry sound before checking whether the system is open, so a locked
    /// mode plays the sound and then does nothing more here.
    /// </summary>
    private void OnBtnClick(bool iBtnStatus, eColiseum_BtnGroup iEnumOnBtnClick)
    {
        switch (iEnumOnBtnClick)
        {
            case eColiseum_BtnGroup.Btn_WorldBoss:

                PlaySE("01_ClickInto");

                if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.WorldBoss))
                {
                    // Loading is switched on before the UI is created and off in the creation
                    // callback.
                    Singleton<LoadingViewModule>.Ins.Loading(true);

                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WorldBoss_UIView_CBT2>("WorldFight_Main_OB", (iUIView) =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false);

                        Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.WorldBoss, eHaveState.HaveOpen);
                        // When the player returns from the world boss UI, SetRedDot runs so the
                        // cleared "new" state is redrawn.
                        iUIView.SetReturnBtnCommand(SetRedDot);
                    });
                }
                break;
            case eColiseum_BtnGroup.Btn_PVP:

                PlaySE("58_EenterPVP");

                if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.PVP))
                {
                    Singleton<LoadingViewModule>.Ins.Loading(true);

                    // The response handler is attached before the request is sent, so the PVP UI
                    // is created only after the home info has arrived.
                    PvPNetWorkModule.PvP_HomeRequest _homeInfoRequest = new PvPNetWorkModule.PvP_HomeRequest();
                    _homeInfoRequest.ResponseAction += () =>
                    {
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<PvP_MainUI>("PVP_MainUI", (PvP_MainUI iPvP_UIView) =>
                        {
                            // Kept so that OnUIMessage can forward PVP red dot checks to the open
                            // UI.
                            m_system_PvP = iPvP_UIView;
                            Singleton<SoundModule>.Ins.PlayBGM("Chapter");    //播放BGM
                            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger((int)eTeachingPoint.Trigger_Battle_PVP, null, false);
                            Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.PVP, eHaveState.HaveOpen);
                            // Loading stays on until the PVP UI has taken the home data and called
                            // back.
                            iPvP_UIView.SetHomeInfoData(_homeInfoRequest.HomeInfo, () => { Singleton<LoadingViewModule>.Ins.Loading(false); });

                            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iPvP_UIView, eSettingState.OnStart);
                        });
                    };
                    Singleton<PvPNetWorkModule>.Ins.RequestPvPHomepageInfo(_homeInfoRequest);
                }
                break;
            case eColiseum_BtnGroup.Btn_WuDouPvP:

                PlaySE("57_EenterWuDou");

                // Requires both the system to be open and the project flag. Unlike PVP, loading is
                // switched on only after the homepage reply has arrived.
                if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.WuDouPVP) && RPS_ProjectSettings.is_WuDouPVP_enable)
                {
                    Singleton<WuDouPvPNetWorkModule>.Ins.Request_WuDouHomepage(() =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(true);
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WuDouPvP_MainUI>("WuDouPVP_MainUI", (WuDouPvP_MainUI iWuDou_UIView) =>
                        {
                            m_system_WuDou = iWuDou_UIView;
                            Singleton<SoundModule>.Ins.PlayBGM("B-Fight2");    //播放BGM
                            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger((int)eTeachingPoint.Trigger_Battle_WuDou, null, false);
                            Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iWuDou_UIView, eSettingState.OnStart);
                            Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.WuDouPVP, eHaveState.HaveOpen);
                            Singleton<LoadingViewModule>.Ins.Loading(false);
                        });
                    });
                }
                break;
            case eColiseum_BtnGroup.Btn_Yimo:

                PlaySE("59_EenterYimo");

                if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.YimoBattle))
                {
                    // Outside open time, or when the project flag is off, a hint is shown and
                    // break leaves the switch before any loading starts.
                    if (!Singleton<YimoBattleModule>.Ins.IsOpenTime() || !RPS_ProjectSettings.is_YimoBattle_enable)
                    {
                        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.Yimo.not_open_time));
                        break;
                    }

                    Singleton<LoadingViewModule>.Ins.Loading(true);

                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Yimo_MainUI>("Yimo_Main", (iYimoUI) =>
                    {
                        Singleton<SoundModule>.Ins.PlayBGM("Boss-Fight1");    //播放BGM
                        Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger((int)eTeachingPoint.Trigger_Battle_Yimo, null, false);
                        Singleton<RedDotModule>.Ins.SetSystemBtnNewState(eSystemIDData.YimoBattle, eHaveState.HaveOpen);
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    });
                }
                break;
            default:
                break;
        }
    }

    private void OnClick_LeaveArean()
    {
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// 設定跳紅點
    /// </summary>
    void SetRedDot()
    {
        // Rebuilt from scratch on each call. All red points are switched off, then switched on for
        // each list entry whose systemId matches a button and whose system is open, and finally a
        // visible "new" label hides its button's red point. For example, PVP in the list and PVP
        // new state true gives red point on in the loop, then off.
        GameObject m_WB_NewText = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WorldBoss].transform, "NewText");
        GameObject m_Pvp_NewText = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_PVP].transform, "NewText");
        GameObject m_WuDouPvP_NewText = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "NewText");
        GameObject m_Yimo_NewText = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].transform, "NewText");

        ExtendFunction.SetText(m_WB_NewText, eGameText.UIPhrase.Stage.tip_new);
        ExtendFunction.SetText(m_Pvp_NewText, eGameText.UIPhrase.Stage.tip_new);

        m_WB_NewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.WorldBoss));
        m_Pvp_NewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.PVP));
        m_WuDouPvP_NewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.WuDouPVP));
        m_Yimo_NewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.YimoBattle));

        GameObject WB_RedPoint = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WorldBoss].transform, "Global_RedPoint");
        GameObject PVP_RedPoint = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_PVP].transform, "Global_RedPoint");
        GameObject WuDouPvP_RedPoint = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_WuDouPvP].transform, "Global_RedPoint");
        GameObject Yimo_RedPoint = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].transform, "Global_RedPoint");

        // Resetting first clears any point whose entry has left the list, including points
        // switched on directly by OnUIMessage.
        WB_RedPoint.SetActive(false);
        PVP_RedPoint.SetActive(false);
        WuDouPvP_RedPoint.SetActive(false);
        Yimo_RedPoint.SetActive(false);

        // Entries with other systemId values are ignored. A duplicate entry sets the same result
        // again, so only the last matching entry decides.
        foreach (com.teldatia.game.protobuf.RedDotHomePageClass eachdata in Singleton<RedDotModule>.Ins.coliseumPageRedDotList)
        {
            if (eachdata.systemId == 21)
            {
                if (!Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.WorldBoss, false))
                {
                    WB_RedPoint.SetActive(false);
                }
                else
                {
                    WB_RedPoint.SetActive(true);
                }
            }
            if (eachdata.systemId == 22)
            {
                if (!Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.PVP, false))
                {
                    PVP_RedPoint.SetActive(false);
                }
                else
                {
                    PVP_RedPoint.SetActive(true);
                }
            }
            if (eachdata.systemId == 48)
            {
                if (!Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.WuDouPVP, false))
                {
                    WuDouPvP_RedPoint.SetActive(false);
                }
                else
                {
                    WuDouPvP_RedPoint.SetActive(true);
                }
            }
            if (eachdata.systemId == 51)
            {
                // Yimo also needs open time, the same rule GetColiseumStatus uses when it adds or
                // removes the Yimo dot.
                if (!Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.YimoBattle, false) ||
                    !Singleton<YimoBattleModule>.Ins.IsOpenTime())
                {
                    Yimo_RedPoint.SetActive(false);
                }
                else
                {
                    Yimo_RedPoint.SetActive(true);
                }
            }
        }

        // The "new" label takes priority, so a button never shows both marks at once.
        if (m_WB_NewText.activeSelf)
        {
            WB_RedPoint.SetActive(false);
        }

        if (m_Pvp_NewText.activeSelf)
        {
            PVP_RedPoint.SetActive(false);
        }

        if (m_WuDouPvP_NewText.activeSelf)
        {
            WuDouPvP_RedPoint.SetActive(false);
        }

        if (m_Yimo_NewText.activeSelf)
        {
            Yimo_RedPoint.SetActive(false);
        }
    }

    /// <summary>
    /// Every frame, the Yimo count text shows the cached count during open time and the countdown
    /// otherwise.
    /// </summary>
    private void Update()
    {
        // Looked up once and then cached, because this runs every frame.
        if (m_Yimo_Content_Text == null)
        {
            m_Yimo_Content_Text = GetGO(m_BtnGroup[(int)eColiseum_BtnGroup.Btn_Yimo].transform, "Count_Text").GetComponent<Text>();
        }

        if (Singleton<YimoBattleModule>.Ins.IsOpenTime())
        {
            // Writes only on a change, so an unchanged text is not reassigned each frame.
            if (m_Yimo_Content_Text.text != m_Yimo_Context_String)
            {
                m_Yimo_Content_Text.text = m_Yimo_Context_String;
            }
        }
        else
        {
            // The countdown text is taken each frame, and the open_count_down prefix is placed
            // before it when written.
            string tTimeString = Singleton<YimoBattleModule>.Ins.GetNowCountDownTime();
            if (m_Yimo_Content_Text.text != tTimeString)
            {
                m_Yimo_Content_Text.text = GetGameText(eGameText.UIPhrase.Yimo.open_count_down) + tTimeString;
            }
        }
    }
}
