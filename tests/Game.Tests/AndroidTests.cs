/*
 * Runs the game as Android builds through Session, each test passing a script of until, click,
 * wait, java and show commands plus platform switches, then searching the printed log for SDK
 * calls, server messages and widget dumps. The AnySDK and QQ tests log in and open a recharge
 * through the shared Recharge script. The third test uses RunAlone with getVersionName faked as
 * 0.9 and never reaches the login screen.
 */
using Xunit;

public class AndroidTests
{
    /// <summary>
    /// Shared by both login tests: waits for the main screen's top bar, opens the gold purchase,
    /// waits until the first grid entry's gold label reads 60 and buys it.
    /// </summary>
    const string Recharge =
        "until UI_carMain/objTop\nwait 1\n" +
        "click UI_carMain/objTop/objGold/btnPay\n" +
        "until UI_carRecharge/ScrollView/UIGrid/1/LabelGold 60\n" +
        "click UI_carRecharge/ScrollView/UIGrid/1/btnBuy\nwait 1\n";

    [Fact]
    public void TheAnySdkBuildLogsInThroughItsSdkAndARechargeStaysUnpaid()
    {
        string output = Session.Run(
            "until UI_carLogin/objServer/objBase/serverName Server 1\n" +
            "click UI_carLogin/objServer/objBase/btnGame\n" +
            Recharge + "show",
            null, "--platform", "Android", "--anysdk", "true");
        Assert.Contains("osVersion:19", output);
        Assert.Contains("Java com.anysdk.framework.unity.PluginXUser.login()", output);
        Assert.Contains("AnySDKIAP.payForProduct", output);
        // Only the text after the last "> show" is searched, so the 500 gold must still be on the
        // final dump; with no show at all, LastIndexOf gives -1 and Substring throws.
        Assert.Contains("labGold label=\"500\"", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void TheQqBuildLogsInWithTheQqAnswerAndAReportedPaymentAsksForVipRecharge()
    {
        string output = Session.Run(
            "until UI_carLogin/objServer\n" +
            "java GameStart qqMsg tester,openkey,paytoken,pf,pfkey\n" +
            "until UI_carLogin/objServer/objBase/serverName Server 1\n" +
            "click UI_carLogin/objServer/objBase/btnGame\n" +
            Recharge +
            "java GameStart pay_Succ qq\n" +
            "wait 2",
            null, "--platform", "Android", "--qqsdk", "true");
        Assert.Contains("Java currentActivity.StartQQ()", output);
        Assert.Contains("Java currentActivity.payWithCoin(1, 60)", output);
        Assert.Contains("Recv Msg from server: id=ID_VipRecharge", output);
    }

    [Fact]
    public void ANewerAppVersionOpensTheDownloadDialogAndStopsTheStart()
    {
        string output = Session.RunAlone(
            "wait 5\n" +
            "java GameStart downNewVersion x\nwait 1\nshow",
            "--platform", "Android", "--anysdk", "true", "--java", "getVersionName=0.9");
        Assert.Contains("UnityCall.download_dialog(", output);
        Assert.Contains("UnityCall.showDownloadDialog(", output);
        Assert.Contains("apk/000000/car.apk", output);
        Assert.DoesNotContain("objServer", output);
    }
}
