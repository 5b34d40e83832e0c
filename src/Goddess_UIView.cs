/*
 * Runs the goddess screen. Awake hides the home hero, shows the goddess stage, looks up UI
 * children by name into arrays indexed by the enums, builds the goddess icon scroll, and fills the
 * buff, unlock and status panels for the goddess in use before loading her model. Clicking an icon
 * switches what is shown; the change and summon buttons call the network module and then refresh
 * the icons and the unlock panel. Feeding stones snapshots level and exp, blocks the feed buttons
 * and replays the gains through GoddessExpUpShow, which unblocks them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UISpace;
using UnityEngine.UI;

public class Goddess_UIView : MainUIBase
{
    /// <summary>
    /// Each name is turned into an Animator state name with ToString in GoddessExpUpAnimation, so
    /// it has to match a state on the goddess model; Standby is not used that way, since that
    /// method uses the literal "StandbyNormal" in its place.
    /// </summary>
    enum eGodAni
    {
        Standby,

        Dance,

        Pray,

        Smile,

        Watering,

        Shy,

        Happy,

        Talk
    }

    /// <summary>
    /// Values index GoddessUI and pair by position with the names in sGoddessUI, so an entry added
    /// or moved here must be added or moved there too.
    /// </summary>
    enum eGoddessUI
    {
        Btn_close,

        G_State,

        G_Info,

        G_Drag,

        G_Liberate,

        Btn_change,

        G_Main_Liberate,

        LevelBtns,

        LevelFull,

        DragPad,

        LvUpEffect
    }

    private GameObject[] GoddessUI;

    /// <summary>
    /// Child names resolved under this view's own transform into GoddessUI.
    /// </summary>
    string[] sGoddessUI =
    {
        "Btn_Return",
        "Club_Info",
        "Bg_Ability",
        "Goddess_drag",
        "Bg_liberateinfo",
        "Btn_change",
        "Goddess_liberate",
        "Club_LevelBtn",
        "Club_Levelfull",
        "DragPad",
        "Club_Particle"
    };

    /// <summary>
    /// Values index Status, whose objects Awake looks up only beneath the G_State panel; the order
    /// must match sStatus.
    /// </summary>
    enum eStatus
    {
        LV_Title,

        LV_Text,

        Status_Title,

        SpiritBar,

        BarText,

        SpiritTipText,

        Btn_Dedicate,

        Btn_One_Tip,

        Btn_AutoDedicate,

        Btn_Allin_Tip,

        StateTitle,

        StateText,

        Btn_Refresh,

        Allin_Tip_number
    }

    private GameObject[] Status;

    string[] sStatus =
    {
        "Text_Lv",
        "Text_LvNumber",
        "TextTitle",
        "Img_Mask",
        "Bar_Text",
        "Text_lvtip",
        "Btn_One",
        "Text_One",
        "Btn_Allin",
        "Text_Allin",
        "Img_StatusTitle",
        "Text_status",
        "Btn_Update",
        "Text_Allin_number"
    };

    /// <summary>
    /// MAX is the count of real entries and bounds the hide loops; the first four values are buff
    /// name texts and the next four the matching value texts, which SplitObjs copies into Info_Text
    /// and Info_Value by range.
    /// </summary>
    enum eInfo
    {
        Buff1Text,

        Buff2Text,

        Buff3Text,

        Buff4Text,

        Buff1Value,

        Buff2Value,

        Buff3Value,

        Buff4Value,

        MAX
    }

    private GameObject[] Info;

    string[] sInfo =
    {
        "Text_buff_01",
        "Text_buff_02",
        "Text_buff_03",
        "Text_buff_04",
        "Text_buff_01_numbers",
        "Text_buff_02_numbers",
        "Text_buff_03_numbers",
        "Text_buff_04_numbers"
    };

    /// <summary>
    /// Looked up from the view root rather than a panel. SplitObjs relies on the ranges being
    /// contiguous: done1 to done4 are the condition check marks, done1_Text to done4_Text their
    /// texts, and Btn_Summon - 1 is the last text.
    /// </summary>
    enum eliberate
    {
        LiberateInfo,

        done1,

        done2,

        done3,

        done4,

        done1_Text,

        done2_Text,

        done3_Text,

        done4_Text,

        Btn_Summon
    }

    private GameObject[] liberate;

    string[] sliberate =
    {
        "Bg_liberateinfo",
        "Image_done01",
        "Image_done02",
        "Image_done03",
        "Image_done04",
        "Text_target01",
        "Text_target02",
        "Text_target03",
        "Text_target04",
        "Btn_liberate"
    };

    /// <summary>
    /// Goddess stage found under the scene's StartBattle object; Awake switches it on and
    /// OnClearModel switches it off.
    /// </summary>
    private GameObject m_goddess_hero;

    private GameObject m_goddess_model_root;

    /// <summary>
    /// Hero of the home background scene, hidden in Awake and shown again when the view closes
    /// through OnEscKeyCalled.
    /// </summary>
    private GameObject m_home_hero;

    private List<GameObject> m_GoddessModel = new List<GameObject>();

    private Transform m_GoddessContent;

    /// <summary>
    /// Format strings for the three unlock conditions, filled in SetGoddessLiberate with the
    /// goddess level, the player level and the stage name.
    /// </summary>
    private string GoddessUnlockCon1;

    private string GoddessUnlockCon2;

    private string GoddessUnlockCon3;

    /// <summary>
    /// Goddess whose buffs and unlock panel are on screen; SetGoddessBuff sets it, and the feed
    /// flow reuses it to refresh the panels after a level-up.
    /// </summary>
    private Goddess m_GoddessBeSelected;

    /// <summary>
    /// Lets the GetGoddessExp callback in Awake run UIInitEnd and move the content only the first
    /// time it fires.
    /// </summary>
    bool isFirstInitEnd = true;

    List<GoddessBufferData> _Buff;

    private List<GameObject> Info_Text = new List<GameObject>();

    private List<GameObject> Info_Value = new List<GameObject>();

    /// <summary>
    /// Check marks and condition texts split from liberate by SplitObjs; index 0 is the goddess
    /// level, 1 the player level and 2 the stage condition.
    /// </summary>
    private List<GameObject> liberate_hook = new List<GameObject>();

    private List<GameObject> liberate_Text = new List<GameObject>();

    private List<GameObject> m_GoddessObj = new List<GameObject>();

    /// <summary>
    /// Level and exp snapshot taken in OnGoddessSpritStoneFeed before the request, so
    /// GoddessExpUpShow can replay the gains from where the bar stood.
    /// </summary>
    private int m_OldGoddessExp;

    private int m_OldGoddessLv;

    private int m_OldGoddessCurrExp;

    private int m_OldGoddessReqExp;

    public override void OnCreateUISend(params object[] iObjects)
    {
    }

    /// <summary>
    /// Only destroys this view; the model, the goddess stage and the home hero are left as they
    /// are, unlike OnEscKeyCalled.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
    }

    /// <summary>
    /// Runs for the Esc key and for the close button bound in Awake. The model is removed and the
    /// home hero restored before the dismiss starts; the view is destroyed only in the dismiss
    /// callback.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnClearModel();
        if (m_home_hero != null)
        {
            m_home_hero.SetActive(true);
        }
        OnUIDismiss(() => DesrtoyUIView_MySelf());
    }

    /// <summary>
    /// Destroys every loaded model; the goddess stage is hidden only when at least one model had
    /// been loaded.
    /// </summary>
    private void OnClearModel()
    {
        if (m_GoddessModel.Count != 0)
        {
            foreach (var models in m_GoddessModel)
            {
                Destroy(models);
            }
            if (m_goddess_hero != null)
            {
                m_goddess_hero.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The prefab module creates the model and hands it to the callback, so the coroutine itself
    /// only yields one frame. Each callback first destroys whatever model is present, so when loads
    /// overlap, the last callback to arrive decides which goddess is shown.
    /// </summary>
    IEnumerator setGoddess3DModel(string _iGoddessModel)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_iGoddessModel, (_GO) =>
        {
            foreach (var models in m_GoddessModel)
            {
                Destroy(models);
            }
            m_GoddessModel.Clear();

            // The list holds only the goddess on screen; index 0 is her model.
            m_GoddessModel.Add(_GO);
            Utility.AddChild(_GO, m_goddess_model_root, false);

            // DragPad gets a rotate component on the first load only; later loads retarget that
            // same component to the new model with the same 10f value.
            if (GoddessUI[(int)eGoddessUI.DragPad].GetComponent<ModelRotateComponent>() == null)
            {
                GoddessUI[(int)eGoddessUI.DragPad].AddComponent<ModelRotateComponent>().SetRotateModel(_GO, 10f);
            }
            else
            {
                GoddessUI[(int)eGoddessUI.DragPad].GetComponent<ModelRotateComponent>().SetRotateModel(_GO, 10f);
            }
        }, false);

        yield return null;
    }


    /// <summary>
    /// Order matters: the name lookups must finish before SplitObjs, and SplitObjs before the buff
    /// and unlock panels are filled, since those read the lists it builds. The exp request goes out
    /// first, and its callback reads m_GoddessContent, which is only assigned further down in this
    /// method.
    /// </summary>
    void Awake()
    {
        Singleton<GoddessNetWorkModule>.Ins.GetGoddessExp(() =>
        {
            if (isFirstInitEnd)
            {


                UIInitEnd();

                m_GoddessContent.localPosition = new Vector3(999f, m_GoddessContent.localPosition.y, m_GoddessContent.localPosition.z);
                isFirstInitEnd = false;
            }

        });
        m_GoddessBeSelected = Singleton<GoddessModule>.Ins.GetGoddessInUse();
        GoddessUI = GetGOs(this.transform, sGoddessUI);
        Status = GetGOs(GoddessUI[(int)eGoddessUI.G_State].transform, sStatus);
        Info = GetGOs(GoddessUI[(int)eGoddessUI.G_Info].transform, sInfo);
        liberate = GetGOs(this.transform, sliberate);

        GoddessUnlockCon1 = GetGameText(eGameText.UIPhrase.GoddessUI.goddess_lv);
        GoddessUnlockCon2 = GetGameText(eGameText.UIPhrase.GoddessUI.palyer_lv);
        GoddessUnlockCon3 = GetGameText(eGameText.UIPhrase.GoddessUI.taskprogress);

        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);

        // The scene must contain a StartBattle object holding goddess_hero, and the home
        // background must hold home_hero, since the next lines use both results directly.
        StartBattle _SB = GameObject.FindObjectOfType<StartBattle>();
        m_goddess_hero = GetGO(_SB.transform, "goddess_hero");
        m_home_hero = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "home_hero");
        m_home_hero.SetActive(false);
        m_goddess_hero.SetActive(true);
        m_goddess_model_root = GetGO(m_goddess_hero.transform, "hero_01");
        m_GoddessContent = GetGO(GoddessUI[(int)eGoddessUI.G_Drag].transform, "content").transform;
        GoddessUI[(int)eGoddessUI.Btn_close].AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
        OnScrollGen();
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);

        GoddessUI[(int)eGoddessUI.G_Main_Liberate].SetActive(true);
        // These buttons get click components with no handler yet; SetStatus and SetGoddessLiberate
        // bind the handlers later.
        Status[(int)eStatus.Btn_Refresh].AddComponent<BtnClickEvent>();
        liberate[(int)eliberate.Btn_Summon].AddComponent<BtnClickEvent>();
        GoddessUI[(int)eGoddessUI.Btn_change].AddComponent<BtnClickEvent>();
        Status[(int)eStatus.Btn_Dedicate].AddComponent<BtnClickEvent>();
        Status[(int)eStatus.Btn_AutoDedicate].AddComponent<BtnClickEvent>();
        GoddessUI[(int)eGoddessUI.LvUpEffect].SetActive(false);
        GetGO(liberate[(int)eliberate.Btn_Summon].transform, "Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.GoddessUI.unlock_goddess);
        GetGO(GoddessUI[(int)eGoddessUI.Btn_change].transform, "Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.GoddessUI.change_goddess);
        SplitObjs();
        SetGoddessBuff(Singleton<GoddessModule>.Ins.GetGoddessInUse());
        SetGoddessLiberate(Singleton<GoddessModule>.Ins.GetGoddessInUse());
        SetStatus();
        StartCoroutine(setGoddess3DModel(Singleton<GoddessModule>.Ins.GetGoddessInUse().GoddessDataSetting.goddesssPic));
    }

    /// <summary>
    /// Hides the eight Info objects and the eight condition objects (done1 through done4_Text),
    /// then splits them by enum range: Info 0-3 and 4-7, liberate 1-4 and 5-8. The lists are only
    /// appended to, and Awake calls this once.
    /// </summary>
    private void SplitObjs()
    {
        for (int i = 0; i < (int)eInfo.MAX; i++)
        {
            Info[i].SetActive(false);
        }

        for (int i = (int)eInfo.Buff1Text; i <= (int)eInfo.Buff4Text; i++)
        {
            Info_Text.Add(Info[i]);
        }

        for (int i = (int)eInfo.Buff1Value; i <= (int)eInfo.MAX - 1; i++)
        {
            Info_Value.Add(Info[i]);
        }

        for (int i = (int)eliberate.done1; i <= (int)eliberate.Btn_Summon - 1; i++)
        {
            liberate[i].SetActive(false);
        }

        for (int i = (int)eliberate.done1; i <= (int)eliberate.done4; i++)
        {
            liberate_hook.Add(liberate[i]);
        }

        for (int i = (int)eliberate.done1_Text; i <= (int)eliberate.Btn_Summon - 1; i++)
        {
            liberate_Text.Add(liberate[i]);
        }
    }

    /// <summary>
    /// Destroys any icons already listed, then requests one icon per goddess. Each icon is set up
    /// in its creation callback: placed in the content, given a GoddessDataIcon, marked selected
    /// when that goddess is in use, and bound to OnGoddessClick with itself as the argument.
    /// </summary>
    private void OnScrollGen()
    {
        if (m_GoddessObj.Count != 0)
        {
            foreach (var objs in m_GoddessObj)
            {
                Destroy(objs);
            }
        }

        List<Goddess> _GodList = Singleton<GoddessModule>.Ins.GetAllGoddess();
        foreach (var god in _GodList)
        {
            CreateSimplePrefab_withCustomObj<Goddess>("GoddessDataIcon_new", god, (_GO, outi) =>
            {
                Utility.AddChild(_GO, GetGO(GoddessUI[(int)eGoddessUI.G_Drag].transform, "content"), false);
                _GO.SetActive(true);
                _GO.AddComponent<GoddessDataIcon>().SetGoddessData(outi);
                if (outi.goddessState == eGoddessState.useing)
                {
                    _GO.GetComponent<GoddessDataIcon>().selected = true;
                }
                _GO.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<GameObject>(_GO, OnGoddessClick);
                m_GoddessObj.Add(_GO);
            });
        }
    }

    /// <summary>
    /// change: every in-use marker is switched off, then only the icon whose goddessID matches gets
    /// it back. summon: only the matching icon's lock is hidden. Any other action type leaves the
    /// icons unchanged.
    /// </summary>
    private void UpdateScroll(Goddess igod, eGoddessActionType iAT)
    {
        if (iAT == eGoddessActionType.change)
        {
            foreach (GameObject scrollgod in m_GoddessObj)
            {
                if (scrollgod.GetComponent<GoddessDataIcon>().m_inUse.activeSelf)
                {
                    scrollgod.GetComponent<GoddessDataIcon>().m_inUse.SetActive(false);
                }
                if (scrollgod.GetComponent<GoddessDataIcon>().GetGoddessData().goddessID == igod.goddessID)
                {
                    scrollgod.GetComponent<GoddessDataIcon>().m_inUse.SetActive(true);
                }
            }
        }
        else if (iAT == eGoddessActionType.summon)
        {
            foreach (GameObject scrollgod in m_GoddessObj)
            {
                if (scrollgod.GetComponent<GoddessDataIcon>().GetGoddessData().goddessID == igod.goddessID)
                {
                    scrollgod.GetComponent<GoddessDataIcon>().m_lock.SetActive(false);
                }
            }
        }
    }



    /// <summary>
    /// Only changes what is shown: the clicked icon becomes the single selected one, and the buff
    /// panel, unlock panel and model follow its goddess.
    /// </summary>
    private void OnGoddessClick(bool ib, GameObject iGo)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", "");
        foreach (GameObject scrollgod in m_GoddessObj)
        {
            scrollgod.GetComponent<GoddessDataIcon>().selected = false;
        }

        iGo.GetComponent<GoddessDataIcon>().selected = true;
        SetGoddessBuff(iGo.GetComponent<GoddessDataIcon>().GetGoddessData());
        SetGoddessLiberate(iGo.GetComponent<GoddessDataIcon>().GetGoddessData());
        StartCoroutine(setGoddess3DModel(iGo.GetComponent<GoddessDataIcon>().GetGoddessData().GoddessDataSetting.goddesssPic));
    }

    /// <summary>
    /// Records the goddess as selected, hides all eight lines, then shows one name/value pair per
    /// buff, so a goddess can have at most four. The value is (baseValue + growthValue × GoddessLV)
    /// / 100 plus a percent sign, using the module's single goddess level: base 125, growth 10,
    /// level 3 gives 155 / 100 = 1.55%.
    /// </summary>
    void SetGoddessBuff(Goddess iGod)
    {
        m_GoddessBeSelected = iGod;
        for (int i = 0; i < (int)eInfo.MAX; i++)
        {
            Info[i].SetActive(false);
        }

        _Buff = iGod.GoddessDataSetting.GetGoddessBuff();
        for (int i = 0; i < _Buff.Count; i++)
        {
            Info_Text[i].SetActive(true);
            Info_Text[i].GetComponent<Text>().text = _Buff[i].properityID.name;

            Info_Value[i].SetActive(true);
            Info_Value[i].GetComponent<Text>().text = (_Buff[i].baseValue + _Buff[i].growthValue * Singleton<GoddessModule>.Ins.GoddessLV) / 100.0f + "%";
        }

        _Buff.Clear();
    }

    /// <summary>
    /// Picks the layout from goddessState. In use: the unlock panel, change and summon buttons are
    /// hidden. Unlocked: only the change button shows, bound to this goddess. Locked: the summon
    /// button and condition panel show; each condition with a requirement shows its text, and its
    /// mark only when met, e.g. unlockgoddessLv 3 with GoddessLV 5 shows mark 0. A zero requirement
    /// or no stage leaves that mark hidden. Any other state changes nothing.
    /// </summary>
    void SetGoddessLiberate(Goddess iGod)
    {
        if (iGod.goddessState == eGoddessState.useing)
        {
            GoddessUI[(int)eGoddessUI.G_Liberate].SetActive(false);
            GoddessUI[(int)eGoddessUI.Btn_change].SetActive(false);
            liberate[(int)eliberate.Btn_Summon].SetActive(false);
        }

        else if (iGod.goddessState == eGoddessState.unlock)
        {
            liberate[(int)eliberate.Btn_Summon].SetActive(false);
            liberate[(int)eliberate.LiberateInfo].SetActive(false);
            GoddessUI[(int)eGoddessUI.Btn_change].SetActive(true);
            GoddessUI[(int)eGoddessUI.Btn_change].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<Goddess>(iGod, OnGoddessChangeClick);
        }

        else if (iGod.goddessState == eGoddessState.locked)
        {
            liberate[(int)eliberate.Btn_Summon].SetActive(true);
            liberate[(int)eliberate.LiberateInfo].SetActive(true);
            GoddessUI[(int)eGoddessUI.Btn_change].SetActive(false);
            liberate_Text[0].GetComponent<Text>().text = string.Format(GoddessUnlockCon1, iGod.GoddessDataSetting.unlockgoddessLv);
            liberate_Text[1].GetComponent<Text>().text = string.Format(GoddessUnlockCon2, iGod.GoddessDataSetting.unlockPlayerLv);

            if (iGod.GoddessDataSetting.unlockStage != null)
            {
                string _tmpStageName = iGod.GoddessDataSetting.unlockStage.areaID.areaName + iGod.GoddessDataSetting.unlockStage.sectionName;
                liberate_Text[2].GetComponent<Text>().text = string.Format(GoddessUnlockCon3, _tmpStageName);
            }

            for (int i = 0; i < liberate_hook.Count; i++)
            {
                liberate_hook[i].SetActive(false);
            }

            if (iGod.GoddessDataSetting.unlockgoddessLv > 0)
            {
                liberate_Text[0].SetActive(true);
                if (iGod.GoddessDataSetting.unlockgoddessLv <= Singleton<GoddessModule>.Ins.GoddessLV)
                {
                    liberate_hook[0].SetActive(true);
                }
            }

            if (iGod.GoddessDataSetting.unlockPlayerLv > 0)
            {
                liberate_Text[1].SetActive(true);
                if (iGod.GoddessDataSetting.unlockPlayerLv <= Singleton<PlayerModule>.Ins.lv)
                {
                    liberate_hook[1].SetActive(true);
                }
            }

            if (iGod.GoddessDataSetting.unlockStage != null)
            {
                liberate_Text[2].SetActive(true);
                // The stage condition is checked asynchronously, so its mark is set when the reply
                // arrives.
                Singleton<StageModule>.Ins.SyncSectionIsFinish(iGod.GoddessDataSetting.unlockStage.sectionID, (outbool) =>
                {
                    liberate_hook[2].SetActive(outbool);
                });
            }

            liberate[(int)eliberate.Btn_Summon].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<Goddess>(iGod, OnGoddessSummonClick);
        }
    }

    /// <summary>
    /// Sends a change request for this goddess; on reply, the in-use markers and the unlock panel
    /// are refreshed and the loading indicator is turned off.
    /// </summary>
    void OnGoddessChangeClick(bool ibtnState, Goddess iGod)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", "");
        Singleton<GoddessNetWorkModule>.Ins.GoddessSummon(eGoddessActionType.change, iGod, () =>
        {
            UpdateScroll(iGod, eGoddessActionType.change);
            SetGoddessLiberate(iGod);
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }

    /// <summary>
    /// Checks the goddess-level and player-level requirements locally before asking the server; the
    /// stage condition is not checked here. A failed check shows a dialog and turns the loading
    /// indicator off.
    /// </summary>
    private void OnGoddessSummonClick(bool iBtnState, Goddess iGod)
    {
        GoddessUI[(int)eGoddessUI.LvUpEffect].SetActive(false);
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", "");
        if (Singleton<GoddessModule>.Ins.GoddessLV >= iGod.GoddessDataSetting.unlockgoddessLv && Singleton<PlayerModule>.Ins.lv >= iGod.GoddessDataSetting.unlockPlayerLv)
        {
            Singleton<GoddessNetWorkModule>.Ins.GoddessSummon(eGoddessActionType.summon, iGod, () =>
            {
                Singleton<GlobalUIModule>.Ins.NewGoddessUnlock_Frame(iGod, () =>
                {
                    Debug.Log("Close");
                });
                GoddessUI[(int)eGoddessUI.LvUpEffect].SetActive(true);
                UpdateScroll(iGod, eGoddessActionType.summon);
                SetGoddessLiberate(iGod);

            });
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_goddess_not_unlock),GetGameText(eGameText.DialogSentence.message_goddess_not_unlock), null);
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }
    }

    /// <summary>
    /// Snapshots level and exp first, since GoddessExpUpShow replays the gains from these values.
    /// At max level no request is sent. Otherwise both feed buttons point at BtnEmptyAciton, so
    /// further taps do nothing until GoddessExpUpShow binds the real handler again.
    /// </summary>
    private void OnGoddessSpritStoneFeed(bool iBtnState, eGoddessExpType iGExpAT)
    {
        GoddessUI[(int)eGoddessUI.LvUpEffect].SetActive(false);
        Singleton<SoundModule>.Ins.PlaySE("04_ClickToUse1", "");
        m_OldGoddessExp = Singleton<GoddessModule>.Ins.GoddessExpSum;
        Debug.Log("暫存吃晶石前的經驗值：" + m_OldGoddessExp);
        m_OldGoddessLv = Singleton<GoddessModule>.Ins.GoddessLV;
        m_OldGoddessCurrExp = Singleton<GoddessModule>.Ins.expCurrent;
        m_OldGoddessReqExp = Singleton<GoddessModule>.Ins.expRequire;
        Debug.Log("暫存吃晶石前的等級：" + m_OldGoddessLv);
        if (Singleton<GoddessModule>.Ins.isGoddessLvMax)
        {
            Status[(int) eStatus.BarText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Global.max_text);
            Status[(int) eStatus.SpiritBar].GetComponent<Image>().fillAmount = 0f;
            Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_goddess_lv_max));
        }
        else
        {
            Status[(int) eStatus.Btn_Dedicate].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, BtnEmptyAciton);
            Status[(int) eStatus.Btn_AutoDedicate].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, BtnEmptyAciton);
            Singleton<GoddessNetWorkModule>.Ins.UpGoddessExp(iGExpAT, (List<int> iprocess) =>
            {
                // StartCoroutine runs GoddessExpUpShow up to its only yield, which is its last
                // line, so the bar, level and buttons are already updated before the cost below is
                // computed.
                StartCoroutine(GoddessExpUpShow(iprocess));
                int _curExp = Singleton<GoddessModule>.Ins.expCurrent;
                int _reqExp = Singleton<GoddessModule>.Ins.expRequire;
                // Stones shown for the all-in button: missing exp divided by the value of settings
                // row 32, rounded up; 380 missing with a value of 50 gives 7.6, shown as 8.
                int _outCost = Mathf.CeilToInt((float)(_reqExp - _curExp) / (float)Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 32).value);
                Status[(int) eStatus.Allin_Tip_number].GetComponent<Text>().text = _outCost.ToString();
                SetGoddessLiberate(m_GoddessBeSelected);
            });
        }
    }

    /// <summary>
    /// 女神跳動播放（定）
    /// </summary>
    void GoddessExpUpAnimation()
    {
        // Plays Dance, list index 1 of the names below, whose index 0 is StandbyNormal; when
        // DoOverAction reports list index 1 finished, it switches back to StandbyNormal. Each call
        // builds a new controller and handler, and nothing plays without a loaded model.
        if (m_GoddessModel.Count > 0)
        {
            Animator _roleAnima = m_GoddessModel[0].GetComponent<Animator>();
            string[] _tarAniNames= {"StandbyNormal", eGodAni.Dance.ToString(), eGodAni.Pray.ToString(), eGodAni.Smile.ToString(), eGodAni.Watering.ToString(), eGodAni.Shy.ToString(), eGodAni.Happy.ToString(), eGodAni.Talk.ToString() };

            AnimatorController _tmpController = new AnimatorController(_roleAnima, _tarAniNames);
            _tmpController.DoOverAction += (string iName, byte iPlayListIdx) =>
            {
                if (iPlayListIdx == 1)
                {
                    _tmpController.PlayListOf(_tarAniNames[0]);
                }
            };
            _tmpController.PlayListOf(_tarAniNames[1]);
            Debug.Log("女神跳舞中");
        }
    }

    /// <summary>
    /// Click handler used while a feed request is pending; it only logs.
    /// </summary>
    private void BtnEmptyAciton(bool bi, int ii)
    {
        Debug.Log("按鈕無效化中！");
    }

    /// <summary>
    /// Adds each gain to the snapshot exp; a level-up fires only while the sum reaches the need and
    /// the snapshot level is still below the module's level. Example: snapshot 80/100 at level 4,
    /// module level 5, gains 30 and 30: 110 reaches 100, so the frame for 4 to 5 shows, the sum
    /// drops to 10 and the need becomes the module's value, say 150; then 40 leaves the bar at
    /// 40/150. The loop has no yield, so all frames are requested in one pass.
    /// </summary>
    IEnumerator GoddessExpUpShow(List<int> iList)
    {
        int _show_expSum = m_OldGoddessCurrExp;
        int _currentNeedExp = m_OldGoddessReqExp;
        for (int i = 0; i < iList.Count; i++)//就播放次數
        {
            _show_expSum += iList[i];
            if (_show_expSum >= _currentNeedExp && m_OldGoddessLv < Singleton<GoddessModule>.Ins.GoddessLV)//要升級啦！
            {
                Singleton<GlobalUIModule>.Ins.GoddessLevelUp_Frame(m_OldGoddessLv, m_OldGoddessLv + 1, null);
                m_OldGoddessLv++;
                // After a level-up, the leftover of the running sum carries over and the need
                // switches to the module's current value.
                _show_expSum -= _currentNeedExp;
                _currentNeedExp = Singleton<GoddessModule>.Ins.expRequire;
                Status[(int) eStatus.LV_Text].GetComponent<Text>().text = m_OldGoddessLv.ToString();
                if (Singleton<GoddessModule>.Ins.isGoddessLvMax)
                {
                    Status[(int) eStatus.SpiritBar].GetComponent<Image>().fillAmount = 0f;
                    GoddessUI[(int)eGoddessUI.LevelBtns].SetActive(false);
                    GoddessUI[(int)eGoddessUI.LevelFull].SetActive(true);
                }
                SetGoddessBuff(m_GoddessBeSelected);
            }
        }
        if (Singleton<GoddessModule>.Ins.isGoddessLvMax)
        {
            Status[(int) eStatus.BarText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Global.max_text);
            Status[(int) eStatus.SpiritBar].GetComponent<Image>().fillAmount = 0f;
        }
        else
        {
            Status[(int) eStatus.BarText].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), _show_expSum, _currentNeedExp);
            Status[(int) eStatus.SpiritBar].GetComponent<Image>().fillAmount = (float)_show_expSum / (float)_currentNeedExp;
        }

        Status[(int) eStatus.Btn_Dedicate].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(eGoddessExpType.one, OnGoddessSpritStoneFeed);
        Status[(int) eStatus.Btn_AutoDedicate].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(eGoddessExpType.auto, OnGoddessSpritStoneFeed);
        GoddessExpUpAnimation();
        GoddessUI[(int)eGoddessUI.LvUpEffect].SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Fills the status panel from GoddessModule and binds the refresh button and both feed
    /// buttons. At max level the bar is emptied with the max text and the level buttons give way to
    /// the full marker; otherwise the bar shows current over required, e.g. 30 of 120 fills a
    /// quarter. The stone count uses the same rounding as the feed reply.
    /// </summary>
    void SetStatus()
    {
        Status[(int) eStatus.Status_Title].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.GoddessUI.goddess_name);
        Status[(int) eStatus.LV_Text].
            GetComponent<Text>().text = Singleton<GoddessModule>.Ins.GoddessLV.ToString();
        Status[(int) eStatus.SpiritTipText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.GoddessUI.goddess_tip);
        int _curExp = Singleton<GoddessModule>.Ins.expCurrent;
        int _reqExp = Singleton<GoddessModule>.Ins.expRequire;
        if (Singleton<GoddessModule>.Ins.isGoddessLvMax)
        {
            Status[(int) eStatus.BarText].GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.Global.max_text);
            Status[(int) eStatus.SpiritBar].GetComponent<Image>().fillAmount = 0f;
            GoddessUI[(int)eGoddessUI.LevelBtns].SetActive(false);
            GoddessUI[(int)eGoddessUI.LevelFull].SetActive(true);
        }
        else
        {
            Status[(int) eStatus.BarText].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), _curExp, _reqExp);
            Status[(int) eStatus.SpiritBar].GetComponent<Image>().fillAmount = (float) _curExp / _reqExp;
        }
        Status[(int) eStatus.StateText].GetComponent<Text>().text = Singleton<GoddessModule>.Ins.GetGoddessMood().baseValue;

        int _outCost = Mathf.CeilToInt((float)(_reqExp - _curExp) / (float)Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 32).value);
        Status[(int) eStatus.Allin_Tip_number].GetComponent<Text>().text = _outCost.ToString();

        GetGO(Status[(int) eStatus.Btn_Refresh].transform, "Text_number").GetComponent<Text>().text = RPS_Const.GODDESS_MOOD_REFRESH_COST.ToString();

        Status[(int) eStatus.Btn_Refresh].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, RefreshMood);

        Status[(int) eStatus.Btn_Dedicate].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(eGoddessExpType.one, OnGoddessSpritStoneFeed);
        Status[(int) eStatus.Btn_AutoDedicate].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(eGoddessExpType.auto, OnGoddessSpritStoneFeed);
    }

    /// <summary>
    /// At maximum mood only a dialog is shown. Otherwise the diamond confirmation window opens with
    /// the refresh cost, and the mood request is sent only from its callback; the mood text and
    /// price are refreshed when that request returns.
    /// </summary>
    void RefreshMood(bool bi, int ii)
    {
        Singleton<SoundModule>.Ins.PlaySE("05_ClickToUse2", "");
        if (Singleton<GoddessModule>.Ins.isGetGoddessMoodMaximun())
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetGameText(eGameText.DialogSentence.title_goddess_mood_max),GetGameText(eGameText.DialogSentence.message_goddess_mood_max), null);
        }
        else
        {
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, RPS_Const.GODDESS_MOOD_REFRESH_COST, () =>
            {
                Singleton<GoddessNetWorkModule>.Ins.UpGoddesMood(() =>
                {
                    Status[(int)eStatus.StateText].GetComponent<Text>().text = Singleton<GoddessModule>.Ins.GetGoddessMood().baseValue;
                    GetGO(Status[(int)eStatus.Btn_Refresh].transform, "Text_number").GetComponent<Text>().text = RPS_Const.GODDESS_MOOD_REFRESH_COST.ToString();
                    Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_goddess_mood_up));
                });
            });

        }
    }
}
