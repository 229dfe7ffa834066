using Xunit;

public class RewardTests
{
    [Fact]
    public void TheDaysLoginRewardIsTakenOnceFromTheButtonBar()
    {
        // The log-in waits for the button bar instead of the garage top. The seeded player has its
        // login reward not yet taken, so only the first btnGet click may pay and the second must
        // be refused.
        string output = Session.Run(Session.LogIn.Replace("until UI_carMain/objTop\n", "until UI_carButtons\nwait 1\n") +
            "click UI_carButtons/btnLogin\nuntil UI_contLogin/btnGet/Label Text 64\n" +
            "click UI_contLogin/btnGet\n" +
            "until UI_contLogin/btnGet/Label Text 65\n" +
            "click UI_contLogin/btnGet\nwait 1\n" +
            "click UI_carButtons/btnSign\nuntil UI_carSign/btnSign/Label Text 121\nwait 1\nshow",
            Session.Player("Activity.Loginreward=false", "Activity.Login=3"));
        Assert.Contains("btnGet/Label Text 65: shown", output);
        Assert.Contains("click refused: 2DUI/UI_contLogin/btnGet", output);
        // Only the last show's dump counts, so the silver read there is what stands after both
        // clicks and the sign screen.
        Assert.Contains("labSilver label=\"20,300\"", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void TheWebBuildLogsInWithThePagesAnswerAndSendsAGiftThroughThePage()
    {
        // There is no form log-in here: the page answers the user auth call with its
        // pipe-separated fields, and the run uses the web player platform.
        string output = Session.Run(
            "until UI_carLogin/objLogin\nwait 1\n" +
            "page WebManager UN_UserAuthID tester|secret|qzone|pfkey|inv|0|0|src|custom\n" +
            "until UI_carLogin/objServer\n" +
            "click UI_carLogin/objServer/objBase/btnGame\n" +
            "until UI_carButtons\nwait 1\n" +
            "click UI_carButtons/btnGift\nuntil UI_carGift\nwait 1\n" +
            "click UI_carGift/btnGift1\nclick UI_carGift/btnGet\nwait 1\n" +
            "click UI_carGift/btnReload\nwait 1\nclick UI_carGift/btnShow2\nwait 1\nshow\n" +
            "page WebManager UN_MoneyChange x\nwait 1",
            Session.Player("news=1,2,20001,0,0"), "--platform", "WindowsWebPlayer");
        Assert.Contains("ExternalCall Web_GetUserAuthID()", output);
        Assert.Contains("until UI_carLogin/objServer: shown", output);
        Assert.Contains("ExternalCall Web_Gift(Gift box|1005|", output);
        // The news the server keeps, listed on the gift screen; the page's money change asks the server.
        Assert.Contains("news num==============>1", output);
        Assert.Contains("objFriend1", output.Substring(output.LastIndexOf("> show")));
        // Searching only after the last UN_MoneyChange ties the received money message to that
        // page call.
        Assert.Contains("Recv Msg from server: id=ID_MsgMoneyChange", output.Substring(output.LastIndexOf("UN_MoneyChange")));
    }

    [Fact]
    public void AGrowthPackIsPaidOnce()
    {
        string output = Session.Run(Session.LogIn.Replace("until UI_carMain/objTop\n", "until UI_YellowBtn\nwait 1\n") +
            "click UI_YellowBtn/btnYellowUp\nuntil UI_YellowUp/btnGet/Background sharing-button_hg\n" +
            "click UI_YellowUp/btnGet\nuntil UI_carMain/objTop/objSilver/labSilver 20,100\n" +
            "click UI_YellowUp/btnGet\nwait 2\nshow");
        Assert.Contains("labSilver 20,100: shown", output);
        // The second claim, followed by two seconds of waiting, must leave silver at 20,100.
        Assert.Contains("labSilver label=\"20,100\"", output.Substring(output.LastIndexOf("> show")));
    }
}
