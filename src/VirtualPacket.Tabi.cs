/*
 * Builds fixed reply packets for the home banners, login-reward activities, banner pop-up
 * settings, mail, marquees, monthly cards and PVP screens, and delivers each one through
 * NetWorkModule as if it had arrived over the network. Every coroutine uses the same argument
 * layout: iObjs[0] goes to GetDefault_RootPacket, iObjs[1] must be the NetWorkModule, and only the
 * marquee reply reads an optional iObjs[2]. Each coroutine sets one response field on the root
 * packet and waits TeldatiaDefineStatic.delaySecNetWork seconds before calling
 * OnReceive_Virtual_RootPacket, except the new-mail notice, which is delivered before its wait.
 * Some replies read the request carried on the root packet (mail IDs, challenge action, ranking
 * page) or the item amounts currently held in ItemModule. The monthly reward reply takes item sids
 * from the class's m_rewardItemSid counter.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    // A held role as a fight reply names it for the player's side (no costume).
    private static RoleBattleOrDetailClass Fighter(RoleMain iRole)
    {
        // Get_ChallengeRes calls this for each non-null member of the challenged team, so the
        // player's side keeps the roles' own data through RPSUtility.Convert.ToRoleClass.
        return new RoleBattleOrDetailClass() { roleClassData = RPSUtility.Convert.ToRoleClass(iRole), roleCostumeID = -1 };
    }

    /// <summary>
    /// Replies with nine banners added in id order; the bannerOrder values 0, 1, 2, 3, 6, 7, 8, 9
    /// and 10 are all distinct and do not follow id, so sorting ascending by bannerOrder would put
    /// banner 9 first and banner 6 last.
    /// </summary>
    private System.Collections.IEnumerator Get_HomepageBannerRes(params object[] iObjs)
    {
        // The root packet is built from the first argument, and the reply is attached to it; every
        // coroutine below starts this way.
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        HomepageBannerRes hoempageBannerRes = new HomepageBannerRes();
        /*首頁輪撥*/
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 1, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = (int)eHomePageJumpType.RANKING_REWARDS_PAGE, bannerOrder = 6, bannerStartDate = "2017-09-11 00:00:00", bannerEndDate = "2017-09-30 00:00:00" });
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 2, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = (int)eHomePageJumpType.FUNDRAISING_PACKAGE, bannerOrder = 7, bannerStartDate = "2017-09-11 00:00:00Z", bannerEndDate = "2017-09-30 00:00:00Z" });
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 3, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = (int)eHomePageJumpType.CUMULATIVE_REWARDS, bannerOrder = 8, bannerStartDate = "2017-09-11 00:00:00Z", bannerEndDate = "2017-09-30 00:00:00Z" });
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 4, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = (int)eHomePageJumpType.FIRST_CHARGE, bannerOrder = 9, bannerStartDate = "2017-09-11 00:00:00Z", bannerEndDate = "2017-09-30 00:00:00Z" });
        // Banners 5 and 6 take value from ShopModule.ePlayerShopType instead of eHomePageJumpType,
        // so JUMPPAGE banners carry numbers drawn from two different enums.
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 5, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = (int)ShopModule.ePlayerShopType.GRADE1, bannerOrder = 2, bannerStartDate = "2017-09-11 00:00:00Z", bannerEndDate = "2017-09-30 00:00:00Z" });
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 6, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = (int)ShopModule.ePlayerShopType.GRADE2, bannerOrder = 10, bannerStartDate = "2017-09-11 00:00:00Z", bannerEndDate = "2017-09-30 00:00:00Z" });
        // Banner 7 is the only PICURE entry; it has value -1 and "-1" for both dates, the same
        // form banner 9 uses.
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 7, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.PICURE, value = -1, bannerOrder = 1, bannerStartDate = "-1", bannerEndDate = "-1" });
        // The VIDEO banner's value is a plain number rather than an enum member, and its date
        // range is wider than the JUMPPAGE banners' range.
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 8, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.VIDEO, value = 128000017, bannerOrder = 3, bannerStartDate = "2017-01-11 00:00:00Z", bannerEndDate = "2017-12-30 16:59:59Z" });

        // The costume banner: a system banner whose value 6 opens the skin shop.
        hoempageBannerRes.bannerList.Add(new HomeBannerClass() { id = 9, homeBannerId = "Level_Activity_Banner_01.png", bannerType = (int)eHomeBanenrtype.JUMPPAGE, value = 6, bannerOrder = 0, bannerStartDate = "-1", bannerEndDate = "-1" });

        // The response is attached before the wait, but the client sees nothing until
        // OnReceive_Virtual_RootPacket runs after the delay.
        _rootPacket.HomepageBannerRes = hoempageBannerRes;
        
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        // The cast throws InvalidCastException if the second argument is not a NetWorkModule, so
        // every caller of these coroutines must pass it at index 1.
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Replies with two login-reward activities that differ only in sid, texts and background; both
    /// start at rewardIndex 0 with getStatus 1 and share the same start and end values.
    /// </summary>
    private System.Collections.IEnumerator Get_GetActivityLoginRewardsRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        GetActivityLoginRewardsRes _getGetActivityLoginRewardsRes = new GetActivityLoginRewardsRes();

        List<ActivityLoginRewardsData> _getActivityLoginRewardsDataList = new List<ActivityLoginRewardsData>();

        ActivityLoginRewardsData _getActivityLoginRewardsData1 = new ActivityLoginRewardsData();
        ActivityLoginRewardsData _getActivityLoginRewardsData2 = new ActivityLoginRewardsData();

        // Seven entries with itemSid 1 to 7, all with the same itemID and different amounts; this
        // one list feeds both activities.
        List<ItemClass> _rewardsList = new List<ItemClass>();
        _rewardsList.Add(new ItemClass() {itemSid = 1, itemID =200000050, itemAmount = 3 });
        _rewardsList.Add(new ItemClass() {itemSid = 2,itemID=200000050,itemAmount=5 });
        _rewardsList.Add(new ItemClass() {itemSid = 3,itemID=200000050,itemAmount=1 });
        _rewardsList.Add(new ItemClass() {itemSid = 4,itemID=200000050,itemAmount=2 });
        _rewardsList.Add(new ItemClass() {itemSid = 5,itemID=200000050,itemAmount=8000 });
        _rewardsList.Add(new ItemClass() {itemSid = 6,itemID=200000050,itemAmount=2 });
        _rewardsList.Add(new ItemClass() {itemSid = 7,itemID=200000050,itemAmount=100 });

        _getActivityLoginRewardsData1.sid = 1;
        _getActivityLoginRewardsData1.startDate = 1514775600000L;
        _getActivityLoginRewardsData1.endDate = 1577772000000L;
        _getActivityLoginRewardsData1.buttonTitle = "測試活動1";
        _getActivityLoginRewardsData1.title = "測試活動登入禮1";
        _getActivityLoginRewardsData1.description = "這是測試用的喔1";
        // AddRange adds references, so activity 1 and activity 2 hold the same ItemClass objects,
        // and changing an item in one changes it in the other.
        _getActivityLoginRewardsData1.rewards.AddRange(_rewardsList);
        _getActivityLoginRewardsData1.rewardIndex = 0;
        _getActivityLoginRewardsData1.getStatus = 1;
        _getActivityLoginRewardsData1.background = "Login_Reward_BG_01";


        _getActivityLoginRewardsData2.sid = 2;
        _getActivityLoginRewardsData2.startDate = 1514775600000L;
        _getActivityLoginRewardsData2.endDate = 1577772000000L;
        _getActivityLoginRewardsData2.buttonTitle = "測試活動2";
        _getActivityLoginRewardsData2.title = "測試活動登入禮2";
        _getActivityLoginRewardsData2.description = "這是測試用的喔2";
        _getActivityLoginRewardsData2.rewards.AddRange(_rewardsList);
        _getActivityLoginRewardsData2.rewardIndex = 0;
        _getActivityLoginRewardsData2.getStatus = 1;
        // Activity 2 gets the string "-1" as its background, where activity 1 names an image; the
        // banners above use the same "-1" in place of dates.
        _getActivityLoginRewardsData2.background = "-1";

        _getActivityLoginRewardsDataList.Add(_getActivityLoginRewardsData1);
        _getActivityLoginRewardsDataList.Add(_getActivityLoginRewardsData2);
        
        _getGetActivityLoginRewardsRes.activityData.AddRange(_getActivityLoginRewardsDataList);

        _rootPacket.GetActivityLoginRewardsRes = _getGetActivityLoginRewardsRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Sends one pop-up setting for each of the three eLoginType values, all with state 1.
    /// </summary>
    private System.Collections.IEnumerator Get_GetHomeBannerPopUpSettingsRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        // Below, a nested initializer such as loginDays = { 1, 2, 3 } calls Add on the list the
        // property already holds rather than assigning a new one, so those lists must exist after
        // construction. Not_Login has two cycleDays and two showMaxTimes entries, while the other
        // types have one each.
        GetHomeBannerPopUpSettingsRes _getHomeBannerPopUpSettingsRes = new GetHomeBannerPopUpSettingsRes();

        /*loginType: (0: 己登入, 1: 新登入 2: 未登入)*/

        //己登入 (0)
        _getHomeBannerPopUpSettingsRes.homeBannerPopUpSettingsList.Add(new HomeBannerPopUpSettingsClass() { type = (int)eLoginType.Had_Login, loginDays = { 1, 2, 3 }, cycleDays = { 2 }, showMaxTimes = { 7 }, state = 1 });

        //新登入 (1)
        _getHomeBannerPopUpSettingsRes.homeBannerPopUpSettingsList.Add(new HomeBannerPopUpSettingsClass() { type = (int)eLoginType.New_Login, loginDays = { 1, 2 }, cycleDays = { 0 }, showMaxTimes = { 0 }, state = 1 });

        //未登入 (2)
        _getHomeBannerPopUpSettingsRes.homeBannerPopUpSettingsList.Add(new HomeBannerPopUpSettingsClass() { type = (int)eLoginType.Not_Login, loginDays = { 2 }, cycleDays = { 2, 15 }, showMaxTimes = { 7, 99 }, state = 1 });

        _rootPacket.GetHomeBannerPopUpSettingsRes = _getHomeBannerPopUpSettingsRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns two unread mails: mail 1 with one attachment entry holding two items, and mail 2
    /// with an empty addList.
    /// </summary>
    private System.Collections.IEnumerator Get_MailGetListRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        List<MailClass> mailList = new List<MailClass>();
        MailGetListRes res = new MailGetListRes();

        MailMessageClass _mailMessage = new MailMessageClass();
        List<ItemClass> _itemList = new List<ItemClass>();

        ItemClass _item = new ItemClass();

        GetObjClass _getObjClass = new GetObjClass();

        // Each item gets its own new ItemClass before its fields are filled, so reusing the _item
        // variable does not overwrite the entry already added to _itemList.
        _item = new ItemClass();
        _item.itemID = 200000001;
        _item.itemAmount = 3;
        _itemList.Add(_item);
        _item = new ItemClass();
        _item.itemID = 200000050;
        _item.itemAmount = 14;
        _itemList.Add(_item);

        _mailMessage.from = "PVP系統";
        _mailMessage.subject = "PVP升階獎勵";
        _mailMessage.body = "恭喜您PVP升階~!!!";
        // Both items go into a single GetObjClass, so mail 1 has one attachment entry that
        // contains two items.
        _getObjClass.itemList.AddRange(_itemList);
        _mailMessage.addList.Add(_getObjClass);


        MailClass _mail = new MailClass();
        _mail.mailID = 1;
        _mail.isRead = (int)eIsMailRead.UNREAD;
        // sendTime is a plain preformatted string, unlike the long values the monthly-info replies
        // get from Utility.DateTimeToServerLong.
        _mail.sendTime = "2016.03.05 03:18 pm";
        _mail.message = _mailMessage;

        mailList.Add(_mail);

        // A second mail, with no attachment.
        MailClass _noticeMail = new MailClass();
        _noticeMail.mailID = 2;
        _noticeMail.isRead = (int)eIsMailRead.UNREAD;
        _noticeMail.sendTime = "2016.03.06 10:00 am";
        _noticeMail.message = new MailMessageClass() { from = "GM", subject = "維護公告", body = "伺服器將於週三早上維護。" };
        mailList.Add(_noticeMail);

        res.mailList.AddRange(mailList);
        _rootPacket.MailGetListRes = res;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        // Unlike most replies here, this coroutine waits once more after delivering, and nothing
        // follows that wait.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

    }

    /// <summary>
    /// Reads the request's mailIDList from the root packet built from iObjs[0], so that packet must
    /// carry MailOpenParcelPacket. For example, {2} gives an empty addList, while {1, 2} or {1, 1}
    /// gives exactly one entry, because Contains is checked only once.
    /// </summary>
    private System.Collections.IEnumerator Get_MailOpenParcelRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        MailOpenParcelRes res = new MailOpenParcelRes();

        res.errorCode = eErrorCode.SUCCEED;

        // SetGetObjItemData supplies the parcel contents, and the reply always reports success. Of this server's
        // mails only mail 1 carries attachments; opening the plain mail 2 alone gives nothing.
        if (_rootPacket.MailOpenParcelPacket.mailIDList.Contains(1))
            res.addList.Add(this.SetGetObjItemData());

        // Delivery follows the same order as the other replies: attach the response, wait, hand it
        // to NetWorkModule, and then wait once more.
        _rootPacket.MailOpenParcelRes = res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

    }

    /// <summary>
    /// Sends a new-mail notice with no fields set. Unlike the other replies, it delivers before
    /// waiting, so the notice reaches NetWorkModule during the StartCoroutine call, before the
    /// coroutine first yields.
    /// </summary>
    private System.Collections.IEnumerator Get_NotifyNewMailBC(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        NotifyNewMailBC _getNotifyNewMailBC = new NotifyNewMailBC();

        _rootPacket.NotifyNewMailBC = _getNotifyNewMailBC;

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }


    private System.Collections.IEnumerator Get_MarqueesBC(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        MarqueesBC _getChatHistoryRes = new MarqueesBC();
        // The priority comes from an optional third argument, which must be a boxed int for the
        // unboxing cast to succeed; with only two arguments it is 0. Priority 2 picks the first
        // message, and any other value, such as 0, 1 or 3, picks the longer one.
        _getChatHistoryRes.priority = iObjs.Length > 2 ? (int)iObjs[2] : 0;
        if (_getChatHistoryRes.priority == 2)
        {
            // Appending DateTime.Now makes consecutive broadcasts carry different text; ToString
            // formats the time in the current culture.
            _getChatHistoryRes.message = "這是測試用共鬥跑馬燈_" + DateTime.Now.ToString();
        }
        else {
            _getChatHistoryRes.message = "這是測試用跑馬燈_" + DateTime.Now.ToString()+"加長測試用+++++++++++++++++++++++++++EEENNNDDD";
        }
        
        // Every marquee is sent with times set to 1, whatever its priority.
        _getChatHistoryRes.times = 1;

        _rootPacket.MarqueesBC = _getChatHistoryRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Lists six monthly-info entries, 797000001 to 797000006, all with targetValue 100 and 30
    /// days. Only the first two are START, and of those only the second has isReceive 1; the last
    /// four are END.
    /// </summary>
    private System.Collections.IEnumerator Get_GetMonthInfoListRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        GetMonthInfoListRes _getMonthInfoListRes = new GetMonthInfoListRes();

        _getMonthInfoListRes.errorCode = eErrorCode.SUCCEED;

        MonthInfoClass _monthInfoClass1 = new MonthInfoClass();
        _monthInfoClass1.monthInfoID = 797000001;
        _monthInfoClass1.isActivity = (int)eCheckState.START;
        _monthInfoClass1.isReceive = 0;
        _monthInfoClass1.targetValue = 100;
        _monthInfoClass1.days = 30;
        // Each entry reads DateTime.Now separately for its start and its end, so an end falls 30
        // days after a moment slightly later than its start; both are converted with
        // Utility.DateTimeToServerLong.
        _monthInfoClass1.startTime = Utility.DateTimeToServerLong(DateTime.Now);
        _monthInfoClass1.endTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0));

        MonthInfoClass _monthInfoClass2 = new MonthInfoClass();
        _monthInfoClass2.monthInfoID = 797000002;
        _monthInfoClass2.isActivity = (int)eCheckState.START;
        _monthInfoClass2.isReceive = 1;
        _monthInfoClass2.targetValue = 100;
        _monthInfoClass2.days = 30;
        _monthInfoClass2.startTime = Utility.DateTimeToServerLong(DateTime.Now);
        _monthInfoClass2.endTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0));

        MonthInfoClass _monthInfoClass3 = new MonthInfoClass();
        _monthInfoClass3.monthInfoID = 797000003;
        // Entries 3 to 6 still get a window that starts now, so their ended state comes only from
        // isActivity, not from their times.
        _monthInfoClass3.isActivity = (int)eCheckState.END;
        _monthInfoClass3.isReceive = 0;
        _monthInfoClass3.targetValue = 100;
        _monthInfoClass3.days = 30;
        _monthInfoClass3.startTime = Utility.DateTimeToServerLong(DateTime.Now);
        _monthInfoClass3.endTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0));

        MonthInfoClass _monthInfoClass4 = new MonthInfoClass();
        _monthInfoClass4.monthInfoID = 797000004;
        _monthInfoClass4.isActivity = (int)eCheckState.END;
        _monthInfoClass4.isReceive = 0;
        _monthInfoClass4.targetValue = 100;
        _monthInfoClass4.days = 30;
        _monthInfoClass4.startTime = Utility.DateTimeToServerLong(DateTime.Now);
        _monthInfoClass4.endTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0));

        MonthInfoClass _monthInfoClass5 = new MonthInfoClass();
        _monthInfoClass5.monthInfoID = 797000005;
        _monthInfoClass5.isActivity = (int)eCheckState.END;
        _monthInfoClass5.isReceive = 0;
        _monthInfoClass5.targetValue = 100;
        _monthInfoClass5.days = 30;
        _monthInfoClass5.startTime = Utility.DateTimeToServerLong(DateTime.Now);
        _monthInfoClass5.endTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0));

        MonthInfoClass _monthInfoClass6 = new MonthInfoClass();
        _monthInfoClass6.monthInfoID = 797000006;
        _monthInfoClass6.isActivity = (int)eCheckState.END;
        _monthInfoClass6.isReceive = 0;
        _monthInfoClass6.targetValue = 100;
        _monthInfoClass6.days = 30;
        _monthInfoClass6.startTime = Utility.DateTimeToServerLong(DateTime.Now);
        _monthInfoClass6.endTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0));

        _getMonthInfoListRes.monthInfoList.Add(_monthInfoClass1);
        _getMonthInfoListRes.monthInfoList.Add(_monthInfoClass2);
        _getMonthInfoListRes.monthInfoList.Add(_monthInfoClass3);
        _getMonthInfoListRes.monthInfoList.Add(_monthInfoClass4);
        _getMonthInfoListRes.monthInfoList.Add(_monthInfoClass5);
        _getMonthInfoListRes.monthInfoList.Add(_monthInfoClass6);

        _rootPacket.GetMonthInfoListRes = _getMonthInfoListRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Replies with success and one GetObjClass holding a single item 200000001.
    /// </summary>
    private System.Collections.IEnumerator Get_GetMonthInfoRewardRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        GetMonthInfoRewardRes _getMonthInfoRewardRes = new GetMonthInfoRewardRes();

        List<GetObjClass> _getObjClassList = new List<GetObjClass>();

        GetObjClass _getObjClass = new GetObjClass();

        List<ItemClass> _itemList = new List<ItemClass>();

        ItemClass _item = new ItemClass();

        // The field m_rewardItemSid is incremented on every call, so each reward item gets a new
        // itemSid within the session.
        _item.itemSid = m_rewardItemSid++;
        _item.itemID = 200000001;
        // The amount sent is the amount currently held in ItemModule plus 100; for example,
        // holding 250 gives itemAmount 350, so the reply carries the resulting total, not the 100
        // alone.
        _item.itemAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount + 100;
        _itemList.Add(_item);

        _getObjClass.itemList.AddRange(_itemList);

        _getObjClassList.Add(_getObjClass);
        _getMonthInfoRewardRes.errorCode = eErrorCode.SUCCEED;

        _getMonthInfoRewardRes.getList.AddRange(_getObjClassList);

        _rootPacket.GetMonthInfoRewardRes = _getMonthInfoRewardRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Replies with success and the adjusted amount of item 200000050.
    /// </summary>
    private System.Collections.IEnumerator Get_GetMonthInfoBuyRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        GetMonthInfoBuyRes _getMonthInfoBuyRes = new GetMonthInfoBuyRes();

        _getMonthInfoBuyRes.errorCode = eErrorCode.SUCCEED;

        // getList gets one empty GetObjClass first, and the item is then added through getList[0],
        // so that index depends on this single entry.
        _getMonthInfoBuyRes.getList.Add(new GetObjClass());

        // The reply states the held amount minus 100; for example, 250 becomes 150. Nothing here
        // checks the amount, so holding 30 gives -70.
        int _moneyAmount = Singleton<ItemModule>.Ins.GetItem(200000050).amount - 100;

        _getMonthInfoBuyRes.getList[0].itemList.Add(new ItemClass() { itemID = 200000050, itemAmount = _moneyAmount });

        _rootPacket.GetMonthInfoBuyRes = _getMonthInfoBuyRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Sends an empty monthly-card broadcast with no fields set.
    /// </summary>
    private System.Collections.IEnumerator Get_MonthCardBC(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        MonthCardBC _getMonthCardBC = new MonthCardBC();

        _rootPacket.MonthCardBC = _getMonthCardBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    private System.Collections.IEnumerator Get_PVPHomeRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);
        // UnityEngine.Random.Range with int bounds excludes the maximum, so myRanking is 5 to 99,
        // myIntegral 1000 to 8999 and myFighting 100 to 4999; victory and winning_streak are fixed
        // at 10 and 2.
        PVPHomeRes _pvpHomeRes = new PVPHomeRes()
        {
            myResults = new PVPResultsClass()
            {
                myRanking = UnityEngine.Random.Range(5, 100),
                myIntegral = UnityEngine.Random.Range(1000, 9000),
                victory = 10,
                winning_streak = 2
            },
            myFighting = UnityEngine.Random.Range(100, 5000),
            challengeCount = PvpChallengesLeft(),
            team = new TeamClass()
            {
                teamID = 6
            }

        };
        // Team 6 always lists these five role sids, whatever roles the player holds.
        _pvpHomeRes.team.rolesSid.Add(1222321);
        _pvpHomeRes.team.rolesSid.Add(1222323);
        _pvpHomeRes.team.rolesSid.Add(1222325);
        _pvpHomeRes.team.rolesSid.Add(1222326);
        _pvpHomeRes.team.rolesSid.Add(1222327);



        // The response is attached before pvpList is filled, but the root packet holds the same
        // object, so the later AddRange still appears in what is delivered.
        _rootPacket.PVPHomeRes = _pvpHomeRes;

        PVPListClass[] _myChallengList = new PVPListClass[15];

        // A byte counter is enough here because the loop stops at 15.
        for (byte i = 0; i < 15; i++)
        {
            // The first ten opponents are ranked 1 to 10 in order, and the last five get random
            // ranks from 20 to 59, which may repeat. Every opponent has worship 0 or 1 and the
            // same leader role at star 1.
            PVPListClass _playerListClass = new PVPListClass()
            {
                playerID = i,
                name = string.Format("玩家{0}", i),
                icon = new IconClass()
                {
                    leaderRole = new RoleClass()
                    {
                        roleID = 130000101,
                        roleStar = 1,
                        skillsLV = new SkillClass()
                    }
                },
                allianceName = string.Format("聯盟{0}", i),
                fighting = UnityEngine.Random.Range(10000, 99999),
                integral = UnityEngine.Random.Range(1000, 9999),
                worship = UnityEngine.Random.Range(0, 2),
                ranking = i < 10 ? i + 1 : UnityEngine.Random.Range(20, 60)

            };

            _myChallengList[i] = _playerListClass;
        }


        _pvpHomeRes.pvpList.AddRange(_myChallengList);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    private System.Collections.IEnumerator Get_ChallengeRes(params object[] iObjs)
    {
        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);
        ChallengeRes _challengeRes = new ChallengeRes();
        _rootPacket.ChallengeRes = _challengeRes;
        // errorCode is set to 0 before the branch, so both the challenge path and the other path
        // report it.
        _challengeRes.errorCode = 0;

        if (_rootPacket.ChallengePacket.actionType == (int)PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType.ChallengePlayer)
        {
            // The ranges exclude their maximum: winIntegral is 1 to 29, loseIntegral is -1 to -29
            // after negation, and fightToken is 10000 to 999999.
            _challengeRes.winIntegral = UnityEngine.Random.Range(1, 30);
            _challengeRes.loseIntegral = -1 * UnityEngine.Random.Range(1, 30);
            _challengeRes.fightToken = UnityEngine.Random.Range(10000, 1000000);
            // The player's fighters are the team the challenge names; the opponent fields the stage fight's three roles.
            foreach (RoleMain _role in Singleton<TeamModule>.Ins.GetTeam((TeamType)_rootPacket.ChallengePacket.teamID).GetAllMember())
                if (_role != null) _challengeRes.battleClass.Add(Fighter(_role));
            // Each opponent role is level 1 and star 1, with every skill level at 1 and costume
            // -1.
            foreach (int _roleID in new[] { 130000100, 130000200, 130000300 })
                _challengeRes.opponentData.Add(new RoleBattleOrDetailClass() { roleClassData = new RoleClass() { roleID = _roleID, roleLV = 1, roleStar = 1, skillsLV = new SkillClass() { activeLV = 1, awakeningLV = 1, loopLV = 1, passive1LV = 1, passive2LV = 1 } }, roleCostumeID = -1 });
        }
        else
        {
            // Any actionType other than ChallengePlayer takes this path: it logs an error and
            // replies with one empty GetObjClass in items, leaving battleClass and opponentData
            // empty.
            Debug.LogError("膜拜獎勵移至Othsetting中處理，目前未實作");
            GetObjClass _getObjClass = new GetObjClass();
            _challengeRes.items.Add(_getObjClass);
        }

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    private System.Collections.IEnumerator Get_RankingListRes(params object[] iObjs)
    {

        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        RankingListRes _rankingListRes = new RankingListRes();
        _rootPacket.RankingListRes = _rankingListRes;

        // actionType 0 gives a first page of 50 entries ranked 1 to 50. Any other value gives 20
        // entries numbered from the request's ranking; for example, ranking 51 gives ranks 51 to
        // 70.
        int _length = _rootPacket.RankingListPacket.actionType == 0 ? 50 : 20;
        int _nextReviewStartRank = _rootPacket.RankingListPacket.ranking;
        PVPListClass[] _rankingList = new PVPListClass[_length];
        for (byte i = 0; i < _length; i++)
        {

            // playerID and the names restart at 0 on every page, so the same IDs reappear across
            // pages; the _length < 50 test is what tells the two page kinds apart.
            PVPListClass _playerListClass = new PVPListClass()
            {
                playerID = i,
                name = string.Format("玩家{0}", i),
                icon = new IconClass()
                {
                    leaderRole = new RoleClass()
                    {
                        roleID = 130000101,
                        roleStar = 1,
                        skillsLV = new SkillClass()
                    }
                },
                allianceName = string.Format("聯盟{0}", i),
                fighting = UnityEngine.Random.Range(10000, 99999),
                integral = UnityEngine.Random.Range(1000, 9999),
                worship = UnityEngine.Random.Range(0, 2),
                ranking = _length < 50 ? i + _nextReviewStartRank : i + 1

            };


            _rankingList[i] = _playerListClass;
        }
        _rankingListRes.rankingList.AddRange(_rankingList);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    private System.Collections.IEnumerator Get_PVPDetalRes(params object[] iObjs)
    {

        RootPacket _rootPacket = this.GetDefault_RootPacket(iObjs[0]);

        PVPDetalRes _pvpDetailRes = new PVPDetalRes();
        _rootPacket.PVPDetalRes = _pvpDetailRes;
        // level is 10 to 49 and vipLevel is 1 to 14, while exp runs from 1 up to one below the
        // local PlayerModule's expRequire.
        _pvpDetailRes.level = UnityEngine.Random.Range(10, 50);
        _pvpDetailRes.vipLevel = UnityEngine.Random.Range(1, 15);
        _pvpDetailRes.exp = UnityEngine.Random.Range(1, Singleton<PlayerModule>.Ins.expRequire);
        // allianceIcon is sent as a fixed numeric string, not taken from any alliance data.
        _pvpDetailRes.allianceIcon = "691000018";

        // Team size is random, from 1 to 5 members; each member is the same role, with level 1 to
        // 51 and star 1 to 10.
        FriendTeamClass[] _ary_friendTeamClass = new FriendTeamClass[UnityEngine.Random.Range(1, 6)];

        int _teamMemberLength = _ary_friendTeamClass.Length;
        for (byte i = 0; i < _teamMemberLength; i++)
        {

            FriendTeamClass _friendTeamClass = new FriendTeamClass()
            {
                roleID = 130000101,
                roleLV = UnityEngine.Random.Range(1, 52),
                starLV = UnityEngine.Random.Range(1, 11),

            };

            _ary_friendTeamClass[i] = _friendTeamClass;
        }

        _pvpDetailRes.pvpTeam.AddRange(_ary_friendTeamClass);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

}
