using Xunit;

public class QuickFightTests
{
    [Fact]
    public void TwoQuickFightsFillTheListAndUseTwoStarts()
    {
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
            Session.Player("PlayerData.RaceMap=101021"));
        Assert.Contains("template2/lblSliver 200: shown", output);
        Assert.Contains("lblTimesLeft01 1/3: shown", output);
        Assert.Contains("labSilver 20,400: shown", output);
    }

    [Fact]
    public void TheRandomDailyRaceIsDrivenInTheServersCarAndPays()
    {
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
            Session.ShiftToTheResult);
        Assert.Contains("raceType=CRT_Random", output);
        Assert.Contains("myCarIco sprite=1000028", output);
        Assert.Contains("resultIco sprite=win", output);
    }
}
