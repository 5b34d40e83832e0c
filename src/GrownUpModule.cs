/*
 * Tracks a purchasable growth-reward package: which level-gated rewards exist, which the player
 * has already claimed, and whether the package was bought. SyncGrownUpPacket asks the server for
 * buy state and claimed reward IDs and marks the matching entries of the settings-loaded list,
 * skipping the request while IsNeedUpdate is false. The banner entry point syncs first, then
 * either reports success straight away for buyers or loads the cash item list and opens the
 * purchase banner. The claim methods send reward IDs, mark them received on success, and set
 * IsNeedUpdate on failure so the next sync refetches. CanReceiveAll and IsAllReceived answer from
 * the cached list and the player level.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using ExcelEnum;

public class GrownUpModule : DataModuleBase
{

	/// <summary>
	/// Passed as the last argument of every SendPacket call in this class and never changed here.
	/// </summary>
	bool isVirtualPacket = false;

	/// <summary>
	/// Reward rows loaded from SettingsModule; each row's IsReceived flag is the local record of
	/// whether that reward has been claimed.
	/// </summary>
	public List<GrowthCeremonyData> grownUpDataList;
	List<CashItemClass> _cashGrownUpDataList = new List<CashItemClass>();

	/// <summary>
	/// Gates SyncGrownUpPacket: true means the next sync sends a request, false means it answers
	/// from the cached lists. Start sets it, a completed sync clears it, and any failed claim sets
	/// it again.
	/// </summary>
	public bool IsNeedUpdate { get; set; }

	/// <summary>
	/// Set to false when the server reports buyState -1; nothing in this class sets it back to true
	/// except Start.
	/// </summary>
	public bool Get_GrownUpState { get; set; }

	public List<CashItemClass> m_cashGrownUpDataList { get { return _cashGrownUpDataList; } }

	/// <summary>
	/// Reward IDs the server last reported as claimed, replaced wholesale on every successful sync.
	/// </summary>
	public List<int> grownUpStateList;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    /// <summary>
    /// Empties both lists, so the next sync that sends a request sees Count == 0 and reloads the
    /// rows from settings with every IsReceived reset.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        grownUpDataList = new List<GrowthCeremonyData>();
        grownUpStateList = new List<int>();
    }

    void Start()
    {
        IsNeedUpdate = true;
        Get_GrownUpState = true;
        if (grownUpStateList == null)
        {
            grownUpStateList = new List<int>();
        }
        if (grownUpDataList == null)
        {
            grownUpDataList = new List<GrowthCeremonyData>();
        }
        // An empty list is treated as not yet loaded; reloading also clears IsReceived so stale
        // claim flags from the settings objects do not carry over.
        if (grownUpDataList.Count == 0)
        {
            grownUpDataList = Singleton<SettingsModule>.Ins.GetSettingsData<GrowthCeremonyData>();
            grownUpDataList.ForEach(x => x.IsReceived = false);
        }
    }

    #region 成長禮金尊Banner相關

    /// <summary>
    /// Always reports true to callback: buyers get it right after the sync, non-buyers only after
    /// the cash item list is fetched and the banner UI has been created.
    /// </summary>
    public void OpenGrownUpBanner(Action<bool> callback)
    {
        Singleton<GrownUpModule>.Ins.SyncGrownUpPacket(() =>
        {
            if (IsAlreadyBuy)
            {
                if (callback != null)
                {
                    callback(true);
                }
            }
            else
            {
                IAPStoreNetWorkModule iapStoreNetWorkModule = Singleton<IAPStoreNetWorkModule>.Ins;
                iapStoreNetWorkModule.RequestCashItemListPacket(5, RPS_ProjectSettings.ClientOS_Platform(), iapStoreNetWorkModule.IAP_CashType(), RPS_ProjectSettings.PurchaseChannelType, () =>
                {
                    // Increments the loading counter before creating the banner; the matching
                    // decrement happens in the creation callback, so the counter stays balanced
                    // only if that callback fires.
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    OpenBanner(true, (nouse) =>
                    {
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                        if (callback != null)
                        {
                            callback(true);
                        }
                    });
                });
            }
        });

    }

    /// <summary>
    /// showX is forwarded to the UI creator unchanged; callback receives true once the banner
    /// object is created.
    /// </summary>
    void OpenBanner(bool showX, Action<bool> callback)
    {
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GrownUp_Banner>("Global_MainUI_VIPIAP_Banner", (ui) =>
        {
            if (callback != null)
            {
                callback(true);
            }
        }, showX);
    }

    public bool IsAlreadyBuy { get; set; }

    /// <summary>
    /// With IsNeedUpdate false the callback runs synchronously with whatever state is cached, so
    /// callers cannot tell a fresh sync from a cached one.
    /// </summary>
    public void SyncGrownUpPacket(Action callback)
    {
        if (IsNeedUpdate)
        {
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            // 打封包
            GetGrownUpPacket iSendPacket = new GetGrownUpPacket();
            iSendPacket.platform = RPS_ProjectSettings.ClientOS_Platform();
            iSendPacket.cashType = Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType();

            Singleton<NetWorkModule>.Ins.SendPacket(iSendPacket, (iResPackt) =>
            {
                // buyState -1 skips all list updates and leaves IsAlreadyBuy and the reward flags
                // at their previous values.
                if (iResPackt.GetGrownUpRes.buyState == -1)
                {
                    Singleton<GrownUpModule>.Ins.Get_GrownUpState = false;
                    Debug.LogWarning("**********貴賓成長禮未開啟**********");
                }
                else
                {
                    IsAlreadyBuy = iResPackt.GetGrownUpRes.buyState == 1 ? true : false;
                    grownUpStateList.Clear();
                    grownUpStateList.AddRange(iResPackt.GetGrownUpRes.rewardIds);
                    if (grownUpDataList.Count == 0)
                    {
                        grownUpDataList = Singleton<SettingsModule>.Ins.GetSettingsData<GrowthCeremonyData>();
                        grownUpDataList.ForEach(x => x.IsReceived = false);
                    }
                    // Server IDs only ever set flags to true; an ID with no matching row is
                    // ignored. For example rewardIds {101,103} over rows 101,102,103 marks 101 and
                    // 103 and leaves 102 as it was.
                    foreach (var receiveId in grownUpStateList)
                    {
                        var temp = grownUpDataList.Where(x => x.growthID == receiveId).FirstOrDefault();
                        if (temp != null)
                        {
                            temp.IsReceived = true;
                        }
                    }
                    // The red dot is set to 1 exactly when CanReceiveAll is true at this moment,
                    // using the flags just updated and the current player level.
                    Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.GrownUp, (eRedDotState)(CanReceiveAll() ? 1 : 0));

                }
                // Cleared on both branches, including the disabled one, so a -1 response is not
                // retried until something sets IsNeedUpdate again.
                IsNeedUpdate = false;
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                if (callback != null)
                {
                    callback();
                }
            }, isVirtualPacket);
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// Claims one reward by ID. On success the callback receives 0 only after the congratulation
    /// frame closes; on failure it receives the server's negative code right after the error dialog
    /// is shown.
    /// </summary>
    public void GetReward(int id, Action<int> callback)
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        // 打封包
        ReceiveGrownUpRewardsPacket iSendPacket = new ReceiveGrownUpRewardsPacket();
        iSendPacket.rewardIds.Add(id);

        Singleton<NetWorkModule>.Ins.SendPacket(iSendPacket, (iResPacket) =>
        {
            if (iResPacket.ReceiveGrownUpRewardsRes.errorCode == 0)
            {
                // Marks the local row immediately so CanReceiveAll and IsAllReceived reflect the
                // claim without another sync.
                grownUpDataList.Where(x => x.growthID == id).FirstOrDefault().IsReceived = true;
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.ReceiveGrownUpRewardsRes.gotList), true, () =>
                    {
                        if (callback != null)
                        {
                            callback(iResPacket.ReceiveGrownUpRewardsRes.errorCode);
                        }
                    }, null, GlobalUIModule.eCongratutualType.CongratutualGet);
            }
            else
            {
                // A failed claim means the cached flags may disagree with the server, so the next
                // sync is forced to refetch.
                IsNeedUpdate = true;
                SettingsModule settings = Singleton<SettingsModule>.Ins;
                switch (iResPacket.ReceiveGrownUpRewardsRes.errorCode)
                {
                    // Codes -1 and any unlisted value show the same generic message; -2 to -5 each
                    // have their own text.
                    case -1:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_message));
                        break;
                    case -2:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_buy_yet));
                        break;
                    case -3:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_already));
                        break;
                    case -4:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_empty));
                        break;
                    case -5:
                    	Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_less_lv));
                        break;
                    default:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_message));
                        break;
                }
                if (callback != null)
                {
                    callback(iResPacket.ReceiveGrownUpRewardsRes.errorCode);
                }
            }
            // Runs as soon as the response is handled, so on success the alpha loading is removed
            // while the congratulation frame is still open.
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        }, isVirtualPacket);
    }

    /// <summary>
    /// Claims every reward that is unlocked and unclaimed in one request, using the same filter as
    /// CanReceiveAll.
    /// </summary>
    public void GetRewardAll(Action<int> callback)
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
        // 打封包

        int playerLv = Singleton<PlayerModule>.Ins.lv;

        ReceiveGrownUpRewardsPacket sendPacket = new ReceiveGrownUpRewardsPacket();
        // A row qualifies when its count is at or below the player level and it is not yet
        // received. At level 10 with rows of count 5 (unclaimed), 10 (claimed) and 15, only the
        // count-5 row's ID is sent.
        sendPacket.rewardIds.AddRange(grownUpDataList.Where(x => (x.count <= playerLv && !x.IsReceived) ).Select(x => x.growthID));

        Singleton<NetWorkModule>.Ins.SendPacket(sendPacket, (iResPacket) =>
        {
            if (iResPacket.ReceiveGrownUpRewardsRes.errorCode == 0)
            {
                // Marks exactly the IDs that were sent, read back from the packet's own list after
                // the response.
                grownUpDataList.ForEach(x =>
                {
                    if (sendPacket.rewardIds.Contains(x.growthID))
                    {
                        x.IsReceived = true;
                    }
                });

                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.ReceiveGrownUpRewardsRes.gotList), true, () =>
                {
                    if (callback != null)
                    {
                        callback(0);
                    }
                }, null, GlobalUIModule.eCongratutualType.CongratutualGet);
            }
            else
            {
                // Same recovery as GetReward: force the next sync to refetch and show the dialog
                // for the returned code.
                IsNeedUpdate = true;
                SettingsModule settings = Singleton<SettingsModule>.Ins;
                switch (iResPacket.ReceiveGrownUpRewardsRes.errorCode)
                {
                    case -1:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_message));
                        break;
                    case -2:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_buy_yet));
                        break;
                    case -3:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_already));
                        break;
                    case -4:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_empty));
                        break;
                    case -5:
                    	Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_less_lv));
                        break;
                    default:
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_title), settings.GetGameText(eGameText.UIPhrase.VIPGrownthUp.receive_error_message));
                        break;
                }
            }
            // Like GetReward, this callback runs here only on failure. On success it runs with 0
            // once the congratulation frame closes.
            if (callback != null && iResPacket.ReceiveGrownUpRewardsRes.errorCode != 0)
            {
                callback(iResPacket.ReceiveGrownUpRewardsRes.errorCode);
            }
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        }, isVirtualPacket);
    }

    /// <summary>
    /// Returns null when no row has that ID.
    /// </summary>
    public GrowthCeremonyData GetGrowthData(int id)
    {
        return grownUpDataList.Where(x => x.growthID == id).FirstOrDefault();
    }

    /// <summary>
    /// Reads the value column of the OtherSettingsData row whose key is 171.
    /// </summary>
    public int GetProductPrice()
    {
        SettingsModule settings = Singleton<SettingsModule>.Ins;
        int id = 171;
        OtherSettingsData otherData = settings.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, id);
        return otherData.value;
    }

    /// <summary>
    /// False before purchase regardless of level; after purchase true when at least one row has
    /// count &lt;= player level and is unclaimed.
    /// </summary>
    public bool CanReceiveAll()
    {
        if (!IsAlreadyBuy)
        {
            return false;
        }
        int lv = Singleton<PlayerModule>.Ins.lv;

        var receivableCount = grownUpDataList.Where(x => x.count <= lv && !x.IsReceived).Count();

        return receivableCount > 0;

    }

    /// <summary>
    /// False before purchase. After purchase an empty reward list also counts as all received,
    /// since zero unclaimed rows gives true.
    /// </summary>
    public bool IsAllReceived()
    {
        if (!IsAlreadyBuy)
        {
            return false;
        }
        var notReceivedCount = grownUpDataList.Where(x =>  !x.IsReceived).Count();
        return notReceivedCount == 0;
    }
    #endregion
}
