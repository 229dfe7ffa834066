/*
 * Exercises the refit screen that Make opens after logging in: part upgrades, paints, the upgrade
 * cool-down, tuning, plates and dials. Each test clicks through one sub-panel and then waits on
 * the silver or gold label in the top bar, so it passes only once the server's reply has reached
 * the client. Some tests keep the PlayerState from Session.Player so they can check the server's
 * copy of the player's money after the run as well as what the client shows.
 */
using Xunit;

public class ModifyCarTests
{
    const string Make = Session.LogIn + "wait 1\n" +
        "click UI_carMain/objBottom/btnRefit\n" +
        "until UI_carMake/mainBottom\n" +
        "wait 1\n";

    [Fact]
    public void UpgradingAPartCostsItsModulesPriceAndRaisesTheStats()
    {
        // The first upgrade moves the stage from 1 of 5 to 2 of 5 and costs 1,000 silver, taking
        // 20,000 to 19,000.
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnupgrade\n" +
            "until UI_carMake/UI_carGrade/upgrade/stageObj/Label Text 248:1/5\n" +
            "wait 1\n" +
            "click UI_carMake/UI_carGrade/upgrade/priceobj/btnUpdate\n" +
            "until UI_carMain/objTop/objSilver/labSilver 19,000\n" +
            "until UI_carMake/UI_carGrade/upgrade/stageObj/Label Text 248:2/5\n" +
            "show");
        Assert.Contains("Label Text 248:2/5: shown", output);
        // 620 equals five level-2 modules at 124 each, the handling base that the car manager
        // tests compute.
        Assert.Contains("NumBase label=\"620\"", output);
    }

    [Fact]
    public void BuyingAPaintSendsTheColourAndTheCarThenWearsIt()
    {
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnDress\n" +
            "until UI_carMake/UI_carDress/Scroll_Bottom/moveObj/UIGrid/tem2\n" +
            "wait 1\n" +
            "drag UI_carMake/UI_carDress/Scroll_Bottom/moveObj/UIGrid/tem2\n" +
            "wait 1\n" +
            "show\n" +
            "click UI_carMake/UI_carDress/panelRight/btnDress\n" +
            "until UI_carMake/UI_carDress/panelRight/btnDress/Usingobj\n" +
            "until UI_carMain/objTop/objSilver/labSilver 19,500");
        Assert.Contains("MoneyYinbi label=\"500\"", output);
        // The client logs what it sends: message type 3, the dress type and the value of the
        // chosen paint.
        Assert.Contains("sendMsgType=3,nowDressType=1,send_Value=b20404", output);
        Assert.Contains("btnDress/Usingobj: shown", output);
        Assert.Contains("labSilver 19,500: shown", output);
    }

    [Fact]
    public void APaintFromTheCarsDecorationTableCostsItsPriceOnce()
    {
        // The player owns and drives car 1000028 with a colour already set, so the paints come
        // from that car's decoration table.
        GameServer.PlayerState player = Session.Player("car=1000028,FFD700", "PlayerData.Curcar=1000028");
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnDress\n" +
            "until UI_carMake/UI_carDress/Scroll_Bottom/moveObj/UIGrid/tem2\nwait 1\n" +
            "drag UI_carMake/UI_carDress/Scroll_Left/moveObj/UIGrid/C2\nwait 1\n" +
            "drag UI_carMake/UI_carDress/Scroll_Bottom/moveObj/UIGrid/tem1\nwait 1\nshow\n" +
            "click UI_carMake/UI_carDress/panelRight/btnDress\n" +
            "until UI_carMain/objTop/objSilver/labSilver 19,000\nwait 1\n" +
            "click UI_carMake/UI_carDress/panelRight/btnDress\nwait 1",
            player);
        // The paint's price in that table is 1000 silver.
        Assert.Contains("MoneyYinbi label=\"1000\"", output);
        Assert.Contains("sendMsgType=3,nowDressType=2,send_Value=1", output);
        Assert.Contains("labSilver 19,000: shown", output);
        Assert.Equal(19000u, player.Data.Silver);
        // No lookup failed while switching to that car's table.
        Assert.DoesNotContain("Could not find", output);
    }

    [Fact]
    public void AnUpgradeStartsItsCoolDownWhichRefusesUpgradesFromHalfAnHourAndGoldClears()
    {
        // Hours of cool-down left, however far the game's clock moves on meanwhile.
        string later = (System.DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 20000).ToString();
        // The cool-down ends about 20000 seconds ahead, and 2000 gold lets the maintenance button
        // clear it.
        GameServer.PlayerState player = Session.Player("PlayerData.UpgradeCd=" + later, "PlayerData.Gold=2000");
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnupgrade\n" +
            "until UI_carMake/UI_carGrade/upgrade/stageObj/Label Text 248:1/5\nwait 1\n" +
            "click UI_carMake/UI_carGrade/upgrade/priceobj/btnUpdate\nuntil UI_Notice/Panel00/Label Text 225\n" +
            "click UI_carMake/UI_carGrade/carWeiHu/btnWeiHu\nuntil UI_Notice/Panel02/btnYES2\nclick UI_Notice/Panel02/btnYES2\n" +
            "wait 2\n" +
            "click UI_carMake/UI_carGrade/upgrade/priceobj/btnUpdate\n" +
            "until UI_carMain/objTop/objSilver/labSilver 19,000\nuntil UI_carMake/UI_carGrade/carWeiHu/Num",
            player);
        Assert.Contains("Label Text 225: shown", output);
        // Gold is read from the server's copy and must have fallen below the starting 2000.
        Assert.True(player.Data.Gold < 2000u);
        Assert.Contains("labSilver 19,000: shown", output);
        Assert.Contains("carWeiHu/Num: shown", output);
    }

    [Fact]
    public void TuningAndSavingAddsToTheBaseStatsForItsPrice()
    {
        // Tuning and saving cost 2,000 silver and raise the shown value from 0 to 50.
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnTiming\n" +
            "until UI_carMake/UI_carTiming/objBefore/Label102 0\n" +
            "wait 1\n" +
            "click UI_carMake/UI_carTiming/btnNormal\n" +
            "until UI_carMake/UI_carTiming/btnSave\n" +
            "wait 1\n" +
            "click UI_carMake/UI_carTiming/btnSave\n" +
            "until UI_carMake/UI_carTiming/objBefore/Label102 50\n" +
            "until UI_carMain/objTop/objSilver/labSilver 18,000\n" +
            "show\n" +
            // A second tuning shows its own gain, not the new total.
            "click UI_carMake/UI_carTiming/btnNormal\nuntil UI_carMain/objTop/objSilver/labSilver 16,000\nwait 1\nshow");
        Assert.Contains("Label102 50: shown", output);
        Assert.Contains("labSilver 18,000: shown", output);
        Assert.Contains("NumPlus label=\"+50\"", output);
        // The last show belongs to the second tuning and must still show +50.
        Assert.Contains("NumPlus label=\"+50\"", output.Substring(output.LastIndexOf("> show")));
        // Neither show lists the running total of 100.
        Assert.DoesNotContain("NumPlus label=\"+100\"", output);
    }

    [Fact]
    public void APlateIsPickedFromTheServersListAndBought()
    {
        // Picking a plate from the server's list asks for confirmation with Text 229; after
        // buying, the panel returns to its start view and the list is gone.
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnNum\n" +
            "until UI_carMake/UI_carNum\n" +
            "wait 1\n" +
            "click UI_carMake/UI_carNum/btnNormal\n" +
            "until UI_carMake/UI_carNum/objNums/objNum1/labNum R00101\n" +
            "click UI_carMake/UI_carNum/objNums/objNum1\n" +
            "until UI_Notice/Panel02/noticeInfo Text 229\n" +
            "click UI_Notice/Panel02/btnYES2\n" +
            "until UI_carMake/UI_carNum/objStart\n" +
            "wait 1\n" +
            "show");
        Assert.Contains("labNum R00101: shown", output);
        Assert.Contains("UI_carNum/objStart: shown", output);
        Assert.DoesNotContain("objNum1", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void BuyingADialMakesItTheOneInUse()
    {
        // The second dial costs 2000 silver; buying it sends type 3 with value 2 and marks it as
        // the dial in use.
        string output = Session.Run(Make +
            "click UI_carMake/mainBottom/btnYibiao\n" +
            "until UI_carMake/UI_carStopwatch/Scroll_Bottom\n" +
            "wait 1\n" +
            "drag UI_carMake/UI_carStopwatch/Scroll_Bottom/moveObj/UIGrid/watch2\n" +
            "until UI_carMake/UI_carStopwatch/panelRight/btnDo/priceobj/MoneyYinbi 2000\n" +
            "click UI_carMake/UI_carStopwatch/panelRight/btnDo\n" +
            "until UI_carMake/UI_carStopwatch/panelRight/btnDo/Usingobj\n" +
            "until UI_carMain/objTop/objSilver/labSilver 18,000\n" +
            // The dial the car came with is its own: fitted again, not bought.
            "drag UI_carMake/UI_carStopwatch/Scroll_Bottom/moveObj/UIGrid/watch1\nuntil UI_carMake/UI_carStopwatch/panelRight/btnDo/Useobj");
        Assert.Contains("MoneyYinbi 2000: shown", output);
        Assert.Contains("btnDo/Useobj: shown", output);
        Assert.Contains("sendMsgType=3,send_Value=2", output);
        Assert.Contains("btnDo/Usingobj: shown", output);
        Assert.Contains("labSilver 18,000: shown", output);
    }
}
