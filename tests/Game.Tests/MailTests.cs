/*
 * Checks the mail panel against the test server: an attachment is paid only once, the first
 * opening lists each mail once and reads only one, and clearing keeps mails that are unread or
 * still hold goods. Extra mails are added through mail entries given to Session.Player.
 */
using Xunit;

public class MailTests
{
    [Fact]
    public void AMailShowsAndItsAttachedSilverIsTakenOnce()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnMail\n" +
            "until UI_carMail/mailInfo/mailText/showText Your first prize\n" +
            "until UI_carMail/mailAttach/attachments/Attach001/lblNum 1000\n" +
            "click UI_carMail/mailAttach/btnGet\n" +
            "until UI_carMain/objTop/objSilver/labSilver 21,000\n" +
            "click UI_carMail/mailAttach/btnGet\n" +
            "wait 2\n" +
            "show");
        Assert.Contains("showText Your first prize: shown", output);
        Assert.Contains("labSilver 21,000: shown", output);
        Assert.Contains("labSilver label=\"21,000\"", output);
        Assert.DoesNotContain("labSilver label=\"22,000\"", output);
    }

    [Fact]
    public void TheFirstOpeningListsEachMailOnceAndReadsOnlyTheFirst()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnMail\nuntil UI_carMail/mailList/objList/UIGrid/3\nwait 1\nshow",
            Session.Player("mail=2,Race Office,Hello,Just a note", "mail=3,Race Office,Hi,Another note"));
        // Only the last show is counted: three titles, the default mail plus the two added ones.
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(output.Substring(output.LastIndexOf("> show")), "lblTitle").Count);
        // Opening the panel reads the first mail only, so exactly one read request appears in the
        // whole transcript.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "Request server to Read Mail"));
    }

    [Fact]
    public void MailsAreUnreadUntilOpenedAndClearingDeletesOnlyReadOnesWithoutGoods()
    {
        GameServer.PlayerState player = Session.Player("mail=2,Race Office,Hello,Just a note");
        string output = Session.Run(Session.LogIn + "wait 1\nshow\n" +
            "click UI_carMain/objBottom/btnMail\nuntil UI_carMail/mailList/objList/UIGrid/2\nwait 1\nshow\n" +
            "click UI_carMail/mailList/objList/UIGrid/2\nuntil UI_carMail/mailList/objList/UIGrid/2/mailSprite lj_xinfeng_yidu\n" +
            "click UI_carMail/mailList/top/Toggle\nclick UI_carMail/mailList/top/btnClear\nwait 1",
            player);
        // shown[1] is the main screen before the panel opens, and shown[2] is the list before any
        // mail is clicked.
        string[] shown = output.Split("> show");
        Assert.Contains("btnMail\n        Sprite\n        Label label=\"2\"", shown[1]);
        Assert.Contains("mailSprite sprite=lj_xinfeng_weidu", shown[2]);
        Assert.Contains("mailSprite lj_xinfeng_yidu: shown", output);
        // Mail 2 was opened and carries no goods, so the clear removed it; mail 1 stays on the
        // server.
        Assert.Equal(new uint[] { 1 }, player.Mails.Keys);
    }
}
