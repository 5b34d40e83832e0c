/*
 * Controls the accept-all and reject-all buttons, each of which sends one bulk operation through
 * the parent Friend_MainUI. Both buttons start hidden in Awake, and OnSetting_OneKeyLayout shows
 * them only when the parent reports data. SetFriendMainUI must run before that method or any
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Friend_SubUI_Request : SubUIBase
{
    /// <summary>
    /// Member values index m_ary_rootGameObjs in the name order used in Awake.
    /// </summary>
    private enum eMain
    {
        OneKey_AgreeBtn, OneKey_RefuseBtn,
    };

    private GameObject[] m_ary_rootGameObjs;
    private Friend_MainUI m_friend_mainUI;

    private GameObject Layout(eMain ieLayout)
    {
        return m_ary_rootGameObjs[ieLayout.GetHashCode()];
    }

    private void Awake()
    {
        m_ary_rootGameObjs = GetGOs(transform, new string[]{
       "OneKey_AgreeBtn",
       "OneKey_RefuseBtn"});
      
        AddBtnDelegate(Layout(eMain.OneKey_AgreeBtn), FriendNetWorkModule.OperateFuncData.eFuntionType.AcceptAllPlayer, OnOneKeyClick);
        AddBtnDelegate(Layout(eMain.OneKey_RefuseBtn), FriendNetWorkModule.OperateFuncData.eFuntionType.RejectAllPlayer, OnOneKeyClick);
        // Both buttons stay hidden until OnSetting_OneKeyLayout finds the parent holds data.
        Layout(eMain.OneKey_AgreeBtn).SetActive(false);
        Layout(eMain.OneKey_RefuseBtn).SetActive(false);
    }

    private void AddBtnDelegate(GameObject iClickObj, FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType, System.Action<FriendNetWorkModule.OperateFuncData.eFuntionType> iClickAction)
    {
        iClickObj.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<FriendNetWorkModule.OperateFuncData.eFuntionType>(ieFunType, (bool iBool, FriendNetWorkModule.OperateFuncData.eFuntionType jeFunType) =>
        {
            iClickAction(jeFunType);
        });
    }

    private void OnOneKeyClick(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        PlaySE("01_ClickInto");
        FriendNetWorkModule.OperateFuncData _funcData = new FriendNetWorkModule.OperateFuncData(ieFunType);
        // No response handler is attached, so this panel updates nothing itself after the request.
        m_friend_mainUI.OnRequestOperateFuntion(_funcData);
    }

    public void OnSetting_OneKeyLayout()
    {
        Layout(eMain.OneKey_AgreeBtn).SetActive(m_friend_mainUI.IsDataLengthMoreThanZreo());
        Layout(eMain.OneKey_RefuseBtn).SetActive(m_friend_mainUI.IsDataLengthMoreThanZreo());
    }

    public void SetFriendMainUI(Friend_MainUI iFriendMainUI)
    {
        m_friend_mainUI = iFriendMainUI;
    }
}
