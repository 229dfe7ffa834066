/*
 * Plays campaign map races through Session.Run scripts and checks the printed log, widget dumps
 * and, once, the server-side player state. Most tests start from ToFight, which logs in and walks
 * the map to the first small map's race screen, then add clicks, waits and track events.
 * Session.Player builds the starting player from key=value overrides such as the oil cooldown,
 * fuel, car repair or map progress. Assertions look for "until ...: shown" lines, labels in dumps
 * and the race report's text.
 */
using System;
using Xunit;

public class CampaignRaceTests
{
    /// <summary>
    /// Ends on the fight screen of map 1, race 1; other tests swap btnSmall1 or strip the login
    /// prefix to reuse the rest.
    /// </summary>
    const string ToFight = Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\n" +
            "until UI_newCarMap/UIPanel\n" +
            "wait 1\n" +
            "click UI_newCarMap/UIPanel/Section/btnBig1\n" +
            "until UI_SmallMap1/UIPanel\n" +
            "wait 1\n" +
            "click UI_SmallMap1/UIPanel/btnSmall1\n" +
            "until UI_carFight\n" +
            "wait 1\n" +
            "";

    /// <summary>The rival's two lines before the race.</summary>
    const string Dialogue = "until UI_carDuihua/moveObj\nclick UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\n";

    [Fact]
    public void AWonMapRacePaysItsRewardAndReturnsToTheGarage()
    {
        // Passed as PlayerData.OilCd so the fuel cooldown is counted from this run's start; the
        // later 15/30 oil check depends on it.
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" +
            "until UI_carDuihua/moveObj\n" +
            "click UI_carDuihua/objBj\n" +
            "wait 1\n" +
            "click UI_carDuihua/objBj\n" +
            "wait 1\n" +
            "click UI_carDuihua/objBj\n" +
            // A bottle from the stock refills the meter before the start.
            "until UI_carRaceTop/N2OObject/btnN2O\nclick UI_carRaceTop/N2OObject/btnN2O\n" +
            "wait 10\n" +
            "click UI_carDial1/Speed/btnStart OnPress\n" +
            "wait 2\n" +
            // Nitrous from the meter the perfect shifts filled, between the third and fourth shift.
            Session.ShiftToTheResult.Replace("wait 4\n", "wait 1\nclick UI_carDial1/Speed/btnN2O startN20\n" +
                "until UI_carDial1/Speed/N2O/n2o danqiping_d\nclick UI_carDial1/Speed/btnN2O endN20\nwait 3\n") +
            "click UI_carResult/panelResult/btnBack\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,200\n" +
            "until UI_carMain/objTop/objOil/labOil 15/30\n" +
            "until UI_carMain/objTop/objN2/labN2Num 2\nwait 1\n" +
            // The fight screen lists the race's best time, this run's.
            ToFight.Substring(Session.LogIn.Length + "wait 1\n".Length) + "show",
            Session.Player("PlayerData.OilCd=" + now));
        // The 200 paid here is what takes silver from 20,000 to the 20,200 awaited after btnBack.
        Assert.Contains("resultIco sprite=win", output);
        Assert.Contains("labMoney label=\"200\"", output);
        Assert.Contains("until UI_carMain/objTop/objSilver/labSilver 20,200: shown", output);
        Assert.Contains("until UI_carMain/objTop/objOil/labOil 15/30: shown", output);
        Assert.Contains("n2o danqiping_d: shown", output);
        Assert.Contains("labN2Num 2: shown", output);
        // If no best time is printed, Groups[1].Value is empty and the next check looks for
        // lblScore label="" instead.
        string best = System.Text.RegularExpressions.Regex.Match(output, "labBestgrade label=\"([0-9:]+)\"").Groups[1].Value;
        Assert.Contains("lblScore label=\"" + best + "\"", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void AnotherBottleCanBeUsedOnceTheNitrousCoolDownEnds()
    {
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" + Dialogue +
            "until UI_carRaceTop/N2OObject/btnN2O\nclick UI_carRaceTop/N2OObject/btnN2O\nwait 6\n" +
            "click UI_carRaceTop/N2OObject/btnN2O\nshow");
        // The second btnN2O click comes 6 waits after the first; a refused click would be logged
        // and fail this test.
        Assert.DoesNotContain("click refused", output);
        Assert.Contains("lblNum label=\"1\"", output);
    }

    [Fact]
    public void ARepairThatRunsOutOnTheFightScreenLetsTheRaceStart()
    {
        // The repair ends 120 seconds after now; the wait 130 below outlasts it before the second
        // start click.
        string end = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 120).ToString();
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\nwait 1\nshow\nclick UI_Notice/fullBj\nwait 130\n" +
            "click UI_carFight/btnStartFight\nuntil UI_carDuihua/moveObj",
            Session.Player("car=1000001,DC143C," + end));
        Assert.Contains("Label label=\"Text 56\"", output);
        Assert.Contains("until UI_carDuihua/moveObj: shown", output);
    }

    [Fact]
    public void ADifficultyThreeRaceRunsWithItsOwnRaceTime()
    {
        // Map progress 101041 is given so the third race of the small map is available; panel3
        // picks difficulty three on the fight screen.
        string output = Session.Run(ToFight.Replace("btnSmall1", "btnSmall3") +
            "click UI_carFight/panel3\nwait 1\nclick UI_carFight/btnStartFight\nuntil UI_carDial1/Speed/btnStart\nwait 1",
            Session.Player("PlayerData.RaceMap=101041"));
        Assert.Contains("#####type#1=raceID=101033", output);
        Assert.Contains("#####EndDistance = 7", output);
    }

    [Fact]
    public void OnAPhoneThatWritesDecimalCommasTheRaceKeepsItsLengthAndIsReportedWithDots()
    {
        // Lang is static, so the finally block clears it even when Run throws, keeping the comma
        // locale out of other tests.
        Session.Lang = "de_DE.UTF-8";
        string output;
        try
        {
            output = Session.Run(ToFight +
                "click UI_carFight/btnStartFight\n" + Dialogue + "wait 11\n" +
                "click UI_carDial1/Speed/btnStart OnPress\nwait 2\n" + Session.ShiftToTheResult);
        }
        finally { Session.Lang = null; }
        Assert.Contains("#####EndDistance = 5\n", output);
        // Every decimal in the report line must use a dot, such as a final field like 12.34, even
        // under de_DE.
        Assert.Matches("receResult: .*\n.*;[0-9]+-[0-9]+-[0-9]+\\.[0-9];;;[0-9]+\\.[0-9]{2}\n", output);
        Assert.Contains("resultIco sprite=win", output);
    }

    [Fact]
    public void AQTEFromTheTrackClipIsGradedAndItsDriftShiftsDownToThirdAndBack()
    {
        // Prefix for events sent to the player's car object; the lines below append the event name
        // and its argument.
        const string car = "event /CRSceneAsset/PlayerStartPoint/control_Player/car_falcon ";
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" +
            "until UI_carDuihua/moveObj\n" +
            "click UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 10\n" +
            "click UI_carDial1/Speed/btnStart OnPress\nwait 2\n" +
            Session.ShiftToTheResult.Substring(0, Session.ShiftToTheResult.IndexOf("wait 5")) +
            car + "QTE_Tip 1\nwait 0.5\n" + car + "QTE_ID 1\nwait 0.2\nshow\n" +
            "click UI_carDial1/Speed/btnQteLeft enableQTE\n" +
            car + "Drift\nwait 1\nshow\n" + car + "DriftEnd\nwait 1\nshow\n" +
            "until UI_carResult/panelResult");
        // Three shows give four pieces: shown[1] is the dump after the QTE starts, shown[2] during
        // the drift and shown[3] after DriftEnd, plus the rest of the log.
        string[] shown = output.Split("> show");
        Assert.Contains("btnQteLeft", shown[1]);
        Assert.Contains("sprShift sprite=ui_mabiao00_dangtext03", shown[2]);
        Assert.DoesNotContain("btnQteLeft", shown[2]);
        Assert.Contains("sprShift sprite=ui_mabiao00_dangtext04", shown[3]);
        // The challenge's grade (4, at once) is reported with the race.
        Assert.Matches("receResult: .*\n.*;4;;[0-9.]+\n", output);
        Assert.Contains("until UI_carResult/panelResult: shown", output);
    }

    [Fact]
    public void AMapChestOpensAtTenRacesWonAndPaysOnceWhileTheNextShowsItsPrize()
    {
        // Kept in a variable so the server-side silver can be read after the run.
        GameServer.PlayerState player = Session.Player("PlayerData.RaceMap=101042");
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/Section/btnBig1\nuntil UI_SmallMap1/UIPanel\nwait 1\n" +
            "click UI_SmallMap1/UI_smallMapPrize/parent/prize1/btnPrize1\n" +
            "until UI_carMain/objTop/objSilver/labSilver 21,000\nwait 1\n" +
            "click UI_SmallMap1/UI_smallMapPrize/parent/prize1/btnPrize1\n" +
            "click UI_SmallMap1/UI_smallMapPrize/parent/prize2/btnPrize2\nwait 1\nshow",
            player);
        Assert.Contains("labSilver 21,000: shown", output);
        Assert.Contains("Server GiftState is : 1", output);
        Assert.Contains("Label label=\"x2000\"", output);
        // One 1,000 payout on the 20,000 start: the second prize1 click must not pay again.
        Assert.Equal(21000u, player.Data.Silver);
    }

    [Fact]
    public void ARaceLostInFirstGearPaysNothing()
    {
        // The race starts but no gear is ever shifted, so it ends lost in first gear.
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" +
            "until UI_carDuihua/moveObj\n" +
            "click UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 1\nclick UI_carDuihua/objBj\nwait 10\n" +
            "click UI_carDial1/Speed/btnStart OnPress\n" +
            "until UI_carResult/panelResult\nwait 2\nshow\n" +
            "click UI_carResult/panelResult/btnBack\n" +
            "until UI_carMain/objTop\nwait 1\nshow");
        Assert.Contains("resultIco sprite=fail", output);
        Assert.Contains("labMoney label=\"0\"", output);
        Assert.Contains("labSilver label=\"20,000\"", output);
    }

    [Fact]
    public void QuittingARaceFromThePauseNoticeGoesBackWithoutAReward()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        // Escape during the race opens the pause notice; btnYES2 quits without showing
        // UI_carResult.
        string output = Session.Run(ToFight +
            "click UI_carFight/btnStartFight\n" +
            "until UI_carDial1/Speed\n" +
            "wait 2\n" +
            "key Escape\n" +
            "until UI_Notice/Panel02/noticeInfo Text 265\n" +
            "click UI_Notice/Panel02/btnYES2\n" +
            "until UI_carMain/objTop/objOil/labOil 15/30\n" +
            "wait 1\n" +
            "show",
            Session.Player("PlayerData.OilCd=" + now));
        Assert.Contains("until UI_Notice/Panel02/noticeInfo Text 265: shown", output);
        Assert.Contains("until UI_carMain/objTop/objOil/labOil 15/30: shown", output);
        Assert.Contains("labSilver label=\"20,000\"", output);
        Assert.DoesNotContain("UI_carResult", output);
    }

    [Fact]
    public void ARaceWithTooLittleFuelIsRefused()
    {
        string now = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        // PlayerData.Oil=2 is too little fuel for a race, so the Text 55 notice shows and the
        // track never loads.
        string output = Session.Run(ToFight + "click UI_carFight/btnStartFight\nwait 1\nshow",
            Session.Player("PlayerData.OilCd=" + now, "PlayerData.Oil=2"));
        Assert.Contains("Label label=\"Text 55\"", output);
        Assert.DoesNotContain("changeto=track01", output);
    }
}
