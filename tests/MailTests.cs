using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Mail: the home's mail button lists the fake server's mails; claiming one shows the reward frame and credits it;
// a plain mail opens and is marked read; claim all with nothing left to claim sends nothing; then the claim's limit.
[Collection("engine")]
public class MailTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    [Fact]
    public void The_mail_button_lists_the_mails_a_claim_credits_the_reward_a_plain_mail_opens_as_read_and_nothing_is_left_to_claim()
    {
        Scene.Home();
        Player.Tap("Mail_Btn");
        string screen = Player.Screen();
        Assert.Contains("Mail_UIView (Mail_close1(Clone))", screen);
        Assert.Contains("mail_numText: 2/100", screen);
        Assert.Contains("Mail_theme_Text: PVP升階獎勵\n  Mail_player_Text: PVP系統", screen);
        Assert.Contains("Mail_theme_Text: 維護公告\n  Mail_player_Text: GM", screen);
        MailModule mails = Singleton<MailModule>.Ins;
        Mail parcel = mails.GetMail(1), notice = mails.GetMail(2);

        // The claim button of the mail with attachments (the plain one's button opens it): the fake server's reward,
        // the diamond total plus 750, shows and is credited.
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("read_onBtn");
        Assert.Contains("Global_CongratulationGet_UIView (Global_CongratulationGet_Frame(Clone))", Player.Screen());
        Assert.Equal(diamonds + 750, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.True(parcel.IsRead);
        Player.Tap("black");
        Assert.Contains("read_offText: 已領取", Player.Screen());

        // Now the plain mail's button: it opens and is marked read.
        Player.Tap("read_onBtn");
        Assert.Contains("content_title_Text: 維護公告\n  content_Text: 伺服器將於週三早上維護。", Player.Screen());
        Assert.True(notice.IsRead);

        // Nothing is left to claim: claim all is greyed and sends nothing.
        Player.Tap("Btn_back");
        Assert.True(Child(UnityEngine.Object.FindObjectOfType<Mail_UIView>(), "OneKey_BtnOff").activeSelf);
        diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("OneKey_Btn");
        Assert.DoesNotContain("Global_CongratulationGet_UIView", Player.Screen());
        Assert.Equal(diamonds, Singleton<PlayerModule>.Ins.diamond.amount);
    }

    [Fact]
    public void Claim_all_takes_at_most_the_set_number_of_mails_and_a_longer_claim_is_not_sent()
    {
        // The base rows plus row 63, MAIL_GETALLANNEX_COUNT: at most 1 mail a claim.
        SettingsTables.LoadOnFakeServer(new Dictionary<string, string>
        {
            ["VipData"] = "vipLV|vipExp┤\n0|100┤\n1|1000┤\n2|5000┤\n",
            ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n63|1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        }, startModules: true);
        MailModule mails = Singleton<MailModule>.Ins;
        Singleton<MailNetWorkModule>.Ins.OpenMailUI();
        EngineHost.Run(FrameLimit, () => mails.GetAllMail().Count > 0);
        Mail first = mails.GetMail(1), second = mails.GetMail(2);
        second.SetMailItemList(first.GetItemListAnnex());

        List<Mail> claim;
        Assert.True(mails.GetAllAnnex(out claim));
        Assert.Same(first, Assert.Single(claim));

        bool claimed = false;
        Singleton<MailNetWorkModule>.Ins.MailOpenParcel(new[] { first, second }, () => claimed = true);
        EngineHost.Run(300);
        Assert.False(claimed);
        Assert.False(first.IsRead);
        Assert.False(second.IsRead);
    }
}
