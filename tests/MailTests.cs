using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J20: mail: the mailbox list from the project's fake server VirtualPacket into MailModule, and claiming attachments.
[Collection("engine")]
public class MailTests
{
    // The base rows plus row 63, MAIL_GETALLANNEX_COUNT: at most 1 mail a claim.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["VipData"] = "vipLV|vipExp┤\n0|100┤\n1|1000┤\n2|5000┤\n",
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n63|1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
    };

    static MailModule OpenMailbox()
    {
        SettingsTables.LoadOnFakeServer(s_Tables, startModules: true);
        MailModule mails = Singleton<MailModule>.Ins;
        // The home screen's mail button.
        Singleton<MailNetWorkModule>.Ins.OpenMailUI();
        EngineHost.Run(FrameLimit, () => mails.GetAllMail().Count > 0);
        return mails;
    }

    [Fact]
    public void The_mail_button_fills_the_mailbox_and_claim_all_takes_the_attachments_and_marks_the_mail_read()
    {
        MailModule mails = OpenMailbox();
        Mail mail = Assert.Single(mails.GetAllMail());
        Assert.Equal(1, mail.mailID);
        Assert.Equal("PVP升階獎勵", mail.subject);
        Assert.False(mail.IsRead);
        Assert.Equal(new[] { RPS_Const.DIAMOND_ID, RPS_Const.COINS_ID }, mail.GetItemListAnnex().Select(i => i.itemID));

        // "Claim all" in Mail_UIView.
        List<Mail> claim;
        Assert.True(mails.GetAllAnnex(out claim));
        PlayerModule player = Singleton<PlayerModule>.Ins;
        int diamonds = player.diamond.amount;
        bool claimed = false;
        Singleton<MailNetWorkModule>.Ins.MailOpenParcel(claim.ToArray(), () => claimed = true);
        EngineHost.Run(FrameLimit, () => claimed);
        Assert.True(claimed);
        // The fake server's reward: the diamond total plus 750, put into the player's data.
        Assert.Equal(diamonds + 750, player.diamond.amount);
        Assert.True(mail.IsRead);
        Assert.False(mails.GetAllAnnex(out claim));

        // Opening the mailbox again keeps the stored copy of a known mail.
        Singleton<MailNetWorkModule>.Ins.OpenMailUI();
        EngineHost.Run(300);
        Assert.Same(mail, Assert.Single(mails.GetAllMail()));
        Assert.True(mail.IsRead);
    }

    [Fact]
    public void Claim_all_takes_at_most_the_set_number_of_mails_and_a_longer_claim_is_not_sent()
    {
        MailModule mails = OpenMailbox();
        Mail first = mails.GetMail(1);
        mails.AddMail(2, "2016.03.06 10:00 am", 0, "GM", string.Empty, "second", "body");
        Mail second = mails.GetMail(2);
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
