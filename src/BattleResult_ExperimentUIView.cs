/*
 * Shows a result screen with rewards. Awake binds the panel, item list, coin text, SP bar, three
 * buttons and five hero slots, wires up the buttons and hides the panel; Start calls UIInitEnd and
 * then OpenResult. OpenResult fills the hero slots from the player team's actors, sets the SP bar,
 * reveals the panel, writes the player's coin count, and passes BattleResultModule's item,
 * equipment, role and gem lists to the inherited ShowItem. The buttons either open the battle
 * count view or dismiss the view and send BattleCenter a return type.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleResult_ExperimentUIView : BattleResult_BaseUIView
{
    #region 變數宣告
    private GameObject m_battleResultUI;

    private Image m_SpBar;
    private Text m_SpBarText;
    private Text m_playerCoin;

    /// <summary>
    /// Cached in Awake; OpenResult reads the coin count and the reward lists from it.
    /// </summary>
    private BattleResultModule m_dataModule;

    /// <summary>
    /// ItemDataChild is the slot template ("list"), and m_scrollRectObj is the parent ("content")
    /// that ShowItem clones the template into.
    /// </summary>
    private GameObject ItemDataChild, m_scrollRectObj;
    private GameObject[] m_resultBtn = new GameObject[3];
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
        m_battleResultUI = GetGO("Result_Main");

        // The template, the list parent and the coin text are all looked up under the "Item"
        // child.
        GameObject _itemGo = GetGO("Item");
        if (_itemGo != null)
        {
            ItemDataChild = GetGO(_itemGo.transform, "list");
            m_scrollRectObj = GetGO(_itemGo.transform, "content");

            GameObject _ctmGO = GetGO(_itemGo.transform, "Money");
            if (_ctmGO != null)
            {
                m_playerCoin = GetGO(_ctmGO.transform, "Text").GetComponent<Text>();
            }
        }

        GameObject _SPGo = GetGO(gameObject.transform, "SP");
        if (_SPGo != null)
        {
            m_SpBar = GetGO(_SPGo.transform, "Bar").GetComponent<Image>();
            m_SpBarText = GetGO(_SPGo.transform, "SpText").GetComponent<Text>();
        }
        m_resultBtn[0] = GetGO("Btn_info");
        m_resultBtn[1] = GetGO("Btn_Leave");
        // The third button is "Btn_Next", which maps to GoNext in ResultBtnClick.
        m_resultBtn[2] = GetGO("Btn_Next");

        m_resultHero[0] = GetGO("Hero1");
        m_resultHero[1] = GetGO("Hero2");
        m_resultHero[2] = GetGO("Hero3");
        m_resultHero[3] = GetGO("Hero4");
        m_resultHero[4] = GetGO("Hero5");

        for (int i = 0; i < m_resultBtn.Length; i++)
        {
            m_resultBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, ResultBtnClick, "-1");
        }

        // The panel stays hidden until OpenResult fills it in Start, which runs after Awake.
        m_battleResultUI.SetActive(false);

        m_dataModule = Singleton<BattleResultModule>.Ins;
        ExtendFunction.SetText(GetGO(m_resultBtn[2].transform, "Text"), eGameText.UIPhrase.Stage.next);
        ExtendFunction.SetText(GetGO(GetGO("Hero").transform, "Text"), eGameText.UIPhrase.Stage.teamstates);
        ExtendFunction.SetText(GetGO("ItemText"), eGameText.UIPhrase.Stage.get_item);

    }

    void Start()
    {
        UIInitEnd();
        OpenResult();
    }
    #endregion
    #region 開啟
    private void OpenResult()
    {
        // Actors are requested with eTargetTeam.Our and -1. A null entry still activates its slot,
        // without an icon.
        Actor[] _memberData = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Our, -1);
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
            float _nowMp = Singleton<ActorController>.Ins.GetNowMana(eBattleTeam.T_Player);
            float _maxMp = Singleton<ActorController>.Ins.GetMaxMana(eBattleTeam.T_Player);
            float _theImageFillment = 0;
            // A zero maximum gives an empty bar; otherwise the fill is current over maximum mana.
            if (_maxMp == 0)
            {
                _theImageFillment = 0;
            }
            else
            {
                _theImageFillment = _nowMp / _maxMp;
            }
            Debug.Log(_theImageFillment);
            SetImageFillment(m_SpBar, _theImageFillment);
            m_SpBarText.text = BattleFormula.FloatToInt(_nowMp / 1000).ToString();
        }

        m_battleResultUI.SetActive(true);

        m_playerCoin.text = m_dataModule.PlayerCoin.ToString();
        // No section ID or unknown box is passed, so ShowItem's section count stays off at -1 and
        // roles come from the module's role list. Each slot's icon goes under its "Icon_root"
        // child.
        ShowItem(ItemDataChild, m_scrollRectObj, "Icon_root"
            , m_dataModule.GetItems(), m_dataModule.GetEquips(), m_dataModule.GetRoles(), m_dataModule.GetGemstones());
    }

    /// <summary>
    /// The slot is always activated. An icon is attached, next to HeroRoot under the same parent,
    /// only when both the icon and the role are non-null.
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
                    // The green bar is the HP ratio, so 300 of 1200 gives 0.25; a maximum of zero
                    // or below, including the default -1, gives 0.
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
        switch (iIndex)
        {
            case 0:
                Singleton<BattleResultModule>.Ins.InitBattleCountView();
                break;
            case 1:
            case 2:
                // The view is dismissed first; the callback destroys it and sends BackToMap for
                // leave (1) or GoNext for next (2).
                OnUIDismiss(() =>
                {
                    DesrtoyUIView_MySelf();
                    if (iIndex == 1)
                    {
                        Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.BackToMap);
                    }
                    else
                    {
                        Singleton<BattleCenter>.Ins.ClearAsset(BattleResult_UIView.eBattleResultBackType.GoNext);
                    }
                });
                break;
        }
    }
    #endregion // ResultBtnClick

    #region 動態將清單加在iFatherObj下_目標對象iTargetObj下的GO
    /// <summary>
    /// Clones iTargetObj under iFatherObj and creates the iAssetID prefab under the clone's
    /// iChildRootName child, or under the clone itself if that child is missing. Nothing happens
    /// when either object is null or the clone fails.
    /// </summary>
    private void AddChildToList(string iAssetID, GameObject iTargetObj, GameObject iFatherObj,
string iChildRootName, System.Action<GameObject> iCallBack)
    {
        GameObject _iShopButton = null;
        if ((iTargetObj != null) && (iFatherObj != null))
        {
            _iShopButton = Singleton<BattleCenter>.Ins.InstantiateObj(iTargetObj);
            if (_iShopButton != null)
            {
                Utility.AddChild(_iShopButton, iFatherObj);
                GameObject _rootGo = GetGO(_iShopButton.transform, iChildRootName);
                if (_rootGo == null)
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _iShopButton);
                }
                else
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iAssetID, iCallBack, null, _rootGo);
                }
            }
        }
    }
    #endregion
    #endregion

    #region 清單

    #endregion

}
