/*
 * Result screen with three action buttons and three jump buttons that only get labels. Awake binds
 * them by name, hides the Goddess button, wires the action buttons to ResultBtnClick by index and
 * sets the labels; Start only calls UIInitEnd. Clicking info opens the battle count view. Leave or
 * replay dismisses the view and passes the click index, cast to eBattleResultBackType, to
 * BattleCenter.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleResult_Fail_UIView : MainUIBase
{
    #region 變數宣告
    /// <summary>
    /// A button's position in this array is the index ResultBtnClick receives.
    /// </summary>
    private GameObject[] m_resultBtn = new GameObject[3];
    private GameObject[] m_jumpBtn = new GameObject[3];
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
        m_resultBtn[0] = GetGO("Btn_info");
        m_resultBtn[1] = GetGO("Btn_Leave");
        m_resultBtn[2] = GetGO("Btn_Replay");
        m_jumpBtn[0] = GetGO("Btn_Call");
        m_jumpBtn[1] = GetGO("Btn_Hero");
        m_jumpBtn[2] = GetGO("Btn_Goddess");
        // "Btn_Goddess" is hidden here, yet it still receives its label below.
        m_jumpBtn[2].SetActive(false);
        for (int i = 0; i < m_resultBtn.Length; i++)
        {
            m_resultBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, ResultBtnClick, "-1");
        }


        ExtendFunction.SetText(GetGO(m_resultBtn[0].transform, "Text"),
            eGameText.UIPhrase.PVE_Result.info);

        // The jump-button labels go through GetGameText before SetText, while the info label
        // passes its phrase directly.
        ExtendFunction.SetText(GetGO(m_jumpBtn[0].transform, "Text"),
            GetGameText(eGameText.UIPhrase.SpecialWord.summon));
        ExtendFunction.SetText(GetGO(m_jumpBtn[1].transform, "Text"),
            GetGameText(eGameText.UIPhrase.SpecialWord.hero));
        ExtendFunction.SetText(GetGO(m_jumpBtn[2].transform, "Text"),
            GetGameText(eGameText.UIPhrase.SpecialWord.goddess));
    }

    void Start()
    {
        UIInitEnd();
    }
    #endregion

    #endregion

    #region 自訂函式
    #region 按鈕觸發事件，index從左到右
    private void ResultBtnClick(bool iBtnStatus, int iIndex)
    {
        switch (iIndex)
        {
            case 0://info
                Singleton<BattleResultModule>.Ins.InitBattleCountView();
                break;
            case 1://leave
            case 2:
            case 3:
                // The index itself is cast to eBattleResultBackType, so the button order must
                // match that enum's numeric values: leave sends 1 and replay sends 2. The view is
                // dismissed first; the callback then destroys it and has BattleCenter clear its
                // assets.
                OnUIDismiss(() =>
                {
                    DesrtoyUIView_MySelf();
                    Singleton<BattleCenter>.Ins.ClearAsset((BattleResult_UIView.eBattleResultBackType)iIndex);
                });
                break;

        }
    }
    #endregion // ResultBtnClick
    #endregion

}
