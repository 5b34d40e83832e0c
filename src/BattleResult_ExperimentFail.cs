/*
 * Builds a result screen without a reward list. Awake binds the panel, three buttons, five hero
 * slots and the SP bar by name, sets the label texts and hides the panel. Start then calls
 * UIInitEnd and OpenResult, which fills each hero slot from the player team's actors, sets the SP
 * bar and reveals the panel. Button clicks reach ResultBtnClick with the button's index, which
 * either opens the battle count view or dismisses this view and hands a return type to
 * BattleCenter.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleResult_ExperimentFail : MainUIBase
{
    #region 變數宣告

    private GameObject m_battleResultUI;

    private Image m_SpBar;
    private Text m_SpBarText;

    /// <summary>
    /// A button's position in this array is the index ResultBtnClick receives, so this order
    /// decides what each button does.
    /// </summary>
    private GameObject[] m_resultBtn = new GameObject[3];
    /// <summary>
    /// OpenResult fills slot i from the i-th actor returned for the player team.
    /// </summary>
    private GameObject[] m_resultHero = new GameObject[5];

    #endregion

    #region 公共函式

    #region 生命週期

    #endregion
    #region 繼承複寫函式
    /// <summary>
    /// 創建該介面時可能會發送的參數
    /// </summary>
    /// <param name="iObjects"></param>
    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    /// <summary>
    /// 被直接關閉介面時會呼叫的事件
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// 接受其他介面發送的訊息可用參數(沒實作前)
    /// </summary>
    /// <param name="iObject"></param>
    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// 丟自己被DstroyUIView時呼叫，更新自己存在時被打開或關閉的UI
    /// </summary>
    /// <param name="iDestroyUIClassType">被關閉的UI類型</param>
    /// <param name="iObject">傳遞參數(ex:UIMessageTipsGetItem.OnWorldBossChancgeTimeLast)</param>
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {

    }

    /// <summary>
    /// 當按下ESC按鍵時，會作何動作
    /// </summary>
    public override void OnEscKeyCalled()
    {

    }

    #endregion



    #region 初始化
    #endregion

    #region 生命週期
    void Awake()
    {
        // The bar and its text are bound only if an "SP" child exists; OpenResult skips the bar
        // update while m_SpBar is null.
        m_battleResultUI = GetGO("Result_Main");

        m_resultBtn[0] = GetGO("Btn_info");
        m_resultBtn[1] = GetGO("Btn_Leave");
        m_resultBtn[2] = GetGO("Btn_Replay");

        GameObject _SPGo = GetGO(gameObject.transform, "SP");
        if (_SPGo != null)
        {
            m_SpBar = GetGO(_SPGo.transform, "Bar").GetComponent<Image>();
            m_SpBarText = GetGO(_SPGo.transform, "SpText").GetComponent<Text>();
        }
        m_resultHero[0] = GetGO("Hero1");
        m_resultHero[1] = GetGO("Hero2");
        m_resultHero[2] = GetGO("Hero3");
        m_resultHero[3] = GetGO("Hero4");
        m_resultHero[4] = GetGO("Hero5");

        for (int i = 0; i < m_resultBtn.Length; i++)
        {
            // Each button reports its own array index: 0 is info, 1 is leave, 2 is replay.
            m_resultBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, ResultBtnClick, "-1");
        }

        ExtendFunction.SetText(GetGO(GetGO(GetGO(m_battleResultUI.transform, "Hero").transform, "Title").transform, "Text"),
            eGameText.UIPhrase.Experiment.experiment_team);
        ExtendFunction.SetText(GetGO(GetGO(m_battleResultUI.transform, "SP").transform, "Text"),
            eGameText.UIPhrase.Experiment.enery_all_sp);
        ExtendFunction.SetText(GetGO(m_resultBtn[2].transform, "Text"),
            eGameText.UIPhrase.Experiment.restart_fight);
        // The panel stays hidden until OpenResult has filled it in Start, which Unity runs after
        // Awake, so it never shows half-filled.
        m_battleResultUI.SetActive(false);
    }

    void Start()
    {
        UIInitEnd();
        // UIInitEnd is called before the result is filled and shown.
        OpenResult();
    }
    #endregion
    #region 開啟
    private void OpenResult()
    {
        // Actors are requested with eTargetTeam.Them and -1 as given. A null entry still goes
        // through SetRoleIconData, so its slot is activated but gets no icon.
        Actor[] _memberData = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1);
        for (int i = 0; i < _memberData.Length; i++)
        {
            if (_memberData[i] != null)
            {
                SetRoleIconData(m_resultHero[i], _memberData[i].memberData.RoleMain, _memberData[i].actorData.Hp, _memberData[i].actorData.MaxHP);
            }
            else
            {
                SetRoleIconData(m_resultHero[i], null);
            }
        }

        if (m_SpBar != null)
        {
            // The team's own energy, as the experiment victory screen reads it.
            float _nowMp = Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player);
            float _maxMp = Singleton<ActorController>.Ins.GetMaxMana(eBattleTeam.T_Player);
            float _theImageFillment = 0;
            // A zero maximum gives an empty bar instead of dividing by zero; otherwise the fill is
            // the ratio, so 2500 out of 5000 gives 0.5.
            if (_maxMp == 0)
            {
                _theImageFillment = 0;
            }
            else
            {
                _theImageFillment = _nowMp / _maxMp;
            }
            SetImageFillment(m_SpBar, _theImageFillment);
            // The label shows the current mana divided by 1000, passed through
            // BattleFormula.FloatToInt.
            m_SpBarText.text = BattleFormula.FloatToInt(_nowMp / 1000).ToString();
        }

        m_battleResultUI.SetActive(true);
    }

    /// <summary>
    /// The slot is always activated, and an icon is requested even for a null role. The callback
    /// attaches it only when both the icon and the role are non-null. The green bar is iMinHp /
    /// iMaxHp, so 300 of 1200 gives 0.25, and the default iMaxHp of -1 gives 0. The icon is
    /// parented to HeroRoot's parent, which makes it a sibling of HeroRoot.
    /// </summary>
    private void SetRoleIconData(GameObject iResultHero, RoleMain iRole, int iMinHp = -1, int iMaxHp = -1)
    {
        iResultHero.SetActive(true);
        GameObject _heroPic = GetGO(iResultHero.transform, "HeroRoot");

        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRole,
        (RoleMain iRoleMain, RoleMainIcon iRoleMainIcon) =>
        {
            if (iRoleMainIcon == null)
            {
                return;
            }
            if (iRoleMain != null)
            {
                iRoleMainIcon.SetIconType_Role(false);
                if (iMaxHp <= 0)
                {
                    iRoleMainIcon.SetRoleProgressBar_Green(0);
                }
                else
                {
                    iRoleMainIcon.SetRoleProgressBar_Green((float)iMinHp / (float)iMaxHp);
                }
                Utility.AddChild(iRoleMainIcon.gameObject, _heroPic.transform.parent.gameObject);
            }
        }, false, true);
    }
    #endregion
    #endregion

    #region 自訂函式
    #region 按鈕觸發事件，index從左到右
    private void ResultBtnClick(bool iBtnStatus, int iIndex)
    {
        // The click sound plays for every index, before the switch runs.
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

        switch (iIndex)
        {
            case 0:
                Singleton<BattleResultModule>.Ins.InitBattleCountView();
                break;
            case 1:
            case 2:
                // For 1 and 2, the view is dismissed first. The callback then destroys it and asks
                // BattleCenter to clear assets with BackToMap for leave or DoAgain for replay.
                // iIndex is captured by the callback, so the choice is fixed at click time.
                OnUIDismiss(() =>
                {
                    DesrtoyUIView_MySelf();
                    if (iIndex == 1)
                    {
                        Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.BackToMap);
                    }
                    else
                    {
                        Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.DoAgain);
                    }
                });
                break;
        }
    }
    #endregion // ResultBtnClick
    #endregion
}
