/*
 * Runs the Facebook share activity panel: a share button, the player's invite code, a tip text and
 * three reward slots tied to social quests. Awake collects the panel objects by name, binds each
 * reward slot's index to OnRewardClick and binds the share button to OnFBShareBtnClick. Start asks
 * SocialShareModule to initialise the quests and then fills the slots. Sharing and claiming both
 * update m_socialQuests, which the slots and the click handler read by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//--------------------------
//   FB分享按鈕與獎勵領取
//--------------------------
public class FBShareMain_UIView : SubUIBase, IActivitySubUI
{
    /// <summary>
    /// Objects are looked up by these names in this order, so each entry must stay aligned with
    /// eActivity_Com.
    /// </summary>
    private string[] sActivity_Com = { "Bg_Rewards", "Bg_Invited", "Bg_Mycode", "Text_Tip", "Btn_CantShare", "Btn_Share" };
    // 搭配temp_data順序
    private string[] sRewards = { "Btn_Step1", "Btn_Step2", "Btn_Step3" };
    private enum eActivity_Com
    {
        Rewards,
        CurrentInviteNum,
        MyInviteCode,
        TipText,
        Btn_ShareOff,
        Btn_ShareOn,
    }

    /// <summary>
    /// MAX gives the slot count used by Awake's binding loop.
    /// </summary>
    private enum eRewards
    {
        RewardBtn1,
        RewardBtn2,
        RewardBtn3,
        MAX,
    }

    GameObject[] Activity_Com;
    GameObject[] Rewards;
    
    /// <summary>
    /// Quest states in slot order: reward button i reads entry i.
    /// </summary>
    private List<SocialQuestClass> m_socialQuests = new List<SocialQuestClass>();

    #region 主要流程
    // 初始設置
    protected void StartPrefabView()
    {
    }

    #region Interface
    /// <summary>
    /// The interface members are left empty; setup happens in Awake and Start.
    /// </summary>
    public void CreatUI(GameObject iActivityParents)
    {

    }

    public void ReSetUI()
    {
    }

    public void UpdateUI()
    {

    }
    #endregion

    void Awake()
    {
        Activity_Com = GetGOs(transform, sActivity_Com);
        Rewards = GetGOs(Activity_Com[(int)eActivity_Com.Rewards].transform, sRewards);
        // Each reward button gets its own slot index as the click argument.
        for (int i = 0; i < (int)eRewards.MAX; i++)
            Rewards[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, OnRewardClick);
        Singleton<SocialShareModule>.Ins.GetSocialQuests(eSocialPlatform.Facebook);
        Activity_Com[(int)eActivity_Com.Btn_ShareOn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnFBShareBtnClick;
        SetTexts();
    }


    void Start()
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        // Slots are filled only in the first callback, and the second callback removes the
        // overlay.
        Singleton<SocialShareModule>.Ins.InitSocialQuest(
            () =>
            {
                m_socialQuests = Singleton<SocialShareModule>.Ins.GetAllSocialQuest;
                SetRewards();
            },
            () => { Singleton<LoadingViewModule>.Ins.AlphaLoading(false); });
    }


    #region Main Function

    /// <summary> 設置獎勵列表資訊 </summary>
    void SetRewards()
    {
        // Only the first three quests get a slot, matching the three reward buttons; any later
        // quests are not shown.
        for (int i = 0; i < m_socialQuests.Count; i++)
        {
            // 7/12暫定只有3個獎勵 object設計也只有三個 未來要改就幫我增加物件數量
            if (i < 3)
            {
                GetGO(Rewards[i].transform, "Image_soldout").SetActive(m_socialQuests[i].State == eRewardState.HaveReceived);
                GetGO(Rewards[i].transform, "Image").SetActive(m_socialQuests[i].State == eRewardState.CouldReceive);
                // The quest's condition text is a format string filled with its condition value.
                GetGO(Rewards[i].transform, "Text_light").GetComponent<Text>().text = string.Format(m_socialQuests[i].SocialQuest.socialConditionText, m_socialQuests[i].SocialQuest.socialCondition);

                // Only the first reward of each quest is shown as an icon.
                Item item = new Item(m_socialQuests[i].SocialQuest.reward[0].chgToObjID, m_socialQuests[i].SocialQuest.reward[0].minAmount);
                GameObject _root = GetGO(Rewards[i].transform, "Reward_Icon_root");
                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (Item iItem, ItemIcon iItemIcon) =>
                {
                    iItemIcon.SetNum(iItem.amount);
                    Utility.AddChild(iItemIcon.gameObject, _root, false);
                });
            }
        }
    }


    /// <summary> Fb功能案件點擊動作 </summary>
    void OnFBShareBtnClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // After sharing, the quest list is read again and the slots are redrawn, because sharing
        // can change quest states.
        Singleton<SocialShareModule>.Ins.ShareToFacebook(eSocialPlatform.Facebook, () =>
        {
            m_socialQuests = Singleton<SocialShareModule>.Ins.GetAllSocialQuest;
            SetRewards();
        });
    }

    /// <summary> 獎勵領取點擊動作 </summary>
    /// <param name="bi"></param>
    void OnRewardClick(bool bi, int iRewardSerial)
    {

        

        // State 0 shows the cannot-receive hint, and a claimed quest shows the already-received
        // hint. Only a claimable quest sends a request.
        if (m_socialQuests[iRewardSerial].State == 0)
        {
            Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_cant_receive));
        }
        else if (m_socialQuests[iRewardSerial].State == eRewardState.HaveReceived)
        {
            Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_have_received_invite_code));
        }
        else if(m_socialQuests[iRewardSerial].State == eRewardState.CouldReceive)
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
            // On success the state is set locally and the sold-out mark is shown without fetching
            // the quest list again.
            Singleton<SocialShareModule>.Ins.GetReward(m_socialQuests[iRewardSerial].SocialQuest.socialQuestID, () =>
            {
                m_socialQuests[iRewardSerial].State = eRewardState.HaveReceived;
                GetGO(Rewards[iRewardSerial].transform, "Image_soldout").SetActive(true);
            }, () =>
            {
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            });
        }
    }

    #endregion


    #region 說明區塊

    void SetTexts()
    {
        Activity_Com[(int)eActivity_Com.TipText].GetComponent<Text>().text = GetGameText(eGameText.DialogSentence.message_socialshare_tips);
        GetGO(Activity_Com[(int)eActivity_Com.MyInviteCode].transform, "Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.SocialShare.my_invite_code);
        // Shows the player's invitation code when there is one, and a fixed digit string
        // otherwise.
        GetGO(Activity_Com[(int)eActivity_Com.MyInviteCode].transform, "Text_code").GetComponent<Text>().text = Singleton<PlayerModule>.Ins.invitationCode == null ? "0123456789" : Singleton<PlayerModule>.Ins.invitationCode.ToString();
        GetGO(Activity_Com[(int)eActivity_Com.Btn_ShareOn].transform, "Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.SocialShare.share_invite);
        GetGO(Activity_Com[(int)eActivity_Com.Btn_ShareOff].transform, "Text").GetComponent<Text>().text = GetGameText(eGameText.UIPhrase.SocialShare.share_invite);
    }

    #endregion
    #endregion
}
