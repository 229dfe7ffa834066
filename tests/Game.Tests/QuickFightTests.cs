/*
 * Plays the race modes reached from the map screen: quick fights, the random daily race, tier
 * races and the ladder. Races that are actually driven wait for the dial's start button, press it,
 * and add Session.ShiftToTheResult before clicking back from the result panel. The settings given
 * to Session.Player decide which map races count as reached, how many daily tries are left and,
 * for the ladder, a LastRun record. Tests that keep the PlayerState read the server's record after
 * the run.
 */
using System.Linq;
using Xunit;

public class QuickFightTests
{
    [Fact]
    public void TwoQuickFightsFillTheListAndUseTwoStarts()
    {
        GameServer.PlayerState player = Session.Player("PlayerData.RaceMap=101021");
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\n" +
            "until UI_newCarMap/UIPanel\n" +
            "wait 1\n" +
            "click UI_newCarMap/UIPanel/Section/btnBig1\n" +
            "until UI_SmallMap1/UIPanel\n" +
            "wait 1\n" +
            "click UI_SmallMap1/UIPanel/btnSmall1\n" +
            "until UI_carFight\n" +
            "wait 1\n" +
            "click UI_carFight/btnQuickFight\n" +
            "until UI_carFightQuick/lblTimesLeft01 3/3\n" +
            "click UI_carFightQuick/btnRight\n" +
            "click UI_carFightQuick/btnStart\n" +
            "until UI_carFightQuick/template2/lblSliver 200\n" +
            "until UI_carFightQuick/lblTimesLeft01 1/3\n" +
            "until UI_carMain/objTop/objSilver/labSilver 20,400",
            player);
        Assert.Contains("template2/lblSliver 200: shown", output);
        Assert.Contains("lblTimesLeft01 1/3: shown", output);
        Assert.Contains("labSilver 20,400: shown", output);
        // A sweep keeps no best time.
        Assert.Empty(player.RaceBest);
    }

    [Fact]
    public void TheRandomDailyRaceIsDrivenInTheServersCarAndPays()
    {
        // DailyTime 1 leaves a single daily race, so the map shows 0 once it has been driven.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\n" +
            "until UI_newCarMap/UIPanel\n" +
            "wait 1\n" +
            "click UI_newCarMap/UIPanel/btnRandom\n" +
            "until UI_carRandomGame\n" +
            "wait 1\n" +
            "click UI_carRandomGame/btnStart\n" +
            "until UI_carDial1/Speed\n" +
            "wait 12\n" +
            Session.ShiftToTheResult +
            "click UI_carResult/panelResult/btnBack\nuntil UI_carMain/objTop\nwait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel/Section/btnRandom/lblNum 0\n" +
            "click UI_newCarMap/UIPanel/btnRandom\nwait 1\nshow",
            Session.Player("PlayerData.DailyTime=1"));
        Assert.Contains("raceType=CRT_Random", output);
        // The one race the player has reached, in a car of the table.
        Assert.Contains("--currLevel---101011==", output);
        // The car icon must be one of three model ids.
        Assert.Matches("myCarIco sprite=10000(01|02|28)\n", output);
        Assert.Contains("resultIco sprite=win", output);
        Assert.Contains("lblNum 0: shown", output);
        // Opening the random race again after the only try is used shows notice Text 221.
        Assert.Contains("Text 221", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void TodaysRandomRaceStaysTheSameAtEachOpening()
    {
        // open shows the random race panel and returns to the map, and the run repeats it three
        // times.
        const string open = "click UI_newCarMap/UIPanel/btnRandom\nuntil UI_carRandomGame\nwait 1\nshow\nclick UI_carRandomGame/btnReturn\nwait 1\n";
        string output = Session.Run(Session.LogIn + "wait 1\nclick UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" + open + open + open,
            Session.Player("PlayerData.RaceMap=101041"));
        // Each show is cut to the span from the panel name to the car icon, so only the race
        // description is compared.
        string[] shown = output.Split("> show").Skip(1).Select(s => System.Text.RegularExpressions.Regex.Match(s, "UI_carRandomGame[\\s\\S]*?carIco sprite=[0-9]+").Value).ToArray();
        Assert.Equal(3, shown.Length);
        // The first span must contain the race type, so three empty matches cannot pass the
        // equality check.
        Assert.Contains("lblType", shown[0]);
        Assert.All(shown, s => Assert.Equal(shown[0], s));
    }

    [Fact]
    public void ATierRaceUsesABoughtTryAndKeepsTheBestTime()
    {
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/btnZhenBa\n" +
            "until UI_carTierGame/SelectObj/ScrollView/UIGrid/Tier1/TIco t1\nwait 1\n" +
            "click UI_carTierGame/SelectObj/ScrollView/UIGrid/Tier1\n" +
            "until UI_carTierRank/P_TopRight/ChallengeNum 3\n" +
            "click UI_carTierRank/btnPlus\nuntil UI_Notice/Panel02/noticeInfo\n" +
            "click UI_Notice/Panel02/btnYES2\n" +
            "until UI_carTierRank/P_TopRight/ChallengeNum 4\n" +
            "click UI_carTierRank/btnFight\n" +
            "until UI_carDial1/Speed/btnStart\nwait 10\n" +
            "click UI_carDial1/Speed/btnStart OnPress\nwait 2\n" +
            Session.ShiftToTheResult +
            "click UI_carResult/panelResult/btnBack\nuntil UI_carMain/objTop\nwait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/btnZhenBa\nuntil UI_carTierGame/SelectObj/ScrollView/UIGrid/Tier1/RankLable 1\nwait 1\n" +
            "click UI_carTierGame/SelectObj/ScrollView/UIGrid/Tier1\n" +
            "until UI_carTierRank/P_TopRight/MyRankNum 1\nwait 1\nshow",
            Session.Player("PlayerData.RaceMap=101031"));
        Assert.Contains("resultIco sprite=win", output);
        string board = output.Substring(output.LastIndexOf("> show"));
        Assert.Contains("ChallengeNum label=\"3\"", board);
        // The bought try was paid in gold, which reads 495 afterwards.
        Assert.Contains("labGold label=\"495\"", board);
        Assert.Contains("lblName label=\"Tester\"", board);
    }

    [Fact]
    public void TierAndLadderStayShutUntilTheirMapRacesAreWon()
    {
        // With no RaceMap set, both buttons show a notice and neither panel opens.
        string output = Session.Run(Session.LogIn + "wait 1\n" +
            "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/btnZhenBa\nuntil UI_Notice/Panel00/Label Text 263\n" +
            "click UI_Notice/fullBj\nwait 1\n" +
            "click UI_newCarMap/UIPanel/btnTier\nuntil UI_Notice/Panel00/Label Text 264\nwait 1\nshow");
        Assert.Contains("Label Text 264: shown", output);
        Assert.DoesNotContain("UI_carTierGame", output);
        Assert.DoesNotContain("UI_carLadder", output);
    }

    [Fact]
    public void ALadderWinOverAGhostTakesItsPlaceAndStartsTheCoolDown()
    {
        const string ToLadder = "click UI_carMain/objBottom/btnGame\nuntil UI_newCarMap/UIPanel\nwait 1\nclick UI_newCarMap/UIPanel/btnTier\n";
        // The LastRun entry gives the ladder opponent a recorded run to race against.
        GameServer.PlayerState player = Session.Player("PlayerData.RaceMap=101041", "LastRun=0;20-20-1.0,20-40-2.0,20-60-3.0,20-80-4.0,20-90-5.0;;;90.00");
        string output = Session.Run(Session.LogIn + "wait 1\n" + ToLadder +
            "until UI_carLadder/PanelTopL/ScrollView/UIGrid/20002/RankNum 2\nwait 1\n" +
            "click UI_carLadder/PanelTopL/ScrollView/UIGrid/20002/btnChallenge\n" +
            "until UI_carDial1/Speed/btnStart\nwait 2\n" +
            "click UI_carDial1/Speed/btnStart OnPress\nwait 6\n" +
            Session.ShiftToTheResult +
            "click UI_carResult/panelResult/btnBack\nuntil UI_newCarMap/UIPanel\nwait 1\n" +
            "click UI_newCarMap/UIPanel/btnTier\n" +
            "until UI_carLadder/PanelTopR/lblRank 2\nwait 1\nshow\n" +
            "click UI_carLadder/PanelTopL/ScrollView/UIGrid/20002/btnChallenge\n" +
            "until UI_Notice/Panel00/Label Text 200\nclick UI_Notice/fullBj\n" +
            // Declining to pay for the cool-down leaves it running.
            "click UI_carLadder/PanelTopR/btnflashArrow\nuntil UI_Notice/Panel02/noticeInfo\nclick UI_Notice/Panel02/btnCancel\nwait 1\n" +
            "click UI_carLadder/PanelTopR/btnRankList\nuntil UI_LadderRank\nwait 1\nshow",
            player);
        Assert.Contains("raceType=CRT_Ladder", output);
        Assert.Contains("resultIco sprite=win", output);
        // The checks start from the ladder reopened after the race, where the player holds rank 2.
        string ladder = output.Substring(output.IndexOf("lblRank 2: shown"));
        Assert.Contains("lblWin label=\"1\"", ladder);
        Assert.Contains("lblTimeLeft label=\"4\"", ladder);
        // Challenging again while the cool-down runs is refused with Text 200.
        Assert.Contains("Label Text 200: shown", ladder);
        Assert.Contains("UI_LadderRank", ladder);
        // The server's copy still has a nonzero ladder cool-down, because the payment to clear it
        // was declined.
        Assert.NotEqual(0u, player.LadderCd);
    }
}
